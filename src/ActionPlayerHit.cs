/// <summary>
/// Event reporting that the player was hit, with the name "actionPlayerHit".
/// </summary>
public class ActionPlayerHit : ActionPerformed {
	public static string actionName = "actionPlayerHit";

	public ActionPlayerHit(float timeDone) : base(timeDone) {}

	public override string GetActionName()
	{
		return actionName;
	}
}
