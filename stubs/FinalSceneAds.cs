// A plain stand-in for the ad component that the game's end dialog adds to ResettingObject and that
// resumeBtn removes. Ads are not run here: it shows none.
public class FinalSceneAds : UnityEngine.MonoBehaviour {
}
