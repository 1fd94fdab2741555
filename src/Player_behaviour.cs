/*
 * Runs the player of a side-scrolling skating game as an integer state machine held in
 * currentState. Update turns jump or click presses into crouch, ollie, kickflip and grind states.
 * FixedUpdate pushes the rigidbody forward at the current speed, adds score, detects falling and
 * landing from vertical velocity, and drains health over time. SetState applies every state
 * change: it sets the animation, mirrors the state onto the board, applies jump forces, plays
 * sounds and sends actions to ActionManager, and it changes nothing while moveOn is false.
 * LateUpdate eases speed and camera offset from horizontal input, and collisions kill the player
 * or deal enemy damage through HitPlayer.
 */
using UnityEngine;
using System.Collections;
using AssemblyCSharp;

public class Player_behaviour : InteractGameObject
{
	/// <summary>
	/// Player state codes stored in currentState; most of them are also passed to
	/// Board_behaviour.SetState so the board follows the player.
	/// </summary>
	public const int IDLE = 0;
	public const int SKATE = 1;
	public const int CROUCH = 2;
	public const int OLLIE = 3;
	public const int FALL = 4;
	public const int KICKFLIP = 5;
	public const int DIE = 6;

	public const int GRIND = 9;
	public const int SUPERPOWER = 10;
	public const int CROUCH_RAIL_ANGLE = 11;
	public const int GRIND_CROUCH = 7;
	public const int OLLIE_MELON = 12;
	public const int GRIND_ANGLE = 13;
	public const int POWERUP = 14;
	public const int TIMEOUT = 15;

    public const int LEVEL_COMPLETED = 16;

	/// <summary>
	/// Range of the special meter; AddRemoveSpecial clamps into it, and the Special button enters
	/// SUPERPOWER only once the meter reaches the maximum.
	/// </summary>
	public const int MAX_AMOUNT_SPECIAL = 5;
	public const int MIN_AMOUNT_SPECIAL = 0;

	/// <summary>
	/// Cap for ollieForce, which starts at 1.0 on entering a crouch and grows by 0.05 per Update
	/// frame: reaching 2.3 takes (2.3 - 1.0) / 0.05 = 26 frames, and an ollie launched at the cap
	/// also sends ActionHighOllie.
	/// </summary>
	public const float MAX_OLLIE_FORCE = 2.3f;

	public const int MAX_HEALTH = 100;
	public const int MIN_HEALTH = 0;

	/// <summary>
	/// Seconds of invulnerability after a nonfatal hit; StartHitPlayer waits this long before
	/// UnHitPlayer clears the hit flag.
	/// </summary>
	protected const int MAX_HIT_TIMER = 2;

	protected Board_behaviour board;

	/// <summary>
	/// Health taken by ManageHealthTime each time its counter reaches FPSCounter.FPS physics steps.
	/// </summary>
	protected int healthRemoveAmount = 2;

	protected int currentState;
	/// <summary>
	/// Horizontal velocity written into the rigidbody each FixedUpdate; LateUpdate moves it by
	/// cameraOffsetStep per frame toward max_speed, min_speed or normal_speed depending on
	/// horizontal input.
	/// </summary>
	protected float speed = 4.0f;
	public float normal_speed = 4.0f;
	protected float min_speed = 3.0f;
	protected float max_speed = 5.0f;

	protected int removeHealthTimer;
	protected float melonPwr = 300.0f;
	protected float jumpPwr = 240.0f;
	/// <summary>
	/// Multiplier on jumpPwr for ollies and kickflip stomps; set back to 1.0 on entering any crouch
	/// state and on SUPERPOWER, so a kickflip's stomp uses the charge of the ollie before it.
	/// </summary>
	protected float ollieForce = 1.0f;

    protected int specialMeterAmount = 0;

    public float transitionDuration = 0;

	private int crouchTime = 0;

	/// <summary>
	/// While true, touching an object tagged ground kills the player; TIMEOUT turns it off.
	/// </summary>
	protected bool groundAffected = true;
	
	protected int score = 0;
	
	protected int health = MAX_HEALTH;
	
    protected bool godMode = false;
    
    /// <summary>
    /// Records that the previous physics step was dropping faster than 0.5, so FALL or KICKFLIP
    /// returns to SKATE only on the step where the drop stops.
    /// </summary>
    protected bool falling = false;

