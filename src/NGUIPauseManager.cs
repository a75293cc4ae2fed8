/*
 * Drives the pause and main-menu UI. Button handlers show and hide NGUI panels, open the settings
 * screen, save or load a game, and start an asynchronous load of the main_game scene. The settings
 * screen keeps nine labels in settingsLabel. Each getX(0) reads the live engine value into its
 * label, and each getX(1) cycles the label to the next option. ApplyButton then calls
 * SaveSettings, which turns the label text back into QualitySettings, light, screen and audio
 * changes and writes them to PlayerPrefs. Resolution and fullscreen choices wait in the res and
 * FullScreen fields until applied, and loadSettings replays the stored PlayerPrefs values at
 * Awake.
 */
using UnityEngine;
using System.Collections;


public class NGUIPauseManager : MonoBehaviour 
{
    /// <summary>
    /// The index order is shared by every getter and by SaveSettings: 0 resolution, 1 fullscreen, 2
    /// antialiasing, 3 texture quality, 4 shadows, 5 vsync, 6 autosave, 7 sound, 8 language.
    /// Indices up to 8 are read, so the inspector must supply nine labels.
    /// </summary>
    [SerializeField]
    private UILabel[] settingsLabel = new UILabel[9];

    [SerializeField]
    private GameObject loadAnimationMenu;
    [SerializeField]
    private BlurEffect blurScript;

    [SerializeField]
    private GameObject creditsPanel;
    [SerializeField]
    private GameObject optionsWindow;
    [SerializeField]
    private GameObject pauseWindow;
    [SerializeField]
    private GameObject savePanel;
    /// <summary>
    /// The shadow quality setting is kept as this light's shadow type: None, Hard or Soft.
    /// getShadowQuality reads it, and SaveSettings and loadSettings write it.
    /// </summary>
    [SerializeField]
    private Light light;

    /// <summary>
    /// Copied from Screen.resolutions in Awake and indexed by getResolution when the player cycles
    /// resolutions.
    /// </summary>
    Resolution[] resolutions;
    /// <summary>
    /// Staged resolution. getResolution writes it, and SaveSettings applies it only if it differs
    /// from the current screen size.
    /// </summary>
    Resolution res;
    /// <summary>
    /// Staged fullscreen flag. getFullScreen(1) toggles it, and SaveSettings compares it with
    /// Screen.fullScreen.
    /// </summary>
    bool FullScreen;

    private string[] settings = new string[9];

    /// <summary>
    /// Assigned in Awake, so the last instance to wake is the one other code reaches.
    /// </summary>
    public static NGUIPauseManager instance;

    /// <summary>
    /// Position in the resolutions list used by ResolutionButton. Index i maps to resolutions[i-1],
    /// so 1 is the first entry.
    /// </summary>
    int resolutionIndex = 1;
    /// <summary>
    /// checkLoadingProgress activates the loaded scene only while this is true.
    /// </summary>
    bool ready = true;

    /// <summary>
    /// loadSettings runs first, so stored quality, shadow and audio choices apply before
    /// resolutions and FullScreen are captured. FullScreen then starts equal to the current screen
    /// mode, so SaveSettings sees no fullscreen change unless the player toggles it.
    /// </summary>
    private void Awake()
    {
        instance = this;

        loadSettings();
        resolutions = Screen.resolutions;
        FullScreen = Screen.fullScreen;
    }

