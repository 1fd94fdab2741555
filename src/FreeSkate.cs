/*
 * Tutorial step whose only listed action is the level end; on start it activates the free-skate
 * container and moves it under the obstacles layer.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeSkate : TutorialStepAbstract {

    public GameObject freeSkateContainer;
    public GameObject obstaclesLayer;

    public override void Start()
    {
        base.Start();
        this.actionsToDo.Add("levelEnd");
    }

    public override void OnInit()
    {
       base.OnInit();
       freeSkateContainer.SetActive(true);    
       
       freeSkateContainer.transform.SetParent(obstaclesLayer.transform);

       OnReset();
    }
}
