/// <summary>
/// Event reporting the end of a level, with the name "levelEnd".
/// </summary>
public class ActionLevelEnd : ActionPerformed {
	public static string actionName = "levelEnd";

	public ActionLevelEnd(float timeDone) : base(timeDone) {}

	public override string GetActionName()
	{
		return actionName;
	}
}