    #region OnClick
    /// <summary>
    /// Only the last entry of NGUIManager's activePanels is checked, by name, against three
    /// sub-panels. A match hides that panel and shows the pause window again. If nothing matches
    /// and the options window's parent is active, control passes to NGUIManager.OnOptionsButton.
    /// activePanels must hold at least one entry, since index Count-1 is read.
    /// </summary>
    public void OnEscapeClickPause()
    {

         Debug.Log("tui");
        if( NGUIManager.GetInstance().activePanels[NGUIManager.GetInstance().activePanels.Count-1].name == "creditsPanel")
        {
            NGUITools.SetActive(pauseWindow, true);
            NGUIManager.GetInstance().hidePanel(creditsPanel);
        }
        else if (NGUIManager.GetInstance().activePanels[NGUIManager.GetInstance().activePanels.Count-1].name == "optionsPausePanel")
        {
            NGUITools.SetActive(pauseWindow, true);
            NGUIManager.GetInstance().hidePanel(optionsWindow);
        }
        else if (NGUIManager.GetInstance().activePanels[NGUIManager.GetInstance().activePanels.Count-1].name == "savePanel")
        {
            NGUITools.SetActive(pauseWindow, true);
            NGUIManager.GetInstance().hidePanel(savePanel);
        }
        else if( optionsWindow.transform.parent.gameObject.activeSelf)
            NGUIManager.GetInstance().OnOptionsButton();
    }

    public void OnExitGame()
    {
        Application.Quit();
    }

    public void OnBackToMenu()
    {
        // Loads the scene named loading synchronously. OnLoadGame checks for this same scene name
        // to choose its load path.
        Application.LoadLevel("loading");       
    }

    /// <summary>
    /// Opens credits through NGUIManager, whereas OnCreditsMenu toggles the panel directly with
    /// NGUITools. Both hide the pause window directly.
    /// </summary>
    public void OnCredits()
    {
        NGUIManager.GetInstance().showPanel(creditsPanel); 
        hidePanel(pauseWindow);
        
    }

    public void OnCreditsMenu()
    {
        showPanel(creditsPanel);
        hidePanel(pauseWindow);
    }

    /// <summary>
    /// Starts the async load of main_game, hides this object and shows the loading animation. The
    /// scene activates later, once checkLoadingProgress sees progress reach 0.9.
    /// </summary>
    public void OnNewGame()
    {
        LoadLevel();
        hidePanel(gameObject);
        loadAnimationMenu.SetActive(true);
    }

    public void OnMenuFB()
    {
        Application.OpenURL("https://www.facebook.com/ExampleStudioPage");
    }
    public void OnMenuT()
    {
        Application.OpenURL("https://twitter.com/ExampleStudioPage");
    }

    /// <summary>
    /// Every label is rebuilt from live engine state with getX(0) each time the window opens, so
    /// cycling starts from the applied values rather than from earlier unapplied clicks. This also
    /// resets res to the current screen size. Label 6 is left as it is.
    /// </summary>
    public void OnSettingsMenu()
    {
        showPanel(optionsWindow);
        hidePanel(pauseWindow);

        settingsLabel[0].text = getResolution(0);
        settingsLabel[1].text = getFullScreen(0);
        settingsLabel[2].text = getAntialiasing(0);
        settingsLabel[3].text = getTextureQuality(0);
        settingsLabel[4].text = getShadowQuality(0);
        settingsLabel[5].text = getVsync(0);
        settingsLabel[6].text = settingsLabel[6].text;
        settingsLabel[7].text = getSound(0);
        settingsLabel[8].text = getLanguage(0);
    }

    /// <summary>
    /// Same label refresh as OnSettingsMenu, but the window is shown through NGUIManager.
    /// BackButton and ApplyButton pick the matching hide call by checking the scene name.
    /// </summary>
    public void OnSettings()
    {
        NGUIManager.GetInstance().showPanel(optionsWindow);
        hidePanel(pauseWindow);

        settingsLabel[0].text = getResolution(0);
        settingsLabel[1].text = getFullScreen(0);
        settingsLabel[2].text = getAntialiasing(0);
        settingsLabel[3].text = getTextureQuality(0);
        settingsLabel[4].text = getShadowQuality(0);
        settingsLabel[5].text = getVsync(0);
        settingsLabel[6].text = settingsLabel[6].text;
        settingsLabel[7].text = getSound(0);
        settingsLabel[8].text = getLanguage(0);
    }

