/// <summary>
/// A pickup the player holds until a rebound activates it.
/// </summary>
public abstract class PowerupAbs : pickupItemAbs
{
	protected bool activated = false;

	public abstract void ActivatePowerupShoe ();

	public abstract void DeactivatePowerup ();

	public bool Activated
	{
		get { return activated; }
	}
}
