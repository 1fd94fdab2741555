/*
 * Moves the game camera each physics step to follow the player taken from LevelManager, keeping it
 * ahead of the player by a horizontal offset. The camera follows vertically only when the player
 * is more than 3 units from the resting height recorded at Start; otherwise it eases back to that
 * height. While the player is at or above y 7.5, the orthographic size grows toward 2 units above
 * its starting size, and below that it shrinks back. A shake applies random offsets for a number
 * of physics steps equal to a third of the FPS reading, then restores the position. None of this
 * runs unless the state is FOLLOWING_PLAYER.
 */
using UnityEngine;
///
/// usado en el objeto  - Main Camera -
/// Centra la camara del juego para que siempre siga al personaje
/// 
public class camera_behaviour : MonoBehaviour {

    public const int STANDING = 0;

    public const int FOLLOWING_PLAYER = 1;

    Player_behaviour _player;

	LevelManager levelManager;
    // Use this for initialization
	void Start () 
    {
		levelManager = GameObject.Find("LevelManager").GetComponent<LevelManager>();
		_player = levelManager.Player;


        // Sets the resting camera height 2.1/2.5 = 0.84 below the starting y, with x including the
        // horizontal offset. For example, a camera starting at y 1 rests at 0.16.
        groundedCameraPos = new Vector3(transform.position.x + _horizontal_x_offset, transform.position.y - _vertical_y_offset/2.5f, transform.position.z);

        camera = GetComponent<Camera>();
        currentSize = camera.orthographicSize;
        // The zoom range starts at the scene's size. A size of 5 gives a range of 5 to 7, which
        // the 0.1 step crosses in 20 physics steps.
        MinZoomOut = currentSize;
        MaxZoomOut = currentSize + 2;
        lastPosPlayerGroundedRecorded = _player.LastGrounded;
        fpsCounter = GameObject.Find("FPSCounter").GetComponent<FPSCounter>();
        
        // Following starts at once. Passing STANDING to SetState freezes movement, zoom and shake.
        SetState(FOLLOWING_PLAYER);

    }

	#region Camera Shake
	[HideInInspector]
	public int shakeMaxTime = 3;
	/// <summary>
	/// Counts the physics steps of the current shake and goes back to 0 when the shake ends.
	/// </summary>
	public int shakeTimer = 0;
	float shakeForce = 0f;
	Vector3 beforeShakePos;
	public bool shaking = false;
	#endregion

    public float _orig_horizontal_x_offset = 2.5f;
    public float _horizontal_x_offset = 2.5f;
    float _vertical_y_offset = 2.1f;
    /// <summary>
    /// Vertical gap from the resting height, in units, beyond which the camera follows the player
    /// on Y.
    /// </summary>
    float separatorThreshold = 3f;
    public float speed = 0.5f;
    public float damping = 0.5f;



    public Vector3 currentVelocity;
    public Vector2 lastPosNotFollowing;
    /// <summary>
    /// Largest distance the camera moves toward its target in one physics step, in units.
    /// </summary>
    float maxDistanceDelta = .25f;
    
    
    Vector2 lastPosPlayerGroundedRecorded;