    /// <summary>
    /// From the loading scene, the existing SaveGameManager object is destroyed, the main scene
    /// load starts and SaveLoadManager.loadLater is called. In any other scene,
    /// SaveLoadManager.loadGame is called directly.
    /// </summary>
    public void OnLoadGame()
    {
        if (Application.loadedLevelName == "loading")
        {
            Destroy(SaveGameManager.Instance.gameObject);
            LoadLevel();
            hidePanel(gameObject);
            loadAnimationMenu.SetActive(true);
            SaveLoadManager.instance.loadLater();
        }
        else SaveLoadManager.instance.loadGame();        
    }

    /// <summary>
    /// The save panel is shown before saveGame runs, and HideSavePanel closes it through
    /// NGUIManager.
    /// </summary>
    public void OnSaveGame()
    {
        NGUIManager.GetInstance().showPanel(savePanel);
        SaveLoadManager.instance.saveGame();
    }

    public void HideSavePanel()
    {
        NGUIManager.GetInstance().hidePanel(savePanel);
    }
    #endregion

    #region CurrentSettingsChange
    public void ResolutionButton()
    {
        // Advances through Screen.resolutions. Once the index runs past the end, getResolution
        // falls back to resolutions[0] and the index resets to 1, so the next press shows
        // resolutions[1]. With 3 resolutions, index 4 shows entry 0 and then wraps.
        resolutionIndex++;
        settingsLabel[0].text = getResolution(resolutionIndex);

        if (resolutionIndex > resolutions.Length)
            resolutionIndex = 1;
    }

    /// <summary>
    /// This and the following buttons change only label text, plus the staged FullScreen and res
    /// fields for those two settings. Nothing reaches the engine until ApplyButton.
    /// </summary>
    public void FullscreenButton()
    {
        settingsLabel[1].text = getFullScreen(1);
    }

    public void AntialiasingButton()
    {
        settingsLabel[2].text = getAntialiasing(1);
    }

    public void TexturesQualityButton()
    {
        settingsLabel[3].text = getTextureQuality(1);
    }

    public void ShadowsQualityButton()
    {
       settingsLabel[4].text = getShadowQuality(1);
    }

    public void VsyncButton()
    {
        settingsLabel[5].text = getVsync(1);
    }

    public void AutosaveButton()
    {
        settingsLabel[6].text = settingsLabel[6].text;
    }

    public void SoundButton()
    {
        settingsLabel[7].text = getSound(1);
    }

    public void LanguageButton()
    {
        settingsLabel[8].text = getLanguage(1);
    }
    #endregion

    #region Panel apply/back
    /// <summary>
    /// Closes the window without SaveSettings, so the label choices are dropped; they are rebuilt
    /// from engine state the next time the window opens. In main_game the window closes through
    /// NGUIManager, elsewhere directly.
    /// </summary>
    public void BackButton()
    {
        if (Application.loadedLevelName == "main_game")
            NGUIManager.GetInstance().hidePanel(optionsWindow);
        else
            hidePanel( optionsWindow);
        showPanel(pauseWindow);
    }

    /// <summary>
    /// Applies and stores the label values through SaveSettings, then closes the options window the
    /// same way BackButton does and returns to the pause window.
    /// </summary>
    public void ApplyButton()
    {
        SaveSettings();    
         if (Application.loadedLevelName == "main_game")
            NGUIManager.GetInstance().hidePanel(optionsWindow);
        else
             hidePanel(optionsWindow);
        showPanel(pauseWindow);
    }
    #endregion

    #region Panel show/hide
    /// <summary>
    /// These helpers toggle objects with NGUITools.SetActive directly, without going through
    /// NGUIManager.
    /// </summary>
    private void hidePanel(GameObject panelName)
    {
        NGUITools.SetActive(panelName, false);
    }

    private void showPanel(GameObject panelName)
    {
        NGUITools.SetActive(panelName, true);
    }
    #endregion

