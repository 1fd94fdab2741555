/*
 * Tutorial enemy spawner without a timer: each SpawnEnemy call spawns one britney enemy unless the
 * level has ended.
 */
using UnityEngine;

public class enemy_tutorial_spawner : enemy_spawner {

    protected override void Start()
    {
        base.Start();
    }

    protected override void Update()
    {
    }

    protected override void Spawn()
    {
        if (!LevelManager.LevelEnded)
        {
            spawnEnemy("enemy_britney");
        }
    }

    public void SpawnEnemy() { Spawn(); }

}
