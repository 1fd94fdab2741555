/// <summary>
/// Event reporting a death, with the name "actionDie".
/// </summary>
public class ActionDie : ActionPerformed {
	public static string actionName = "actionDie";

	public ActionDie(float timeDone) : base(timeDone) {}

	public override string GetActionName()
	{
		return actionName;
	}
}
