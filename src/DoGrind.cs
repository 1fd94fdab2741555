/*
 * Tutorial step that lists skate, grind, skate as its actions and, once started, spawns a rail
 * every five seconds while the player is moving.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class DoGrind : TutorialStepAbstract {

    public tutorial_railSpawner railSpawner;

    public override void Start()
    {
        base.Start();
        this.actionsToDo.Add("skate");
        this.actionsToDo.Add("doGrind");
        this.actionsToDo.Add("skate");
    }
    public override void OnInit()
    {
       base.OnInit();
       StartCoroutine(SpawnRail());
       OnReset();
    }

    protected IEnumerator SpawnRail()
    {
        // The loop checks again after each wait, so rails stop once actionsToDo holds no "doGrind"
        // entry.
        while(this.actionsToDo.Contains("doGrind")){
            yield return new WaitForSeconds(5.0f);
            if(player.MoveOn){
                railSpawner.SpawnRail();
            }
        }
    }
}
