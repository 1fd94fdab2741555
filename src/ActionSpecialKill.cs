/// <summary>
/// Event reporting a kill made with a special move, with the name "specialKill".
/// </summary>
public class ActionSpecialKill : ActionPerformed {
	public static string actionName = "specialKill";

	public ActionSpecialKill(float timeDone) : base(timeDone) {}

	public override string GetActionName()
	{
		return actionName;
	}
}
