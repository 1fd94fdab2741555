/// <summary>
/// A step of the tutorial, started by TutorialManager.
/// </summary>
public interface ITutorialStep {
	void OnInit ();

	int GetStep ();
}
