using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class DoSpecial : TutorialStepAbstract {

	private string selected = "_";
	private float bXpos = -238f;
	
	public override void Start()
    {
        base.Start();

        // Text keys get a per-character suffix, e.g. "_" plus the lowercased player object name.
        selected += this.player.gameObject.name.ToLower();

        this.actionsToDo.Add("skate");
        this.actionsToDo.Add("doSpecial");
        this.actionsToDo.Add("specialKill");
        this.actionsToDo.Add("skate");
    }

    public override void OnInit()
    {
       base.OnInit();
       OnReset();
       // The mission and completion texts use the key plus the suffix, so each character needs its
       // own entries.
       missionTextTitle = ConfigManager.Instance.GetText((string)textsKeys["mission"]+selected);
       missionTextCompleteKey = ConfigManager.Instance.GetText((string)textsKeys["text"]+selected);

       StartCoroutine(SpawnEnemy());
       // Starts the step with a full meter so the move can be tried at once.
       player.AddRemoveSpecial(Player_behaviour.MAX_AMOUNT_SPECIAL);
    }

    public override void ShowBButtonAnim()
    {
        this.bButton.Show(true);
        this.bButton.Play("tapB");
        this.bButton.SetCoordenates(bXpos,82);
    }

    public override void OnActionReceived(ActionPerformed action)
    {
        base.OnActionReceived(action);
        Debug.Log(action.GetActionName());
        // Every received action fills the meter again, so a failed attempt never leaves the player
        // without special.
        player.AddRemoveSpecial(Player_behaviour.MAX_AMOUNT_SPECIAL);
    }

    protected override IEnumerator SpawnEnemy()
    {
        // Enemies keep spawning until "specialKill" is removed from actionsToDo.
        while(this.actionsToDo.Contains("specialKill")){
            yield return new WaitForSeconds(5.0f);
            if(player.MoveOn){
                spawner.SpawnEnemy();
            }
        }
    }
}
