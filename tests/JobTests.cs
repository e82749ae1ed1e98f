using UnityEngine;
using Xunit;

// One test a job of shared/jobs.md, then the rules those jobs rest on. Each plays the game scene as
// the start does: the scene is loaded, frames are played and buttons send their messages.
public class JobTests {
	static Controlls Load (int level = 1, int mode = 2){
		// A new instance drops flags such as pauseStatus and gameoverStatus left by an earlier
		// test. PlayerPrefs and Time.timeScale are static, and LoadLevel resets neither.
		GameManager.Instance = new GameManager { currentLevel = level, selectedMode = mode };
		Scene.Load ();
		// Null when the built scene has no Controlls, as for any index other than 1.
		return Scene.Controlls;
	}

	// Loads level 1 and plays past its 3-second level notice, which blocks the controls.
	static Controlls Playing (){
		Controlls c = Load ();
		// Math.Round(3.1 / 0.02) gives 155 frames, a little past the 3-second notice.
		Scene.Play (3.1f);
		return c;
	}

	static void Press (string handler, object value = null){
		// A handler that throws is only logged, so its failure shows in later asserts. One that
		// returns IEnumerator has already run up to its first yield when this returns.
		Scene.Controlls.gameObject.SendMessage (handler, value);
		// The extra frame lets Update and zero-wait coroutines act on the press before anything is
		// checked.
		Application.PlayFrame (Scene.Frame);
	}

	static GameObject Get (string name){
		return Scene.Objects [name];
	}

	static float X (string name){
		return Get (name).transform.position.x;
	}

	static int Pref (string key){
		return PlayerPrefs.GetInt (key);
	}

	[Fact]
	public void StartGrantsCoinsOnceAndShowsItsLevel (){
		// FirstTime is cleared so the grant below happens even after other tests.
		PlayerPrefs.SetInt ("FirstTime", 0);
		Load (2);
		Assert.Equal (5, Pref ("Coins"));
		Assert.Equal (0, Pref ("Icecream"));
		Assert.True (Get ("Level2").activeSelf);
		Assert.False (Get ("Level1").activeSelf || Get ("Level10").activeSelf);
		Assert.Equal (230, GameManager.Instance.timerTime);
		// Life is the timer over four: 230 / 4 = 57.5.
		Assert.Equal (230f / 4, GameManager.Instance.life);
		Assert.Equal (2f / 4, GameManager.Instance.vanMove);
		Assert.True (GameManager.Instance.pauseStatus);
		Scene.Play (0.3f);
		// The Pin's zoom tween is under way by 0.3 seconds.
		Assert.True (Get ("Pin").transform.localScale.x > 5);
		Scene.Play (0.7f);
		Assert.Equal (0f, X ("LevelPre2"));
		Scene.Play (2.2f);
		Assert.Equal (-8f, X ("LevelPre2"));
		Assert.False (GameManager.Instance.pauseStatus);
		// Loading again with a first-run flag already set keeps the 1 coin: the 5 coins are
		// granted only once.
		PlayerPrefs.SetInt ("Coins", 1);
		Load ();
		Assert.Equal (1, Pref ("Coins"));
	}

	[Fact]
	public void FreeModeHidesTheLevelAndHasNoCountdown (){
		Load (3, 1);
		Assert.False (Get ("Level3").activeSelf);
		Scene.Play (5);
		// In free mode the timer is still at 230 after 5 seconds.
		Assert.Equal (230, GameManager.Instance.timerTime);
	}

	[Fact]
	public void DriveButtonsSetTheFlagsAndTheGear (){
		Controlls c = Playing ();
		Press ("AccelDown");
		Press ("BreakDown");
		Assert.True (c.isAccelEnabled && c.isBreakEnabled);
		Press ("AccelUp");
		Press ("BreakUp");
		Assert.False (c.isAccelEnabled || c.isBreakEnabled);
		// The first DriveForward turns drive off and moves the Nob to y -0.42; only the second one
		// turns it on.
		Press ("DriveForward");
		Scene.Play (0.6f);
		Assert.False (c.isDriveEnabled);
		Assert.Equal (-0.42f, Get ("Nob").transform.position.y);
		Press ("DriveForward");
		Assert.True (c.isDriveEnabled);
		Press ("DriveBack");
		Assert.False (c.isDriveEnabled);
	}

