using UnityEngine;

/// <summary>
/// The shoe: the player touching it takes it; on a rebound it jumps higher than a melon.
/// </summary>
public class PowerupShoe : PowerupAbs
{
	public float jumpPower = 600.0f;

	protected Player_behaviour player;

	void OnTriggerEnter2D (Collider2D other) {
		Player_behaviour touched = other.GetComponent<Player_behaviour> ();
		if (touched && touched.ActivePowerup == null) {
			player = touched;
			player.SetActivePowerup (this);
			GetComponent<SpriteRenderer> ().enabled = false;
			GetComponent<Collider2D> ().enabled = false;
		}
	}

	public override void ActivatePowerupShoe () {
		activated = true;
		player.SetState (Player_behaviour.POWERUP);
		player.Rigidbody.velocity = Vector2.zero;
		player.Board.Rigidbody.velocity = Vector2.zero;
		player.AddForce (Vector2.up, jumpPower);
		player.Board.AddForce (Vector2.up, jumpPower);
	}

	/// <summary>
	/// The player has no power-up again.
	/// </summary>
	public override void DeactivatePowerup () {
		activated = false;
		player.SetActivePowerup (null);
	}
}
