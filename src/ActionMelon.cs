/// <summary>
/// Event reporting a melon trick, with the name "doMelon".
/// </summary>
public class ActionMelon : ActionPerformed {
	public static string actionName = "doMelon";

	public ActionMelon(float timeDone) : base(timeDone) {}

	public override string GetActionName()
	{
		return actionName;
	}
}
