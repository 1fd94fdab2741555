/*
 * Plays sound effects and looping music through reusable PooledSound objects, held by a persistent
 * singleton built from the prefabs/managers/SoundManager resource. Each request takes the first
 * idle sound from a static pool, or creates a new one parented under the singleton. put() returns
 * a finished sound to the pool by deactivating it. Music goes through the same path with looping
 * on and is kept as backgroundMusic, which playMusic destroys before starting a new track.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class SoundManager : MonoBehaviour
{
	private static SoundManager instance;	
	/// <summary>
	/// Static, so it keeps the scene name from the last playMusic call across scene loads and
	/// across instances.
	/// </summary>
	private static string levelMusicPlaying = string.Empty;

	public static SoundManager Instance
	{
		get
		{
			if(instance == null)
			{
                var obj = (GameObject)Instantiate(Resources.Load("prefabs/managers/SoundManager"));
				instance = obj.GetComponent<SoundManager>();
				instance.name = "SoundManager";
				DontDestroyOnLoad(obj);
			}
			
			return instance;
		}
	}

	public string LevelMusicPlaying
	{
		get
		{
			return levelMusicPlaying;
		}
	}

	/// <summary>
	/// Static pool shared by every SoundManager instance; the pool getter creates it on first use.
	/// </summary>
	private static List<PooledSound> _pool;
	public List<PooledSound> pool
	{
		get
		{
			if(_pool == null)
			{
				_pool = new List<PooledSound>();
			}
			return _pool;
		}		
	}
	
	private static GameObject _poolGameObject;
	public GameObject poolGameObject
	{
		get
		{
			if(_poolGameObject == null)
			{
				 _poolGameObject = new GameObject("Sound Pool");
				_poolGameObject.AddComponent<SoundManager>();
			}
			
			return _poolGameObject;			
		}
	}

    public void playSound(string sound)
    {
        playSound(sound, Camera.main.transform.position);
    }

    /// <summary>
    /// Expects a Resources path without extension. If no clip is found there, it logs a warning and
    /// plays nothing.
    /// </summary>
    public void playSound(string sound, Vector3 pos)
    {
        var clip = Resources.Load(sound) as AudioClip;
        if (clip != null)
        {
            playSound(clip, pos, false);
        }
        else
        {
            Debug.LogWarning("AudioClip not found in: " + sound);
        }
    }

    private PooledSound backgroundMusic;

	public PooledSound BackgroundMusic {
		get {
			return backgroundMusic;
		}
		set {			
			backgroundMusic = value;
		}
	}

    public void playMusic(AudioClip clip)
    {
        // Unity's bool test is false for null or destroyed objects, so only a live track gets
        // destroyed.
        if(backgroundMusic) {

            backgroundMusic.GetComponent<PooledSound>().Destroy();
        }

        playMusic(clip, Camera.main.transform.position);
        
        levelMusicPlaying = SceneManager.GetActiveScene().name;
    }
    
    public void playMusic(AudioClip clip, Vector3 pos )
    {
        playSound( clip , Camera.main.transform.position , true ); 
    }

    public void playSound(AudioClip clip)
    {
        playSound(clip, Camera.main.transform.position, false);
    }
		
	
	public void playSound( AudioClip clip , Vector3 pos , bool isMusicLoop )
	{
		PooledSound pSound;

		if(pool.Count > 0) 
		{
			pSound = pool[0];
			pool.Remove(pSound);

			pSound.gameObject.SetActive(true);
		} 
		else 
		{		
			pSound = PooledSound.Create();
			// Reads the static instance, so Instance must already have been accessed before a new
			// sound is created.
			pSound.transform.parent = instance.gameObject.transform;
		}

        if (!isMusicLoop)
        {
            pSound.Play(clip, pos);
        }
        else
        {
            backgroundMusic = pSound;
            pSound.Playloop(clip, pos);
        }
	}

	public void put( PooledSound sound )
	{
		sound.gameObject.SetActive(false);

		pool.Add( sound );
	}
	
	public void clear()
	{
		pool.Clear();
	}

    void OnDestroy()
    {
        clear();
    }

    /// <summary>
    /// A track must be started first, because BackgroundMusic stays null until a looping play sets
    /// it.
    /// </summary>
    public void SetBackgroundMusicVolume( float vol)
    {
        BackgroundMusic.GetComponent<AudioSource>().volume = vol;
    }
}
