/*
 * Runs the in-game HUD. At start it resizes the scene's GUI textures by name; then each frame it
 * sizes the health bar from CollisionControlScript.PlayerHealth, advances a minutes-and-seconds
 * timer, recomputes a time-based score and handles taps on the pause menu and camera buttons. The
 * timer string and score live in static fields, which LevelComplete reads after the scene changes.
 * Pausing slides panels in with iTween and freezes time only after a delay, and the camera buttons
 * write flags on the main camera's CamManager.
 */
using UnityEngine;



public class GameUI : MonoBehaviour {

    public GUITexture pause_btn;
    public GUITexture timer_strip;
    public GUITexture mission_strip;

    public GUITexture pause_screen;
    public GUITexture pause_title;
    public GUITexture pause_mainmenu;
    public GUITexture pause_moregames;
    public GUITexture pause_reset;
    public GUITexture pause_close;

    public GUITexture health_BG;
    public GUITexture health;

    public GUITexture bg;

    public GUIText timer;
    public GUIText level_name;

    /// <summary>
    /// Static, so it keeps its last mm:ss value after this scene unloads.
    /// </summary>
    static public string time = string.Empty;
// MAG CAM
    CamManager _cam;

    public GUITexture cam_front;
    public GUITexture cam_back;
    public GUITexture cam_top;
    public GUITexture cam_right;
    public GUITexture cam_left;

    void Start()
    {

		if(gameConfigs.mee)
			gameConfigs.mee.runActions(gameConfigs.INGAME_page);

        LoadTextures();
        _cam = Camera.main.GetComponent<CamManager>();

        // Time.time counts from application start, so the timer measures from this baseline, which
        // moves forward at each full minute.
        start_time = (int)Time.time;
		// Full health scales with the screen like the textures: 220 at the 1280 reference and 330
		// on a 1920-wide screen, using integer division. Update copies this value straight into
		// the health bar's pixel width.
		CollisionControlScript.PlayerHealth = 220 * Screen.width / 1280;
    }
	/// <summary>
	/// Rebuilds the inset at 0,0 from the texture's current size through ScaleController.
	/// GameObject.Find only returns active objects, so each name must be active when LoadTextures
	/// runs, or reading guiTexture throws.
	/// </summary>
	public GUITexture FindAndFit(string buttonName)
		
	{
		
		GUITexture _button = GameObject.Find(buttonName).guiTexture;
		_button.pixelInset = ScaleController.scaledRect(0, 0, _button.gameObject.guiTexture.pixelInset.width, _button.gameObject.guiTexture.pixelInset.height);
		return _button;
		
	}

    void LoadTextures()
    {
        pause_btn = FindAndFit("Pause_Btn");
        timer_strip = FindAndFit("Timer_Strip");
        mission_strip = FindAndFit("Mission_Strip");

        pause_screen = FindAndFit("PauseScreen");
        pause_title = FindAndFit("PauseTitle");
        pause_mainmenu = FindAndFit("Pause_mainmenu");
        pause_moregames = FindAndFit("Pause_moregames");
        pause_reset = FindAndFit("Pause_reset");
        pause_close = FindAndFit("Pause_close");

        bg = FindAndFit("BG");

        timer = GameObject.Find("Timer_Game").guiText;
        level_name = GameObject.Find("Level_name").guiText;

        //mag cam buttons
        cam_front = FindAndFit("Cam_Front");
        cam_back = FindAndFit("Cam_Back");
        cam_top = FindAndFit("Cam_Top");
        cam_right = FindAndFit("Cam_Right");
        cam_left = FindAndFit("Cam_Left");

        health_BG = FindAndFit("Health_BG");
        health = FindAndFit("Health");

    }


    void DelayLoadLevel()
    {
        Application.LoadLevel("LevelFailed");
    }

    int current_time;
    int start_time;
    public static int score;

    int minute = 0;
    int second = 0;

