using UnityEngine;
///
/// - table spawner - define el tipo de item que va a ser spawneado
/// 

public class foreground_spawner : generic_spawner
{
	/// <summary>
	/// Needs six entries, because Spawn picks an index from 0 to 5.
	/// </summary>
	public GameObject[] subSprites = new GameObject[6];

	protected override void Start () {
		base.Start();
        SpawnMax = UnityEngine.Random.Range(5, 8);
    }
    protected override void Spawn()
    {
        // The next item comes after 240 or 270 frames.
        SpawnMax = UnityEngine.Random.Range(8, 10);
        int randomSprite = UnityEngine.Random.Range(0, 6);

        GameObject theObject = subSprites[randomSprite];

        Instantiate(theObject, transform.position, Quaternion.identity);

	}
}