    #region getSettings
    /// <summary>
    /// With i == 0 it reports the current screen size and copies it into res. With i &gt;= 1 it
    /// selects resolutions[i-1]. Anything past the end falls back to entry 0. Example with 4
    /// resolutions: i = 4 selects index 3, and i = 5 selects index 0.
    /// </summary>
    private string getResolution(int i)
    {
       if( i == 0)
       {
            res.width = Screen.width;
            res.height = Screen.height;

            return Screen.width + "x" + Screen.height;
       }
       else if (i-1 <= resolutions.Length - 1)
       {
           res = resolutions[i-1];
           return resolutions[i-1].width + "x" + resolutions[i-1].height;
       }
        else 
       {
           res = resolutions[0];
           return resolutions[0].width + "x" + resolutions[0].height;
       }
     
    }

    /// <summary>
    /// With i == 0 it reports Screen.fullScreen. Otherwise it flips the label between the
    /// translated ON and OFF and records the new choice in FullScreen. Label text matching neither
    /// translation yields the literal "error" and leaves FullScreen unchanged.
    /// </summary>
    private string getFullScreen(int i)
    {
        if( i == 0)
        {
            if (Screen.fullScreen)
                return Language.getText("ON");
            else
                return Language.getText("OFF");
        }
        else
        {
            if (settingsLabel[1].text == Language.getText("OFF"))
            {
                FullScreen = true;
                return Language.getText("ON");
            }
            else if (settingsLabel[1].text == Language.getText("ON"))
            {
                FullScreen = false;
                return Language.getText("OFF");
            }
            else
                return "error";
        }
    }

    /// <summary>
    /// QualitySettings.antiAliasing is the MSAA sample count: 0, 2, 4 and 8 map to OFF, LOW, MEDIUM
    /// and HIGH. With i == 1 the label cycles OFF→LOW→MEDIUM→HIGH→OFF. Any other sample count,
    /// label text or i gives "error".
    /// </summary>
    private string getAntialiasing(int i)
    {
        if( i == 0)
        {
            if (QualitySettings.antiAliasing == 0)
            {
                return Language.getText("OFF");
            }
            else if (QualitySettings.antiAliasing == 2)
            {
                return Language.getText("LOW");
            }
            else if (QualitySettings.antiAliasing == 4)
            {
                return Language.getText("MEDIUM");
            }
            else if (QualitySettings.antiAliasing == 8)
            {
                return Language.getText("HIGH");
            }
            else
                return "error";
        }
        else if(i == 1)
        {
            if (settingsLabel[2].text == Language.getText("OFF"))
            {
                return Language.getText("LOW");
            }
            else if (settingsLabel[2].text == Language.getText("LOW"))
            {
                return Language.getText("MEDIUM");
            }
            else if (settingsLabel[2].text == Language.getText("MEDIUM"))
            {
                return Language.getText("HIGH");
            }
            else if (settingsLabel[2].text == Language.getText("HIGH"))
            {
                return Language.getText("OFF");
            }
            else
                return "error";
        }
        else
            return "error";
    }

    /// <summary>
    /// masterTextureLimit drops that many top mip levels, so 0 is full resolution (HIGH) and 3 is
    /// one eighth (VERY_LOW). Cycling runs VERY_LOW→LOW→MEDIUM→HIGH→VERY_LOW.
    /// </summary>
    private string getTextureQuality(int i)
    {
        if( i == 0)
        {
            if (QualitySettings.masterTextureLimit == 3)
            {
                return Language.getText("VERY_LOW");
            }
            else if (QualitySettings.masterTextureLimit == 2)
            {
                return Language.getText("LOW");
            }
            else if (QualitySettings.masterTextureLimit == 1)
            {
                return Language.getText("MEDIUM");
            }
            else if (QualitySettings.masterTextureLimit == 0)
            {
                return Language.getText("HIGH");
            }
            else
                return "error";
        }
        else if (i == 1)
        {
            if (settingsLabel[3].text == Language.getText("VERY_LOW"))
            {
                return Language.getText("LOW");
            }
            else if (settingsLabel[3].text == Language.getText("LOW"))
            {
                return Language.getText("MEDIUM");
            }
            else if (settingsLabel[3].text == Language.getText("MEDIUM"))
            {
                return Language.getText("HIGH");
            }
            else if (settingsLabel[3].text == Language.getText("HIGH"))
            {
                return Language.getText("VERY_LOW");
            }
            else
                return "error";
        }
        else
            return "error";
    }

