/// <summary>
/// Event reporting a high ollie, with the name "doHighOllie".
/// </summary>
public class ActionHighOllie : ActionPerformed {
	public static string actionName = "doHighOllie";

	public ActionHighOllie(float timeDone) : base(timeDone) {}

	public override string GetActionName()
	{
		return actionName;
	}
}
