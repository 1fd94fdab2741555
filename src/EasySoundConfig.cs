/*
 * Holds static audio defaults: a maximum pan distance of 5 and linear rolloff.
 */
using UnityEngine;

public class EasySoundConfig  {
	public static float MAX_PAN_DISTANCE = 5f;
	public static AudioRolloffMode ROLLOFF_MODE = AudioRolloffMode.Linear;
	
}
