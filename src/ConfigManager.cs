/*
 * Persistent singleton that loads the UI text table as JSON from Resources. It picks the Spanish
 * file when lang is "es" and the English file for any other value. DefineConfigurations must run
 * before GetText, which returns the stored string for a key.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class ConfigManager : MonoBehaviour
{
    static ConfigManager instance;

    public static ConfigManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject obj = new GameObject();
                obj.AddComponent<ConfigManager>();
                instance = obj.GetComponent<ConfigManager>();
                instance.name = "ConfigManager";
                DontDestroyOnLoad(obj);
            }

            return instance;
        }
    }

    #region Good practice vars

    public static float SHOW_LETTER_STEP = .025f;

    #endregion

    /// <summary>
    /// Set this before calling DefineConfigurations; changing it later has no effect until the
    /// texts are loaded again.
    /// </summary>
    public string lang = "en";

    public void DefineConfigurations()
    {
        LoadLanguageTexts();
    }

    #region Save
    string gameStringTexts;

    JSONNode gameTexts;

    private void LoadLanguageTexts()
    {
        if (lang == "es")
        {
            gameStringTexts = JSONLoader.LoadResourceTextfile("json/es_texts");
        }
        else
        {
            gameStringTexts = JSONLoader.LoadResourceTextfile("json/en_texts");
        }
        gameTexts = JSON.Parse(gameStringTexts);
    }

    public JSONNode GameTexts { get { return gameTexts; } }

    /// <summary>
    /// When the lookup compares equal to null, the method returns the fixed fallback "nope" instead
    /// of null.
    /// </summary>
    public string GetText(string key)
    {
        if (gameTexts[key] != null)
            return gameTexts[key];
        return "nope";
    }
    #endregion

	// Update is called once per frame
	void Update () {
	
	}
}
