/// <summary>
/// Kickflip event whose name is an instance field rather than a static one.
/// </summary>
public class ActionKickflip : ActionPerformed {
	public string actionName = "doKickflip";

	public ActionKickflip(float timeDone) : base(timeDone) {}

	public override string GetActionName()
	{
		return actionName;
	}
}
