using UnityEngine;

/// <summary>
/// A stage's button in the menu: nrOfStars is read from the stage's saved score when it wakes,
/// before MainMenu.Start counts the stars.
/// </summary>
public class StageButton : MonoBehaviour
{
    public int stageNr;
    public int nrOfStars;

    void Awake()
    {
        nrOfStars = PlayerPrefs.GetInt("stage" + stageNr);
    }
}