	/// <summary>
	/// While set, FixedUpdate calls DoOllieMelon every physics step; entering OLLIE_MELON or
	/// POWERUP clears it.
	/// </summary>
	protected bool rebounded = false;

	protected bool canOllie = true;
    
    /// <summary>
    /// When false, FixedUpdate zeroes velocity and SetState ignores every state change, freezing
    /// the player in its current state.
    /// </summary>
    protected bool moveOn = true;
    
    /// <summary>
    /// Set by OLLIE, FALL and OLLIE_MELON and cleared by SKATE; Update allows a crouch from SKATE
    /// only while this is false.
    /// </summary>
    protected bool onAir = false;

    /// <summary>
    /// Makes the dead-landing effects in FixedUpdate run once per death; Revive clears it.
    /// </summary>
    protected bool deadStop = false;

    /// <summary>
    /// True during the invulnerability window; HitPlayer ignores every hit until UnHitPlayer or
    /// Revive clears it.
    /// </summary>
    protected bool hit = false;

    /// <summary>
    /// Position recorded on entering SKATE, OLLIE or OLLIE_MELON; the initial value stands until
    /// the first of those.
    /// </summary>
    private Vector2 lastGrounded = new Vector2(0.0f, -5.0f);

    /// <summary>
    /// Per-frame step shared by camera offset changes and speed changes in LateUpdate.
    /// </summary>
    protected float cameraOffsetStep = 0.02f;

    protected float maxCameraOffsetX = 3.5f;

	protected int hitTimer;

	protected bool kickflipStompDone = false;
	protected float kickflipStompForceVar = 0.4f;
	/// <summary>
	/// Sprite sheet searched by name in LateUpdate to reskin the player; Start and the number keys
	/// load it.
	/// </summary>
	protected Sprite[] subSprites;
	public string playerName = "jimbo";

	protected SuperPowerAbs superPower = null;

	protected PowerupAbs activePowerup = null;

	protected IdleInterface idle = null;

    public GameObject bloodParticles;

    public GameObject dustParticles;

    protected Transform bloodEmitter;

	protected Blinker blinker;

    protected ScoreManager scoreManager;

    protected camera_behaviour camera;

    public AudioClip deadSound;

	public AudioClip ollieSound;

	public AudioClip kickflipSound;

	public AudioClip platformSound;

	public AudioClip railSound;

    public AudioClip hitSound;

	override protected void Awake() {
		// bloodEmitter positions the blood particles on death and the height of the dust
		// particles.
		this.bloodEmitter = transform.FindChild("bloodEmitter");
	}

	// Use this for initialization
	override protected void Start ()
	{
        base.Start();

        Health = MAX_HEALTH;
        scoreManager = GameObject.Find("UI").GetComponent<ScoreManager>();

        this.subSprites = Resources.LoadAll<Sprite>("player/jimbo0");
		superPower = SuperPowerFactory.GetSuperPower("KickNRun");
		idle = IdleFactory.GetIdle ("jimbo");
		// The board is looked up by name only when none is assigned; it receives the player's
		// superpower and is turned to face the player's forward.
		if (this.board == null) {
			this.board = GameObject.Find ("board").GetComponent<Board_behaviour> ();
			this.board.transform.rotation = Quaternion.LookRotation(transform.forward);
			this.board.SuperPower = this.superPower;
			this.board.SetBoard("board01");
		}

		this.blinker = this.transform.GetComponent<Blinker> ();
		this.blinker.FPSCounter = this.LevelManager.FPSCounter;
		this.blinker.FlashMaxTime = 0.08f;
        this.camera = LevelManager.MainCamera.GetComponent<camera_behaviour>();
		// Player and board flash together whenever blinker.Flashing is set after a hit.
		GameObject[] gameObjects = new GameObject[] { transform.gameObject, this.Board.transform.gameObject };
		this.blinker.setToBlink (gameObjects);
	
		// Takes effect only because moveOn starts true; IDLE also clears Dead and starts the idle
		// behaviour.
		SetState (IDLE);
	}
	

