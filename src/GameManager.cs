using UnityEngine;

// The game's state that outlives scene reloads: the menu sets level and mode, Controlls the rest.
public class GameManager {
	public static GameManager Instance = new GameManager ();

	public int currentLevel = 1;
	public int selectedMode, currentCamera, numBoxes, timerTime;
	public float life, vanMove;
	public bool countingStatus, pauseStatus, gameoverStatus, startTimer, isTheifCaught, childKill, inappDialogEnab, isicecreamdialog;

	// Zooms obj to (x, y, z) in time seconds and back, without end.
	public virtual void ZoomInOutModifier (GameObject obj, float time, float x, float y, float z){
		iTween.ScaleTo (obj, iTween.Hash ("scale", new Vector3 (x, y, z), "time", time, "looptype", "pingPong"));
	}
}
