using UnityEngine;

/// <summary>
/// Counts whole frames a second of real time.
/// </summary>
public class FPSCounter : MonoBehaviour
{
	protected int fps;

	protected int frames = 0;

	protected float elapsed = 0;

	void Awake () {
		// Until the first second is counted, the frame rate is that of one frame.
		fps = (int)System.Math.Round (1.0f / Time.unscaledDeltaTime);
	}

	void Update () {
		frames++;
		elapsed += Time.unscaledDeltaTime;
		if (elapsed >= 1.0f) {
			fps = frames;
			frames = 0;
			elapsed -= 1.0f;
		}
	}

	public int FPS
	{
		get { return fps; }
	}
}