	[Fact]
	public void ControlsAreIgnoredWhilePaused (){
		Controlls c = Load ();
		// Right after loading, the level notice still holds pauseStatus, so accel stays off while
		// the gear still changes.
		Press ("AccelDown");
		Press ("DriveForward");
		Assert.False (c.isAccelEnabled);
		Assert.True (c.isDriveEnabled);
	}

	[Fact]
	public void CamerasTakeTurnsAndARestartBeginsOnTheFirst (){
		Controlls c = Playing ();
		Assert.True (c.cameraArray [0].camera.enabled && !c.cameraArray [1].camera.enabled);
		Press ("SetCurrentCamera");
		Assert.True (!c.cameraArray [0].camera.enabled && c.cameraArray [1].camera.enabled);
		Assert.Equal (0f, X ("DashBoard"));
		Press ("pauseButton");
		Press ("replayBtn");
		// replayBtn reloads the scene, which builds a new Controlls. The old reference belongs to
		// the cleared scene.
		c = Scene.Controlls;
		Assert.True (c.cameraArray [0].camera.enabled && !c.cameraArray [1].camera.enabled);
	}

	[Fact]
	public void TimerRunsOutIntoGameOverAfterOneFuelWarning (){
		Load ();
		// 201 seconds is 10050 frames; the fuel warning is playing by then.
		Scene.Play (201);
		Assert.True (Get ("FuelSound").audio.isPlaying);
		Get ("FuelSound").audio.Stop ();
		// After the warning is stopped, one more second checks that it does not start again.
		Scene.Play (1);
		Assert.False (Get ("FuelSound").audio.isPlaying);
		// 201 + 1 + 29 = 231 seconds, past the 230-second timer.
		Scene.Play (29);
		Assert.True (GameManager.Instance.gameoverStatus);
		Assert.True (Get ("GameOverSound").audio.isPlaying);
		Assert.Equal (0f, X ("DialogBox"));
		Assert.True (Get ("GameOverText").activeSelf && !Get ("WinText").activeSelf);
		Assert.Equal (0f, Time.timeScale);
		Assert.True (AudioListener.pause);
	}

	[Fact]
	public void ServingEveryChildWinsAndUnlocksATrack (){
		PlayerPrefs.SetInt ("trackcounter", 0);
		Load ();
		// The van is given speed so the test can check that the win stops it.
		Get ("Player").rigidbody.velocity = new Vector3 (10f, 0, 0);
		// The count is set directly, in place of the scripts that count served children.
		PlayerPrefs.SetInt ("childcount", 3);
		Scene.Play (1);
		Assert.True (Get ("Player").rigidbody.velocity.x < 1);
		Assert.True (Get ("Main_Camera").activeSelf);
		Scene.Play (1.6f);
		Assert.True (Get ("AnimationCamera").activeSelf && !Get ("Main_Camera").activeSelf);
		Assert.True (Get ("WinSound").audio.isPlaying);
		Assert.Equal (0f, X ("DialogBox"));
		Assert.True (Get ("WinText").activeSelf && !Get ("GameOverText").activeSelf);
		// The level has already moved on to 2, and the track counter has gone from 0 to 1.
		Assert.Equal (2, GameManager.Instance.currentLevel);
		Assert.Equal (1, Pref ("trackcounter"));
	}

	[Fact]
	public void WinningAnEarlierLevelUnlocksNothing (){
		PlayerPrefs.SetInt ("trackcounter", 5);
		Load ();
		PlayerPrefs.SetInt ("childcount", 3);
		// 2.1 seconds reaches the win; a counter already at 5 stays at 5.
		Scene.Play (2.1f);
		Assert.Equal (2, GameManager.Instance.currentLevel);
		Assert.Equal (5, Pref ("trackcounter"));
	}

	[Fact]
	public void EndDialogButtonsLoadTheNextTheSameAndTheMenuScene (){
		Load ();
		PlayerPrefs.SetInt ("childcount", 3);
		// 2.6 seconds covers the whole win sequence, as in the win test (1 + 1.6).
		Scene.Play (2.6f);
		Press ("NextBtn");
		Assert.True (Get ("Level2").activeSelf && !Get ("Level1").activeSelf);
		Assert.Equal (1f, Time.timeScale);
		PlayerPrefs.SetInt ("childcount", 4);
		Scene.Play (2.6f);
		Press ("replayBtn");
		Assert.True (Get ("Level2").activeSelf && !Get ("Level3").activeSelf);
		Press ("mainMenuBtn");
		// Scene 0 builds no objects, so Scene.Controlls is null after the menu button.
		Assert.Equal (0, Application.loadedLevel);
		Assert.Null (Scene.Controlls);
	}

