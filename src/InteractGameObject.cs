using UnityEngine;

/// <summary>
/// Base of the player, its board and the enemies: a body in the level with its components.
/// </summary>
public abstract class InteractGameObject : MonoBehaviour
{
	protected bool dead = false;

	protected LevelManager levelManager;

	protected GameObject lastGroundTouchedObject;

	protected virtual void Awake () {
	}

	protected virtual void Start () {
		this.levelManager = GameObject.Find ("LevelManager").GetComponent<LevelManager> ();
	}

	protected virtual void Update () {
	}

	protected virtual void FixedUpdate () {
	}

	protected virtual void LateUpdate () {
	}

	protected virtual void OnCollisionEnter2D (Collision2D collision) {
	}

	protected virtual void OnCollisionStay2D (Collision2D collision) {
	}

	public abstract void SetState (int newState);

	public void AddForce (Vector2 direction, float amount) {
		this.Rigidbody.AddForce (direction * amount);
	}

	/// <summary>
	/// The emitted particle system collides with the last ground touched.
	/// </summary>
	public void SetFloorPlaneForParticlesEmmited (GameObject particles) {
		particles.GetComponent<ParticleSystem> ().collision.SetPlane (0, this.lastGroundTouchedObject.transform);
	}

	public void SetNewSprite (Sprite sprite) {
		GetComponent<SpriteRenderer> ().sprite = sprite;
	}

	/// <summary>
	/// While set, this body's collider does not collide with the player's board.
	/// </summary>
	public void setBoardNoClipping (bool noClipping) {
		Physics2D.IgnoreCollision (this.levelManager.Player.Board.GetComponent<Collider2D> (), GetComponent<Collider2D> (), noClipping);
	}

	public bool Dead
	{
		get { return dead; }
		set { dead = value; }
	}

	public Rigidbody2D Rigidbody
	{
		get { return GetComponent<Rigidbody2D> (); }
	}

	public Animator Animator
	{
		get { return GetComponent<Animator> (); }
	}

	public LevelManager LevelManager
	{
		get { return levelManager; }
	}

	public float GetX
	{
		get { return transform.position.x; }
	}

	public float GetY
	{
		get { return transform.position.y; }
	}

	public GameObject LastGroundTouchedObject
	{
		get { return lastGroundTouchedObject; }
		set { lastGroundTouchedObject = value; }
	}
}