	// Update is called once per frame
	override protected void Update ()
	{
		// Input is read only between level start and level end.
		if (this.LevelManager.LevelBegun && !this.LevelManager.LevelEnded) {
			// A press acts by state: skating on the ground crouches, an airborne ollie, fall or
			// melon kickflips, and grinding crouches on the rail; every other state ignores it.
			// Holding the crouch charges the ollie until release.
			if ((Input.GetButtonDown ("Jump") || Input.GetMouseButtonDown(0)) && canOllie) {
				if (currentState == Player_behaviour.SKATE && !onAir) {
					SetState(Player_behaviour.CROUCH);
				}
				else if (currentState == Player_behaviour.OLLIE || currentState == Player_behaviour.FALL || currentState == Player_behaviour.OLLIE_MELON) {
					SetState(Player_behaviour.KICKFLIP);
				}
				else if (currentState == Player_behaviour.GRIND_ANGLE) {
					SetState(Player_behaviour.CROUCH_RAIL_ANGLE);
				}
				else if (currentState == Player_behaviour.GRIND) {
					SetState(Player_behaviour.GRIND_CROUCH);
				}
			}

			else if (Input.GetButtonUp ("Jump") || Input.GetMouseButtonUp(0)) {
				// Releasing from any of the three crouch states launches the ollie with the charge
				// built so far.
				if (currentState == Player_behaviour.CROUCH || currentState == Player_behaviour.CROUCH_RAIL_ANGLE || currentState == Player_behaviour.GRIND_CROUCH) {
					if(currentState != Player_behaviour.OLLIE){
						SetState (Player_behaviour.OLLIE);
					}
				}
			}

			// Runs every frame of the crouch, so the charge depends on how long the button is
			// held.
			if (currentState == Player_behaviour.CROUCH || currentState == Player_behaviour.CROUCH_RAIL_ANGLE || currentState == Player_behaviour.GRIND_CROUCH) {
				crouchTime = 0;
				ollieForce += 0.05f;
				if (ollieForce >= MAX_OLLIE_FORCE) {
					ollieForce = MAX_OLLIE_FORCE;
				}
			}

			if (currentState == Player_behaviour.IDLE) {
				// From IDLE any key or horizontal input starts skating.
				if (Input.anyKeyDown || Input.GetAxis ("Horizontal") != 0) {
					SetState (Player_behaviour.SKATE);
				}
			}
		}
	}

	/**
		Update method
	*/
	override protected void FixedUpdate ()
	{
        if (currentState != Player_behaviour.DIE)
        {
            // Movement, score and health drain run in every state but IDLE, TIMEOUT and DIE.
            if (currentState != Player_behaviour.IDLE && currentState != Player_behaviour.TIMEOUT)
            {
                // Adding score while running
                if (!this.LevelManager.LevelEnded)
                {
                    // Score grows by the current multiplier on each physics step while moving.
                    AddScore(1 * scoreManager.MultiplierValue);
                }
                
				if(moveOn){
					Rigidbody.velocity = new Vector2 (speed, Rigidbody.velocity.y);
				}else{
					Rigidbody.velocity = Vector2.zero;
				}
	
				// With moveOn false the velocity was just zeroed, so falling detection, power
				// updates, health drain and the stomp are all skipped.
				if (Rigidbody.velocity.magnitude > 0.0f) {
					// Only a drop faster than 0.5 units per second counts as falling, so small
					// dips don't switch to FALL.
					if (Rigidbody.velocity.y < -0.5f) {
						if (currentState == Player_behaviour.OLLIE || currentState == Player_behaviour.IDLE
						   || currentState == Player_behaviour.SKATE || currentState == Player_behaviour.CROUCH ||
						   currentState == Player_behaviour.OLLIE_MELON) {
							if(currentState != FALL){
								SetState (Player_behaviour.FALL);
							}
						} 

						if (Rebounded) {
							DoOllieMelon ();
						}

						falling = true;
						
					} else {
						// Landing: falling was true on the last step and the drop has now slowed,
						// so the player goes back to SKATE.
						if (currentState == FALL || currentState == KICKFLIP) {
							if(falling && currentState != Player_behaviour.SKATE){
								SetState(SKATE);
							}
						}

						if (Rebounded) {
							DoOllieMelon ();
						}
						
						falling = false;
					}

					// SUPERPOWER is updated each physics step by the superpower object; POWERUP
					// ends when the player starts to fall.
					if (currentState == SUPERPOWER) {
						this.superPower.UpdatePower (this);
                    }
                    else if (currentState == POWERUP)
                    {
						ManagePowerup();
					}

                    ManageHealthTime();
			
			        ManageKickflipStomp ();
                    
                }
			
            }
        }
        else
        {
            // Death effects wait until the body rests; OnCollisionEnter2D zeroes velocity on each
            // contact while in DIE to bring this about.
            if (this.Rigidbody.velocity == Vector2.zero)
            {
                this.Animator.CrossFade("die_land", transitionDuration);
			    if (!deadStop)
                {
                    GameObject go = Instantiate(bloodParticles, this.bloodEmitter.position, this.transform.rotation);
					this.SetFloorPlaneForParticlesEmmited (go);

					deadStop = true;

					this.camera.ShakeCamera (0.06f);
					this.LevelManager.PlayerIsDead();
                    SoundManager.Instance.playSound(deadSound);
                }
            }

			// A dead player keeps losing 1 health per physics step until RemoveHealth stops at
			// zero or below.
			if (this.Dead)
            {
                this.RemoveHealth(1);
            }
        }
	}

