/// <summary>
/// Event reporting a killed enemy, with the name "killEnemy".
/// </summary>
public class ActionKillEnemy : ActionPerformed {
	public static string actionName = "killEnemy";

	public ActionKillEnemy(float timeDone) : base(timeDone) {}

	public override string GetActionName()
	{
		return actionName;
	}
}
