// The start: the Unity player's part for src/Controlls.cs and no more. It builds the game scene,
// plays its frames and sends each typed line to Controlls as one of its buttons' messages.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Scene {
	public const float Frame = 0.02f;
	// What the scene holds, active or not, by name.
	public static Dictionary<string, GameObject> Objects = new Dictionary<string, GameObject> ();

	static readonly string[] offScreen = new [] { "DialogBox", "HelpScreen", "ChilldKill", "BuyCoins", "InApp", "Runout", "Loaded" }
		.Concat (Enumerable.Range (1, 10).Select (i => "LevelPre" + i)).ToArray ();
	static readonly string[] sounds = { "FuelSound", "GameOverSound", "WinSound", "BoxSound" };
	static readonly string[] others = { "PopUpBtn", "Success", "NotEnoughCoins", "child1", "Setting_dialog", "BuyDialogBox",
		"DashBoard", "GameOverText", "ResumeBtn", "WinText", "PauseText", "Collider_Bottom", "WheelRR", "HelpDialog1",
		"NextButton", "TimerTxt", "Level", "Main_Camera", "Animation", "AnimationCamera", "Player", "Ice", "IceOnVeh",
		"Pin", "ResettingObject", "Nob", "Luguage", "BarCoinIcecream", "TimeBar", "LevelCompleteBar", "Collider_palor", "Camera1", "Camera2" };

	public static Controlls Controlls {
		get { return Objects.TryGetValue ("Controlls", out GameObject g) ? (Controlls)g.GetComponent ("Controlls") : null; }
	}

	// Scene 1 is the game; scene 0, the main menu, is not in this project and stays empty.
	public static void Build (int index){
		Objects.Clear ();
		if (index != 1)
			return;
		foreach (string name in offScreen.Concat (sounds).Concat (others).Concat (Enumerable.Range (1, 10).Select (i => "Level" + i)))
			Objects [name] = new GameObject (name);
		foreach (string name in offScreen)
			Objects [name].transform.position = new Vector3 (-8f, 0, 6f);
		foreach (string name in sounds)
			Objects [name].audio = new AudioSource ();
		Objects ["Setting_dialog"].transform.position = Objects ["BuyDialogBox"].transform.position = new Vector3 (0, 0, 6f);
		Objects ["BarCoinIcecream"].transform.position = new Vector3 (-0.01280713f, 3f, 6.885933f);
		Objects ["TimeBar"].transform.position = new Vector3 (0.92f, 2f, 0.92f);
		Objects ["LevelCompleteBar"].transform.position = new Vector3 (-2.21f, 2f, 7.196968f);
		Objects ["Collider_palor"].collider = new Collider { bounds = new Bounds (new Vector3 (20f, 0, 0), new Vector3 (4f, 4f, 4f)) };
		Objects ["Player"].rigidbody = new Rigidbody ();
		Objects ["Camera1"].camera = new Camera ();
		Objects ["Camera2"].camera = new Camera ();
		Objects ["Controlls"] = new GameObject ("Controlls");
		Objects ["Controlls"].AddComponent ("Controlls");
		// What Unity's inspector sets on the script in the scene.
		Controlls.cameraArray = new [] { Objects ["Camera1"], Objects ["Camera2"] };
		Controlls.dashBoard = Objects ["DashBoard"];
	}

	// Loads the game scene, as the menu does, and plays its first frame.
	public static void Load (){
		Application.buildScene = Build;
		Application.LoadLevel (1);
		Application.PlayFrame (Frame);
	}

	public static void Play (float seconds){
		for (int i = 0; i < Math.Round (seconds / Frame); i++)
			Application.PlayFrame (Frame);
	}

	public static string Status (){
		Controlls c = Controlls;
		if (c == null)
			return "scene " + Application.loadedLevel + " (the main menu) is not in this project: nothing to play";
		GameManager gm = GameManager.Instance;
		// Dialogs and notices are on screen when active at x = 0; the texts with the end dialog.
		bool dialog = Objects ["DialogBox"].transform.position.x == 0;
		IEnumerable<string> shown = offScreen.Concat (new [] { "Setting_dialog", "BuyDialogBox" }).Where (n => Objects [n].activeSelf && Objects [n].transform.position.x == 0)
			.Concat (new [] { "GameOverText", "WinText", "PauseText" }.Where (n => dialog && Objects [n].activeSelf))
			.Concat (new [] { "BarCoinIcecream" }.Where (n => Objects [n].transform.position.y == 2f));
		return "level " + gm.currentLevel + " mode " + gm.selectedMode + " timer " + gm.timerTime
			+ " coins " + PlayerPrefs.GetInt ("Coins") + " icecreams " + PlayerPrefs.GetInt ("Icecream") + " tracks " + PlayerPrefs.GetInt ("trackcounter")
			+ " paused " + gm.pauseStatus + " over " + gm.gameoverStatus + " timescale " + Time.timeScale + (AudioListener.pause ? " audio-paused" : "")
			+ " accel " + c.isAccelEnabled + " break " + c.isBreakEnabled + " drive " + c.isDriveEnabled
			+ " camera " + (Objects ["AnimationCamera"].activeSelf ? "AnimationCamera" : c.cameraArray.First (g => g.camera.enabled).name)
			+ " shown [" + string.Join (" ", shown) + "] sounds [" + string.Join (" ", sounds.Where (s => Objects [s].audio.isPlaying)) + "]";
	}
}

public static class Program {
	// Arguments: LEVEL and MODE (1 free, 2 levels), as the game's menu sets them.
	public static void Main (string[] args){
		GameManager.Instance.currentLevel = args.Length > 0 ? int.Parse (args [0]) : 1;
		GameManager.Instance.selectedMode = args.Length > 1 ? int.Parse (args [1]) : 2;
		Scene.Load ();
		Console.WriteLine (Scene.Status ());
		string line;
		while ((line = Console.ReadLine ()) != null) {
			string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0)
				continue;
			try {
				if (w [0] == "wait")
					Scene.Play (Number (w [1]));
				else if (w [0] == "move")
					Scene.Objects [w [1]].transform.position = new Vector3 (Number (w [2]), Number (w [3]), Number (w [4]));
				else if (w [0] == "pref")
					PlayerPrefs.SetInt (w [1], int.Parse (w [2]));
				else
					Scene.Controlls?.gameObject.SendMessage (w [0], w.Length > 1 ? int.Parse (w [1]) : null);
			} catch (Exception e) {
				Console.Error.WriteLine ("? " + line + ": " + e.Message);
			}
			Application.PlayFrame (Scene.Frame);
			Console.WriteLine (Scene.Status ());
		}
	}

	static float Number (string s){
		return float.Parse (s, CultureInfo.InvariantCulture);
	}
}
