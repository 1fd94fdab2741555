namespace AssemblyCSharp
{
	/// <summary>
	/// A special move: shot once when the player enters SUPERPOWER, then updated each physics step.
	/// </summary>
	public abstract class SuperPowerAbs
	{
		public abstract void ShootSuperPower (Player_behaviour player);

		public abstract void UpdatePower (Player_behaviour player);
	}
}
