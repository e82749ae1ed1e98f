/*
 * Runs one level of a driving game. Start looks up scene objects by name, hides the panels, loads
 * per-level rules and starts the countdown timer. Each frame, Update polls PlayerPrefs keys used
 * as one-shot flags, clears them, and opens the matching panel. In mode 2 it also checks for a win
 * or a parlour visit and advances the timer. Pause, game-over and timer state live on
 * GameManager.Instance, and isGamePaused reads it to gate every control. Panels are slid by iTween
 * between local x 0 (on screen) and x -8 (off screen).
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;

public class Controlls : MonoBehaviour{
	private GameObject setDialog;
	private GameObject popup;
	private GameObject notCoins;
	private GameObject purchaseSuccess;
	private GameObject dialogBox, buydialogBox, gameOverText, winText, pauseText, resumeBtnObj, gameStop;
	private GameObject frontWheel, rearWheel;
	private GameObject helpDialog1, helpScreen, nextLevelBtn;
	private GameObject level;
	private GameObject Car1onTrailer, Car2onTrailer, timerObject;
	private GameObject mainCamera, animCamera, animationObj;
	private GameObject PlayerObj, IceBlock, IceBlockOnVeh, childboy1, childboy2;

	private bool Gamecomplete;
	private bool once;
	private bool helpInSettings;
	/// <summary>
	/// Toggle state for settingDialog: 1 means the settings panel is closed, 2 means it is open.
	/// </summary>
	private int showSettings;
	private bool InParlour;
	private bool speedZero;
	private float initialTime;
	/// <summary>
	/// Float, so the divisions at the end of Start give fractional results.
	/// </summary>
	private float childs;
	/// <summary>
	/// Level length in seconds. Update derives the on-screen timer from the level load clock
	/// against this value.
	/// </summary>
	private float lapTime;
	private float seconds, fraction;
	private bool isFuelReserve;

	private string gameStatus;

	public GameObject[] cameraArray;

	/// <summary>
	/// Children needed to win, indexed by currentLevel - 1 and compared with the "childcount" key
	/// in CheckTaskCompletion.
	/// </summary>
	private int[] levelChilds;
	public bool isAccelEnabled;
	public bool isBreakEnabled;
	public bool isDriveEnabled;

	public GameObject dashBoard;
	private int isFirstTime;

	public virtual void  Start (){
		// Resets the per-level PlayerPrefs flags so values left over from an earlier run do not
		// open panels on the first Update.
		PlayerPrefs.SetInt("childKill", 0);
		popup = GameObject.Find ("PopUpBtn");
		helpInSettings = false;
		showSettings = 1;
		PlayerPrefs.SetInt ("Runout", 0);
		PlayerPrefs.SetInt ("childcount", 0);
		once = true;
		purchaseSuccess = GameObject.Find ("Success");
		purchaseSuccess.SetActive (false);
		notCoins = GameObject.Find ("NotEnoughCoins");
		notCoins.SetActive (false);
		InParlour = false;
		// GetInt returns 0 when the key is absent, so the 5 starting coins are granted once.
		// Afterwards FirstTime is stored as 2.
		isFirstTime = PlayerPrefs.GetInt ("FirstTime");
		if (isFirstTime == 0) {
			PlayerPrefs.SetInt ("FirstTime", 2);
			PlayerPrefs.SetInt("Coins",5);
			PlayerPrefs.SetInt("Icecream",0);
		}
		levelChilds = new int[10];
		levelChilds [0] = 3;
		levelChilds [1] = 4;
		levelChilds [2] = 5;
		levelChilds [3] = 6;
		levelChilds [4] = 7;
		levelChilds [5] = 8;
		levelChilds [6] = 9;
		levelChilds [7] = 10;
		levelChilds [8] = 11;
		levelChilds [9] = 11;


		childboy1 = GameObject.Find ("child1");
		childboy2 = GameObject.Find ("child1");

		// Finds Level1..Level10 by name while they are still active. Find cannot see inactive
		// objects, so this has to happen before anything else hides them.
		enableLevels ();
		speedZero = false;
		Time.timeScale = 1f;
		isAccelEnabled = false;
		isBreakEnabled = false;
		isDriveEnabled = true;
		AudioListener.pause = false;
		GameManager.Instance.pauseStatus = false;
		GameManager.Instance.gameoverStatus = false;
		// The pause and game-over flags are cleared just above so isGamePaused lets
		// SetCurrentCamera run. It bumps 1 to 2, which is even, so cameraArray[0] starts enabled.
		GameManager.Instance.currentCamera=1;
		SetCurrentCamera();
		GameManager.Instance.numBoxes = 0;
		// Looked up before being deactivated, because Find would not locate it once it is
		// inactive.
		setDialog=GameObject.Find("Setting_dialog");
		setDialog.SetActive(false);
		dashBoard=GameObject.Find ("DashBoard");
		dialogBox = GameObject.Find ("DialogBox");
		buydialogBox = GameObject.Find ("BuyDialogBox");
		gameOverText = GameObject.Find ("GameOverText");
		resumeBtnObj = GameObject.Find ("ResumeBtn");
		winText = GameObject.Find ("WinText");
		pauseText = GameObject.Find ("PauseText");
		frontWheel = GameObject.Find ("Collider_Bottom");
		rearWheel = GameObject.Find ("WheelRR");
		helpDialog1 = GameObject.Find ("HelpDialog1");
		nextLevelBtn = GameObject.Find ("NextButton");
		helpScreen = GameObject.Find ("HelpScreen");
		timerObject = GameObject.Find("TimerTxt");
		level = GameObject.Find ("Level");
		mainCamera=GameObject.Find ("Main_Camera");
		animationObj = GameObject.Find ("Animation");
		animCamera = GameObject.Find ("AnimationCamera");
		PlayerObj = GameObject.Find ("Player");
		IceBlock = GameObject.Find ("Ice");
		IceBlockOnVeh = GameObject.Find ("IceOnVeh");
		// These objects are hidden only after their lookups, for the same reason.
		IceBlockOnVeh.SetActive (false);
		level.SetActive (false);
		animCamera.SetActive (false);
		buydialogBox.SetActive (false);
		lapTime = 230;
		GameManager.Instance.timerTime = 230;
		isFuelReserve = false;
		Gamecomplete = true;
		// Parks the dashboard and the result dialog off screen at x -8 until they are needed.
		dashBoard.transform.localPosition = new Vector3 (-8f,0,6f);
		dialogBox.transform.localPosition = new Vector3 (-8f,0,6f);

		levelMapIndicator ();

		initialTime = Time.timeSinceLevelLoad;

		GameManager.Instance.countingStatus = true;
		GameManager.Instance.startTimer = true;
		NotificationEnabler ();
		// No branch matches a level outside 1 to 10, so in that case childs keeps its previous
		// value.
		if (GameManager.Instance.currentLevel == 1)
						childs = 3;
		else if (GameManager.Instance.currentLevel == 2)
						childs = 4;
		else if (GameManager.Instance.currentLevel == 3)
						childs = 5;
		else if (GameManager.Instance.currentLevel == 4)
						childs = 6;
		else if (GameManager.Instance.currentLevel == 5)
						childs = 7;
		else if (GameManager.Instance.currentLevel == 6)
						childs = 8;
		else if (GameManager.Instance.currentLevel == 7)
						childs = 9;
		else if (GameManager.Instance.currentLevel == 8)
						childs = 10;
		else if (GameManager.Instance.currentLevel == 9)
						childs = 11;
		else if (GameManager.Instance.currentLevel == 10)
						childs = 11;
		// Splits the level time evenly per child. For example, level 1 gives life 230 / 3 ≈ 76.7
		// and vanMove 2 / 3 ≈ 0.667.
		GameManager.Instance.life = lapTime/childs;
		GameManager.Instance.vanMove = 2f / childs;
				
		}

	public virtual void NotificationEnabler(){
				// Mode 1 logs "Free Mode" and shows no level banner. Other modes show the
				// LevelPre<n> banner through showNotification, which pauses play for about 3
				// seconds.
				if (GameManager.Instance.selectedMode == 1) {
						// At Start this runs after enableLevels, while the current level object is
						// still active, so Find can still locate it before it is hidden. Closing help
						// calls this again, when the level is already hidden and Find returns null.
						GameObject currentLevelObj = GameObject.Find ("Level" + GameManager.Instance.currentLevel);
						if (currentLevelObj != null)
								currentLevelObj.SetActive (false);
						Debug.Log ("Free Mode");
						return;
				}

				StartCoroutine (showNotification (GameObject.Find ("LevelPre" + GameManager.Instance.currentLevel)));

	}

	public virtual void Update (){
		// Cleared before the panel opens, so each raise of the flag shows the child-kill panel
		// once.
		if (PlayerPrefs.GetInt ("childKill") == 1) {
						PlayerPrefs.SetInt ("childKill", 0);
						showChildKill ();
		}

		if (PlayerPrefs.GetInt ("showIcecreamCoinBar") == 1) {
						PlayerPrefs.SetInt ("showIcecreamCoinBar", 0);
						StartCoroutine (ShowIcecreamCoinBar ());
				}

		// An external signal slides the runout panel in and schedules hideRunout to slide it out 2
		// seconds later.
		if (PlayerPrefs.GetInt("Runout") == 1) {
				showRunout();
				StartCoroutine (hideRunout());
				PlayerPrefs.SetInt ("Runout", 0);
		} 

		// once latches after the panel is shown, so an empty ice cream stock triggers one warning.
		// It is re-armed only when the stock goes back above 0.
		if (PlayerPrefs.GetInt ("Icecream") <= 0 && once) {
						showRunout();
						once = false;
						StartCoroutine (hideRunout());
				}
		if (PlayerPrefs.GetInt ("Icecream") > 0)
						once = true;
		Debug.Log (PlayerPrefs.GetInt ("childcount") + "new coins");

		// A new CheckTaskCompletion coroutine starts every frame in mode 2. Gamecomplete and
		// InParlour keep its win and parlour branches from firing repeatedly.
		if (GameManager.Instance.selectedMode == 2) {
						StartCoroutine (CheckTaskCompletion ());
				}
		// gameOver clears countingStatus, so this branch fires only once per level.
		if (!(GameManager.Instance.timerTime >= 1) && GameManager.Instance.countingStatus) {
			gameOver();
			GameObject.Find ("FuelSound").audio.Stop();
				}
				else if (GameManager.Instance.startTimer && !GameManager.Instance.pauseStatus && GameManager.Instance.selectedMode == 2) {
				if (!GameManager.Instance.pauseStatus)
										GameManager.Instance.timerTime = (int)Mathf.Abs (Time.timeSinceLevelLoad - lapTime);
									// isFuelReserve makes the fuel warning sound start once, when
									// fewer than 30 seconds remain.
									if (!(GameManager.Instance.timerTime >= 30) && !isFuelReserve) {
											isFuelReserve = true;
											GameObject.Find ("FuelSound").audio.Play ();
									}
			}
				// While speedZero is set, velocity shrinks by 10% each frame, for example 20 → 18
				// → 16.2.
				if (speedZero) {
						PlayerObj.rigidbody.velocity = PlayerObj.rigidbody.velocity * 0.9f;
				}
	}

	public virtual void pauseButton (){
		// The guard means pauseStatus is false at this point, so the toggle always sets it true.
		// pauseGame then opens the pause dialog.
		if (!isGamePaused ()) {
			GameManager.Instance.pauseStatus = !GameManager.Instance.pauseStatus;
			pauseGame ();
		}		
	}
	/// <summary>
	/// The press and release handlers set flags held for the duration of a touch. They are ignored
	/// while paused or after game over, so a release in that state leaves the flag as it was.
	/// </summary>
	public virtual void AccelDown (){

		if (!isGamePaused ()) {
						isAccelEnabled = true;
				}
	}

	public virtual void AccelUp (){
		if (!isGamePaused ()) {
						isAccelEnabled = false;
				}
	}

	public virtual void BreakDown (){
		if (!isGamePaused ()) {
						isBreakEnabled = true;
				}
	}

	public virtual void BreakUp (){
		if (!isGamePaused ()) {
						isBreakEnabled = false;
				}
	}

	/// <summary>
	/// Toggles drive direction and slides the gear knob: y 0.16 means forward, y -0.42 means the
	/// other way.
	/// </summary>
	public virtual void DriveForward (){
		if (!isGamePaused ()) {
						isDriveEnabled = !isDriveEnabled;
						if (isDriveEnabled) {
								iTween.MoveTo (GameObject.Find ("Nob"), iTween.Hash ("position", new Vector3 (3.63f, 0.16f, 6.916002f), "islocal", true, "easeType", iTween.EaseType.easeOutBounce, "time", 0.5f));
						} else {
								iTween.MoveTo (GameObject.Find ("Nob"), iTween.Hash ("position", new Vector3 (3.63f, -0.42f, 6.916002f), "islocal", true, "easeType", iTween.EaseType.easeOutBounce, "time", 0.5f));
						}
				}
	}

	/// <summary>
	/// The parity of the camera counter picks the view. Even enables cameraArray[0] and moves the
	/// dashboard to x -8; odd enables cameraArray[1] and moves it to x 0. cameraArray needs at
	/// least two entries.
	/// </summary>
	public virtual void SetCurrentCamera(){
		if (!isGamePaused ()) {
						GameManager.Instance.currentCamera += 1;
						if (GameManager.Instance.currentCamera % 2 == 0) {
								cameraArray [0].camera.enabled = true;
								cameraArray [1].camera.enabled = false;
								dashBoard.transform.localPosition = new Vector3 (-8f, 0, 6f);
						} else if (GameManager.Instance.currentCamera % 2 == 1) {
								cameraArray [0].camera.enabled = false;
								cameraArray [1].camera.enabled = true;
								dashBoard.transform.localPosition = new Vector3 (0f, 0, 6f);
						}
				}
	}

	public virtual void DriveBack (){

		isDriveEnabled = false;
	}

	/// <summary>
	/// Stops the timer and counting so Update will not call this again. gameoverStatus also makes
	/// isGamePaused true, which blocks the controls.
	/// </summary>
	public virtual void gameOver (){

		GameManager.Instance.isTheifCaught = false;
			
		GameManager.Instance.startTimer = false;
		
		GameManager.Instance.gameoverStatus = true;
		
		GameManager.Instance.countingStatus = false;
		
		gameStatus = "gameover";
		GameObject.Find ("GameOverSound").audio.Play ();
		showDialog ();
}
	
	/// <summary>
	/// Advances currentLevel so that NextBtn, which reloads this scene, starts the next level.
	/// trackcounter rises by one, capped at 10, only when the new level is beyond it. Example:
	/// winning level 3 with trackcounter 2 gives currentLevel 4, so trackcounter becomes 3.
	/// </summary>
	public virtual void gameWin(){
		gameStatus = "win";
		GameObject.Find ("WinSound").audio.Play ();
		showDialog ();
		GameManager.Instance.currentLevel = GameManager.Instance.currentLevel+1;
		int unlockedTracks = PlayerPrefs.GetInt ("trackcounter", 0);
		if (unlockedTracks < 10 && GameManager.Instance.currentLevel > unlockedTracks) {
			unlockedTracks = unlockedTracks+1;
			PlayerPrefs.SetInt("trackcounter", unlockedTracks);
				}
		}
	
	public virtual void pauseGame (){		
		GameManager.Instance.pauseStatus = true;
		gameStatus = "pause";
		showDialog ();
		}
	
	/// <summary>
	/// Hides the texts and buttons that do not fit gameStatus; resetFinalDialog turns them back on.
	/// The childKill branch is reached only when gameStatus is none of the three strings.
	/// </summary>
	public virtual void showDialog (){
				if (gameStatus == "gameover") {
						winText.SetActive (false);
						pauseText.SetActive (false);
						resumeBtnObj.SetActive (false);
						nextLevelBtn.SetActive (false);
				} else if (gameStatus == "win") {
						gameOverText.SetActive (false);
						pauseText.SetActive (false);
						resumeBtnObj.SetActive (false);
				} else if (gameStatus == "pause") {
						winText.SetActive (false);
						gameOverText.SetActive (false);
						nextLevelBtn.SetActive (false);
				}
				else if (GameManager.Instance.childKill){
					winText.SetActive (false);
					pauseText.SetActive (false);
					resumeBtnObj.SetActive (false);
					nextLevelBtn.SetActive (false);
				
				}

				// The move uses world position, and on arrival stopEnvironment freezes time and
				// audio. The FinalSceneAds component added next is removed again by resumeBtn.
				iTween.MoveTo (dialogBox, iTween.Hash ("position", new Vector3 (0, dialogBox.transform.position.y, dialogBox.transform.position.z), "easeType", iTween.EaseType.easeOutBounce, "time", 0.5f, "onComplete", "stopEnvironment", "oncompletetarget", this.gameObject));
		GameObject.Find("ResettingObject").AddComponent("FinalSceneAds");
	}

	public virtual void resumeBtn (){
		GameManager.Instance.pauseStatus = false;
		Time.timeScale = 1;
		AudioListener.pause = false;
		// Slides the dialog back to local x -8. resetFinalDialog then re-enables the texts that
		// showDialog hid.
		iTween.MoveTo (dialogBox, iTween.Hash ("position", new Vector3 (-8f, dialogBox.transform.position.y, dialogBox.transform.position.z), "islocal",true, "easeType", iTween.EaseType.easeOutBounce, "time", 0.5f, "onComplete", "resetFinalDialog", "oncompletetarget", this.gameObject));
		GameObject.Destroy(GameObject.Find("ResettingObject").GetComponent("FinalSceneAds"));
	}

/// <summary>
/// Trades coins for ice cream one for one; for example, 7 coins and num 5 leave 2 coins and add 5
/// ice cream. If coins are short, the InApp panel opens and inappDialogEnab blocks this and
/// exitDialog until childKilSkip clears it.
/// </summary>
public virtual void buyIcecream(int num){
		if (!GameManager.Instance.inappDialogEnab) {
						if (PlayerPrefs.GetInt ("Coins") >= num) {
								PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - num);
								PlayerPrefs.SetInt ("Icecream", PlayerPrefs.GetInt ("Icecream") + num);
								
						} else {
								animateDialog (GameObject.Find ("InApp"), new Vector3  (0f, 0, 6f));
								GameManager.Instance.inappDialogEnab = true;
						}
				}
}

/// <summary>
/// Undoes the parlour pause set in CheckTaskCompletion: unpauses, restores timeScale and hides the
/// buy dialog.
/// </summary>
public virtual void exitDialog(){
	if (!GameManager.Instance.inappDialogEnab){
		speedZero = false;
		Debug.Log ("Timer time = " + initialTime);
		GameManager.Instance.pauseStatus=false;
		buydialogBox.SetActive(false);
		GameManager.Instance.isicecreamdialog = false;
		Time.timeScale = 1;
	}
}
	
	public virtual void mainMenuBtn(){
		Time.timeScale = 1;
		Application.LoadLevel(0);
	}
	
	/// <summary>
	/// gameWin already advanced currentLevel, so it is stepped back here to replay the level just
	/// won.
	/// </summary>
	public virtual void replayBtn(){
		if (gameStatus == "win")
						GameManager.Instance.currentLevel = GameManager.Instance.currentLevel - 1;
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevel);
	}

/// <summary>
/// Reloads the same scene. The next level comes from currentLevel, which gameWin incremented.
/// </summary>
public virtual void NextBtn(){
		Time.timeScale = 1;
		Application.LoadLevel (Application.loadedLevel);
				}
	
	public virtual void resetFinalDialog(){
		winText.SetActive (true);
		gameOverText.SetActive (true);
		pauseText.SetActive (true);
		nextLevelBtn.SetActive(true);
	}
	
	public virtual IEnumerator	CheckTaskCompletion()	{
						Vector3 frontWheelPos = frontWheel.transform.position;
		// Wins when the child count exactly matches the target, for example 4 on level 2. The
		// index assumes currentLevel is between 1 and 10.
		if(PlayerPrefs.GetInt("childcount") == levelChilds[GameManager.Instance.currentLevel-1] && Gamecomplete){
				speedZero = true;
				// Cleared before the 2-second wait so coroutines started on later frames skip this
				// branch.
				Gamecomplete = false;
				speedZero = false;
				GameManager.Instance.isTheifCaught = false;
				GameManager.Instance.startTimer = false;
				GameManager.Instance.gameoverStatus = true;
				GameManager.Instance.countingStatus = false;
				speedZero = true;
						yield return new WaitForSeconds (2f);
						
						mainCamera.SetActive(false);
				
						animCamera.SetActive(true);
				
						gameWin ();
				}
				
				// Entering the parlour collider opens the buy dialog once per visit. InParlour is
				// cleared below only after the front wheel leaves the collider.
				if(GameObject.Find ("Collider_palor").collider.bounds.Contains (frontWheelPos) && !InParlour){
				speedZero = true;
				InParlour = true;
				buydialogBox.SetActive(true);
				GameManager.Instance.isicecreamdialog = true;
						// The delay uses scaled time, so it elapses before timeScale is set to 0
						// below, while speedZero slows the car.
						yield return new WaitForSeconds (1f);
				
						Debug.Log ("Timer time = " + initialTime);
		
						GameManager.Instance.pauseStatus=true;
						Time.timeScale = 0;
			}
				// frontWheelPos was captured when the coroutine started. Leaving the collider
				// re-arms the parlour dialog for the next visit.
				if(!GameObject.Find ("Collider_palor").collider.bounds.Contains (frontWheelPos)){
						InParlour=false;
				}

		}

public virtual bool isGamePaused (){
		return GameManager.Instance.pauseStatus || GameManager.Instance.gameoverStatus;
				}

/// <summary>
/// Hides the luggage object, resets the box count, and shows the "Loaded" banner with a sound.
/// </summary>
public virtual void loadCars(int num){
		Debug.Log ("LoadCar");
		GameObject.Find("Luguage").SetActive(false);
		GameManager.Instance.numBoxes = 0;
		StartCoroutine (showNotification (GameObject.Find ("Loaded")));
		GameObject.Find ("BoxSound").audio.Play ();
}

/// <summary>
/// Pauses play for the whole banner: 0.5 s slide in, 2 s shown, slide out, then 1 s more before
/// unpausing.
/// </summary>
public virtual IEnumerator showNotification(GameObject gameObj){
		GameManager.Instance.pauseStatus = true;
		animateDialog (gameObj, new Vector3 (0f, 0, 6f));
		yield return new WaitForSeconds (2f);
				animateDialog (gameObj, new Vector3(-8f, 0, 6f));
		yield return new WaitForSeconds (1f);
		GameManager.Instance.pauseStatus = false;
}

/// <summary>
/// ignoretimescale lets panels move even while timeScale is 0, as during the parlour dialog.
/// animateDialogHelp omits this flag.
/// </summary>
public virtual void animateDialog(GameObject gameObj, Vector3 points){
		iTween.MoveTo (gameObj, iTween.Hash ("position", points, "islocal", true, "easeType", iTween.EaseType.easeOutBounce, "time", 0.5f, "ignoretimescale", true ));
}

public virtual void showHelpScreen(){
		animateDialog (GameObject.Find ("HelpScreen"), new Vector3 (0f, 0, 6f));
}

/// <summary>
/// Restarts timer and status flags on closing help. Only help shown at level start leads on to the
/// level banner; help opened from settings just clears helpInSettings.
/// </summary>
public virtual void hideHelpScreen(){
		animateDialog (GameObject.Find ("HelpScreen"), new Vector3 (-8f, 0, 6f));
		GameManager.Instance.countingStatus = true;
		GameManager.Instance.pauseStatus = false;
		GameManager.Instance.gameoverStatus = false;
		GameManager.Instance.startTimer = true;
		initialTime = Time.timeSinceLevelLoad;
		if (!helpInSettings)
						NotificationEnabler ();
				else
						helpInSettings = false;
				}

public virtual void showRunout(){ 
		animateDialog (GameObject.Find ("Runout"), new Vector3 (0f, 0, 6f));
}
	
public virtual IEnumerator hideRunout(){
		yield return new WaitForSeconds (2f);
		animateDialog(GameObject.Find ("Runout"),new Vector3(-8f, 0, 6f));
}

/// <summary>
/// Invoked as the iTween onComplete of showDialog once the dialog lands. Time and audio stay frozen
/// until resumeBtn or resumeEnvironment restores them.
/// </summary>
public virtual IEnumerator stopEnvironment(){
		Debug.Log ("Stop Environment called!");
		AudioListener.pause = true;
		Time.timeScale = 0;
		yield return new WaitForSeconds (1f);
}

public virtual void resumeEnvironment(){
		Time.timeScale = 1;
		AudioListener.pause = false;
}

public virtual void levelMapIndicator(){
		GameManager.Instance.ZoomInOutModifier (GameObject.Find ("Pin"), 0.5f, 15f, 1f, 15f);
}

public virtual void enableLevels(){
			for ( int i =1; i <= 10; i++){
				if(i!=GameManager.Instance.currentLevel){
					GameObject.Find ("Level"+i).SetActive(false);
				}
			}
	}

/// <summary>
/// Each call flips the settings panel: state 1 opens it and moves to 2, state 2 closes it and
/// returns to 1.
/// </summary>
public virtual void settingDialog(){
		Debug.Log ("AJAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA");
		if (showSettings == 2) {
				Debug.Log ("False");
				setDialog.SetActive (false);
				showSettings = 1;
		} else if (showSettings == 1) {
				Debug.Log ("true");
				setDialog.SetActive (true);
				showSettings += 1;
		}
}

/// <summary>
/// Marks this help as opened from settings, so hideHelpScreen skips the level banner.
/// </summary>
public virtual void showHelp(){
		showHelpScreenNew ();
		helpInSettings = true;

}

public virtual void showHelpScreenNew(){
		animateDialogHelp (GameObject.Find ("HelpScreen"), new Vector3 (0f, 0, 6f));
}

public virtual void animateDialogHelp(GameObject gameObj, Vector3 points){
		iTween.MoveTo (gameObj, iTween.Hash ("position", points, "islocal", true, "easeType", iTween.EaseType.easeOutBounce, "time", 0.5f ));
}

/// <summary>
/// Drops the three status bars into view for 2 seconds and then raises them again, swapping their y
/// values. The popup button stays hidden meanwhile.
/// </summary>
public virtual IEnumerator ShowIcecreamCoinBar(){
		            
				popup.SetActive (false);
		        animateDialogButton (GameObject.Find ("BarCoinIcecream"), new Vector3  (-0.01280713f, 2f, 6.885933f));
				animateDialogButton (GameObject.Find ("TimeBar"), new Vector3(0.92f, 3f, 0.92f));
				animateDialogButton (GameObject.Find ("LevelCompleteBar"), new Vector3(-2.21f, 3f, 7.196968f));
			
				yield return new WaitForSeconds (2f);
		
				animateDialogButton (GameObject.Find ("BarCoinIcecream"), new Vector3  (-0.01280713f, 3f, 6.885933f));
				animateDialogButton (GameObject.Find ("TimeBar"), new Vector3(0.92f, 2f, 0.92f));
				animateDialogButton (GameObject.Find ("LevelCompleteBar"), new Vector3(-2.21f, 2f, 7.196968f));
		        popup.SetActive (true);
}

public virtual void animateDialogButton(GameObject gameObj, Vector3 points){
		iTween.MoveTo (gameObj, iTween.Hash ("position", points, "islocal", true, "easeType", iTween.EaseType.easeOutBounce, "time", 1f));
}

/// <summary>
/// Declining the fine ends the game unless the parlour dialog is open. It then closes every fine
/// and shop panel and clears inappDialogEnab so buyIcecream and exitDialog work again.
/// </summary>
public virtual void childKilSkip(){
				if (!GameManager.Instance.isicecreamdialog)
						gameOver ();
				animateDialog (GameObject.Find ("ChilldKill"), new Vector3 (-8f, 0, 6f));
				animateDialog (GameObject.Find ("BuyCoins"), new Vector3 (-8f, 0, 6f));
				animateDialog (GameObject.Find ("InApp"), new Vector3 (-8f, 0, 6f));
				GameManager.Instance.inappDialogEnab = false;
		}


/// <summary>
/// Pauses play; only a paid fine in payfine unpauses it.
/// </summary>
public virtual void showChildKill(){
		GameManager.Instance.pauseStatus = true;
		animateDialog (GameObject.Find ("ChilldKill"), new Vector3 (0, 0, 6f));
	}

	public virtual void hideChildKil(){
		animateDialog (GameObject.Find ("ChilldKill"), new Vector3 (-8f, 0, 6f));
	}

/// <summary>
/// The fine is 5 coins, for example 8 coins leave 3. Without enough coins the BuyCoins panel
/// replaces the fine panel and play stays paused.
/// </summary>
public virtual void payfine(){
		if (PlayerPrefs.GetInt ("Coins") >= 5) { 
				PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - 5);
				animateDialog (GameObject.Find ("ChilldKill"), new Vector3 (-8f, 0, 6f));
				StartCoroutine (ShowIcecreamCoinBar ());
				GameManager.Instance.pauseStatus = false;
		} else {
				animateDialog (GameObject.Find ("ChilldKill"), new Vector3 (-8f, 0, 6f));
				animateDialog (GameObject.Find ("BuyCoins"), new Vector3 (0f, 0, 6f));
		}
}

/// <summary>
/// Moves from the BuyCoins prompt on to the InApp purchase panel.
/// </summary>
public virtual void buyCoinInApp(){
	animateDialog (GameObject.Find ("BuyCoins"), new Vector3 (-8f, 0, 6f));
	animateDialog (GameObject.Find ("InApp"), new Vector3 (0f, 0, 6f));
}

/// <summary>
/// Resets only the field; Start reads the value again from PlayerPrefs.
/// </summary>
public virtual void Main (){
				isFirstTime = 0;
		}
}
