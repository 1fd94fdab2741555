/*
 * Closing tutorial step with no progress checks; once its text has been shown, it waits three
 * seconds and then ends, disabling the player every frame from then on.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class TutorialEnd : TutorialStepAbstract {

    private bool tutorialOver = false;

    public override void CheckProgress(ActionPerformed actionReceived){
    }

    void Update(){
        if(this.textShown)
        {
            StartCoroutine(ReadTime());
            // Cleared so the wait coroutine starts only once.
            this.textShown = false;
            this.tutorialOver = true;
        }
        if(tutorialOver)
        {
            DisablePlayer();
        }
    }

    private IEnumerator ReadTime()
    {
        yield return new WaitForSeconds(3.0f);
        this.OnEnd();
    }

}