    void Update()
    {
        // This reads the width set in the previous frame, so the level fails one frame after
        // PlayerHealth reaches zero or below. The bar is then left as a 10-pixel sliver.
        if (health.pixelInset.width > 0f)
        {
            health.pixelInset = new Rect(health.pixelInset.x, health.pixelInset.y, CollisionControlScript.PlayerHealth, health.pixelInset.height);
        }
        else
        {
            health.pixelInset = new Rect(health.pixelInset.x, health.pixelInset.y, 10, health.pixelInset.height);
            Application.LoadLevel("LevelFailed");
        }
        #region TIMER_n_SCORE

        current_time = (int)Time.time;

        // Time.time stops while Time.timeScale is 0, so paused time is not counted. minute plus
        // second gives the total elapsed time.
        second = current_time - start_time;
        if (second >= 60)
        {
            start_time = (int)Time.time;
            second = 0;
            minute++;
        }



        // The score loses 100 per second until 60 × multiplier seconds, on top of 1000. For
        // example, multiplier 2 at 1:30 gives (120 − 90) × 100 + 1000 = 4000, and from 2:00 on it
        // stays 1000. multiplier is set only at the end of Update, so the first frame sees 0 and
        // scores 1000.
        if ((minute * 60 + second) < 60 * multiplier)
        {
            score = (60 * multiplier - (minute * 60 + second)) * 100 + 1000;

        }
        else
        {
            score = 1000;
        }
        #endregion


		// Button Click
		if (Input.GetMouseButtonUp(0))
		{
			// Buttons on game
			CheckButtonClick(Input.mousePosition);
			
		}
        time = string.Format("{0:00}:{1:00}", minute, second);
        timer.text = "Time " + time;
        level_name.text = Application.loadedLevelName;
        CheckForMultiplier();
    }

    /// <summary>
    /// Sets how many minutes the score bonus lasts: Level1–10 give 1, Level11–20 give 2, Level21–30
    /// give 3, and any other scene name gives 1.
    /// </summary>
    void CheckForMultiplier()
    {
        switch (Application.loadedLevelName)
        {
            case "Level1":
            case "Level2":
            case "Level3":
            case "Level4":
            case "Level5":
            case "Level6":
            case "Level7":
            case "Level8":
            case "Level9":
            case "Level10":
                multiplier = 1;
                break;
            case "Level11":
            case "Level12":
            case "Level13":
            case "Level14":
            case "Level15":
            case "Level16":
            case "Level17":
            case "Level18":
            case "Level19":
            case "Level20":
                multiplier = 2;
                break;
            case "Level21":
            case "Level22":
            case "Level23":
            case "Level24":
            case "Level25":
            case "Level26":
            case "Level27":
            case "Level28":
            case "Level29":
            case "Level30":
                multiplier = 3;
                break;
            default:
                multiplier = 1;
                break;
        }
    }

    int multiplier;
    /// <summary>
    /// Position in the Cam_Front cycle, from 0 to 5; it starts at 0, so the first tap selects case
    /// 1.
    /// </summary>
    int cam_index;


