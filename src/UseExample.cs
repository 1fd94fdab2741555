/*
 * Debug GUI with two buttons: one plays the assigned clip, the other loads a clip from Resources
 * by name.
 */
using UnityEngine;

public class UseExample : MonoBehaviour {

	public AudioClip clip;
    void OnGUI()
    {
        if (GUI.Button(new Rect(10, 10, 120, 45), "soundTest 1")) {
			SoundManager.Instance.playSound(clip);

		}

        if ( GUI.Button(new Rect(150, 10, 120, 45), "soundTest 2")) {
            SoundManager.Instance.playSound("sound_example_2");
        }
		
	}
}
