using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// The player's board. It takes the player's state numbers and its horizontal speed, and turns
/// landings on rails into grinds.
/// </summary>
public class Board_behaviour : InteractGameObject
{
	protected int currentState;

	protected int groundContacts = 0;

	protected Player_behaviour player;

	protected SuperPowerAbs superPower;

	protected PowerupAbs activePowerup;

	override protected void Start () {
		base.Start ();
		this.player = this.LevelManager.Player;
	}

	override protected void FixedUpdate () {
		Rigidbody.velocity = new Vector2 (player.Rigidbody.velocity.x, Rigidbody.velocity.y);
	}

	public override void SetState (int newState) {
		currentState = newState;
		Animator.SetInteger ("state", newState);
	}

	public void SetBoard (string boardName) {
		SetNewSprite (Resources.Load<Sprite> ("boards/" + boardName));
	}

	override protected void OnCollisionEnter2D (Collision2D collision) {
		string tag = collision.gameObject.tag;
		if (tag == "ground" || tag == "rail" || tag == "rail_angle") {
			groundContacts++;
		}
		// Coming down onto a rail while in the air starts a grind.
		if ((tag == "rail" || tag == "rail_angle") && player.OnAir && Rigidbody.velocity.y <= 0) {
			player.SetState (tag == "rail" ? Player_behaviour.GRIND : Player_behaviour.GRIND_ANGLE);
		}
	}

	void OnCollisionExit2D (Collision2D collision) {
		string tag = collision.gameObject.tag;
		if (tag == "ground" || tag == "rail" || tag == "rail_angle") {
			groundContacts--;
		}
		// Leaving the rail while grinding falls; the landing brings the player back to SKATE.
		int state = player.GetState ();
		if ((tag == "rail" || tag == "rail_angle") && (state == Player_behaviour.GRIND || state == Player_behaviour.GRIND_ANGLE
			|| state == Player_behaviour.GRIND_CROUCH || state == Player_behaviour.CROUCH_RAIL_ANGLE)) {
			player.SetState (Player_behaviour.FALL);
		}
	}

	public SuperPowerAbs SuperPower
	{
		get { return superPower; }
		set { superPower = value; }
	}

	public PowerupAbs ActivePowerup
	{
		get { return activePowerup; }
		set { activePowerup = value; }
	}

	public bool OnGround
	{
		get { return groundContacts > 0; }
	}
}