	override protected void LateUpdate() {
		// Number keys 1 to 4 reload subSprites from one of four sheets; the loop at the end
		// applies the change.
		if (Input.GetKeyDown (KeyCode.Alpha1)) {
			subSprites = Resources.LoadAll<Sprite>("player/jimbo0");
		}
		else if (Input.GetKeyDown (KeyCode.Alpha2)) {
			subSprites = Resources.LoadAll<Sprite>("player/jimbo1");
		}
		else if (Input.GetKeyDown (KeyCode.Alpha3)) {
			subSprites = Resources.LoadAll<Sprite>("player/jimbo2");
		}
		else if (Input.GetKeyDown (KeyCode.Alpha4)) {
			subSprites = Resources.LoadAll<Sprite>("player/jimbo3");
		}
		else if (Input.GetButtonDown ("Special")) {
			// Special needs a full meter, a living player not already in SUPERPOWER, and no
			// activated powerup.
			if(GetState() != Player_behaviour.DIE && GetState() != Player_behaviour.SUPERPOWER && this.SpecialMeterAmount >= Player_behaviour.MAX_AMOUNT_SPECIAL){
				if(ActivePowerup == null || !ActivePowerup.Activated){
					SetState(Player_behaviour.SUPERPOWER);
                }
            }
        }
        else if (Input.GetButtonDown("Jump"))
        {
            if (currentState == Player_behaviour.IDLE)
            {

				SetState (Player_behaviour.SKATE);
            }
        } else if (Input.GetButtonDown("Cancel")) {
            // Cancel reloads the current scene; AltSpecial loads scene 0 and destroys the
            // background music.
            Application.LoadLevel(Application.loadedLevel);
        }
        else if (Input.GetButtonDown("AltSpecial"))
        {
            Application.LoadLevel(0);
            if (SoundManager.Instance.BackgroundMusic)
            {
                SoundManager.Instance.BackgroundMusic.Destroy();
            }
        }

        // Right input pulls the camera offset toward one unit below its original and raises speed;
        // left pushes it toward maxCameraOffsetX and lowers speed.
        if (currentState != Player_behaviour.DIE && currentState != Player_behaviour.IDLE && this.LevelManager.LevelBegun)
        {
			if (Input.GetAxis("Horizontal") > 0.0f)
            {
                if (camera._horizontal_x_offset > camera._orig_horizontal_x_offset-1)
                {
                    camera.MoveHorizontalOffset(cameraOffsetStep * -1.0f);
                }


                if (Speed < max_speed)
                {
                    // Speed can pass the limit by less than one step before the next frame sets it
                    // back: 4.99 + 0.02 = 5.01, then 5.0.
                    Speed += cameraOffsetStep;
                }

                else
                {
                    Speed = max_speed;
                }
            }

            else if (Input.GetAxis("Horizontal") < 0.0f)
            {
               if (camera._horizontal_x_offset < maxCameraOffsetX)
                {
                    camera.MoveHorizontalOffset(cameraOffsetStep);
                }

                if (Speed > min_speed)
                {
                    Speed -= cameraOffsetStep;
                }

                else
                {
                    Speed = min_speed;
                }
            }

            else
            {
                if (camera._horizontal_x_offset > camera._orig_horizontal_x_offset)
                {
                    camera.MoveHorizontalOffset(cameraOffsetStep * -1.0f);
                }
                else if (camera._horizontal_x_offset < camera._orig_horizontal_x_offset)
                {
                    camera.MoveHorizontalOffset(cameraOffsetStep);
                }
    
                // With no input speed moves one step toward normal_speed each frame; exactly at
                // normal_speed it rises, so 4.0 becomes 4.02 and then drops back to 4.0.
                if (Speed > normal_speed)
                {
                    Speed -= cameraOffsetStep;
                }

                else
                {
                    Speed += cameraOffsetStep;
                }
            }
        }
        

		// Finds the first child renderer whose current sprite name exists in subSprites and passes
		// that sprite to SetNewSprite; GetComponentsInChildren is queried again on each pass.
		for (var index = 0; index < GetComponentsInChildren<SpriteRenderer>().Length; index++)
        {
            SpriteRenderer spriteRender = GetComponentsInChildren<SpriteRenderer>()[index];
            string spriteName = spriteRender.sprite.name;
            Sprite thisSprite = System.Array.Find(subSprites, item => item.name == spriteName);
            if (thisSprite){
                this.SetNewSprite(thisSprite);
			    break;
            }
        }
			
	}
	
