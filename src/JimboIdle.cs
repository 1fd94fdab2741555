namespace AssemblyCSharp
{
	/// <summary>
	/// Jimbo waits playing "idle", his board idle too.
	/// </summary>
	public class JimboIdle : IdleInterface
	{
		public void activateIdleState (Player_behaviour player)
		{
			player.SetAnimation ("idle");
			player.Board.SetState (Player_behaviour.IDLE);
		}
	}
}
