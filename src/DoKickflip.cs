/*
 * Tutorial step asking for a kickflip between two skate actions, with a tapped-A prompt shown at x
 * 16.6, y 82.
 */
using UnityEngine;
using UnityEngine.UI;

public class DoKickflip : TutorialStepAbstract {

    public override void Start()
    {
        base.Start();
        this.actionsToDo.Add("skate");
        this.actionsToDo.Add("doKickflip");
        this.actionsToDo.Add("skate");
    }

    public override void ShowAButtonAnim()
    {
        this.aButton.Show(true);
        this.aButton.Play("tapA");
        this.aButton.SetCoordenates(16.6f,82);
    }
}
