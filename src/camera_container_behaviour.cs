using UnityEngine;
///
/// el container de la camara, se encarga de mover la camara cuando el player se mueve
/// el container se mueve en X solo en caso de que el player si lo haga

public class camera_container_behaviour : MonoBehaviour
{
    // Referencia a la camara
    Transform camera;
	LevelManager levelManager;

    void Start()
    {
        // Asigno la referencia de la camara
        camera = transform.FindChild("Main Camera").transform;
		levelManager = GameObject.Find ("LevelManager").GetComponent<LevelManager>();
    }

    /// <summary>
    /// Copies only the camera's x, so the container moves sideways with it. This stops once the
    /// level ends.
    /// </summary>
    void FixedUpdate()
    {
		if (!levelManager.LevelEnded) 
        {
			// muevo el container en X
			transform.position = new Vector3(camera.position.x, transform.position.y, transform.position.z);


        }
    }
}
