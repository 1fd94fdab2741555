/*
 * Timed spawner that places zero to two clouds on each tick. Each cloud is cloned from a scene
 * cloud after that cloud is given one of the first four sprites in background/clouds. All clouds
 * use one height set in Start. A batch goes to the clouds layer two times in three, and otherwise
 * to the foreground sorting layer.
 */
using UnityEngine;

public class clouds_spawner : generic_spawner
{
    private Sprite[] subSprites;
    private GameObject cloud;

	protected override void Start () {
        base.Start();
        SpawnMax = UnityEngine.Random.Range(2, 4);
        RandomHeight = UnityEngine.Random.Range(1, 5);
        // The final value is 1, so the first batch comes after 30 counted frames.
        SpawnMax = 1;
        subSprites = Resources.LoadAll<Sprite>("background/clouds");
        cloud = GameObject.Find("cloud");
    }

    protected override void Spawn()
    {
        // A value of 0 here sets a wait of zero, so the next counted frame spawns again.
        SpawnMax = UnityEngine.Random.Range(0, 3);
        int layerChoice = UnityEngine.Random.Range(0, 3);

        for (int i = 0; i < SpawnMax; i++)
        {
            int randomSprite = UnityEngine.Random.Range(0, 4);
            cloud.GetComponent<SpriteRenderer>().sprite = subSprites[randomSprite];

            Vector3 factoryPosition = new Vector3(transform.position.x, transform.position.y + RandomHeight, transform.position.z);
            GameObject cloudCopy = Instantiate(cloud, factoryPosition, Quaternion.identity);

            if (layerChoice > 0)
            {
                cloudCopy.transform.SetParent(GameObject.Find("1 - clouds").transform);
            }
            else
            {
                cloudCopy.transform.SetParent(GameObject.Find("6 - foreground").transform);
                cloudCopy.GetComponent<SpriteRenderer>().sortingLayerName = "foreground";
            }
        }
    }
}
