/*
 * Checks the tutorial scene: the configured texts per language, which action moves the mission on,
 * and a full scripted run whose mission texts, button prompts, actions and final scene state are
 * recorded frame by frame and compared.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The tutorial scene and the texts it shows.</summary>
public class TutorialTests : GameTest
{
    [Fact]
    public void ConfigManagerGivesTheLanguagesTextsAndNopeForAMissingKey()
    {
        Start(0);
        ConfigManager.Instance.DefineConfigurations();
        Assert.Equal("Tap A to ollie.", ConfigManager.Instance.GetText("tutorial_ollie"));
        // A key with no text gives "nope"; setting lang and defining again switches to the Spanish
        // texts.
        Assert.Equal("nope", ConfigManager.Instance.GetText("no_such_key"));
        ConfigManager.Instance.lang = "es";
        ConfigManager.Instance.DefineConfigurations();
        Assert.Equal("Toca A para un ollie.", ConfigManager.Instance.GetText("tutorial_ollie"));
    }

    [Fact]
    public void OnlyTheFirstActionStillToDoCounts()
    {
        Start(2);
        Run("40");
        Text mission = GameObject.Find("missionText").GetComponent<Text>();
        Assert.Equal("Tap A to ollie.", mission.text);
        // None of these four moves the text on within 5 frames; only the skate sent after them
        // does, and its text is shown within 22 frames.
        foreach (ActionPerformed action in new ActionPerformed[] { new ActionOllie(0), new ActionSkate(0), new ActionSkate(0), new ActionOllie(0) })
            ActionManager.Instance.SendAction(action);
        Run("5");
        Assert.Equal("Tap A to ollie.", mission.text);
        ActionManager.Instance.SendAction(new ActionSkate(0));
        Run("22");
        Assert.Equal("Nice ollie!", mission.text);
    }

    [Fact]
    public void TheTutorialRunsItsStepsInOrderToTheLevelEnd()
    {
        Start(2);
        Text mission = GameObject.Find("missionText").GetComponent<Text>();
        TutorialButton a = GameObject.Find("aButton").GetComponent<TutorialButton>(), b = GameObject.Find("bButton").GetComponent<TutorialButton>();
        var texts = new List<string> { "" };
        var prompts = new Dictionary<string, string>();
        int most = 0, rails = 0, enemies = 0;
        string printed = "";
        // Each script line starts with a frame count; the rest is run as a one-frame line that
        // many times, so the state can be sampled after every frame.
        foreach (string line in File.ReadAllLines(Path.Combine(System.AppContext.BaseDirectory, "host", "tutorial.txt")))
        {
            if (line.StartsWith("#")) continue;
            string[] words = line.Split(' ');
            for (int i = 0; i < int.Parse(words[0]); i++)
            {
                printed += Run("1" + line.Substring(words[0].Length));
                string last = texts[texts.Count - 1];
                // Texts appear one character a frame: each change must add one character to the
                // last text, and an emptied text opens a new entry.
                if (mission.text == "" && last != "") texts.Add("");
                else if (mission.text != last)
                {
                    Assert.Equal(last + mission.text.Last(), mission.text);
                    texts[texts.Count - 1] = mission.text;
                }
                // Later frames overwrite the prompt, so each text keeps the prompt seen on its
                // last frame.
                prompts[mission.text] = Prompt(a) + "|" + Prompt(b);
                most = System.Math.Max(most, Player.SpecialMeterAmount);
                // Max keeps 1 once an object tagged rail was ever present.
                rails = System.Math.Max(rails, GameObject.FindWithTag("rail") ? 1 : 0);
                enemies = System.Math.Max(enemies, Level.Enemies.Count);
            }
        }
        string[] shown = { "Tap A to ollie.", "Nice ollie!", "Hold A, let go: high ollie.", "Huge!", "Ollie, then A again: kickflip.", "Sweet kickflip!",
            "Land on a rail to grind.", "Smooth grind!", "Kickflip onto an enemy.", "Stomped!", "Meter full: tap B, Kick'n Run!", "Nobody left standing!",
            "Skate until the clock runs out.", "Time's up!", "Now hit the streets!" };
        Assert.Equal(shown, texts.Where(t => t != "").ToArray());
        // A prompt is the button's animation state and its local x, or off while the button is
        // inactive.
        Assert.Equal("tapA -123.5|off", prompts["Tap A to ollie."]);
        Assert.Equal("holdA -118.3|off", prompts["Hold A, let go: high ollie."]);
        Assert.Equal("tapA 16.6|off", prompts["Ollie, then A again: kickflip."]);
        Assert.Equal("off|tapB -238", prompts["Meter full: tap B, Kick'n Run!"]);
        Assert.Equal(new[] { "doGrind", "killEnemy", "doMelon", "doSpecial", "specialKill" }, Actions(printed).Where(n => new[] { "doGrind", "killEnemy", "doMelon", "doSpecial", "specialKill" }.Contains(n)).ToArray());
        Assert.Equal(new[] { "levelEnd", "actionDie", "levelEnd" }, Actions(printed).Skip(Actions(printed).Length - 3));
        Assert.Equal(1, rails);
        Assert.True(enemies >= 2);
        Assert.Equal(Player_behaviour.MAX_AMOUNT_SPECIAL, most);
        Assert.True(GameObject.Find("panelPlayerBars") && GameObject.Find("scoreBars") && GameObject.Find("scoreCountPanel"));
        Assert.Equal("5 - game_obstacles", GameObject.Find("freeSkateContainer").transform.parent.name);
        Assert.True(GameObject.FindWithTag("skater"));
        Assert.True(Player.GodMode);
        Assert.False(Player.MoveOn);
        Assert.True(Level.LevelEnded);
    }

    static string Prompt(TutorialButton button)
    {
        if (!button.gameObject.activeSelf) return "off";
        AnimatorStateInfo state = button.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
        // FirstOrDefault gives null when none of the three states plays; the concatenation then
        // treats it as empty, leaving a leading space.
        string name = new[] { "tapA", "holdA", "tapB" }.FirstOrDefault(state.IsName);
        // Invariant culture keeps the decimal point whatever the machine's locale.
        return name + " " + button.transform.localPosition.x.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }
}