   /// <summary>
   /// LOW, MEDIUM and HIGH correspond to the light's None, Hard and Soft shadows. The cycle runs
   /// LOW→MEDIUM→HIGH→LOW.
   /// </summary>
   private string getShadowQuality(int i)
    {
        if (i == 0)
        {
            if (light.shadows == LightShadows.None)
            {
                return Language.getText("LOW");
            }
            else if (light.shadows == LightShadows.Hard)
            {
                return Language.getText("MEDIUM");
            }
            else if (light.shadows == LightShadows.Soft)
            {
                return Language.getText("HIGH");
            }
            else
                return "error";
        }
        else if (i == 1)
        {
            if (settingsLabel[4].text == Language.getText("HIGH"))
            {
                return Language.getText("LOW");
            }
            else if (settingsLabel[4].text == Language.getText("LOW"))
            {
                return Language.getText("MEDIUM");
            }
            else if (settingsLabel[4].text == Language.getText("MEDIUM"))
            {
                return Language.getText("HIGH");
            }
            else
                return "error";
        }
        else
            return "error";
    }

    /// <summary>
    /// Any nonzero vSyncCount reads as ON. When cycling, any label other than OFF becomes OFF, so
    /// unknown text never produces "error" here.
    /// </summary>
    private string getVsync(int i)
    {
        if (i == 0)
        {
            if (QualitySettings.vSyncCount == 0)
                return Language.getText("OFF");
            else
                return Language.getText("ON");
        }
        else
        {
            if (settingsLabel[5].text == Language.getText("OFF"))
                return Language.getText("ON");
            else
                return Language.getText("OFF");
        }
    }

    /// <summary>
    /// Sound is the enabled flag of the AudioListener on the main camera. Both Camera.main and that
    /// component must exist here, whereas loadSettings checks Camera.main first.
    /// </summary>
    private string getSound(int i)
    {
        if( i == 0)
        {
            if (Camera.main.gameObject.GetComponent<AudioListener>().enabled)
                return Language.getText("ON");
            else
                return Language.getText("OFF");
        }
        else
        {
            if (settingsLabel[7].text == Language.getText("ON"))
                return Language.getText("OFF");
            else
                return Language.getText("ON");
        }
    }

    /// <summary>
    /// With i == 0 it returns the chosen language's name. Otherwise it finds the label in Languages
    /// and returns the next entry, wrapping from last to first: with three languages, the third
    /// leads back to the first. A label not in the list returns an empty string, and if a name
    /// appears twice the later match decides.
    /// </summary>
    private string getLanguage(int i)
    {
        if (i == 0)
        {
            return Language.instance.choosenLanguage.ToString();
        }
        else 
        {
            string curLanguage = string.Empty;

            for(int k = 0; k < Language.instance.Languages.Length ; k++)
            {
                if( Language.instance.Languages[k] == settingsLabel[8].text)
                {
                    if( k+1 < Language.instance.Languages.Length)
                        curLanguage = Language.instance.Languages[k+1];
                    else
                        curLanguage = Language.instance.Languages[0];
                }
            }
            return curLanguage;
        }
    }
    #endregion

