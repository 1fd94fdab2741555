using UnityEngine;

/// <summary>
/// The score's multiplier; a hit sets it back to 1.
/// </summary>
public class ScoreManager : MonoBehaviour
{
	protected int multiplierValue = 1;

	public int MultiplierValue
	{
		get { return multiplierValue; }
		set { multiplierValue = value; }
	}
}
