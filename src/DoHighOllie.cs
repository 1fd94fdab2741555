/*
 * Tutorial step asking for a high ollie between two skate actions, with a held-A prompt shown at x
 * -118.3, y 82.
 */
using UnityEngine;
using UnityEngine.UI;

public class DoHighOllie : TutorialStepAbstract {

    public override void Start()
    {
        base.Start();
        this.actionsToDo.Add("skate");
        this.actionsToDo.Add("doHighOllie");
        this.actionsToDo.Add("skate");
    }

    public override void ShowAButtonAnim()
    {
        this.aButton.Show(true);
        this.aButton.Play("holdA");
        this.aButton.SetCoordenates(-118.3f,82);
    }
}
