namespace AssemblyCSharp
{
	/// <summary>
	/// How a character waits before its run.
	/// </summary>
	public interface IdleInterface
	{
		void activateIdleState (Player_behaviour player);
	}
}