	/**
		Manage collision
	*/

	override protected void OnCollisionEnter2D (Collision2D collision)
	{
		string tag = collision.gameObject.transform.tag;
		
		// Contacts with the player's own board are ignored.
		if (tag == "player_board") {
		} else if (tag == "ground") {
			if(GroundAffected && currentState != Player_behaviour.DIE){
				SetState (DIE);
			}
		} else if (tag.Contains("enemy")) {
			if(!collision.transform.GetComponent<InteractGameObject>().Dead && !GodMode){
				HitPlayer(collision.transform.GetComponent<General_enemy_behaviour>().HitAmount);
			}
		}
		

		// In DIE every contact stops the body and raises dust 0.2 units below the blood emitter,
		// which lets FixedUpdate run the landing effects.
		if (currentState == DIE) {
			Rigidbody.velocity = Vector2.zero;
			this.LastGroundTouchedObject = collision.gameObject;
            Vector2 newPos = new Vector2(transform.position.x, bloodEmitter.position.y - 0.2f);
            Instantiate(dustParticles, newPos, this.transform.rotation);
		}
	}
	
	override protected void OnCollisionStay2D (Collision2D collision)
	{
	}

	/// <summary>
	/// Once per kickflip, re-armed by SetState(KICKFLIP), after the kickflip clip finishes, player
	/// and board are pushed down: with jumpPwr 240 and ollieForce 2.3, still dropping uses 0.6 for
	/// 331.2, otherwise 0.8 for 441.6.
	/// </summary>
	private void ManageKickflipStomp () {
		if (!kickflipStompDone) {
				if (Animator.GetCurrentAnimatorStateInfo (0).IsName("kickflip")) {
					if (Animator.GetCurrentAnimatorStateInfo (0).normalizedTime >= 1.0f) {
						if (Rigidbody.velocity.y < -0.1f) {
							kickflipStompForceVar = 0.6f;
						} else {
							kickflipStompForceVar = 0.8f;
						}
	
						AddForce (Vector2.down, jumpPwr * ollieForce * kickflipStompForceVar);
						this.board.AddForce (Vector2.down, jumpPwr * ollieForce * kickflipStompForceVar);
						kickflipStompDone = true;
					}
				}
		}
	}

	/// <summary>
	/// Counts physics steps and removes healthRemoveAmount each time the count reaches the current
	/// FPSCounter.FPS.
	/// </summary>
	private void ManageHealthTime () {
		if (!this.LevelManager.LevelEnded) {
			removeHealthTimer++;
			if (removeHealthTimer >= this.LevelManager.FPSCounter.FPS) {
				removeHealthTimer = 0;
				RemoveHealth (healthRemoveAmount);
			}
		}
	}

    /// <summary>
    /// Subtracts only while health is above MIN_HEALTH and does not clamp, so 1 health minus a hit
    /// of 10 leaves -9, and later calls do nothing.
    /// </summary>
    public void RemoveHealth(int amount)
    {
		if (health > MIN_HEALTH) {
            health -= amount;
        }
    }