    #region Save/Load Settings
    /// <summary>
    /// Each block maps translated label text back to an engine value and stores a
    /// language-independent key, such as "LOW", in PlayerPrefs for loadSettings to read. A label
    /// matching no option leaves that setting and its key untouched.
    /// </summary>
    void SaveSettings()
    {
        Debug.Log(res.width+ " resW" + Screen.width);
        Debug.Log(res.height + " resH" + Screen.height);
        Debug.Log(FullScreen + " scr" + Screen.fullScreen);





        // SetResolution is called only when the staged size or fullscreen flag differs from the
        // current one, so applying unchanged settings makes no display-mode call.
        if (res.width != Screen.width || res.height != Screen.height || FullScreen != Screen.fullScreen)
        {
            Screen.SetResolution(res.width, res.height, FullScreen);
            PlayerPrefs.SetString("fullscreen", FullScreen.ToString());
            // Stored as width and height joined by a dot, e.g. 1920.1080.
            PlayerPrefs.SetString("resolution", res.width + "." + res.height);
        }

        // setting up antialiasing
        if (settingsLabel[2].text == Language.getText("OFF"))
        {
            QualitySettings.antiAliasing = 0;
            PlayerPrefs.SetString("antialiasing", "OFF");
        }
        else if (settingsLabel[2].text == Language.getText("LOW"))
        {
            QualitySettings.antiAliasing = 2;
            PlayerPrefs.SetString("antialiasing", "LOW");
        }
        else if (settingsLabel[2].text == Language.getText("MEDIUM"))
        {
            QualitySettings.antiAliasing = 4;
            PlayerPrefs.SetString("antialiasing", "MEDIUM");
        }
        else if (settingsLabel[2].text == Language.getText("HIGH"))
        {
            QualitySettings.antiAliasing = 8;
            PlayerPrefs.SetString("antialiasing", "HIGH");
        }

        // setting up texture quality
        if (settingsLabel[3].text == Language.getText("VERY_LOW"))
        {
            QualitySettings.masterTextureLimit = 3;
            PlayerPrefs.SetString("textureQuality", "VERY_LOW");
        }
        else if (settingsLabel[3].text == Language.getText("LOW"))
        {
            QualitySettings.masterTextureLimit = 2;
            PlayerPrefs.SetString("textureQuality", "LOW");
        }
        else if (settingsLabel[3].text == Language.getText("MEDIUM"))
        {
            QualitySettings.masterTextureLimit = 1;
            PlayerPrefs.SetString("textureQuality", "MEDIUM");
        }
        else if (settingsLabel[3].text == Language.getText("HIGH"))
        {
            QualitySettings.masterTextureLimit = 0;
            PlayerPrefs.SetString("textureQuality", "HIGH");
        }

        // set up Shadows Quality
        if (settingsLabel[4].text == Language.getText("LOW"))
        {
            light.shadows = LightShadows.None;
            PlayerPrefs.SetString("shadowsQuality", "LOW");
        }
        else if (settingsLabel[4].text == Language.getText("MEDIUM"))
        {
            light.shadows = LightShadows.Hard;
            PlayerPrefs.SetString("shadowsQuality", "MEDIUM");
        }
        else if (settingsLabel[4].text == Language.getText("HIGH"))
        {
            light.shadows = LightShadows.Soft;
            PlayerPrefs.SetString("shadowsQuality", "HIGH");
        }

        // Set up Vsync
        if (settingsLabel[5].text == Language.getText("ON"))
        {
            QualitySettings.vSyncCount = 1;
            PlayerPrefs.SetString("vsync", "ON");
        }
        else if (settingsLabel[5].text == Language.getText("OFF"))
        {
            QualitySettings.vSyncCount = 0;
            PlayerPrefs.SetString("vsync", "OFF");
        }

        // sound 
        if (settingsLabel[7].text == Language.getText("ON"))
        {
            Camera.main.gameObject.GetComponent<AudioListener>().enabled = true;
            PlayerPrefs.SetString("audio", "ON");
        }
        else if (settingsLabel[7].text == Language.getText("OFF"))
        {
            Camera.main.gameObject.GetComponent<AudioListener>().enabled = false;
            PlayerPrefs.SetString("audio", "OFF");
        }

        Debug.Log(Language.instance.choosenLanguage);
        Debug.Log(settingsLabel[8].text);
        // Runs last, after every comparison against Language.getText above. The coroutine starts,
        // and the name is saved, only when the label names a different language than the chosen
        // one.
        if (Language.instance.choosenLanguage != settingsLabel[8].text)
        {
            StartCoroutine(Language.instance.getLanguage(settingsLabel[8].text));
            PlayerPrefs.SetString("language", settingsLabel[8].text);
        }

    }