    Vector3 groundedCameraPos;
    Camera camera;
	void FixedUpdate () 
    {
        if (currentState == FOLLOWING_PLAYER)
        {
			

			// defino las posiciones en donde esta el player
            float x = _player.GetX;
            float y = _player.GetY;

			
            // Measured from the resting height, not from the camera. A player at 4 with a rest of
            // 0.16 gives 3.84, which is above 3, so Y following turns on.
            float dif = Mathf.Abs(y - groundedCameraPos.y);
            
            FollowTargetOnY = dif > separatorThreshold;

            //defino si mi player esta mas alto que 7.5
            float playerY = _player.transform.position.y;

			// At or above 7.5 the view widens, and below it the view narrows back, by one zoomStep
			// per physics step.
			if (playerY >= 7.5f)
            {
                Zoom = true;
            }
            else
            {
                Zoom = false;
            }
                   

            if (Zoom)
            {
                currentSize += zoomStep;
            }
            else 
            {
                currentSize -= zoomStep;
            }

            // At a bound the value is pinned and the camera keeps the last size written, because
            // the size is only assigned while strictly between the bounds.
            if (currentSize >= MaxZoomOut)
            {
                currentSize = MaxZoomOut;
            }
            else if (currentSize <= MinZoomOut)
            {
                currentSize = MinZoomOut;
            }
            else
            {
                camera.orthographicSize = currentSize;
            }
        

			// si es necesario desplazar las camaras en Y
            if (FollowTargetOnY)
            {
				// When the camera is 0.5 or more from the player's y, it moves up to 0.25 per step
				// toward that y and holds its x. When it is closer, it snaps to the player's y and
				// to x plus the offset.
				if (Mathf.Abs (_player.transform.position.y - transform.position.y) >= 0.5f)
                {
                    Vector3 advancedPosition = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, y, transform.position.z), maxDistanceDelta);
					transform.position = Vector3.SmoothDamp(advancedPosition, advancedPosition, ref currentVelocity, damping);
                }
                else
                {                                                            
                    transform.position = new Vector3(x + _horizontal_x_offset, y, transform.position.z);
                }
            }
            else
            {
                float thresholdFinalLimit = groundedCameraPos.y;

                // IDLE pins the camera to the resting height at once. Other states ease
                // back by 0.25 units per step.
                if (_player.GetState() == Player_behaviour.IDLE)
                {
                    transform.position = new Vector3(x + _horizontal_x_offset, thresholdFinalLimit, transform.position.z);              
                }
                else
                {

                    // In states other than IDLE, the camera approaches x plus the offset at the
                    // resting height by at most 0.25 per step in total, so horizontal following is
                    // capped at that rate too.
                    Vector3 advancedPosition = Vector3.MoveTowards(transform.position, new Vector3(x + _horizontal_x_offset, thresholdFinalLimit, transform.position.z), maxDistanceDelta);                    
                    transform.position = Vector3.SmoothDamp(advancedPosition, advancedPosition, ref currentVelocity, damping);
                }



            }

            // The shake runs after the follow move, so each step offsets the freshly placed
            // position. beforeShakePos is taken again on every call, so the final restore goes to
            // the position just before the last offset. With an FPS of 60, the shake ends after 20
            // physics steps.
            if( shaking )
            {
                shakeTimer ++;
                ShakeCameraPrivate();
                if(shakeTimer >= fpsCounter.FPS / 3)
                {
                    shakeTimer = 0;
                    shaking = false;
                    transform.position = beforeShakePos;
                }
            }
        }

        
	}

    bool followTargetOnY = false;
    public bool FollowTargetOnY
    {
        get { return followTargetOnY; }
        set { followTargetOnY = value; }
    }

    bool zoom;

    public bool Zoom
    {
        get { return zoom; }
        set { zoom = value; }
    }

    FPSCounter fpsCounter; 

	/// <summary>
	/// Starts a shake of up to plus or minus force on x and y, which FixedUpdate carries on and
	/// ends. Calling it again during a shake changes the force but leaves shakeTimer as it is.
	/// </summary>
	public void ShakeCamera( float force ){
        shaking = true;
        shakeForce = force;
        ShakeCameraPrivate();
	}

    void ShakeCameraPrivate()
    {
        beforeShakePos = this.transform.position;
        Vector3 currentPos = new Vector3(transform.position.x + Random.Range(shakeForce*-1, shakeForce), transform.position.y + Random.Range(shakeForce * -1, shakeForce), transform.position.z);
        this.transform.position = currentPos;
    }

	/// <summary>
	/// Changes the lead kept ahead of the player, and the follow code uses the new value from the
	/// next physics step. _orig_horizontal_x_offset is left unchanged.
	/// </summary>
	public void MoveHorizontalOffset(float step)
    {
        _horizontal_x_offset += step;
    }
    float MaxZoomOut;
    float MinZoomOut;
    float zoomStep = 0.1f;
    float currentSize;

    int currentState;

    /// <summary>
    /// Accepts any int, but only FOLLOWING_PLAYER turns on the update logic.
    /// </summary>
    public void SetState(int newState)
    {
        currentState = newState;
    }
}