    /// <summary>
    /// Adds only while below MAX_HEALTH without clamping, so 99 plus 5 gives 104.
    /// </summary>
    public void AddHealth(int amount)
    {
		if (health < MAX_HEALTH) {
            health += amount;
        }
    }

    public void AddScore(int amount)
    {
        score += amount;
    }

    /// <summary>
    /// Clamps the meter to 0 to 5: 4 + 3 gives 5, 1 - 3 gives 0.
    /// </summary>
    public void AddRemoveSpecial(int amount)
    {
        specialMeterAmount += amount;
        if (specialMeterAmount <= 0)
        {
            specialMeterAmount = 0;
        }
        else if (specialMeterAmount >= MAX_AMOUNT_SPECIAL)
        {
            specialMeterAmount = MAX_AMOUNT_SPECIAL;
        }
    }

	/// <summary>
	/// Coroutine that waits for the end of the frame, then refills health, empties the meter and
	/// returns to IDLE; the state change has no effect while moveOn is false.
	/// </summary>
	public IEnumerator Revive(){ 
		yield return new WaitForEndOfFrame();
		
		Health = MAX_HEALTH;
		specialMeterAmount = 0;
		
		SetState (IDLE);

        hit = false;
        deadStop = false;

	}

    /// <summary>
    /// A nonfatal hit flashes the player, resets the score multiplier to 1 and schedules
    /// UnHitPlayer after MAX_HIT_TIMER seconds; a fatal one goes straight to DIE with hit left set
    /// until Revive.
    /// </summary>
    public void HitPlayer(int hitAmount)
    {
        if (!hit)
        {
            hit = true;
            RemoveHealth(hitAmount);
            ActionManager.Instance.SendAction(new ActionPlayerHit(Time.time));
			if (health > 0) {
				blinker.Flashing = true;
				scoreManager.MultiplierValue = 1;
				StartCoroutine (StartHitPlayer (MAX_HIT_TIMER));
                SoundManager.Instance.playSound(hitSound);
			} else {
				SetState(Player_behaviour.DIE);
			}
        }
    }

	/// <summary>
	/// WaitForSeconds runs on scaled time, so 0.2 seconds at scale 0.2 lasts about one real second
	/// before the scale returns to 1.0.
	/// </summary>
	private IEnumerator SlowMotion(float amount, float time){
		Time.timeScale = amount;
		yield return new WaitForSeconds(time);
		Time.timeScale = 1.0f;
	}

	private IEnumerator StartHitPlayer(float delay)
    {
        yield return new WaitForSeconds(delay);
        UnHitPlayer();
    }

    public void UnHitPlayer()
    {
        hitTimer = 0;
        hit = false;
		blinker.Flashing = false;
    }

	/// <summary>
	/// Keeps player and board pointing at the same powerup.
	/// </summary>
	public void SetActivePowerup(PowerupAbs p){
		activePowerup = p;
		Board.ActivePowerup = p;
	}

	public void SetAnimation (string animationName) {
		Animator.CrossFade (animationName, transitionDuration);
	}

	private void ManagePowerup(){
		// The power-up ends once its jump comes down.
		if (getIsFalling()) {
			DeactivatePowerup();
			SetState(Player_behaviour.FALL);
		}
	}

	/// <summary>
	/// Near means within 0.5 units, widened to 1.5 when the board's rotation is 180 or more; at
	/// rotation 200 and distance 1.0 the player is near.
	/// </summary>
	public bool IsFarFromBoard(){
		float distance = Vector2.Distance (this.transform.position, this.board.transform.position);
		float boardMax = 0.5f;
		if (this.board.Rigidbody.rotation >= 180.0f) {
			boardMax = 1.5f;
		}

		return distance > boardMax;
	}

	/// <summary>
	/// Acts only during the kickflip clip: an active powerup fires its shoe effect, otherwise a
	/// player near the board does a melon ollie.
	/// </summary>
	private void DoOllieMelon () {
		if (Animator.GetCurrentAnimatorStateInfo (0).IsName("kickflip")) {
			if (activePowerup) {
				this.activePowerup.ActivatePowerupShoe ();
			} else {
				if(currentState != OLLIE_MELON && !IsFarFromBoard()){
					SetState (Player_behaviour.OLLIE_MELON);
				}
			}
		}
	}

