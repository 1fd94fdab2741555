/*
 * Tutorial step asking for an ollie between two skate actions; its A prompt plays the tap
 * animation at x -123.5, y 82.
 */
using UnityEngine;
using UnityEngine.UI;

public class DoOllie : TutorialStepAbstract {

    public override void Start()
    {
        base.Start();
        this.actionsToDo.Add("skate");
        this.actionsToDo.Add("doOllie");
        this.actionsToDo.Add("skate");
    }

    public override void ShowAButtonAnim()
    {
        this.aButton.Show(true);
        this.aButton.Play("tapA");
        this.aButton.SetCoordenates(-123.5f,82);
    }
}
