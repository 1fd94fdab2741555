using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// A tutorial step: it shows its mission, counts the actions to do in order, shows its completion
/// text and hands on to TutorialManager.
/// </summary>
public abstract class TutorialStepAbstract : MonoBehaviour, ITutorialStep {

    /** @description Its number, equal to its index under TutorialManager. */
    public int step;
    public Player_behaviour player;
    public TutorialButton aButton;
    public TutorialButton bButton;
    public enemy_tutorial_spawner spawner;
    public Text missionText;

    protected List<string> actionsToDo = new List<string>();
    protected JSONNode textsKeys;
    protected string missionTextTitle;
    protected string missionTextCompleteKey;
    protected bool textShown = false;
    protected TutorialManager tutorialManager;

    public virtual void Start()
    {
        tutorialManager = transform.parent.GetComponent<TutorialManager>();
    }

    public int GetStep()
    {
        return step;
    }

    public virtual void OnInit()
    {
        ActionManager.Instance.ActionSent += OnActionReceived;
        textsKeys = tutorialManager.GetNode(step);
        missionTextTitle = ConfigManager.Instance.GetText((string)textsKeys["mission"]);
        missionTextCompleteKey = ConfigManager.Instance.GetText((string)textsKeys["text"]);
        StartCoroutine(ShowText(false));
    }

    /// <summary>
    /// Shows the mission, or the completion text, letter by letter. The text is read after the
    /// first wait.
    /// </summary>
    private IEnumerator ShowText(bool completed)
    {
        missionText.text = "";
        yield return new WaitForSeconds(ConfigManager.SHOW_LETTER_STEP);
        string text = completed ? missionTextCompleteKey : missionTextTitle;
        for (int i = 1; i <= text.Length; i++)
        {
            missionText.text = text.Substring(0, i);
            yield return new WaitForSeconds(ConfigManager.SHOW_LETTER_STEP);
        }
        if (completed)
        {
            OnEnd();
        }
        else
        {
            textShown = true;
            ShowAButtonAnim();
            ShowBButtonAnim();
        }
    }

    public virtual void ShowAButtonAnim()
    {
        aButton.Show(false);
    }

    public virtual void ShowBButtonAnim()
    {
        bButton.Show(false);
    }

    public virtual void OnActionReceived(ActionPerformed action)
    {
        CheckProgress(action);
    }

    /// <summary>
    /// Only the first action still to do counts; once none is left the completion text shows.
    /// </summary>
    public virtual void CheckProgress(ActionPerformed action)
    {
        if (actionsToDo.Count > 0 && actionsToDo[0] == action.GetActionName())
        {
            actionsToDo.RemoveAt(0);
            if (actionsToDo.Count == 0)
            {
                ActionManager.Instance.ActionSent -= OnActionReceived;
                aButton.Show(false);
                bButton.Show(false);
                StartCoroutine(ShowText(true));
            }
        }
    }

    /// <summary>
    /// Each step starts with a full clock.
    /// </summary>
    public void OnReset()
    {
        player.Health = Player_behaviour.MAX_HEALTH;
    }

    protected virtual IEnumerator SpawnEnemy()
    {
        while (this.actionsToDo.Contains("killEnemy"))
        {
            yield return new WaitForSeconds(5.0f);
            if (player.MoveOn)
            {
                spawner.SpawnEnemy();
            }
        }
    }

    public void DisablePlayer()
    {
        player.MoveOn = false;
    }

    public void OnEnd()
    {
        ActionManager.Instance.ActionSent -= OnActionReceived;
        tutorialManager.OnEndedStep(this);
    }
}