    #region IN_GAME_BUTTONS_CLICK
    /// <summary>
    /// The buttons are tested independently with no else, so a tap inside overlapping rects runs
    /// every matching handler.
    /// </summary>
    void CheckButtonClick(Vector3 tap)
    {
        if (pause_btn.GetScreenRect().Contains(tap))
        {
            // Time freezes 1.2 seconds later rather than now, so the PauseIn slides, delayed by up
            // to 0.5 s, can play first.
            Invoke("SetTimeScale", 1.2f);
            PauseIn();
        }
        if (pause_close.GetScreenRect().Contains(tap))
        {
            // Cancelling matters when the menu closes within 1.2 s; otherwise the pending
            // SetTimeScale would still freeze the game with the menu hidden.
            CancelInvoke("SetTimeScale");
            Time.timeScale = 1f;
            PauseOut();

        }
        if (pause_mainmenu.GetScreenRect().Contains(tap))
        {
            // Time.timeScale persists across scene loads, so it is restored before leaving or the
            // next scene would start frozen.
            Time.timeScale = 1f;
            Application.LoadLevel("Menu");
        }

        if (pause_moregames.GetScreenRect().Contains(tap))
        {
            Debug.Log("More games pressed");
            GameConfigs2015.moreGames();

        }
        if (pause_reset.GetScreenRect().Contains(tap))
        {

            Time.timeScale = 1f;
            Application.LoadLevel(Application.loadedLevelName);
        }

        #region MAG_CAM_BUTTONS
        // Cycles six camera states: 1 is position 1, 2 turns switch_cam on, 3 is position 2, 4 is
        // the default, 5 is position 3, and 0 is the default again. Case 2 sets only switch_cam
        // and leaves change_cam and cam_pos_id as case 1 left them.
        if (cam_front.GetScreenRect().Contains(tap))
        {
            if (cam_index < 5)
                cam_index++;
            else
                cam_index = 0;
            switch (cam_index)
            {
                case 0:
                    _cam.switch_cam = false;
                    _cam.change_cam = false;
                    break;
                case 1:
                    _cam.switch_cam = false;
                    _cam.change_cam = true;
                    _cam.cam_pos_id = 1;
                    break;
                case 2:
                    _cam.switch_cam = true;
                    break;
                case 3:
                    _cam.switch_cam = false;
                    _cam.change_cam = true;
                    _cam.cam_pos_id = 2;
                    break;
                case 4:
                    _cam.switch_cam = false;
                    _cam.change_cam = false;
                    break;
                case 5:
                    _cam.switch_cam = false;
                    _cam.change_cam = true;
                    _cam.cam_pos_id = 3;
                    break;
            }
        }
        // These buttons set a state directly and leave cam_index alone, so the next Cam_Front tap
        // carries on the cycle where it stopped.
        if (cam_back.GetScreenRect().Contains(tap))
        {
            _cam.switch_cam = false;
            _cam.change_cam = false;
        }
        if (cam_right.GetScreenRect().Contains(tap))
        {
            _cam.switch_cam = false;
            _cam.change_cam = true;
            _cam.cam_pos_id = 1;
        }
        if (cam_left.GetScreenRect().Contains(tap))
        {
            _cam.switch_cam = false;
            _cam.change_cam = true;
            _cam.cam_pos_id = 2;
        }
        if (cam_top.GetScreenRect().Contains(tap))
        {
            _cam.switch_cam = false;
            _cam.change_cam = true;
            _cam.cam_pos_id = 3;
        }
        #endregion
    }
    #endregion
    void SetTimeScale()
    {
        Time.timeScale = 0f;
    }
    /// <summary>
    /// Fades the backdrop in over 0.1 s and slides each element to its viewport y. The delays are
    /// staggered so the panel lands first and the close button last, at 0.5 s.
    /// </summary>
    void PauseIn()
    {
        iTween.FadeTo(bg.gameObject, iTween.Hash("alpha", 1, "time", .1f));

        iTween.MoveTo(pause_screen.gameObject, iTween.Hash("y", .23f, "delay", .1f, "easeType", iTween.EaseType.easeOutExpo));
        iTween.MoveTo(pause_title.gameObject, iTween.Hash("y", .66f, "delay", .2f, "easeType", iTween.EaseType.easeOutExpo));
        iTween.MoveTo(pause_moregames.gameObject, iTween.Hash("y", .44f, "delay", .3f, "easeType", iTween.EaseType.easeOutExpo));
        iTween.MoveTo(pause_mainmenu.gameObject, iTween.Hash("y", .33f, "delay", .3f, "easeType", iTween.EaseType.easeOutExpo));
        iTween.MoveTo(pause_reset.gameObject, iTween.Hash("y", .55f, "delay", .3f, "easeType", iTween.EaseType.easeOutExpo));
        iTween.MoveTo(pause_close.gameObject, iTween.Hash("y", .68f, "delay", .5f, "easeType", iTween.EaseType.easeOutExpo));

    }
    /// <summary>
    /// Reverses PauseIn by sending the elements outside the 0–1 viewport range, up to 1 or 2 and
    /// down to −1.
    /// </summary>
    void PauseOut()
    {
        iTween.FadeTo(bg.gameObject, iTween.Hash("alpha", 0, "time", .1f));


        iTween.MoveTo(pause_screen.gameObject, iTween.Hash("y", 1f, "delay", .1f, "easeType", iTween.EaseType.easeOutExpo));
        iTween.MoveTo(pause_title.gameObject, iTween.Hash("y", 1f, "delay", .2f, "easeType", iTween.EaseType.easeOutExpo));
        iTween.MoveTo(pause_moregames.gameObject, iTween.Hash("y", -1f, "delay", .3f, "easeType", iTween.EaseType.easeOutExpo));
        iTween.MoveTo(pause_mainmenu.gameObject, iTween.Hash("y", -1f, "delay", .3f, "easeType", iTween.EaseType.easeOutExpo));
        iTween.MoveTo(pause_reset.gameObject, iTween.Hash("y", -1f, "delay", .3f, "easeType", iTween.EaseType.easeOutExpo));
        iTween.MoveTo(pause_close.gameObject, iTween.Hash("y", 2f, "delay", .1f, "easeType", iTween.EaseType.easeOutExpo));

    }
	
}
