using UnityEngine;

/// <summary>
/// While Flashing, the given objects' sprite renderers go off and on every FlashMaxTime seconds.
/// </summary>
public class Blinker : MonoBehaviour
{
	protected FPSCounter fpsCounter;

	protected float flashMaxTime;

	protected float flashTimer = 0;

	protected bool flashing = false;

	protected GameObject[] toBlink = new GameObject[0];

	public void setToBlink (GameObject[] gameObjects) {
		this.toBlink = gameObjects;
	}

	void Update () {
		if (flashing) {
			flashTimer += Time.deltaTime;
			if (flashTimer >= flashMaxTime) {
				flashTimer = 0;
				foreach (GameObject go in toBlink) {
					SpriteRenderer spriteRenderer = go.GetComponent<SpriteRenderer> ();
					spriteRenderer.enabled = !spriteRenderer.enabled;
				}
			}
		}
	}

	public FPSCounter FPSCounter
	{
		get { return fpsCounter; }
		set { fpsCounter = value; }
	}

	public float FlashMaxTime
	{
		get { return flashMaxTime; }
		set { flashMaxTime = value; }
	}

	/// <summary>
	/// Clearing it shows every object again.
	/// </summary>
	public bool Flashing
	{
		get { return flashing; }
		set {
			flashing = value;
			flashTimer = 0;
			if (!flashing) {
				foreach (GameObject go in toBlink) {
					go.GetComponent<SpriteRenderer> ().enabled = true;
				}
			}
		}
	}
}
