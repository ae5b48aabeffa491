/*
 * Drives the level-complete screen. At start it scales its GUI textures, hides the dark overlay,
 * slides the result panel in with iTween, adds the level's score to the stored Money total and
 * runs gameConfigs' level-complete page actions 0.45 s later. Each frame it shows the time and
 * score left in GameUI's static fields and routes taps to the panel buttons. Continue either loads
 * Menu or, when levels_unlock was 4 or 8 at start, swaps the panel for a rate prompt whose buttons
 * also end in Menu.
 */
using UnityEngine;
using System.Collections;

public class LevelComplete : MonoBehaviour
{
    public GUITexture bg;
    public GUITexture RateMe_Bg;
    public GUITexture blackBg;
    public GUITexture level_bg;
    public GUITexture congratulations;
    public GUITexture continue_btn;
    public GUITexture share_btn;
    public GUITexture moregames_btn;
    public GUITexture rateMe_Yes_Btn;
    public GUITexture rateMe_No_Btn;
    public GUITexture levelcomplete_title;

    public GUIText time;
    public GUIText time1;
    public GUIText score;

    public GameObject loading;
    public GUITexture loading_bg;
    public GUITexture loading_text;
    /// <summary>
    /// Read once in Start; the Continue check uses this snapshot, not any later stored value.
    /// </summary>
    int levelsUnlocked;
    // Use this for initialization
    void Start()
    {
        // Must run before SetActive(false) below, because GameObject.Find only finds active
        // objects and could not look up Bg_Black once it is hidden.
        LoadAllTextures();

        blackBg.gameObject.SetActive(false);

        LevelCompleteIn();

        // GetInt returns 0 for a missing key, so the first completion starts from zero. The score
        // is GameUI's static value carried over from the level scene, added once each time this
        // scene starts.
        PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + GameUI.score);
        levelsUnlocked = PlayerPrefs.GetInt("levels_unlock");