    /// <summary>
    /// Reads the keys SaveSettings writes. An unset key makes PlayerPrefs.GetString return an empty
    /// string, which matches no branch and keeps the engine's current value. Camera.main is checked
    /// because it is null when no camera is tagged MainCamera.
    /// </summary>
    void loadSettings()
    {
        // setting up antialiasing
        if (PlayerPrefs.GetString("antialiasing") == "OFF")
        {
            QualitySettings.antiAliasing = 0;
        }
        else if (PlayerPrefs.GetString("antialiasing") == "LOW")
        {
            QualitySettings.antiAliasing = 2;
        }
        else if (PlayerPrefs.GetString("antialiasing") == "MEDIUM")
        {
            QualitySettings.antiAliasing = 4;
        }
        else if (PlayerPrefs.GetString("antialiasing") == "HIGH")
        {
            QualitySettings.antiAliasing = 8;
        }

        // setting up texture quality
        if (PlayerPrefs.GetString("textureQuality") == "VERY_LOW")
        {
            QualitySettings.masterTextureLimit = 3;
        }
        else if (PlayerPrefs.GetString("textureQuality") == "LOW")
        {
            QualitySettings.masterTextureLimit = 2;
        }
        else if (PlayerPrefs.GetString("textureQuality") == "MEDIUM")
        {
            QualitySettings.masterTextureLimit = 1;
        }
        else if (PlayerPrefs.GetString("textureQuality") == "HIGH")
        {
            QualitySettings.masterTextureLimit = 0;
        }

        // set up Shadows Quality
        if (PlayerPrefs.GetString("shadowsQuality") == "LOW")
        {
            light.shadows = LightShadows.None;
        }
        else if (PlayerPrefs.GetString("shadowsQuality") == "MEDIUM")
        {
            light.shadows = LightShadows.Hard;
        }
        else if (PlayerPrefs.GetString("shadowsQuality") == "HIGH")
        {
            light.shadows = LightShadows.Soft;
        }

        // Set up Vsync
        if (PlayerPrefs.GetString("vsync") == "ON")
        {
            QualitySettings.vSyncCount = 1;
        }
        else if (PlayerPrefs.GetString("vsync") == "OFF")
        {
            QualitySettings.vSyncCount = 0;
        }

        if (PlayerPrefs.GetString("audio") == "ON")
        {
            if (Camera.main)
                Camera.main.gameObject.GetComponent<AudioListener>().enabled = true;
        }
        else if (PlayerPrefs.GetString("audio") == "OFF")
        {
            if(Camera.main)
            Camera.main.gameObject.GetComponent<AudioListener>().enabled = false;
        }
    }
    #endregion

    #region Load Level
    /// <summary>
    /// Starts the async load and immediately begins polling its progress every half second. Polling
    /// continues until checkLoadingProgress cancels it.
    /// </summary>
    private void LoadLevel()
    {
        StartCoroutine(load());
        InvokeRepeating("checkLoadingProgress", 0, 0.5f);
    }

    /// <summary>
    /// Static, so it is shared across instances. It stays null until load() has run, and
    /// checkLoadingProgress guards against that.
    /// </summary>
    static private AsyncOperation async = null; // Reference to the current loading progress
    
    IEnumerator load()
    {
        Debug.Log("loading started");
        async = Application.LoadLevelAsync("main_game");       
        // With activation held back, Unity loads the scene only up to progress 0.9 and waits there
        // until ActivateScene releases it.
        async.allowSceneActivation = false;
        yield return async;

    }

    void ActivateScene()
    {
        async.allowSceneActivation = true;
    }

    /// <summary>
    /// InvokeRepeating calls this by its string name, so renaming it stops the polling. Once
    /// progress reaches 0.9 and ready is true, it cancels its own repetition before activating, so
    /// activation is requested once.
    /// </summary>
    void checkLoadingProgress()
    {
        if (async != null)
        {
            if (async.progress >= 0.9f && ready)
            {
                CancelInvoke("checkLoadingProgress");
                ActivateScene();
            }
        }
    }
    #endregion
}