	[Fact]
	public void PauseFreezesAndResumeRestoresTheDialog (){
		Playing ();
		Press ("pauseButton");
		// Frames still run while timeScale is 0, but deltaTime is 0: only tweens with
		// ignoretimescale move, and WaitForSeconds coroutines stay put.
		Scene.Play (0.6f);
		Assert.Equal (0f, X ("DialogBox"));
		Assert.True (Get ("PauseText").activeSelf && !Get ("WinText").activeSelf);
		Assert.Equal (0f, Time.timeScale);
		Assert.NotNull (Get ("ResettingObject").GetComponent ("FinalSceneAds"));
		Press ("resumeBtn");
		Scene.Play (0.6f);
		Assert.True (Time.timeScale == 1f && !AudioListener.pause);
		Assert.False (GameManager.Instance.pauseStatus);
		Assert.Equal (-8f, X ("DialogBox"));
		Assert.True (Get ("WinText").activeSelf);
		// Resume removes the ad component that the pause dialog added.
		Assert.Null (Get ("ResettingObject").GetComponent ("FinalSceneAds"));
	}

	[Fact]
	public void ParlourSellsIceCreamsOnceAVisit (){
		Playing ();
		PlayerPrefs.SetInt ("Coins", 5);
		PlayerPrefs.SetInt ("Icecream", 0);
		// Bounds.Contains tests |20 - 20| <= 4 / 2 on x, so the collider is inside the parlour box
		// centred at (20, 0, 0).
		Get ("Collider_Bottom").transform.position = new Vector3 (20f, 0, 0);
		Scene.Play (1.1f);
		Assert.True (Get ("BuyDialogBox").activeSelf);
		Assert.Equal (0f, Time.timeScale);
		// The int is the handler's one argument: 5 coins - 3 = 2, and 0 + 3 = 3 ice creams.
		Press ("buyIcecream", 3);
		Assert.Equal (2, Pref ("Coins"));
		Assert.Equal (3, Pref ("Icecream"));
		Press ("exitDialog");
		Assert.False (Get ("BuyDialogBox").activeSelf);
		Assert.Equal (1f, Time.timeScale);
		// Staying in the parlour for 2 more seconds does not open the dialog again.
		Scene.Play (2);
		Assert.False (Get ("BuyDialogBox").activeSelf);
	}

	[Fact]
	public void TooFewCoinsOpenInAppAndHoldTheParlourUntilSkipped (){
		Playing ();
		PlayerPrefs.SetInt ("Coins", 2);
		Get ("Collider_Bottom").transform.position = new Vector3 (20f, 0, 0);
		Scene.Play (1.1f);
		// With 2 coins, buying 3 opens InApp in place of the sale.
		Press ("buyIcecream", 3);
		Scene.Play (0.6f);
		Assert.Equal (0f, X ("InApp"));
		// The coins stay at 2 and the dialog stays open until childKilSkip is pressed.
		Press ("buyIcecream", 1);
		Press ("exitDialog");
		Assert.Equal (2, Pref ("Coins"));
		Assert.True (Get ("BuyDialogBox").activeSelf);
		Press ("childKilSkip");
		Assert.False (GameManager.Instance.gameoverStatus);
		Press ("exitDialog");
		Assert.False (Get ("BuyDialogBox").activeSelf);
	}

	// A child is hit with the given coins in hand: the other scripts raise the childKill flag.
	static void HitAChild (int coins){
		Playing ();
		PlayerPrefs.SetInt ("Coins", coins);
		// This flag stands for the hit that the other scripts report.
		PlayerPrefs.SetInt ("childKill", 1);
		Scene.Play (0.6f);
	}

	[Fact]
	public void PayingTheFineTakesFiveCoinsAndShowsTheCoinBar (){
		HitAChild (6);
		Assert.Equal (0f, X ("ChilldKill"));
		Assert.True (GameManager.Instance.pauseStatus);
		// With 6 coins the 5-coin fine leaves 1, and the coin bar comes up at y 2.
		Press ("payfine");
		Scene.Play (1.1f);
		Assert.Equal (1, Pref ("Coins"));
		Assert.Equal (-8f, X ("ChilldKill"));
		Assert.Equal (2f, Get ("BarCoinIcecream").transform.position.y);
		Assert.False (GameManager.Instance.pauseStatus);
	}

