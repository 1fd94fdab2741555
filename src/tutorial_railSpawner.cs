/*
 * Tutorial rail spawner without a timer: each SpawnRail call clones the first or second rail
 * prefab at its position.
 */
using UnityEngine;
///
/// Funcion encargada de spawnear rails en el tutorial
/// 

public class tutorial_railSpawner : generic_spawner
{
    public GameObject[] subSprites = new GameObject[3];
    protected override void Start () {
        base.Start();
    }

    protected override void Update()
    {
    }

    protected override void Spawn()
    {
        // Random.Range(0,2) yields 0 or 1.
        GameObject obj = subSprites[Random.Range(0,2)];

        Instantiate(obj, transform.position, Quaternion.identity);
    }

    public void SpawnRail() {
        Spawn();
    }
}
