/*
 * Runs the in-stage HUD for one scene. Each frame it refreshes the coin, ammo and stage labels,
 * shows or hides the no-ads, stage-skip and reward-coin buttons from AdMaster readiness and
 * cooldown timers, and starts the clear or game-over coroutines when the stageClear flag is set or
 * the player dies. Rewarded videos go either through AdMaster's own video calls, polled through
 * adFinished, or through Unity Ads with a result callback; both paths end in the same coin grant
 * or stage skip. Buttons pause through Time.timeScale, save health and hand scene changes to
 * GameMaster, and coin totals are written to PlayerPrefs under Coins. Objects named GameMaster and
 * Player must exist in the scene, or the lookups in Awake and Start throw.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class HUDScript : MonoBehaviour 
{
	/// <summary>
	/// When true, the stage label shows worldName, a clear runs StageClearRandom with no star
	/// scoring, and a skip calls ToStage without setting levelToLoad.
	/// </summary>
	public bool beRandomWorld;
	public string worldName;

	public bool canShop;
	public Animator wardrobeWin;
	public Animator coinshopWin;
	public PlayerCostumes playerCostume;
	public GameObject coinshopIcon;

	public GameObject noAdPaus;
	public GameObject noAdGame;
	public GameObject noAdClear;

	/// <summary>
	/// Hides the skip button, and makes BUT_Next go to the main menu through BUT_StageSel instead
	/// of loading the next build index.
	/// </summary>
	public bool noLevelSkip;
	public int worldNo;

	public  Text textHealth;
	public  Text textCoins;
	public  Text textAmmo;

	/// <summary>
	/// Stored score of this stage, read in Start; 0 means no score was stored yet, which
	/// BUT_StageSkip uses to mark the stage as skipped.
	/// </summary>
	public int oldScore;

	public PlayerHealth pHP;

	private GameMaster gmObject;
	private AdMaster addi;
	public static int totalCoins;
	private Purchaser purchObject;

	/// <summary>
	/// Cleared by the first BUT_Next or BUT_StageSkip, so repeated presses load only one scene.
	/// </summary>
	private bool canNext;

	public Animator heart1;
	public Animator heart2;
	public Animator heart3;

	/// <summary>
	/// Reset to 0 in Start; StageClear saves it as the star score and shows that many stars, with 0
	/// mapped to 4.
	/// </summary>
	public int totalStars;
	public Animator star1;
	public Animator star2;
	public Animator star3;

	public Text stageText;

	public bool pause;
	public bool gameOver;
	/// <summary>
	/// Set by other code to request the clear sequence; Update clears it before starting the
	/// coroutine, so each request starts it once.
	/// </summary>
	public bool stageClear;

	public GameObject scScreen;
	public GameObject pausScreen;
	public GameObject goScreen;
	public GameObject hudOverlay;
	public GameObject controlButtons;
	public GameObject scStar1;
	public GameObject scStar2;
	public GameObject scStar3;

	public GameObject loadingsc;
	public GameObject stageSkipButton;
	public GameObject rewardCoinButton;
	public GameObject bonusCoins;
	public Text bonusText;
	public AudioClip chaching;
	public AudioClip buttonsound;
	public int songNr;

	public Image skipButtonImage;
	public Color enCol;
	public Color disCol;
	public GameObject subPen;

	/// <summary>
	/// Locks both reward buttons while a rewarded video is in flight; it is released when the grant
	/// or skip coroutine ends, or when a Unity Ads video is skipped or fails.
	/// </summary>
	bool canPressRewButton;
	/// <summary>
	/// Counts game overs in this scene since Start; the skip offer appears only from the second
	/// death on.
	/// </summary>
	public int deathCounter;

	private AudioSource audi;

	void Awake()
	{
		// Both components come from the same GameMaster object, and Start already calls into
		// AdMaster, so the lookups happen in Awake.
		gmObject = GameObject.Find ("GameMaster").GetComponent<GameMaster> ();
		addi = GameObject.Find ("GameMaster").GetComponent<AdMaster> ();
	}
	
	void Start ()
	{
		purchObject = GameObject.Find ("GameMaster").GetComponent<Purchaser> ();
		purchObject.inMenu = false;
		playerCostume = GameObject.Find("Player").GetComponent<PlayerCostumes>();
		audi = GetComponent<AudioSource> ();

		loadingsc.SetActive (true);

		// SetStage must run before any StageClear so that LevelScores.curSta names this scene's
		// key; the scene counter feeds the interstitial check below and is stored as cScene.
		LevelScores.SetStage ();
		addi.counterScene++;
		canPressRewButton = true;

		canShop = true;
		// This is the same key SetStage builds, for example stage5 for build index 5;
		// PlayerPrefs.GetInt returns 0 when the key is absent.
		oldScore = PlayerPrefs.GetInt ("stage" + SceneManager.GetActiveScene ().buildIndex);

		PlayerPrefs.SetInt ("cScene", addi.counterScene);

		// Picks the song index that GameMaster.ChangeMusic plays next.
		if (!beRandomWorld) {
			gmObject.songToPlay = songNr;
		} else {
			if (songNr == 1) {
				gmObject.songToPlay = UnityEngine.Random.Range (1, 2);
			} else {
				gmObject.songToPlay = songNr;
			}

		}
		gmObject.ChangeMusic ();
		addi.CacheCoins();
		addi.CacheSkip ();
		deathCounter = 0;
		canNext = true;
		pause = false;
		totalStars = 0;

		// An interstitial is shown once three or more scenes have been counted; the skip-video
		// coroutines reset the counter to 1.
		if (addi.counterScene >= 3) {
			addi.ShowInterstitial ();
		}

	}
	void Update () 
	{

		// An apRa of 5 hides all three no-ads prompts and any other value shows them; this is
		// rechecked every frame.
		if (GameMaster.apRa == 5) {
			noAdPaus.SetActive (false);
			noAdGame.SetActive (false);
			noAdClear.SetActive (false);
		} else {
			noAdPaus.SetActive (true);
			noAdGame.SetActive (true);
			noAdClear.SetActive (true);
		}

		// The skip button needs a ready video from either provider, the nextRewIn cooldown to have
		// passed and at least two deaths, and noLevelSkip still hides it. For example, a ready ad
		// with the cooldown passed and deathCounter at 1 leaves the button hidden and greyed.
		if ((addi.adIsReadySkip && Time.time > addi.nextRewIn && deathCounter >= 2) || (addi.uniAdRdySkip && Time.time > addi.nextRewIn && deathCounter >= 2)) {
			if (!noLevelSkip) {
				skipButtonImage.color = enCol;
				stageSkipButton.SetActive (true);
			} else {
				stageSkipButton.SetActive (false);
				skipButtonImage.color = disCol;
			}
		} else {
			stageSkipButton.SetActive (false);
			skipButtonImage.color = disCol;
		}


		// The coin reward button uses its own cooldown, nextMenuRewIn, and does not depend on
		// deaths.
		if ((addi.adIsReadyCoins && Time.time > addi.nextMenuRewIn) || (addi.uniAdRdyCoins && Time.time > addi.nextMenuRewIn)) {
			rewardCoinButton.SetActive (true);
		} else {
			rewardCoinButton.SetActive (false);
		}


		textCoins.text = "" + GameMaster.totalCoins;
		textAmmo.text = "" + PlayerControl.fbAmmo;

		if(!beRandomWorld)
		{
			stageText.text = "World " + SceneManager.GetActiveScene().name;
		} else {
			stageText.text = "Random: " + worldName;
		}

		if (stageClear) {

			stageClear = false;

			if(!beRandomWorld)
			{
				StartCoroutine(StageClear());
				
			} else {
				StartCoroutine(StageClearRandom());
			}

		}

		// gameOver latches the death so that GameOver starts once per death; BUT_Respawn clears it
		// for the next one.
		if (!PlayerHealth.isAlive && !gameOver) {
			gameOver = true;
			StartCoroutine(GameOver());
		}

	}

	/// <summary>
	/// The random-world clear swaps the HUD for the clear screen, shows a 20-coin bonus, adds and
	/// saves the coins half a second later, and records no stars.
	/// </summary>
	IEnumerator StageClearRandom()
	{
		yield return new WaitForSeconds (1.2f);
		hudOverlay.SetActive (false);
		controlButtons.SetActive (false);
		scScreen.SetActive (true);

		yield return new WaitForSeconds (1.4f);
		bonusCoins.SetActive (true);
		bonusText.text = " 20";
		yield return new WaitForSeconds (0.5f);
		GameMaster.totalCoins += 20;
		PlayerPrefs.SetInt ("Coins", GameMaster.totalCoins);
		// Clips play only when isSoundOn is 0, and every sound in this class uses that check.
		if (GameMaster.isSoundOn == 0) {
			audi.clip = chaching;
			audi.Play ();
		}

		yield return new WaitForSeconds (1.2f);
		bonusCoins.SetActive (false);
}

	/// <summary>
	/// Hands the star result to LevelScores through starScore and doSave, which LevelScores.Update
	/// writes on a later frame, then reveals one star object per star at 0.8-second intervals, with
	/// each star's AudioSource enabled only when isSoundOn is 0.
	/// </summary>
	IEnumerator StageClear ()
	{
		yield return new WaitForSeconds (1.2f);
		hudOverlay.SetActive (false);
		controlButtons.SetActive (false);
		scScreen.SetActive (true);

		LevelScores.starScore = totalStars;
		LevelScores.doSave = true;

		yield return new WaitForSeconds (2f);

		if (totalStars == 1) {
			scStar1.SetActive (true);
			if (GameMaster.isSoundOn == 0) {
				scStar1.GetComponent<AudioSource> ().enabled = true;
			} else {
				scStar1.GetComponent<AudioSource> ().enabled = false;
			}

			yield return new WaitForSeconds (0.4f);
		} else if (totalStars == 2) {

			scStar1.SetActive (true);
			if (GameMaster.isSoundOn == 0) {
				scStar1.GetComponent<AudioSource> ().enabled = true;
			} else {
				scStar1.GetComponent<AudioSource> ().enabled = false;
			}
			yield return new WaitForSeconds (0.8f);

			scStar2.SetActive (true);
			if (GameMaster.isSoundOn == 0) {
				scStar2.GetComponent<AudioSource> ().enabled = true;
			} else {
				scStar2.GetComponent<AudioSource> ().enabled = false;
			}

			yield return new WaitForSeconds (0.8f);
		} else if (totalStars == 3) {

			scStar1.SetActive (true);
			if (GameMaster.isSoundOn == 0) {
				scStar1.GetComponent<AudioSource> ().enabled = true;
			} else {
				scStar1.GetComponent<AudioSource> ().enabled = false;
			}
			yield return new WaitForSeconds (0.8f);
								
			scStar2.SetActive (true);
			if (GameMaster.isSoundOn == 0) {
				scStar2.GetComponent<AudioSource> ().enabled = true;
			} else {
				scStar2.GetComponent<AudioSource> ().enabled = false;
			}	
			yield return new WaitForSeconds (0.8f);
								
			scStar3.SetActive (true);
			if (GameMaster.isSoundOn == 0) {
				scStar3.GetComponent<AudioSource> ().enabled = true;
			} else {
				scStar3.GetComponent<AudioSource> ().enabled = false;
			}				
			yield return new WaitForSeconds (0.8f);
		} else if (totalStars == 0) {
			// Zero stars is saved again as 4, the value for a clear without stars, which SaveStage
			// accepts over a stored 0.
			LevelScores.starScore = 4;
			LevelScores.doSave = true;
			yield return new WaitForSeconds (0.4f);
		}
	}


	/// <summary>
	/// Counts the death, reports a gameOver analytics event with the count and scene name, and
	/// shows the game-over screen 2.2 scaled seconds after the death (0.6 + 1.6).
	/// </summary>
	IEnumerator GameOver ()
	{
		deathCounter++;
		yield return new WaitForSeconds (0.6f);

		Analytics.CustomEvent("gameOver", new Dictionary<string, object>
		                      {
			{ "deathCount", deathCounter},
			{ "stage name", SceneManager.GetActiveScene().name },
		});


		yield return new WaitForSeconds (1.6f);
		goScreen.SetActive (true);
		controlButtons.SetActive (false);
	}

	/// <summary>
	/// Uses AdMaster's own coin video when it is ready and otherwise the Unity Ads placement
	/// rewardedVideoCoins; canPressRewButton blocks a second request until a grant or a failure
	/// releases it.
	/// </summary>
	public void RewardCoinsVideo()
	{

		if (addi.adIsReadyCoins && canPressRewButton) {
			canPressRewButton = false;
			StartCoroutine (AdHandleCoins ());
			rewardCoinButton.SetActive (false);
		} else if (addi.uniAdRdyCoins && canPressRewButton) {
			canPressRewButton = false;
			var options = new ShowOptions{ resultCallback = HandleShowResult };
			Advertisement.Show ("rewardedVideoCoins", options);
			rewardCoinButton.SetActive (false);
		} 
	}


	/// <summary>
	/// This is the Unity Ads callback for the coin video: only Finished grants coins, while Skipped
	/// and Failed just unlock the reward button.
	/// </summary>
	private void HandleShowResult (ShowResult result)
	{
		switch (result) {
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
			StartCoroutine (UniAdFinishedCoins ());
			
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			canPressRewButton = true;
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			canPressRewButton = true;
			break;
		}
	}

	/// <summary>
	/// Grants 200 coins after a Unity Ads coin video and restarts the menu reward cooldown;
	/// isMusicOn is set to 1 for the grant and then restored from the Music preference.
	/// </summary>
	IEnumerator UniAdFinishedCoins()
	{
		GameMaster.isMusicOn = 1;
		addi.nextMenuRewIn = Time.time + addi.rewMenuRate;
		yield return new WaitForSeconds (0.1f);
		bonusCoins.SetActive (true);
		bonusText.text = "200";

		GameMaster.isMusicOn = PlayerPrefs.GetInt ("Music");
		yield return new WaitForSeconds (0.5f);
		GameMaster.totalCoins += 200;
		PlayerPrefs.SetInt ("Coins", GameMaster.totalCoins);
		if (GameMaster.isSoundOn == 0) {
			audi.clip = chaching;
			audi.Play ();
		}

		yield return new WaitForSeconds (1.2f);
		canPressRewButton = true;
		bonusCoins.SetActive (false);
	}

	/// <summary>
	/// Grants the same coins for AdMaster's video by polling adFinished every frame, then clears
	/// adFinished so the next video waits again; until the flag turns true, the coroutine keeps
	/// waiting and the button stays locked.
	/// </summary>
	IEnumerator AdHandleCoins()
	{
		GameMaster.isMusicOn = 1;
		addi.ShowCBRewardVideoCoins ();
		addi.nextMenuRewIn = Time.time + addi.rewMenuRate;
		while (!addi.adFinished) {
			yield return null;
		}
		yield return new WaitForSeconds (0.1f);
		bonusCoins.SetActive (true);
		bonusText.text = "200";

		GameMaster.isMusicOn = PlayerPrefs.GetInt ("Music");

		addi.adFinished = false;

		yield return new WaitForSeconds (0.5f);
		GameMaster.totalCoins += 200;
		PlayerPrefs.SetInt ("Coins", GameMaster.totalCoins);
		if (GameMaster.isSoundOn == 0) {
			audi.clip = chaching;
			audi.Play ();
		}

		yield return new WaitForSeconds (1.2f);
		canPressRewButton = true;
		bonusCoins.SetActive (false);
	}

	/// <summary>
	/// These UI buttons forward in-app purchases to the Purchaser found on GameMaster.
	/// </summary>
	public void BUTIAP_RemoveAds() 
	{
		purchObject.BuyRemoveAds ();
	}

	public void BUTIAP_Coins1() 
	{
		purchObject.BuyCoins1 ();
	}

	public void BUTIAP_Coins2() 
	{
		purchObject.BuyCoins2 ();
	}
	public void BUTIAP_Coins3() 
	{
		purchObject.BuyCoins3 ();
	}

	/// <summary>
	/// Checks the noLevelSkip and two-death rules again, then starts AdMaster's skip video or the
	/// Unity Ads rewardedVideo placement, greying the button at once.
	/// </summary>
	public void StageSkipVideo()
	{
		if (!noLevelSkip && deathCounter>=2) {
			if (addi.adIsReadySkip && canPressRewButton) {
				canPressRewButton = false;
				StartCoroutine (AdHandle ());
				skipButtonImage.color = disCol;
			} else if (addi.uniAdRdySkip && canPressRewButton) {
				canPressRewButton = false;
				var options = new ShowOptions{ resultCallback = HandleShowResultSkip };
				Advertisement.Show ("rewardedVideo", options);
				skipButtonImage.color = disCol;
			} 
		}
	}

	/// <summary>
	/// Only a Finished video leads to the skip; Skipped and Failed just unlock the button.
	/// </summary>
	private void HandleShowResultSkip (ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
			StartCoroutine (UniAdFinishedSkip ());
			Time.timeScale = 1;
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			canPressRewButton = true;
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			canPressRewButton = true;
			break;
		}
	}

	/// <summary>
	/// After a Unity Ads skip video, this restarts the skip cooldown and resets the scene counter
	/// to 1, so the next stage's Start raises it only to 2, below the interstitial threshold of 3,
	/// before the skip runs.
	/// </summary>
	IEnumerator UniAdFinishedSkip()
	{
		GameMaster.isMusicOn = 1;

		addi.nextRewIn = Time.time + addi.rewRate;
		yield return new WaitForSeconds (0.1f);
		addi.counterScene = 1;
		PlayerPrefs.SetInt ("cScene", addi.counterScene);
		BUT_StageSkip ();

		GameMaster.isMusicOn = PlayerPrefs.GetInt ("Music");
		canPressRewButton = true;
	}

	/// <summary>
	/// Runs the same skip for AdMaster's video by waiting on adFinished, applying the same counter
	/// reset, and clearing adFinished for the next video.
	/// </summary>
	IEnumerator AdHandle()
	{
		GameMaster.isMusicOn = 1;
		addi.ShowCBRewardVideoSkip ();
		addi.nextRewIn = Time.time + addi.rewRate;
		while (!addi.adFinished) 
		{
			yield return null;
		}
		yield return new WaitForSeconds(0.1f);
		addi.counterScene = 1;
		PlayerPrefs.SetInt ("cScene", addi.counterScene);
		BUT_StageSkip ();

		GameMaster.isMusicOn = PlayerPrefs.GetInt ("Music");

		addi.adFinished = false;
		canPressRewButton = true;
	}

	/// <summary>
	/// Saves health and counts a game over for the interstitial rule in BUT_Home, then loads the
	/// next build index, or calls ToStage unchanged in a random world; canNext lets this run only
	/// once.
	/// </summary>
	public void BUT_StageSkip()
	{
		if (canNext) {
			
			canNext = false;
			Time.timeScale = 1;
			pHP.SaveHealth ();
			addi.counterGameover++;
			PlayerPrefs.SetInt ("cGame", addi.counterGameover);

			// A stage with no stored score is marked 4 (cleared without stars) when skipped.
			// Saved at once: a doSave would only be carried out after the next stage has set its own key.
			if (oldScore == 0) {
				LevelScores.starScore = 4;
				PlayerPrefs.SetInt (LevelScores.curSta, LevelScores.starScore);
			}
			if(!beRandomWorld)
			{
				gmObject.levelToLoad = SceneManager.GetActiveScene ().buildIndex + 1;
				gmObject.ToStage ();
			} else {
				gmObject.ToStage ();
			}
		}
	}
	
	/// <summary>
	/// Toggles pause by freezing Time.timeScale; coroutines waiting on WaitForSeconds stall while
	/// paused, but the shop ones, which use WaitForSecondsRealtime, keep running.
	/// </summary>
	public void BUT_Pause()
	{

		if (GameMaster.isSoundOn == 0) {
			audi.clip = buttonsound;
			audi.Play ();
		}
		if (!pause) {
			Time.timeScale = 0;
			controlButtons.SetActive (false);
			pausScreen.SetActive (true);
			pause = true;
		} else {
			Time.timeScale = 1;
			controlButtons.SetActive (true);
			pausScreen.SetActive (false);
			pause = false;
		}
	}

	/// <summary>
	/// Loads the next build index unless noLevelSkip is set, in which case it goes to the main menu
	/// through BUT_StageSel, which counts the game over there instead.
	/// </summary>
	public void BUT_Next()
	{
		Time.timeScale = 1;
		pHP.SaveHealth ();
		if (GameMaster.isSoundOn == 0) {
			audi.clip = buttonsound;
			audi.Play ();
		}
		if (canNext && !noLevelSkip) {
			addi.counterGameover++;
			PlayerPrefs.SetInt ("cGame", addi.counterGameover);
			canNext = false;
			gmObject.levelToLoad = SceneManager.GetActiveScene ().buildIndex + 1;
			gmObject.ToStage();
		} else if (canNext && noLevelSkip) {
			canNext = false;
			BUT_StageSel();
		}
	}

	/// <summary>
	/// Each exit increments counterGameover and stores it as cGame; from a count of 4 on, an
	/// interstitial is requested first. For example, counts 1 to 3 go straight to the menu. Only
	/// this exit sets menuPoint to 1.
	/// </summary>
	public void BUT_Home()
	{
		Time.timeScale = 1;
		pHP.SaveHealth ();
		addi.counterGameover++;
		PlayerPrefs.SetInt ("cGame", addi.counterGameover);

		if (GameMaster.isSoundOn == 0) {
			audi.clip = buttonsound;
			audi.Play ();
		}
		if (addi.counterGameover >= 4) {
			addi.ShowInterstitialGO ();
		}
		GameMaster.menuPoint = 1;
		gmObject.ToMain ();
	}

	/// <summary>
	/// Does the same as BUT_Home but leaves menuPoint as it is.
	/// </summary>
	public void BUT_StageSel()
	{
		Time.timeScale = 1;
		pHP.SaveHealth ();
		addi.counterGameover++;
		PlayerPrefs.SetInt ("cGame", addi.counterGameover);

		if (GameMaster.isSoundOn == 0) {
			audi.clip = buttonsound;
			audi.Play ();
		}
		if (addi.counterGameover >= 4) {
			addi.ShowInterstitialGO ();
		}
		gmObject.ToMain ();
	}

	/// <summary>
	/// Revives the player in place and clears gameOver so Update catches the next death;
	/// deathCounter is kept, so earlier deaths still count toward the skip offer.
	/// </summary>
	public void BUT_Respawn()
	{
		Time.timeScale = 1;
		if (GameMaster.isSoundOn == 0) {
			audi.clip = buttonsound;
			audi.Play ();
		}
		pHP.Respawn ();
		gameOver = false;
		goScreen.SetActive (false);
		controlButtons.SetActive (true);
	}

	/// <summary>
	/// Calls ToStage with levelToLoad left as it is and without counting a game over.
	/// </summary>
	public void BUT_Retry()
	{
		Time.timeScale = 1;
		pHP.SaveHealth ();
		if (GameMaster.isSoundOn == 0) {
			audi.clip = buttonsound;
			audi.Play ();
		}
		gmObject.ToStage ();
	}

	/// <summary>
	/// This and BUT_FBLike only play the button sound.
	/// </summary>
	public void BUT_Rate()
	{
		if (GameMaster.isSoundOn == 0) {
			audi.clip = buttonsound;
			audi.Play ();
		}
	}

	public void BUT_FBLike()
	{
		if (GameMaster.isSoundOn == 0) {
			audi.clip = buttonsound;
			audi.Play ();
		}
	}

	/// <summary>
	/// Loads build index 0 directly rather than going through GameMaster.
	/// </summary>
	public void Restart()
	{
		SceneManager.LoadScene(0);	
	}
	
	/// <summary>
	/// canShop blocks a double open and comes back after 0.4 real seconds, so it also recovers
	/// while timeScale is 0.
	/// </summary>
	public void But_WardrobeIN()
	{
		if (canShop) {
			canShop = false;
			if (GameMaster.isSoundOn == 0) {
				audi.clip = buttonsound;
				audi.Play ();
			}
			wardrobeWin.SetTrigger ("WIn");
			StartCoroutine (ResetCanShop ());
		}
	}
	/// <summary>
	/// Stores the chosen hat and costume under cuH and cuC, then applies them to the player.
	/// </summary>
	public void But_WardrobeOUT()
	{
		if (GameMaster.isSoundOn == 0) {
			audi.clip = buttonsound;
			audi.Play ();
		}
		wardrobeWin.SetTrigger ("WOut");
		PlayerPrefs.SetInt ("cuH", GameMaster.currentHat);
		PlayerPrefs.SetInt ("cuC", GameMaster.currentCostume);
		playerCostume.ChangeHat ();
		playerCostume.ChangeCostume ();
	}

	/// <summary>
	/// Unlike the wardrobe, this leaves canShop false until But_CoinShopOUT, so neither window can
	/// open while the coin shop is up.
	/// </summary>
	public void But_CoinShopIN()
	{
		if (canShop) {
			canShop = false;
			if (GameMaster.isSoundOn == 0) {
				audi.clip = buttonsound;
				audi.Play ();
			}
			coinshopWin.SetTrigger ("WIn");
		}
	}
	public void But_CoinShopOUT()
	{
		if (GameMaster.isSoundOn == 0) {
			audi.clip = buttonsound;
			audi.Play ();
		}
		coinshopWin.SetTrigger ("WOut");
		canShop = true;
	}

	IEnumerator ResetCanShop()
	{
		yield return new WaitForSecondsRealtime (0.4f);
		canShop = true;
	}

	/// <summary>
	/// Shows the amount and closes the coin shop at once, and CoinsAquired adds the coins half a
	/// real second later; for example, 500 shows "500" and then adds 500 to totalCoins.
	/// </summary>
	public void CoinPurchase(int coinAmount)
	{
		bonusCoins.SetActive (true);
		bonusText.text = "" + coinAmount;
		StartCoroutine (CoinsAquired (coinAmount));
		But_CoinShopOUT ();
	}

	/// <summary>
	/// Real-time waits let the grant finish even while the game is paused.
	/// </summary>
	IEnumerator CoinsAquired(int amount)
	{
		yield return new WaitForSecondsRealtime (0.5f);
		GameMaster.totalCoins += amount;
		PlayerPrefs.SetInt ("Coins", GameMaster.totalCoins);
		if (GameMaster.isSoundOn == 0) {
			audi.clip = chaching;
			audi.Play ();
		}
		yield return new WaitForSecondsRealtime (1.2f);
		bonusCoins.SetActive (false);
	}
}
