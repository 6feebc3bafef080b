using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Static star-score state; saving is requested with doSave and done in Update, so a LevelScores
/// instance must be active.
/// </summary>
public class LevelScores : MonoBehaviour 
{
	public static int currentStageNr;
	public static int starScore;
	public static string curSta;
	public static int curStaScore;
	public static bool doSave;

	void Start () 
	{

	}

	void Update () 
	{
		if (doSave) {
			doSave = false;
			SaveStage ();
		}
	}

	public static void SetStage()
	{
			currentStageNr = SceneManager.GetActiveScene ().buildIndex;
			curSta = "stage" + currentStageNr.ToString ();
			curStaScore = PlayerPrefs.GetInt (curSta);
			Debug.Log ("Loaded Score for " + curSta + " " + curStaScore);
	}

	void SaveStage()
	{
		// A higher or equal score replaces the stored one, but a 4 (cleared, no stars) replaces
		// only a 0. A stored 4 is replaced by any score, including 0.
		if (starScore >= curStaScore && (starScore != 4 || curStaScore == 0)) {
			PlayerPrefs.SetInt (curSta, starScore);
			Debug.Log ("Saved score: " + starScore + " to " + curSta);
		} else if (curStaScore == 4) {
			PlayerPrefs.SetInt (curSta, starScore);
			Debug.Log ("Saved score: " + starScore + " to " + curSta);
		}
	}
}
