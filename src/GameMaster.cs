using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Lives on the "GameMaster" object, kept over scene loads: holds the saved game state as statics,
/// plays the music and loads the scenes.
/// </summary>
public class GameMaster : MonoBehaviour
{
    // 0 means on for both; the ad code sets isMusicOn to 1 while an ad plays.
    public static int isSoundOn;
    public static int isMusicOn;
    public static int langID;
    public static int apRa, apUw;
    public static int totalCoins;
    public static int menuPoint;
    public static int w2Unlocked, w3Unlocked, w4Unlocked, w5Unlocked, wXUnlocked;
    public static int currentHat, currentCostume;

    public AudioClip[] songs;
    public int songToPlay;
    public int levelToLoad;

    AudioSource audi;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        audi = GetComponent<AudioSource>();

        totalCoins = PlayerPrefs.GetInt("Coins");
        w2Unlocked = PlayerPrefs.GetInt("w2u");
        w3Unlocked = PlayerPrefs.GetInt("w3u");
        w4Unlocked = PlayerPrefs.GetInt("w4u");
        w5Unlocked = PlayerPrefs.GetInt("w5u");
        wXUnlocked = PlayerPrefs.GetInt("wXu");
        apRa = PlayerPrefs.GetInt("apRa");
        apUw = PlayerPrefs.GetInt("apUw");
        currentHat = PlayerPrefs.GetInt("cuH");
        currentCostume = PlayerPrefs.GetInt("cuC");
        isMusicOn = PlayerPrefs.GetInt("Music");
        isSoundOn = PlayerPrefs.GetInt("Sound");

        if (Application.systemLanguage == SystemLanguage.German)
        {
            langID = 1;
        }
        else
        {
            langID = 0;
        }
    }

    void Update()
    {
        audi.mute = isMusicOn != 0;
    }

    public void ChangeMusic()
    {
        audi.clip = songs[songToPlay];
        audi.mute = isMusicOn != 0;
        audi.Play();
    }

    public void ToStage()
    {
        SceneManager.LoadScene(levelToLoad);
    }

    public void ToMain()
    {
        SceneManager.LoadScene(0);
    }
}
