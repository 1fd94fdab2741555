/// <summary>
/// Base game event: each subclass supplies its name, and the constructor stores the time done.
/// </summary>
abstract public class ActionPerformed : IActionPerformed {
	public abstract string GetActionName ();

	protected float timeDone;

	public ActionPerformed(float timeDone){ this.timeDone = timeDone; }

	public virtual float GetTimeDone(){ return timeDone; }
}
