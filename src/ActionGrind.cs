/// <summary>
/// Event reporting a grind, with the name "doGrind".
/// </summary>
public class ActionGrind : ActionPerformed {
	public static string actionName = "doGrind";

	public ActionGrind(float timeDone) : base(timeDone) {}

	public override string GetActionName()
	{
		return actionName;
	}
}
