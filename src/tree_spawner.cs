/*
 * Timed spawner that clones one of the first four tree prefabs at its position every 240 or 270
 * counted frames.
 */
using UnityEngine;

public class tree_spawner : generic_spawner
{
    public GameObject[] subSprites = new GameObject[5];
    int treeWidth = 194;

	protected override void Start () {
        base.Start();
        SpawnMax = UnityEngine.Random.Range(8,10);
    }
    protected override void Spawn()
    {
        // Sets the next wait to 8 or 9, chosen again after each tree.
        SpawnMax = UnityEngine.Random.Range(8, 10);
        int randomSprite = UnityEngine.Random.Range(0, 4);

        GameObject tree = subSprites[randomSprite];

        Instantiate(tree, transform.position, Quaternion.identity);

    }
}
