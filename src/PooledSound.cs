using UnityEngine;

/// <summary>
/// SoundManager's pooled player: plays one clip, then goes back to the pool.
/// </summary>
public class PooledSound : MonoBehaviour
{
	protected AudioSource source;

	protected bool inUse = false;

	public static PooledSound Create () {
		GameObject obj = new GameObject ("PooledSound");
		obj.AddComponent<AudioSource> ();
		return obj.AddComponent<PooledSound> ();
	}

	public void Play (AudioClip clip, Vector3 position) {
		Begin (clip, position, false);
	}

	public void Playloop (AudioClip clip, Vector3 position) {
		Begin (clip, position, true);
	}

	void Begin (AudioClip clip, Vector3 position, bool loop) {
		transform.position = position;
		source = GetComponent<AudioSource> ();
		source.clip = clip;
		source.loop = loop;
		source.volume = 1;
		source.maxDistance = EasySoundConfig.MAX_PAN_DISTANCE;
		source.rolloffMode = EasySoundConfig.ROLLOFF_MODE;
		source.Play ();
		inUse = true;
	}

	void Update () {
		if (inUse && !source.isPlaying) {
			Destroy ();
		}
	}

	/// <summary>
	/// Stops the sound and puts it back in the pool, once.
	/// </summary>
	public void Destroy () {
		if (inUse) {
			inUse = false;
			source.Stop ();
			if (SoundManager.Instance.BackgroundMusic == this) {
				SoundManager.Instance.BackgroundMusic = null;
			}
			SoundManager.Instance.put (this);
		}
	}
}
