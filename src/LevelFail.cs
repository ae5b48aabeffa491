/*
 * Shows a level-failed screen. On start it looks up scene GUI objects by name, rescales their
 * pixel insets, and slides them into place with staggered iTween moves, then after 0.6 seconds
 * runs the configured level-fail actions. Each frame it copies the game time into a label and, on
 * a left mouse release, tests the release point against the retry, main menu and more-games
 * buttons.
 */
using System;
using UnityEngine;

public class LevelFail : MonoBehaviour {

	public GUITexture bg;
	public GUITexture level_bg;
	public GUITexture retry_btn;
	public GUITexture moregames_btn;
	public GUITexture levelfailed_title;
	public GUITexture mainmenu_btn;
	public GUIText time;
	public GUIText time1;
	public GUIText score;
	public GameObject loading;
	public GUITexture loading_bg;
	public GUITexture loading_text;

	public GUITexture FindAndFit(string buttonName){
		// GameObject.Find returns null when no active object has this name, and reading guiTexture
		// from it then throws.
		GUITexture _button = GameObject.Find (buttonName).guiTexture;
		// Zeroes the inset's offset but keeps the texture's own width and height, passing all four
		// through ScaleController.scaledRect.
		_button.pixelInset =ScaleController.scaledRect(0f,0f, _button.gameObject.guiTexture.pixelInset.width, _button.gameObject.guiTexture.pixelInset.height);
		
		return _button;
	}
	void Start () {
		LoadTextures ();
		LevelFailIn ();
		// The 0.6 s delay matches the latest slide-in start, the retry button's.
		Invoke("LevelFailAd",0.6f);
	}

	void LevelFailAd ()
	{
		gameConfigs.mee.runActions(gameConfigs.LEVELFAIL_page);
	}



	void LoadTextures (){
		bg=FindAndFit("BG");
		level_bg=FindAndFit("LevelPopUp");
		retry_btn=FindAndFit ("Retry_Btn");
		moregames_btn=FindAndFit ("Moregames_Btn");
		levelfailed_title=FindAndFit ("LevelFailedTitle");
		mainmenu_btn=FindAndFit ("Mainmenu_Btn");
		ScaleObject (loading_bg);
		ScaleObject (loading_text);
		time = GameObject.Find ("Time").guiText;
		score=GameObject.Find ("Score").guiText;
	}

	public void ScaleObject(GUITexture guiObject){
		guiObject.pixelInset = ScaleController.scaledRect (
			0f,
			0f,
			guiObject.gameObject.guiTexture.pixelInset.width,
			guiObject.gameObject.guiTexture.pixelInset.height);
	}


	// Update is called once per frame
	void Update () {
		// Only the time label is refreshed per frame.
		time.text = GameUI.time;
		if (Input.GetMouseButtonUp (0)) {
			CheckForTap (Input.mousePosition);
		}
	}
	void LevelFailIn(){
		iTween.MoveTo (level_bg.gameObject, iTween.Hash ("y", 0.27f, "delay", 0.1f, "easeType", iTween.EaseType.easeOutExpo));
		iTween.MoveTo (retry_btn.gameObject, iTween.Hash ("y", 0.2352885f, "delay", 0.6f, "easeType", iTween.EaseType.easeOutExpo));
		iTween.MoveTo (mainmenu_btn.gameObject, iTween.Hash ("y", 0.04f, "delay", 0.1f, "easeType", iTween.EaseType.easeOutExpo));
		iTween.MoveTo (moregames_btn.gameObject, iTween.Hash ("y", 0.04f, "delay", 0.1f, "easeType", iTween.EaseType.easeOutExpo));
		iTween.MoveTo (levelfailed_title.gameObject, iTween.Hash ("y", 0.63f, "delay", 0.5f, "easeType", iTween.EaseType.easeOutExpo));
		iTween.MoveTo (time.gameObject, iTween.Hash ("x", 0.53f, "delay", 0.5f, "easeType", iTween.EaseType.easeOutExpo));
		iTween.MoveTo (score.gameObject, iTween.Hash ("x", 0.53f, "delay", 0.5f, "easeType", iTween.EaseType.easeOutExpo));


	}

	void LevelFailOut(){




	}

	void CheckForTap(Vector3 tap){
		
		// The checks are independent ifs, so one tap inside overlapping rects runs every matching
		// action.
		if(retry_btn.GetScreenRect().Contains(tap)){
			loading.SetActive (true);
			// The scene name is "Level" plus the current level number, so level 3 reloads
			// "Level3".
			Application.LoadLevel ("Level"+GameManagerScript.SharedInstance.current_level_playing);
		}
		if(mainmenu_btn.GetScreenRect().Contains(tap)){
			loading.SetActive (true);
			Application.LoadLevel ("Menu");
		}
		
		if(moregames_btn.GetScreenRect().Contains(tap)){
			GameConfigs2015.moreGames();
		}
	}

}
