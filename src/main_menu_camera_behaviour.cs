/*
 * Menu camera shake. Setting Shaking starts it, and each frame moves the camera to a random offset
 * of up to 0.04 from its start position. When the frame count reaches a third of the FPS reading,
 * the camera is restored. FPSCounter must be assigned before a shake begins.
 */
using UnityEngine;

public class main_menu_camera_behaviour : MonoBehaviour {

    // Use this for initialization
	void Start () 
    {
        origPos = transform.position;
	}
	
    public int shakeMaxTime = 3;
    public int shakeTimer = 0;
    Vector3 origPos;
    bool shaking = false;

	void Update () 
    {
        if (shaking)
        {
            shakeTimer++;
            ShakeCamera();

            if (shakeTimer >= FPSCounter.FPS / 3)
            {
                shakeTimer = 0;
                shaking = false;
                transform.position = origPos;
            }
        }
	}

    public void ShakeCamera()
    {
        // Offsets are always taken from origPos, so they never build up from frame to frame.
        transform.position = origPos;
        Vector3 currentPos = new Vector3(transform.position.x + Random.Range(-0.04f, 0.04f), transform.position.y + Random.Range(-0.04f, 0.04f), origPos.z);
        transform.position = currentPos;
    }

    FPSCounter fpsCounter;
    public FPSCounter FPSCounter
    {
        get { return fpsCounter; }
        set { fpsCounter = value; }
    }

    public bool Shaking
    {
        get { return shaking; }
        set { shaking = value; }
    }
}
