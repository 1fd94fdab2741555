using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class TutorialManager : MonoBehaviour {
   
    
    /** @description array of all Tutorial steps included in the scene. */
    private ITutorialStep[] stepsInScene;
    /** @description Current step that is played in the scene. */
    private int m_CurrentStep = 0;
    /** @description Tutorial keytext node taken from resource file. */
    private string tutorialKeyTexts;
    /** @description Tutorial JSON node taken from resource file. */
    private JSONArray tutorialNodesText;

    public LevelManager levelManager;

    void Awake()
    {
        ConfigManager.Instance.DefineConfigurations();
        this.FindSteps();
    }

    void Start(){
        // Even a zero wait yields until a later frame. By then the texts below are parsed and
        // every step's Start has filled its actions before the first OnInit.
        StartCoroutine(DelayStart());
        this.tutorialKeyTexts =  JSONLoader.LoadResourceTextfile("json/tutorial");
        var tutorialJson = JSON.Parse(this.tutorialKeyTexts);
        this.tutorialNodesText = tutorialJson["steps"].AsArray;
        
        //avoid level end
        levelManager.LevelBegun = true;
        // The player cannot die and the level is not ended by death.
        levelManager.StayInLevelAfterDead = true;
        levelManager.Player.GodMode = true;
    }

    void Update()
    {
    }

    /**
    * @description Retrieves the JSON node with the value of the number param.
    * @param num int value to find the node specified. The number represents the step of the tutorial.
    * @return JSONNode with the value.
    */
    public JSONNode GetNode(int num)
    {
        // Manage game calls without activating ConfigManager
        if(ConfigManager.Instance == null) ConfigManager.Instance.DefineConfigurations();

        for (int i=0; i < this.tutorialNodesText.Count; ++i){
            // Steps are matched by their "number" field, not by array position. A non-numeric
            // value makes int.Parse throw.
            if( int.Parse(this.tutorialNodesText[i]["number"]) == num){
                return this.tutorialNodesText[i];
            }
        }
        return null;
    }
    private IEnumerator DelayStart()
    {
        yield return new WaitForSeconds(0.0f);
        this.OnEndedStep(null);
    }

    public void OnEndedStep(ITutorialStep stepEnded){
        if(stepEnded != null)
        {
            // The next index comes from GetStep(), so each step's number must equal its index in
            // stepsInScene. A null step starts step 0.
            m_CurrentStep = stepEnded.GetStep() + 1;
        }
   		if(m_CurrentStep < stepsInScene.Length)
        {
   			stepsInScene[m_CurrentStep].OnInit();
   		}

   		else //is the end
   		{
   			// Past the last step, the level is ended.
   			levelManager.LevelEnded = true;
            levelManager.ProcessAfterRunEnded();
   		}
   	}

    private void FindSteps()
    {
        // Inactive children are included. Hierarchy order sets the step order.
        stepsInScene = gameObject.GetComponentsInChildren<ITutorialStep>(true);
    }
}
