/// <summary>
/// Event reporting skating, with the name "skate".
/// </summary>
public class ActionSkate : ActionPerformed {
	public static string actionName = "skate";

	public ActionSkate(float timeDone) : base(timeDone) {}

	public override string GetActionName()
	{
		return actionName;
	}
}