	[Fact]
	public void WithoutTheFineSkippingEndsTheGame (){
		HitAChild (4);
		Press ("hideChildKil");
		Scene.Play (0.6f);
		Assert.Equal (-8f, X ("ChilldKill"));
		// With 4 coins, payfine opens BuyCoins and takes nothing.
		Press ("payfine");
		Scene.Play (0.6f);
		Assert.Equal (0f, X ("BuyCoins"));
		Assert.Equal (4, Pref ("Coins"));
		Press ("buyCoinInApp");
		Scene.Play (0.6f);
		Assert.True (X ("BuyCoins") == -8f && X ("InApp") == 0f);
		// Skipping without paying ends the game.
		Press ("childKilSkip");
		Assert.True (GameManager.Instance.gameoverStatus);
		Assert.True (Get ("GameOverSound").audio.isPlaying);
	}

	[Fact]
	public void RunoutShowsOnceUntilStockReturnsAndOnceForItsFlag (){
		PlayerPrefs.SetInt ("Icecream", 0);
		Load ();
		Scene.Play (1);
		Assert.Equal (0f, X ("Runout"));
		Scene.Play (3);
		Assert.Equal (-8f, X ("Runout"));
		// Ice creams coming back and running out again lets the notice show once more.
		PlayerPrefs.SetInt ("Icecream", 1);
		Scene.Play (0.1f);
		PlayerPrefs.SetInt ("Icecream", 0);
		Scene.Play (1);
		Assert.Equal (0f, X ("Runout"));
		Scene.Play (3);
		// With the stock still at 0, setting the Runout flag shows the notice one more time.
		PlayerPrefs.SetInt ("Runout", 1);
		Scene.Play (1);
		Assert.Equal (0f, X ("Runout"));
		Scene.Play (3);
		Assert.Equal (-8f, X ("Runout"));
	}

	[Fact]
	public void CoinBarFlagAndLoadCarsShowTheirNotices (){
		Playing ();
		PlayerPrefs.SetInt ("showIcecreamCoinBar", 1);
		Scene.Play (1.1f);
		Assert.Equal (2f, Get ("BarCoinIcecream").transform.position.y);
		// PopUpBtn stays hidden while the coin bar is shown at y 2.
		Assert.False (Get ("PopUpBtn").activeSelf);
		Scene.Play (2);
		Assert.Equal (3f, Get ("BarCoinIcecream").transform.position.y);
		Assert.True (Get ("PopUpBtn").activeSelf);
		GameManager.Instance.numBoxes = 3;
		// loadCars with 1 takes all 3 boxes, hides the luggage and plays the box sound.
		Press ("loadCars", 1);
		Assert.False (Get ("Luguage").activeSelf);
		Assert.Equal (0, GameManager.Instance.numBoxes);
		Assert.True (Get ("BoxSound").audio.isPlaying);
		Scene.Play (1);
		Assert.Equal (0f, X ("Loaded"));
	}

	[Fact]
	public void ClosingHelpShowsTheLevelNoticeUnlessOpenedFromSettings (){
		Playing ();
		// Closing help opened by showHelpScreen brings the level notice back to x 0; closing help
		// opened by showHelp leaves it at -8.
		foreach (string open in new [] { "showHelpScreen", "showHelp" }) {
			Press (open);
			Scene.Play (0.6f);
			Assert.Equal (0f, X ("HelpScreen"));
			Press ("hideHelpScreen");
			Scene.Play (0.6f);
			Assert.Equal (-8f, X ("HelpScreen"));
			Assert.Equal (open == "showHelp" ? -8f : 0f, X ("LevelPre1"));
			// This lets the level notice clear before the next round starts.
			Scene.Play (3);
		}
	}

	[Fact]
	public void SettingsDialogShowsAndHidesInTurn (){
		Playing ();
		// Each press switches the dialog between active and inactive.
		Press ("settingDialog");
		Assert.True (Get ("Setting_dialog").activeSelf);
		Press ("settingDialog");
		Assert.False (Get ("Setting_dialog").activeSelf);
		Press ("settingDialog");
		Assert.True (Get ("Setting_dialog").activeSelf);
	}
}
