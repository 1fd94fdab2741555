/// <summary>
/// Event reporting an ollie, with the name "doOllie".
/// </summary>
public class ActionOllie : ActionPerformed {
	public static string actionName = "doOllie";

	public ActionOllie(float timeDone) : base(timeDone) {}

	public override string GetActionName()
	{
		return actionName;
	}

}
