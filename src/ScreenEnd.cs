/*
 * Trigger at the edge of the play area that keeps the scenery scrolling and clears out whatever
 * passes it. When a ground or building segment's spawn trigger touches it, the whole segment is
 * cloned at its spawn_location child. The clone carries the same trigger, so the chain of segments
 * keeps going. Destroy triggers remove their segment. Enemies, clouds and trees are taken off
 * LevelManager's list and destroyed. Pickups lose their particles first, and foreground items are
 * simply destroyed.
 */
using UnityEngine;
///
/// Funcion encargada de monitorear y destruir cualquier objeto que sobrepase el inicio de la pantalla
/// 

public class ScreenEnd : MonoBehaviour {
	private GameObject[] stageObjects;
	private LevelManager levelManager;
	// Use this for initialization
	void Start () {
		levelManager = GameObject.Find ( "LevelManager" ).GetComponent<LevelManager> ();
	}

	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter2D(Collider2D other)
	{
		string tag=other.gameObject.tag;

		GameObject thisGameObject = other.gameObject;

		if( tag == ("spawn_trigger_ground"))
		{
			// The trigger and the spawn location are siblings under the segment root, so the clone
			// is the full segment placed at that point.
			Transform spawnLocation = thisGameObject.transform.parent.Find("spawn_location_ground");
			GameObject newCopy = Instantiate(thisGameObject.transform.parent.gameObject, spawnLocation.position, Quaternion.identity);
			newCopy.transform.SetParent (levelManager.GameplayLayer.transform);
		}

		if( tag == ("spawn_trigger_backBuildings"))
		{
			// Building copies go under the layer container found by name, which keeps their draw
			// order; ground copies go under the gameplay layer.
			Transform theCopiedObjectsContainer = GameObject.Find("3 - background_buildings").transform;
			Transform spawnLocation = thisGameObject.transform.parent.Find("spawn_location_backBuildings");
			GameObject newCopy = Instantiate(thisGameObject.transform.parent.gameObject, spawnLocation.position, Quaternion.identity);
			newCopy.transform.SetParent (theCopiedObjectsContainer);
		}

		if( tag == ("spawn_trigger_frontBuildings"))
		{
			Transform theCopiedObjectsContainer = GameObject.Find("4 - front_buildings").transform;
			Transform spawnLocation = thisGameObject.transform.parent.Find("spawn_location_frontBuildings");
			GameObject newCopy = Instantiate(thisGameObject.transform.parent.gameObject, spawnLocation.position, Quaternion.identity);
			newCopy.transform.SetParent (theCopiedObjectsContainer);
		}

		if( tag == ("destroy_trigger_backBuildings"))
		{
			Destroy( other.gameObject.transform.parent.gameObject );
		}

		if( tag == ("destroy_trigger_frontBuildings"))
		{
			Destroy( other.gameObject.transform.parent.gameObject );
		}

		if( tag == ("destroy_trigger_ground"))
		{
			Destroy( other.gameObject.transform.parent.gameObject );
		}

		if( tag == ("enemy_board") || tag == ("enemy_jock") || tag == ("enemy_britney") || tag == ("cloud") || tag == ("tree"))
		{
			// The enemy component is looked up in the collider's parents, but only the collider's
			// own object is destroyed.
			levelManager.RemoveEnemy( other.GetComponentInParent<General_enemy_behaviour>() );
			Destroy( other.gameObject );
		}

		if( tag == ("pickup_item") )
		{
			if( other.GetComponent<pickupItemAbs>().Particles ){
				other.GetComponent<pickupItemAbs>().DestroyParticles();
			}
			Destroy( other.gameObject );
		}

		if(other.gameObject.tag == ("foreground_item"))
		{
			Destroy( other.gameObject );
		}
	}
}
