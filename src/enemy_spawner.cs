/*
 * Timed spawner that, while the level is running, clones either a jock or a britney enemy at its
 * own position with even odds and registers the copy with LevelManager. The templates are existing
 * scene objects found by tag, so a spawn is skipped when no object carries that tag.
 */
using UnityEngine;
using System;

public class enemy_spawner : generic_spawner {

    protected override void Start()
    {
        base.Start();
        SpawnMax = UnityEngine.Random.Range(4, 7);
		RandomHeight = UnityEngine.Random.Range (1, 3);
	}

    // Update is called once per frame
    protected override void Update () {
        base.Update();
    }

    protected override void Spawn()
    {
        if (!LevelManager.LevelEnded)
        {
			// Range's upper bound is exclusive for ints, which gives 0 or 1.
			int spawnWhat = UnityEngine.Random.Range(0, 2);

            switch (spawnWhat)
            {
                case 0:
                    spawnEnemy("enemy_jock");
                    break;
                case 1:
                    spawnEnemy("enemy_britney");
                    break;
            }
        }
	}

	protected virtual void spawnEnemy( string tagName ){

		GameObject enemy =  GameObject.FindWithTag (tagName);

		if (enemy) {

			General_enemy_behaviour genEnemy = enemy.GetComponent<General_enemy_behaviour> ();

			General_enemy_behaviour enemyCopy = Instantiate (genEnemy, transform.position, Quaternion.identity);

			LevelManager.AddEnemy (enemyCopy);
		} 
	}

	/// <summary>
	/// Clones the tagged board 0 to 4 units above the spawner, turns half of the copies 90 degrees,
	/// and sets the next wait to a value from 3 to 6.
	/// </summary>
	private void spawnBoard(){
		SpawnMax = UnityEngine.Random.Range (3, 7);
		RandomHeight = UnityEngine.Random.Range (0, 5);
		GameObject daBoard = GameObject.FindWithTag ("enemy_board");
		Vector3 factoryPosition = new Vector3(transform.position.x, transform.position.y + RandomHeight, transform.position.z);
		GameObject boardCopy = Instantiate(daBoard, factoryPosition, Quaternion.identity);
		
		int rot = UnityEngine.Random.Range (0, 2);
		if (rot == 1) {
			boardCopy.transform.Rotate (Vector3.forward * 90f);
		}
	}
}
