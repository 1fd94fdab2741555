using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the level's scene objects and its run: the start, the enemies alive, the clock and the
/// end.
/// </summary>
public class LevelManager : MonoBehaviour
{
	public Player_behaviour player;

	public FPSCounter fpsCounter;

	public GameObject mainCamera;

	public GameObject gameplayLayer;

	public AudioClip levelMusic;

	protected bool levelBegun = false;

	protected bool levelEnded = false;

	protected bool stayInLevelAfterDead = false;

	protected List<General_enemy_behaviour> enemies = new List<General_enemy_behaviour>();

	void Start () {
		this.levelBegun = true;
		if (levelMusic) {
			SoundManager.Instance.playMusic (levelMusic);
		}
	}

	/// <summary>
	/// The player's health is the run's clock: once it is spent while the player is alive, the
	/// time is out.
	/// </summary>
	void Update () {
		if (player.Health <= Player_behaviour.MIN_HEALTH && !player.Dead) {
			player.SetState (Player_behaviour.TIMEOUT);
		}
	}

	public void AddEnemy (General_enemy_behaviour enemy) {
		enemies.Add (enemy);
	}

	public void RemoveEnemy (General_enemy_behaviour enemy) {
		enemies.Remove (enemy);
	}

	/// <summary>
	/// Revives the player where the level lets it stay after death, unless its time is out;
	/// otherwise the run ends.
	/// </summary>
	public void PlayerIsDead () {
		if (stayInLevelAfterDead && player.GetState () != Player_behaviour.TIMEOUT) {
			player.StartCoroutine (player.Revive ());
		} else {
			levelEnded = true;
			ProcessAfterRunEnded ();
		}
	}

	public void ProcessAfterRunEnded () {
		ActionManager.Instance.SendAction (new ActionLevelEnd (Time.time));
	}

	public Player_behaviour Player
	{
		get { return player; }
	}

	public FPSCounter FPSCounter
	{
		get { return fpsCounter; }
	}

	public GameObject MainCamera
	{
		get { return mainCamera; }
	}

	public GameObject GameplayLayer
	{
		get { return gameplayLayer; }
	}

	public List<General_enemy_behaviour> Enemies
	{
		get { return enemies; }
	}

	public bool LevelBegun
	{
		get { return levelBegun; }
		set { levelBegun = value; }
	}

	public bool LevelEnded
	{
		get { return levelEnded; }
		set { levelEnded = value; }
	}

	public bool StayInLevelAfterDead
	{
		get { return stayInLevelAfterDead; }
		set { stayInLevelAfterDead = value; }
	}
}