        Invoke("LevelCompleteAd", 0.45f);
    }
    void LevelCompleteAd()
    {
		gameConfigs.mee.runActions(gameConfigs.LEVELCOMPLETE_page);
    }
    #region LOAD_TEXTURES
    void LoadAllTextures()
    {
        //BG
        bg = FindAndFit("BG");
        blackBg = FindAndFit("Bg_Black");

        //Rate me
        RateMe_Bg = FindAndFit("Bg_RateMe");

        //GUI
        level_bg = FindAndFit("LevelPopUp");
        congratulations = FindAndFit("Congratulations");
        continue_btn = FindAndFit("Continue_Btn");
        moregames_btn = FindAndFit("Moregames_Btn");
        rateMe_Yes_Btn = FindAndFit("Yes");
        rateMe_No_Btn = FindAndFit("No");
        levelcomplete_title = FindAndFit("LevelCompleteTitle");
        share_btn = FindAndFit("Share_Btn");

        // These two are scaled in place rather than looked up by name, so they must already be
        // assigned before Start, for example in the Inspector.
        ScaleObject(loading_bg);
        ScaleObject(loading_text);
        //Text
        time = GameObject.Find("Time").guiText;
        score = GameObject.Find("Score").guiText;
    }
	/// <summary>
	/// Same scaling as FindAndFit, applied to a texture that is already referenced.
	/// </summary>
	public void ScaleObject(GUITexture guiObject)
	{
		guiObject.pixelInset = ScaleController.scaledRect(0, 0, guiObject.gameObject.guiTexture.pixelInset.width, guiObject.gameObject.guiTexture.pixelInset.height);
	}
	public GUITexture FindAndFit(string buttonName)
	{
		
		GUITexture _button = GameObject.Find(buttonName).guiTexture;
		_button.pixelInset = ScaleController.scaledRect(0, 0, _button.gameObject.guiTexture.pixelInset.width, _button.gameObject.guiTexture.pixelInset.height);
		return _button;
	}

    #endregion


    void Update()
    {
        // Refreshed every frame from GameUI's statics, which keep the values from the finished
        // level.
        time.text = GameUI.time;
        score.text = GameUI.score.ToString();
        if (Input.GetMouseButtonUp(0))
        {
            CheckForTap(Input.mousePosition);
        }
    }
    void CheckForTap(Vector3 tap)
    {

        // At 4 or 8 the panel slides out and the rate prompt slides in 0.2 s later; every other
        // value loads Menu at once.
        if (continue_btn.GetScreenRect().Contains(tap))
        {
            if (levelsUnlocked == 4 || levelsUnlocked == 8)
            {
                LevelCompleteOut();
                Invoke("RateMeIn", 0.2f);
            }
            else
            {
                LevelCompleteOut();
                loading.SetActive(true);
                Application.LoadLevel("Menu");
            }
        }

        if (share_btn.GetScreenRect().Contains(tap))
        {
            print("Share");
			GameConfigs2015.shareNew ();

        }
        if (moregames_btn.GetScreenRect().Contains(tap))
        {
            print("moregames");
            GameConfigs2015.moreGames();
        }
        // Yes closes the prompt, loads Menu and opens the app's store page with
        // Application.OpenURL.
        if (rateMe_Yes_Btn.GetScreenRect().Contains(tap))
        {
            print("rateMe_Yes_Btn");
            RateMeOut();
            loading.SetActive(true);
            Application.LoadLevel("Menu");
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.stuntapp&hl=en");
        }
        if (rateMe_No_Btn.GetScreenRect().Contains(tap))
        {
            RateMeOut();
            loading.SetActive(true);
            Application.LoadLevel("Menu");
        }
    }


    /// <summary>
    /// Slides in the panel and buttons at 0.1 s and the headings at 0.5 s; the time and score texts
    /// move sideways to viewport x 0.53.
    /// </summary>
    void LevelCompleteIn()
    {
        iTween.MoveTo(level_bg.gameObject, iTween.Hash("y", .27f, "delay", .1f, "easeType", iTween.EaseType.easeOutExpo));
        iTween.MoveTo(congratulations.gameObject, iTween.Hash("y", .53f, "delay", .5f, "easeType", iTween.EaseType.easeOutExpo));
        iTween.MoveTo(levelcomplete_title.gameObject, iTween.Hash("y", .63f, "delay", .5f, "easeType", iTween.EaseType.easeOutExpo));
        iTween.MoveTo(share_btn.gameObject, iTween.Hash("y", .04f, "delay", .1f, "easeType", iTween.EaseType.easeOutExpo));

        iTween.MoveTo(continue_btn.gameObject, iTween.Hash("y", .2311356f, "delay", .1f, "easeType", iTween.EaseType.easeOutExpo));
        iTween.MoveTo(moregames_btn.gameObject, iTween.Hash("y", .04f, "delay", .1f, "easeType", iTween.EaseType.easeOutExpo));

        iTween.MoveTo(time.gameObject, iTween.Hash("x", .53f, "delay", .5f, "easeType", iTween.EaseType.easeOutExpo));

        iTween.MoveTo(score.gameObject, iTween.Hash("x", .53f, "delay", .5f, "easeType", iTween.EaseType.easeOutExpo));
    }
    /// <summary>
    /// Sends each element outside the 0–1 viewport range. RateMeOut moves levelcomplete_title up
    /// again.
    /// </summary>
    void LevelCompleteOut()
    {
        iTween.MoveTo(level_bg.gameObject, iTween.Hash("y", 1f, "delay", .1f, "easeType", iTween.EaseType.easeOutExpo));
        iTween.MoveTo(congratulations.gameObject, iTween.Hash("y", 1f, "delay", .5f, "easeType", iTween.EaseType.easeOutExpo));
        iTween.MoveTo(levelcomplete_title.gameObject, iTween.Hash("y", 1f, "delay", .5f, "easeType", iTween.EaseType.easeOutExpo));
        iTween.MoveTo(share_btn.gameObject, iTween.Hash("y", -1f, "delay", .1f, "easeType", iTween.EaseType.easeOutExpo));

        iTween.MoveTo(continue_btn.gameObject, iTween.Hash("y", -1f, "delay", .1f, "easeType", iTween.EaseType.easeOutExpo));
        iTween.MoveTo(moregames_btn.gameObject, iTween.Hash("y", -1f, "delay", .1f, "easeType", iTween.EaseType.easeOutExpo));

        iTween.MoveTo(time.gameObject, iTween.Hash("x", 2f, "delay", .5f, "easeType", iTween.EaseType.easeOutExpo));

        iTween.MoveTo(score.gameObject, iTween.Hash("x", 2f, "delay", .5f, "easeType", iTween.EaseType.easeOutExpo));
    }

    /// <summary>
    /// Shows the dark overlay at once and brings the rate panel down, with its Yes and No buttons
    /// coming in from the sides.
    /// </summary>
    void RateMeIn()
    {
        StartCoroutine(BgEnableDisable(true));
        iTween.MoveTo(RateMe_Bg.gameObject, iTween.Hash("y", 0.1180186f, "delay", .1f, "easeType", iTween.EaseType.easeOutExpo));
        iTween.MoveTo(rateMe_Yes_Btn.gameObject, iTween.Hash("x", 0.5606279f, "delay", .5f, "easeType", iTween.EaseType.easeOutExpo));
        iTween.MoveTo(rateMe_No_Btn.gameObject, iTween.Hash("x", 0.2137476f, "delay", .5f, "easeType", iTween.EaseType.easeOutExpo));
    }

    void RateMeOut()
    {
        StartCoroutine(BgEnableDisable(false));
        iTween.MoveTo(RateMe_Bg.gameObject, iTween.Hash("y", 1f, "delay", .1f, "easeType", iTween.EaseType.easeOutExpo));
        iTween.MoveTo(levelcomplete_title.gameObject, iTween.Hash("y", 1f, "delay", .5f, "easeType", iTween.EaseType.easeOutExpo));
        iTween.MoveTo(rateMe_Yes_Btn.gameObject, iTween.Hash("x", 1f, "delay", .5f, "easeType", iTween.EaseType.easeOutExpo));
        iTween.MoveTo(rateMe_No_Btn.gameObject, iTween.Hash("x", -1f, "delay", .5f, "easeType", iTween.EaseType.easeOutExpo));
    }


    /// <summary>
    /// Code before the first yield runs inside StartCoroutine itself, so the overlay changes state
    /// immediately; the yield only ends the coroutine a frame later.
    /// </summary>
    IEnumerator BgEnableDisable(bool b)
    {
        blackBg.gameObject.SetActive(b);
        yield return 0;
    }
}
