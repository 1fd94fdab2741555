/*
 * Base for timed spawners. Update counts frames while the player is neither IDLE nor DIE, calls
 * Spawn once the count reaches spawnMax × 30, and then starts counting again. For example, a
 * spawnMax of 4 waits 120 frames.
 */
using UnityEngine;

public abstract class generic_spawner : MonoBehaviour
{
    private int timer = 0;
	
	public int spawnMax;
	
	public int randomHeight;

	private LevelManager levelManager;

	protected virtual void Start () {
		levelManager = GameObject.Find ("LevelManager").GetComponent<LevelManager>();

    }
		
	protected virtual void Update () {
        // IDLE and DIE pause the timer.
        if (LevelManager.Player.GetState() != Player_behaviour.IDLE && LevelManager.Player.GetState() != Player_behaviour.DIE)
        {
            timer += 1;
            // Spawn may change spawnMax, and the new value sets the length of the next wait.
            if (timer >= spawnMax * 30)
            {
                timer = 0;
                Spawn();
            }
        }
    }


    protected abstract void Spawn();
    protected int SpawnMax {
		get {
			return spawnMax;
		}
		set {
			spawnMax = value;
		}
	}

	protected int RandomHeight {
		get {
			return randomHeight;
		}
		set {
			randomHeight = value;
		}
	}

	protected LevelManager LevelManager {
		get {
			return levelManager;
		}
	}
}
