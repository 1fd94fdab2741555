/*
 * Tutorial step asking for an enemy kill and then a melon move between two skate actions; on start
 * it begins enemy spawning and shows the player bars and score panels.
 */
using UnityEngine;
using UnityEngine.UI;

public class KillEnemy : TutorialStepAbstract {


    public GameObject panelPlayerBars;
    public GameObject scoreBars;
    public GameObject scoreCountPanel;

    public override void Start()
    {
        base.Start();
        this.actionsToDo.Add("skate");
        this.actionsToDo.Add("killEnemy");
        this.actionsToDo.Add("doMelon");
        this.actionsToDo.Add("skate");  
    }

    public override void OnInit()
    {
       base.OnInit();
       StartCoroutine(SpawnEnemy());
       panelPlayerBars.SetActive(true);
       scoreBars.SetActive(true);
       scoreCountPanel.SetActive(true);

       OnReset();
    }
}
