/*
 * At start, if the obstacles layer exists, places skaterAmount skaters chosen from
 * possibleSkaters. Each sits at this object's x and its prefab's own y, and about one in three is
 * flipped.
 */
using UnityEngine;

public class skaterTutorial_spawner : MonoBehaviour {

    public GameObject[] possibleSkaters;
    public int skaterAmount;
    // Use this for initialization
    void Start () {


        if (GameObject.Find("5 - game_obstacles"))
        {
            int lastRandom = -1;
            for (int i = 0; i < skaterAmount; i++)
            {
                int skaterIndex = Random.Range(0, possibleSkaters.Length);
                int mirrorRoll = Random.Range(0, 3);
                // Rerolls until the pick differs from the previous one. With only one choice,
                // repeats are allowed, which prevents an endless loop.
                while (lastRandom == skaterIndex && possibleSkaters.Length > 1)
                {
                    skaterIndex = Random.Range(0, possibleSkaters.Length);
                }
                lastRandom = skaterIndex;

                Vector2 pos = new Vector2(transform.position.x, possibleSkaters[skaterIndex].transform.position.y);
                GameObject skater = Instantiate(possibleSkaters[skaterIndex], pos, Quaternion.identity);
                if (mirrorRoll == 0)
                {
                    skater.GetComponent<SpriteRenderer>().flipX = true;
                }
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
	}
}
