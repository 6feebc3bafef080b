/*
 * Drives a multi-screen main menu. Each screen is an Animator state tracked by currentPosition,
 * and coroutines fire an exit trigger, wait for it to play, then set currentPosition and fire the
 * next screen's enter trigger. Start finds the GameMaster object's components, returns to the last
 * visited world stored in GameMaster.menuPoint and sums earned stars per world. Update then
 * redraws coins, the back button, the ad button and each world's locked or unlocked look every
 * frame from GameMaster's static fields. Coin spending, rewarded ads and in-app purchase buttons
 * change that static state and save it to PlayerPrefs, and Update shows the change on the next
 * frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using System.Collections;

public class MainMenu : MonoBehaviour
{
    /// <summary>
    /// Set false while a back transition runs, so repeated Back calls, such as Escape pressed again
    /// mid-animation, start only one ButBack coroutine.
    /// </summary>
    public bool canBack;
    /// <summary>
    /// Shared lock for the coin shop and wardrobe windows. Opening either one clears it, so the
    /// other cannot open until ButCoinShopOUT or the wardrobe's own delay sets it again.
    /// </summary>
    public bool canShop;
    public Text adDebug;
    /// <summary>
    /// Star panels for worlds 2 to 5 at indices 0 to 3; Update shows each one only while its world
    /// is unlocked.
    /// </summary>
    public GameObject[] worldStars;
    /// <summary>
    /// Indices 0 to 3 label worlds 2 to 5 and index 4 labels world 1, which has no lock state and
    /// is written unconditionally.
    /// </summary>
    public Text[] worldStarsText;
    public StageButton[] stagebtns;
    /// <summary>
    /// Unlock prompts indexed by world ID minus two: indices 0 to 3 for worlds 2 to 5 and index 4
    /// for the world opened with ID 6.
    /// </summary>
    public GameObject[] worldunlockDialogs;
    /// <summary>
    /// Star totals are added to once in Start and never reset here, so any starting value set on
    /// the component carries into the "/ 24" labels.
    /// </summary>
    public int w1stars, w2stars, w3stars, w4stars, w5stars;
    
    public Animator skies, wardrobeWin, coinshopWin;
    public GameObject backButton;
    public Color lockedCol, unlockedCol;

    /// <summary>
    /// Screen index: 1 is the title, 2 world select, 3 to 7 worlds 1 to 5, 8 info and 9 the X
    /// world. Values of 1 or below hide the back button.
    /// </summary>
    public int currentPosition;
    /// <summary>
    /// Wait between exit and enter triggers for the title, world select and info transitions; world
    /// transitions use fixed waits of 1 or 2.35 seconds instead.
    /// </summary>
    public float waitDelay;

    public Text coinText;

    public int w2Price;
    public Text w2PriceText;
    public Image w2button;
    public GameObject w2unlockButton, w2darkener;
    
    public int w3Price;
    public Text w3PriceText;
    public Image w3button;
    public GameObject w3unlockButton, w3darkener;
    
    public int w4Price;
    public Text w4PriceText;
    public Image w4button;
    public GameObject w4unlockButton, w4darkener;

    public int w5Price;
    public Text w5PriceText;
    public Image w5button;
    public GameObject w5unlockButton, w5darkener;

    public int wXPrice;
    public Text wXPriceText;
    public Image wXbutton;
    public GameObject wXunlockButton, wXdarkener;

    public GameObject rewVidButton;

    public GameObject bonusCoins;
    public Text bonusText;

    public AudioClip chaching, errorsound, buttonsound;

    public GameObject apUwButton, apRaButton;
    
    Animator anim;
    GameMaster gmObject;
    Purchaser purchObject;
    AudioSource audi;
    AdMaster addi;


    void Awake()
    {
        
    }
	void Start ()
    {
        // All three components are looked up on the same scene object by name. Update reads addi
        // every frame, so it must be found here, and Start runs before the first Update.
        gmObject = GameObject.Find("GameMaster").GetComponent<GameMaster>();
        addi = GameObject.Find("GameMaster").GetComponent<AdMaster>();
        purchObject = GameObject.Find("GameMaster").GetComponent<Purchaser>();
        purchObject.inMenu = true;
        audi = GetComponent<AudioSource>();
        canBack = true;
        canShop = true;

        gmObject.songToPlay = 1;
        gmObject.ChangeMusic();

        anim = GetComponent<Animator>();
        // GameMaster.menuPoint is static, so it survives scene loads and brings the menu back to
        // the world last entered through ButWorld1 to ButWorldX. Each branch also sets the
        // matching skies idle trigger so the background fits. A value not listed below leaves both
        // Animators in their default states.
        currentPosition = GameMaster.menuPoint;
        if (currentPosition == 3)
        {
            skies.SetTrigger("IdleHill");
            anim.SetTrigger("W1I");
        }
        else if (currentPosition == 4)
        {
            skies.SetTrigger("IdleWin");
            anim.SetTrigger("W2I");
        }
        else if (currentPosition == 5)
        {
            skies.SetTrigger("IdleJun");
            anim.SetTrigger("W3I");
        }
        else if (currentPosition == 6)
        {
            skies.SetTrigger("IdleDes");
            anim.SetTrigger("W4I");
        }
        else if (currentPosition == 7)
        {
            skies.SetTrigger("CasI");
            anim.SetTrigger("W5I");
        }
        else if(currentPosition == 9)
        {
            skies.SetTrigger("RanI");
            anim.SetTrigger("WXI");
        }

        // When apUw is 5, this marks every world unlocked and saves the flags before the first
        // Update draws the world buttons.
        UnlockAllWorlds();


        /*StarsCounter*/
        foreach (StageButton sbjt in stagebtns)
        {
            // Only 1 to 3 stars are counted; any other value, such as 0 for an unplayed stage, is
            // skipped. Eight stages per world at up to 3 stars give the 24 in the labels. For
            // example, a stage with stageNr 12 and 2 stars adds 2 to w2stars. Stage numbers
            // outside 2 to 41 are counted in no world.
            if (sbjt.nrOfStars == 1 || sbjt.nrOfStars == 2 || sbjt.nrOfStars == 3)
            {
                if (sbjt.stageNr >= 2 && sbjt.stageNr <= 9) //worldnomber1
                {
                    w1stars += sbjt.nrOfStars;
                }
                else if (sbjt.stageNr >= 10 && sbjt.stageNr <= 17) //worldnomber2
                {
                    w2stars += sbjt.nrOfStars;
                }
                else if (sbjt.stageNr >= 18 && sbjt.stageNr <= 25) //worldnomber3
                {
                    w3stars += sbjt.nrOfStars;
                }
                else if (sbjt.stageNr >= 26 && sbjt.stageNr <= 33) //worldnomber4
                {
                    w4stars += sbjt.nrOfStars;
                }
                else if (sbjt.stageNr >= 34 && sbjt.stageNr <= 41) //worldnomber5
                {
                    w5stars += sbjt.nrOfStars;
                }
            }
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        // An apUw or apRa value of exactly 5 hides the matching buy button; every other value
        // shows it.
        if (GameMaster.apUw == 5)
        {
            apUwButton.SetActive(false);
        }
        else
        {
            apUwButton.SetActive(true);
        }

        if (GameMaster.apRa == 5)
        {
            apRaButton.SetActive(false);
        }
        else
        {
            apRaButton.SetActive(true);
        }
        
        // && binds tighter than ||, so the button shows when either ad source is ready and
        // Time.time has passed nextMenuRewIn, with the cooldown checked for each source.
        if (addi.adIsReadyCoins && Time.time > addi.nextMenuRewIn || addi.uniAdRdyCoins && Time.time > addi.nextMenuRewIn)
        {
            rewVidButton.SetActive(true);
        }
        else
        {
            rewVidButton.SetActive(false);
        }

        coinText.text = "" + GameMaster.totalCoins;

        // The title screen, at position 1 or below, has nothing to go back to.
        if (currentPosition <= 1)
        {
            backButton.SetActive(false);
        }
        else if (currentPosition >= 2)
        {
            backButton.SetActive(true);
        }

        // On Android the system back button also arrives as Escape; the canBack flag inside Back
        // keeps repeated presses from stacking transitions.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Back();
        }
		
		
		worldStarsText[4].text = w1stars + " / 24";
		
		// Each world block reads its flag every frame, so an unlock from UnlockW2 or
		// UnlockAllWorlds shows without any extra call. A locked world shows the locked colour,
		// price and darkener and hides its stars; an unlocked world does the reverse.
		if(GameMaster.w2Unlocked == 0)
		{
			w2button.color = lockedCol;
			w2unlockButton.SetActive(true);
			w2PriceText.text = "" + w2Price;
			worldStars[0].SetActive(false);
			w2darkener.SetActive(true);
		}
		else
		{
			w2button.color = unlockedCol;
			w2unlockButton.SetActive(false);
			worldStars[0].SetActive(true);
			worldStarsText[0].text = w2stars + " / 24";
			w2darkener.SetActive(false);
		}

        if (GameMaster.w3Unlocked == 0)
        {
            w3button.color = lockedCol;
            w3unlockButton.SetActive(true);
            w3PriceText.text = "" + w3Price;
            worldStars[1].SetActive(false);
            w3darkener.SetActive(true);
        }
        else
        {
            w3button.color = unlockedCol;
            w3unlockButton.SetActive(false);
            worldStars[1].SetActive(true);
            worldStarsText[1].text = w3stars + " / 24";
            w3darkener.SetActive(false);
        }

        if (GameMaster.w4Unlocked == 0)
        {
            w4button.color = lockedCol;
            w4unlockButton.SetActive(true);
            w4PriceText.text = "" + w4Price;
            worldStars[2].SetActive(false);
            w4darkener.SetActive(true);
        }
        else
        {
            w4button.color = unlockedCol;
            w4unlockButton.SetActive(false);
            worldStars[2].SetActive(true);
            worldStarsText[2].text = w4stars + " / 24";
            w4darkener.SetActive(false);
        }

        if (GameMaster.w5Unlocked == 0)
        {
            w5button.color = lockedCol;
            w5unlockButton.SetActive(true);
            w5PriceText.text = "" + w5Price;
            worldStars[3].SetActive(false);
            w5darkener.SetActive(true);
        }
        else
        {
            w5button.color = unlockedCol;
            w5unlockButton.SetActive(false);
            worldStars[3].SetActive(true);
            worldStarsText[3].text = w5stars + " / 24";
            w5darkener.SetActive(false);
        }

        // The X world has no star panel, so only its button colour, price and darkener change.
        if (GameMaster.wXUnlocked == 0)
        {
            wXbutton.color = lockedCol;
            wXunlockButton.SetActive(true);
            wXPriceText.text = "" + wXPrice;
            wXdarkener.SetActive(true);
        }
        else
        {
            wXbutton.color = unlockedCol;
            wXunlockButton.SetActive(false);
            wXdarkener.SetActive(false);
        }

    }

    /// <summary>
    /// Forwards the press to the Purchaser found in Start; none of the BUTIAP_ methods waits for or
    /// checks the purchase result.
    /// </summary>
    public void BUTIAP_UnlockWorlds()
    {
        purchObject.BuyNonConsumable();
    }

    public void BUTIAP_RemoveAds()
    {
        purchObject.BuyRemoveAds();
    }

    public void BUTIAP_Coins1()
    {
        purchObject.BuyCoins1();
    }

    public void BUTIAP_Coins2()
    {
        purchObject.BuyCoins2();
    }

    public void BUTIAP_Coins3()
    {
        purchObject.BuyCoins3();
    }

    /// <summary>
    /// Sets and saves all five world flags only when apUw is 5; otherwise it changes nothing, and
    /// calling it again has no further effect.
    /// </summary>
    public void UnlockAllWorlds()
    {
        if (GameMaster.apUw == 5)
        {
            GameMaster.w2Unlocked = 1;
            PlayerPrefs.SetInt("w2u", 1);
            GameMaster.w3Unlocked = 1;
            PlayerPrefs.SetInt("w3u", 1);
            GameMaster.w4Unlocked = 1;
            PlayerPrefs.SetInt("w4u", 1);
            GameMaster.w5Unlocked = 1;
            PlayerPrefs.SetInt("w5u", 1);
            GameMaster.wXUnlocked = 1;
            PlayerPrefs.SetInt("wXu", 1);
        }
    }


    public void RewardVideoButton()
    {
        // The first ad source is preferred when both are ready. The source chosen here decides
        // which coroutine later grants the coins.
        if (addi.adIsReadyCoins)
        {
            // The button is hidden at once so a second tap cannot start another ad. Update shows
            // it again only when an ad is ready and the cooldown has passed.
            StartCoroutine(AdHandleC());
            rewVidButton.SetActive(false);
        }
        else if (addi.uniAdRdyCoins)
        {
            // The second source reports through HandleShowResult, and only a Finished result
            // grants coins and starts the cooldown.
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResult;
            Advertisement.Show("rewardedVideoCoins", options);
            rewVidButton.SetActive(false);

        }
    }


    void HandleShowResult(ShowResult result)
    {
        // Skipped and failed results only log. They grant no coins and start no cooldown, so
        // Update may show the button again right away if an ad is still ready.
        if (result == ShowResult.Finished)
        {
            Debug.Log("The ad was successfully shown.");
            StartCoroutine(UniAdFinished());
        }
        else if (result == ShowResult.Skipped)
        {
            Debug.Log("The ad was skipped before reaching the end.");
        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError("The ad failed to be shown.");
        }
    }

    /// <summary>
    /// Grants 200 coins in steps timed to the bonus popup: the popup shows after 0.1 s, coins are
    /// added and saved after another 0.5 s, and the popup hides 1.2 s later.
    /// </summary>
    IEnumerator UniAdFinished()
    {
        // On this path the cooldown starts only after the ad has finished.
        addi.nextMenuRewIn = Time.time + addi.rewMenuRate;
        yield return new WaitForSeconds(0.1f);
        bonusCoins.SetActive(true);
        bonusText.text = "200";
        GameMaster.isMusicOn = PlayerPrefs.GetInt("Music");
        yield return new WaitForSeconds(0.5f);
        GameMaster.totalCoins += 200;
        PlayerPrefs.SetInt("Coins", GameMaster.totalCoins);
        adDebug.text = "uni";
        if (GameMaster.isSoundOn == 0)
        {
            audi.clip = chaching;
            audi.Play();
        }
        yield return new WaitForSeconds(1.2f);
        bonusCoins.SetActive(false);
    }



    /// <summary>
    /// Shows the first source's reward video and polls addi.adFinished once per frame until it is
    /// set. It then grants 200 coins with the same popup timing as UniAdFinished.
    /// </summary>
    IEnumerator AdHandleC()
    {
        // The music flag is forced to 1 while the ad plays and is restored from the "Music" pref
        // once the ad ends.
        GameMaster.isMusicOn = 1;
        addi.ShowCBRewardVideoCoins();
        // Here the cooldown starts when the ad starts, not when it ends.
        addi.nextMenuRewIn = Time.time + addi.rewMenuRate;
        // If adFinished is never set, this coroutine keeps waiting and grants nothing.
        while (!addi.adFinished)
        {
            yield return null;
        }
        yield return new WaitForSeconds(0.1f);
        bonusCoins.SetActive(true);
        bonusText.text = "200";
        GameMaster.isMusicOn = PlayerPrefs.GetInt("Music");
        // Cleared so the next ad on this path waits again instead of passing the loop at once.
        addi.adFinished = false;
        yield return new WaitForSeconds(0.5f);
        GameMaster.totalCoins += 200;
        PlayerPrefs.SetInt("Coins", GameMaster.totalCoins);
        adDebug.text = "cb";
        if (GameMaster.isSoundOn == 0)
        {
            audi.clip = chaching;
            audi.Play();
        }
        yield return new WaitForSeconds(1.2f);
        bonusCoins.SetActive(false);
    }

    public void GimmeDat()
    {
        // Loads the scene at build index 0.
        SceneManager.LoadScene(0);
    }

    public void Back()
    {
        if (canBack)
        {
            if (GameMaster.isSoundOn == 0)
            {
                audi.clip = buttonsound;
                audi.Play();
            }
            canBack = false;
            StartCoroutine(ButBack());
        }
    }

    /// <summary>
    /// canBack is set again once the transition has ended, whichever branch ran; on the title
    /// screen (0 or 1) no branch runs and it is set again at once.
    /// </summary>
    IEnumerator ButBack()
    {
        // The world select (2) and info (8) screens return to the title after waitDelay. World
        // screens wait a fixed 1 s and return to world select, and worlds 1 to 5 also play their
        // sky exit.
        if (currentPosition == 2)
        {
            anim.SetTrigger("WSelO");
            yield return new WaitForSeconds(waitDelay);
            currentPosition = 1;
            anim.SetTrigger("MainI");
        }
		else if (currentPosition == 3)
        {
            anim.SetTrigger("W1O");
            skies.SetTrigger("HillO");
            yield return new WaitForSeconds(1f);
            currentPosition = 2;
            anim.SetTrigger("WSelI");
        }
        else if (currentPosition == 4)
        {
            anim.SetTrigger("W2O");
            skies.SetTrigger("WinO");
            yield return new WaitForSeconds(1f);
            currentPosition = 2;
            anim.SetTrigger("WSelI");
        }
		else if (currentPosition == 5)
        {
            anim.SetTrigger("W3O");
            skies.SetTrigger("JunO");
            yield return new WaitForSeconds(1f);
            currentPosition = 2;
            anim.SetTrigger("WSelI");
        }
		else if (currentPosition == 6)
        {
            anim.SetTrigger("W4O");
            skies.SetTrigger("DesO");
            yield return new WaitForSeconds(1f);
            currentPosition = 2;
            anim.SetTrigger("WSelI");
        }
        else if (currentPosition == 7)
        {
            anim.SetTrigger("W5O");
            skies.SetTrigger("CasO");
            yield return new WaitForSeconds(1f);
            currentPosition = 2;
            anim.SetTrigger("WSelI");
        }
        else if (currentPosition == 8)
        {
            anim.SetTrigger("InfoO");
            yield return new WaitForSeconds(waitDelay);
            currentPosition = 1;
            anim.SetTrigger("MainI");
        }
        else if (currentPosition == 9)
        {
            anim.SetTrigger("WXO");
            yield return new WaitForSeconds(1f);
            currentPosition = 2;
            anim.SetTrigger("WSelI");
        }
        canBack = true;
    }

    public void UnlockW2()
    {
        // Charges only if the balance covers the price. For example, 150 coins and a price of 100
        // leave 50 coins and save w2u as 1, while 80 coins change nothing. Either way the dialog
        // closes, and the error sound marks a failed attempt. UnlockW3 to UnlockWX repeat this
        // with their own flag, pref key and dialog index.
        if(GameMaster.totalCoins >= w2Price)
        {
            GameMaster.w2Unlocked = 1;
            // Both the flag and the new balance are written to PlayerPrefs, so the unlock and the
            // charge are saved together.
            PlayerPrefs.SetInt("w2u", 1);
            GameMaster.totalCoins -= w2Price;
            PlayerPrefs.SetInt("Coins", GameMaster.totalCoins);
            worldunlockDialogs[0].SetActive(false);
            
            if (GameMaster.isSoundOn == 0)
            {
                audi.clip = chaching;
                audi.Play();
            }
        }
        else
        {
            worldunlockDialogs[0].SetActive(false);

            if (GameMaster.isSoundOn == 0)
            {
                audi.clip = errorsound;
                audi.Play();
            }
        }
    }

    public void UnlockW3()
    {
        if (GameMaster.totalCoins >= w3Price)
        {
            GameMaster.w3Unlocked = 1;
            PlayerPrefs.SetInt("w3u", 1);
            GameMaster.totalCoins -= w3Price;
            PlayerPrefs.SetInt("Coins", GameMaster.totalCoins);
            worldunlockDialogs[1].SetActive(false);

            if (GameMaster.isSoundOn == 0)
            {
                audi.clip = chaching;
                audi.Play();
            }
        }
        else
        {
            worldunlockDialogs[1].SetActive(false);
            if (GameMaster.isSoundOn == 0)
            {
                audi.clip = errorsound;
                audi.Play();
            }
        }
    }

    public void UnlockW4()
    {
        if (GameMaster.totalCoins >= w4Price)
        {
            GameMaster.w4Unlocked = 1;
            PlayerPrefs.SetInt("w4u", 1);
            GameMaster.totalCoins -= w4Price;
            PlayerPrefs.SetInt("Coins", GameMaster.totalCoins);
            worldunlockDialogs[2].SetActive(false);

            if (GameMaster.isSoundOn == 0)
            {
                audi.clip = chaching;
                audi.Play();
            }
        }
        else
        {
            worldunlockDialogs[2].SetActive(false);
            if (GameMaster.isSoundOn == 0)
            {
                audi.clip = errorsound;
                audi.Play();
            }
        }
    }

    public void UnlockW5()
    {
        if (GameMaster.totalCoins >= w5Price)
        {
            GameMaster.w5Unlocked = 1;
            PlayerPrefs.SetInt("w5u", 1);
            GameMaster.totalCoins -= w5Price;
            PlayerPrefs.SetInt("Coins", GameMaster.totalCoins);
            worldunlockDialogs[3].SetActive(false);

            if (GameMaster.isSoundOn == 0)
            {
                audi.clip = chaching;
                audi.Play();
            }
        }
        else
        {
            worldunlockDialogs[3].SetActive(false);
            if (GameMaster.isSoundOn == 0)
            {
                audi.clip = errorsound;
                audi.Play();
            }
        }
    }

    public void UnlockWX()
    {
        if (GameMaster.totalCoins >= wXPrice)
        {
            GameMaster.wXUnlocked = 1;
            PlayerPrefs.SetInt("wXu", 1);
            GameMaster.totalCoins -= wXPrice;
            PlayerPrefs.SetInt("Coins", GameMaster.totalCoins);
            worldunlockDialogs[4].SetActive(false);

            if (GameMaster.isSoundOn == 0)
            {
                audi.clip = chaching;
                audi.Play();
            }
        }
        else
        {
            worldunlockDialogs[4].SetActive(false);
            if (GameMaster.isSoundOn == 0)
            {
                audi.clip = errorsound;
                audi.Play();
            }
        }
    }

    public void But_Play()
    {
        if (GameMaster.isSoundOn == 0)
        {
            audi.clip = buttonsound;
            audi.Play();
        }
        StartCoroutine(ButPlay());
    }

    /// <summary>
    /// Plays the title exit, waits waitDelay, then enters world select as position 2.
    /// </summary>
    IEnumerator ButPlay()
    {
        anim.SetTrigger("MainO");
        yield return new WaitForSeconds(waitDelay);
        currentPosition = 2;
        anim.SetTrigger("WSelI");
    }

    public void But_World1()
    {
        if (GameMaster.isSoundOn == 0)
        {
            audi.clip = buttonsound;
            audi.Play();
        }
        StartCoroutine(ButWorld1());
    }

    /// <summary>
    /// Fires the sky change together with the panel exit and waits 2.35 s for it before entering
    /// world 1. menuPoint is set so that a later menu Start returns here. ButWorld2 to ButWorld5
    /// differ only in their triggers and in positions 4 to 7.
    /// </summary>
    IEnumerator ButWorld1()
    {
        anim.SetTrigger("WSelO");
        skies.SetTrigger("HillI");
        yield return new WaitForSeconds(2.35f);
        GameMaster.menuPoint = 3;
        currentPosition = 3;
        anim.SetTrigger("W1I");
    }

    public void But_World2()
    {
        if (GameMaster.isSoundOn == 0)
        {
            audi.clip = buttonsound;
            audi.Play();
        }
        // A locked world opens its unlock dialog instead of transitioning; the ID passed maps to
        // dialog index ID minus two.
        if (GameMaster.w2Unlocked == 1)
        {
            StartCoroutine(ButWorld2());
        }
        else
        {
            OpenDialogWorlds(2);
        }
    }

    IEnumerator ButWorld2()
    {
        anim.SetTrigger("WSelO");
        skies.SetTrigger("WinI");
        yield return new WaitForSeconds(2.35f);
        GameMaster.menuPoint = 4;
        currentPosition = 4;
        anim.SetTrigger("W2I");
    }

    public void But_World3()
    {
        if (GameMaster.isSoundOn == 0)
        {
            audi.clip = buttonsound;
            audi.Play();
        }
        if (GameMaster.w3Unlocked == 1)
        {
            StartCoroutine(ButWorld3());
        }
        else
        {
            OpenDialogWorlds(3);
        }
    }

    IEnumerator ButWorld3()
    {
        anim.SetTrigger("WSelO");
        skies.SetTrigger("JunI");
        yield return new WaitForSeconds(2.35f);
        GameMaster.menuPoint = 5;
        currentPosition = 5;
        anim.SetTrigger("W3I");
    }

    public void But_World4()
    {
        if (GameMaster.isSoundOn == 0)
        {
            audi.clip = buttonsound;
            audi.Play();
        }
        if (GameMaster.w4Unlocked == 1)
        {
            StartCoroutine(ButWorld4());
        }
        else
        {
            OpenDialogWorlds(4);
        }
    }

    IEnumerator ButWorld4()
    {
        anim.SetTrigger("WSelO");
        skies.SetTrigger("DesI");
        yield return new WaitForSeconds(2.35f);
        GameMaster.menuPoint = 6;
        currentPosition = 6;
        anim.SetTrigger("W4I");
    }

    public void But_World5()
    {
        if (GameMaster.isSoundOn == 0)
        {
            audi.clip = buttonsound;
            audi.Play();
        }
        if (GameMaster.w5Unlocked == 1)
        {
            StartCoroutine(ButWorld5());
        }
        else
        {
            OpenDialogWorlds(5);
        }
    }

    IEnumerator ButWorld5()
    {
        anim.SetTrigger("WSelO");
        skies.SetTrigger("CasI");
        yield return new WaitForSeconds(2.35f);
        GameMaster.menuPoint = 7;
        currentPosition = 7;
        anim.SetTrigger("W5I");
    }

    public void But_WorldX()
    {
        if (GameMaster.isSoundOn == 0)
        {
            audi.clip = buttonsound;
            audi.Play();
        }
        if (GameMaster.wXUnlocked == 1)
        {
            StartCoroutine(ButWorldX());
        }
        else
        {
            OpenDialogWorlds(6);
        }
    }

    /// <summary>
    /// Unlike the numbered worlds, this sets no sky trigger and waits only 1 s. Position 9 matches
    /// the WXI branch in Start and in ButBack.
    /// </summary>
    IEnumerator ButWorldX()
    {
        anim.SetTrigger("WSelO");
        yield return new WaitForSeconds(1f);
        GameMaster.menuPoint = 9;
        currentPosition = 9;
        anim.SetTrigger("WXI");
    }

    public void But_CoinShopIN()
    {
        if (canShop)
        {
            canShop = false;
            if (GameMaster.isSoundOn == 0)
            {
                audi.clip = buttonsound;
                audi.Play();
            }
            StartCoroutine(ButCoinShopIN());
        }
    }

    /// <summary>
    /// Leaves canShop false; only ButCoinShopOUT sets it again.
    /// </summary>
    IEnumerator ButCoinShopIN()
    {
        yield return new WaitForSeconds(0.1f);
        coinshopWin.SetTrigger("WIn");
    }

    public void But_CoinShopOUT()
    {
        if (GameMaster.isSoundOn == 0)
        {
            audi.clip = buttonsound;
            audi.Play();
        }
        StartCoroutine(ButCoinShopOUT());
    }

    IEnumerator ButCoinShopOUT()
    {
        yield return new WaitForSeconds(0.1f);
        // CoinPurchase also calls this to close the shop, which sets canShop again.
        coinshopWin.SetTrigger("WOut");
        canShop = true;
    }

    public void But_WardrobeIN()
    {
        if (canShop)
        {
            canShop = false;
            if (GameMaster.isSoundOn == 0)
            {
                audi.clip = buttonsound;
                audi.Play();
            }
            StartCoroutine(ButWardrobeIN());
        }
    }

    /// <summary>
    /// Sets canShop again 0.5 s after the press, while the wardrobe is still open.
    /// </summary>
    IEnumerator ButWardrobeIN()
    {
        yield return new WaitForSeconds(0.1f);
        wardrobeWin.SetTrigger("WIn");
        yield return new WaitForSeconds(0.4f);
        canShop = true;
    }

    public void But_WardrobeOUT()
    {
        if (GameMaster.isSoundOn == 0)
        {
            audi.clip = buttonsound;
            audi.Play();
        }
        StartCoroutine(ButWardrobeOUT());
    }

    IEnumerator ButWardrobeOUT()
    {
        yield return new WaitForSeconds(0.1f);
        wardrobeWin.SetTrigger("WOut");
        // The chosen hat and costume are saved only when the wardrobe closes.
        PlayerPrefs.SetInt("cuH", GameMaster.currentHat);
        PlayerPrefs.SetInt("cuC", GameMaster.currentCostume);
    }

    public void But_info()
    {
        if (GameMaster.isSoundOn == 0)
        {
            audi.clip = buttonsound;
            audi.Play();
        }
        StartCoroutine(Butinfo());
    }

    IEnumerator Butinfo()
    {
        anim.SetTrigger("MainO");
        yield return new WaitForSeconds(waitDelay);
        currentPosition = 8;
        anim.SetTrigger("InfoI");
    }

    /// <summary>
    /// levelToLoad is assigned before ToStage is called; levelnr comes from the button's event
    /// argument.
    /// </summary>
    public void But_Stage(int levelnr)
    {
        if (GameMaster.isSoundOn == 0)
        {
            audi.clip = buttonsound;
            audi.Play();
        }
        gmObject.levelToLoad = levelnr;
        gmObject.ToStage();
    }
    
    public void FaceLike()
    {
        
    }

    public void Rate()
    {
        
    }

    /// <summary>
    /// The click plays based on the old value, so it is heard when sound is being switched off and
    /// not when it is switched on. Every sound in this class plays only when isSoundOn is 0.
    /// </summary>
    public void Sound()
    {
        if (GameMaster.isSoundOn == 0)
        {
            audi.clip = buttonsound;
            audi.Play();
        }
        GameMaster.isSoundOn = GameMaster.isSoundOn == 0 ? 1 : 0;
        PlayerPrefs.SetInt("Sound", GameMaster.isSoundOn);
    }

    /// <summary>
    /// Flips and saves the music flag with the same 0/1 toggle; this method does not call
    /// ChangeMusic itself.
    /// </summary>
    public void Music()
    {
        if (GameMaster.isSoundOn == 0)
        {
            audi.clip = buttonsound;
            audi.Play();
        }
        GameMaster.isMusicOn = GameMaster.isMusicOn == 0 ? 1 : 0;
        PlayerPrefs.SetInt("Music", GameMaster.isMusicOn);
    }

    public void Exit()
    {
        Application.Quit();
    }

    /// <summary>
    /// Opens the system mail handler with a prefilled subject and a body of one escaped space.
    /// </summary>
    public void MailMe()
    {
        string email = "support@studio.example";
        string subject = MyEscapeURL("Super Louis World");
        string body = MyEscapeURL(" ");
        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
    }

    string MyEscapeURL (string url)
    {
        return WWW.EscapeURL(url).Replace("+","%20");
    }

    public void PrivacyPol()
    {
        
         Application.OpenURL("http://www.studio.example/public/privacy-policy.html");
    }

    /// <summary>
    /// A worldID of 2 to 6 maps to dialog index worldID minus two, and any other ID does nothing.
    /// CloseDialogWorlds uses the same mapping.
    /// </summary>
    public void OpenDialogWorlds(int worldID)
    {
        if(worldID == 2)
        {
            worldunlockDialogs[0].SetActive(true);
        }
        else if(worldID == 3)
        {
            worldunlockDialogs[1].SetActive(true);
        }
        else if (worldID == 4)
        {
            worldunlockDialogs[2].SetActive(true);
        }
        else if (worldID == 5)
        {
            worldunlockDialogs[3].SetActive(true);
        }
        else if (worldID == 6)
        {
            worldunlockDialogs[4].SetActive(true);
        }
    }

    public void CloseDialogWorlds(int worldID)
    {
        if (worldID == 2)
        {
            worldunlockDialogs[0].SetActive(false);
        }
        else if (worldID == 3)
        {
            worldunlockDialogs[1].SetActive(false);
        }
        else if (worldID == 4)
        {
            worldunlockDialogs[2].SetActive(false);
        }
        else if (worldID == 5)
        {
            worldunlockDialogs[3].SetActive(false);
        }
        else if (worldID == 6)
        {
            worldunlockDialogs[4].SetActive(false);
        }
    }

    /// <summary>
    /// Clears every saved pref, but the static GameMaster values already loaded in memory stay as
    /// they are.
    /// </summary>
    public void DeleteAll()
    {
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Adds 2000 coins directly and saves the new balance.
    /// </summary>
    public void Gibmedats()
    {
        GameMaster.totalCoins += 2000;
        PlayerPrefs.SetInt("Coins", GameMaster.totalCoins);
    }

    /// <summary>
    /// Saves apRa as 1. Update hides the remove-ads button only when apRa is 5, so this value
    /// leaves the button shown.
    /// </summary>
    public void RemovedatAds()
    {
        GameMaster.apRa = 1;
        PlayerPrefs.SetInt("apRa", 1);
    }

    /// <summary>
    /// Shows the amount at once, adds it after 0.5 s through CoinsAquired, and closes the coin shop
    /// at the same time, which also sets canShop again.
    /// </summary>
    public void CoinPurchase(int coinAmount)
    {
        bonusCoins.SetActive(true);
        bonusText.text = "" + coinAmount;
        StartCoroutine(CoinsAquired(coinAmount));
        StartCoroutine(ButCoinShopOUT());
    }

    IEnumerator CoinsAquired(int amount)
    {
        yield return new WaitForSeconds(0.5f);
        GameMaster.totalCoins += amount;
        PlayerPrefs.SetInt("Coins", GameMaster.totalCoins);
        if (GameMaster.isSoundOn == 0)
        {
            audi.clip = chaching;
            audi.Play();
        }
        yield return new WaitForSeconds(1.2f);
        bonusCoins.SetActive(false);
    }
}
