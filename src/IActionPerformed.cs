/// <summary>
/// An action the player performed, told apart by its name.
/// </summary>
public interface IActionPerformed {
	string GetActionName ();

	float GetTimeDone ();
}
