/// <summary>
/// Event reporting a special move, with the name "doSpecial".
/// </summary>
public class ActionSpecial : ActionPerformed {
	public static string actionName = "doSpecial";

	public ActionSpecial(float timeDone) : base(timeDone) {}

	public override string GetActionName()
	{
		return actionName;
	}

}