	public void Rotate(float rot){
		this.Rigidbody.rotation = rot;
	}

	public void DeactivatePowerup(){
		if (activePowerup) {
			activePowerup.DeactivatePowerup();
		}
	}

    /// <summary>
    /// Runs the entry effects of a state each time it is called, even for the current state, so
    /// callers check currentState first; while moveOn is false the call does nothing.
    /// </summary>
    public override void SetState(int newState)
    {
		if (moveOn) {
			currentState = newState;

			if (currentState == IDLE) {
				Dead = false;
				idle.activateIdleState (this);
			} else if (currentState == SKATE) {
				this.lastGrounded = new Vector2(this.transform.position.x, this.transform.position.y);
				this.onAir = false;
				
				SetAnimation ("skating");
				this.board.SetState(SKATE);
				SoundManager.Instance.playSound(platformSound);
				ActionManager.Instance.SendAction(new ActionSkate(Time.time));
			} else if (currentState == CROUCH) {
				SetAnimation ("crouching");
				this.board.SetState(CROUCH);
				ollieForce = 1.0f;
				crouchTime = 0;
			} else if (currentState == OLLIE) {
				this.lastGrounded = new Vector2(this.transform.position.x, this.transform.position.y);
				this.onAir = true;
				SetAnimation ("ollie");
				this.board.SetState(OLLIE);
				// Vertical speed is cleared before the push so jump height depends only on the
				// charge: at full charge the player gets 240 * 2.3 * 0.8 = 441.6 and the board
				// 496.8.
				Rigidbody.velocity = Vector2.zero;
				AddForce (Vector2.up, jumpPwr * ollieForce * 0.8f);
				this.board.AddForce(Vector2.up, jumpPwr * ollieForce * 0.9f);
				SoundManager.Instance.playSound(ollieSound);
				ActionManager.Instance.SendAction(new ActionOllie(Time.time));
				
				if(ollieForce >= Player_behaviour.MAX_OLLIE_FORCE){
					ActionManager.Instance.SendAction(new ActionHighOllie(Time.time));
				}
			} else if (currentState == FALL) {
				this.onAir = true;
				SetAnimation ("falling");
				this.board.SetState (FALL);
			} else if (currentState == KICKFLIP) {
				SetAnimation ("kickflip");
				// Board flip and the kickflip action happen only when near the board; the
				// animation, sound and stomp happen either way.
				if(!IsFarFromBoard()){
					this.board.SetState (KICKFLIP);
					ActionManager.Instance.SendAction(new ActionKickflip(Time.time));
				}
				kickflipStompDone = false;
                SoundManager.Instance.playSound(kickflipSound);
			} else if (currentState == DIE) {
                blinker.Flashing = false;
                Rotate (0);
				Dead = true;
				SetAnimation ("die");
				this.board.SetState (DIE);
				// Player and board stop colliding so the body falls apart from the board.
				Physics2D.IgnoreCollision(this.board.GetComponent<Collider2D>(), GetComponent<Collider2D>());
				if(activePowerup){
					activePowerup.DeactivatePowerup();
				}
				
				if(SoundManager.Instance.BackgroundMusic){
					SoundManager.Instance.BackgroundMusic.Destroy();
				}
				ActionManager.Instance.SendAction(new ActionDie(Time.time));
				StartCoroutine(SlowMotion(0.2f, 0.2f));
			} else if (currentState == GRIND) {
			
				SetAnimation ("grind");
				this.board.SetState (GRIND);
				SoundManager.Instance.playSound(railSound);
				ActionManager.Instance.SendAction(new ActionGrind(Time.time));
			} else if (currentState == GRIND_CROUCH) {
				crouchTime = 0;
				ollieForce = 1.0f;
			
				SetAnimation ("grind_crouch");
				this.board.SetState (GRIND);
			} else if(currentState == GRIND_ANGLE){
				
				SetAnimation ("grind_angle");
				SoundManager.Instance.playSound(railSound);
				ActionManager.Instance.SendAction(new ActionGrind(Time.time));
			} else if (currentState == CROUCH_RAIL_ANGLE) {
				SetAnimation ("crouch_angle");
				this.board.SetState (GRIND_CROUCH);
				ollieForce = 1.0f;
				crouchTime = 0;
			} else if (currentState == OLLIE_MELON) {
					
				this.lastGrounded = new Vector2(this.transform.position.x, this.transform.position.y);
				this.onAir = true;
				Rebounded = false;
				
				SetAnimation ("ollie_melon");
				this.board.SetState(8);
				Rigidbody.velocity = Vector2.zero;
				// The melon jump uses a fixed 300 force for player and board, independent of
				// crouch charge.
				AddForce (Vector2.up, melonPwr);
				this.board.AddForce(Vector2.up, melonPwr);
				
				ActionManager.Instance.SendAction(new ActionMelon(Time.time));
			} else if (currentState == SUPERPOWER) {
				this.superPower.ShootSuperPower(this);
				this.board.SetState (SUPERPOWER);
				ollieForce = 1.0f;
				// Firing the superpower empties the special meter.
				specialMeterAmount = 0;
			} else if (currentState == POWERUP ) {
				Rebounded = false;
				
				this.Board.SetState(CROUCH_RAIL_ANGLE);
			} else if (currentState == TIMEOUT) {
				SetAnimation ("timeout");
                this.setBoardNoClipping(true);
				this.GroundAffected = false;
				Rigidbody.velocity = Vector2.zero;
				this.Board.SetState (OLLIE_MELON);
				this.Dead = true;
				
				// Moves the object to layer 11, the value of the CROUCH_RAIL_ANGLE constant.
				this.gameObject.layer = CROUCH_RAIL_ANGLE;
				this.LevelManager.PlayerIsDead();
				if(SoundManager.Instance.BackgroundMusic){
					SoundManager.Instance.BackgroundMusic.Destroy();
				}

				ActionManager.Instance.SendAction(new ActionDie(Time.time));
			}
		}
    }
    public float Speed
    {
        get { return speed; }
        set { speed = value; }
    }

