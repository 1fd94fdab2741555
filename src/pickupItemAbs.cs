using UnityEngine;

/// <summary>
/// An item the player can pick up. Its particles are an object of their own, not a child.
/// </summary>
public abstract class pickupItemAbs : MonoBehaviour
{
	public GameObject particles;

	public void DestroyParticles () {
		Destroy (particles);
	}

	public GameObject Particles
	{
		get { return particles; }
	}
}
