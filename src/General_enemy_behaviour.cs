using UnityEngine;

/// <summary>
/// An enemy of the level. Touching the player hurts it by hitAmount; the board coming down on it
/// from the air kills it.
/// </summary>
public class General_enemy_behaviour : InteractGameObject
{
	public int hitAmount = 10;

	public override void SetState (int newState) {
		if (newState == Player_behaviour.DIE) {
			this.Dead = true;
			GetComponent<Collider2D> ().isTrigger = true;
			this.Animator.Play ("die");
		}
	}

	override protected void OnCollisionEnter2D (Collision2D collision) {
		Player_behaviour player = this.LevelManager.Player;
		if (!this.Dead && collision.gameObject == player.Board.gameObject && player.OnAir) {
			SetState (Player_behaviour.DIE);
			ActionManager.Instance.SendAction (new ActionKillEnemy (Time.time));
			player.Rebounded = true;
			player.AddRemoveSpecial (1);
		}
	}

	public int HitAmount
	{
		get { return hitAmount; }
	}
}