    public int GetState()
    {
        return currentState;
    }

	public bool getIsFalling(){
		// Threshold -0.1, looser than the -0.5 FixedUpdate uses to enter FALL.
		return Rigidbody.velocity.y < -0.1;
	}

    public void setJumpPower(float newVal)
    {
        jumpPwr = newVal;
    }

    public bool OnAir
    {
        get { return onAir; }
        set { onAir = value; }
    }

    public bool OnGround
    {
        // Ground contact is read from the board, not the player.
        get { return this.board.OnGround; }
    }

	public bool Rebounded
	{
		get { return rebounded; }
		set { rebounded = value; }
	}

	public bool GroundAffected
	{
		get { return groundAffected; }
		set { groundAffected = value; }
	}

    public Board_behaviour Board
    {
        get { return this.board; }
    }

    public float JumpPwr
    {
        get { return jumpPwr; }
        set { jumpPwr = value; }
    }

    public Vector2 LastGrounded
    {
        get { return lastGrounded; }
        set { lastGrounded = value; }
    }

    public float OllieForce
    {
        get { return ollieForce; }
        set { ollieForce = value; }
    }

    public bool CanOllie
    {
        get { return canOllie; }
        set { canOllie = value; }
    }

    public bool GodMode
    {
        get { return godMode; }
        set { godMode = value; }
    }

	public PowerupAbs ActivePowerup{
		get{ return activePowerup; }
	}

    public int ChangeLayer
    {
        // Reads and writes the SpriteRenderer sorting order on this object, not its physics layer.
        get { return GetComponent<SpriteRenderer>().sortingOrder; }
        set { GetComponent<SpriteRenderer>().sortingOrder = value; }
    }

    public bool MoveOn
    {
        get { return moveOn; }
        set { moveOn = value; }
    }

	public int Health
	{
		get { return health; }
		// Setter does no clamping, unlike AddHealth and RemoveHealth.
		set { health = value; }
	}

    public bool Hit
    {
        get { return hit; }
        set { hit = value; }
    }

    public int SpecialMeterAmount
    {
        // Read-only; the meter changes through AddRemoveSpecial or is reset by SUPERPOWER and
        // Revive.
        get { return specialMeterAmount; }
    }

	public Blinker Blinker
	{
		get{ return blinker;}
	}

    public int Score
    {
        get { return score; }
    }
}
