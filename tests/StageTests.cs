/*
 * Plays single stages through the HUD's button handlers and checks what a stage shows, what it
 * saves and which scene it loads next. Stage() enters a stage from the menu the way a player does,
 * while some tests call Load directly to count stage starts for interstitial ads. Time moves only
 * through Host, so death screens, clear sequences and purchases are checked after enough simulated
 * seconds. CBVideo.completes, Advertisement.result and AppStore.pays decide how videos and
 * purchases turn out. Ad display is detected by searching the captured log for "Advertisement
 * video".
 */
using System.Globalization;
using CBAds;
using Store;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class StageTests : GameTest
{
    // Enters the stage from the menu, as a player does.
    static HUDScript Stage(int index)
    {
        Load(0);
        Find<MainMenu>().But_Stage(index);
        // Frames are advanced after the request because the stage load happens on a frame, not
        // inside But_Stage.
        Host.Frame();
        Host.Frame();
        return Find<HUDScript>();
    }

    [Fact]
    public void AStageStartsWithItsStoredScoreSongAndTexts()
    {
        // The saved best, coins and ammo are set before entering because the HUD reads them when
        // the stage starts. Stage 3 is World 1-2 and plays songs[2].
        PlayerPrefs.SetInt("stage3", 2);
        PlayerPrefs.SetInt("Coins", 150);
        PlayerControl.fbAmmo = 3;
        HUDScript hud = Stage(3);
        GameMaster gm = Find<GameMaster>();
        Assert.Equal(2, hud.oldScore);
        Assert.Equal(1, PlayerPrefs.GetInt("cScene"));
        Assert.Same(gm.songs[2], gm.GetComponent<AudioSource>().clip);
        Assert.Equal("150", hud.textCoins.text);
        Assert.Equal("3", hud.textAmmo.text);
        Assert.Equal("World 1-2", hud.stageText.text);
    }

    [Fact]
    public void AnInterstitialShowsFromTheThirdStageStartOn()
    {
        // Each Load counts as a stage start. The first two pass without an ad, and the third logs
        // one.
        Assert.DoesNotContain("Advertisement video", Log(() => Load(2)));
        Assert.DoesNotContain("Advertisement video", Log(() => Load(3)));
        Assert.Contains("Advertisement video", Log(() => Load(4)));
    }

    [Fact]
    public void PauseStopsTheStageAndResumeGoesOn()
    {
        HUDScript hud = Stage(2);
        hud.BUT_Pause();
        // Time.time stands still while the stage is paused, even though Host runs a simulated
        // second.
        float paused = Time.time;
        Host.Run(1f);
        Assert.Equal(paused, Time.time);
        Assert.True(hud.pausScreen.activeSelf);
        Assert.False(hud.controlButtons.activeSelf);
        hud.BUT_Pause();
        Host.Run(1f);
        Assert.True(Time.time > paused);
        Assert.False(hud.pausScreen.activeSelf);
        Assert.True(hud.controlButtons.activeSelf);
    }

    [Fact]
    public void EachDeathShowsGameOverAndCountsAlsoAfterARespawn()
    {
        HUDScript hud = Stage(2);
        // Clearing isAlive triggers a death. After 1 s the death is counted and the analytics
        // event is logged, but the game-over screen only shows by 2.3 s.
        PlayerHealth.isAlive = false;
        string log = Log(() => Host.Run(1f));
        Assert.Equal(1, hud.deathCounter);
        Assert.Contains("Analytics gameOver: deathCount=1, stage name=1-1", log);
        Assert.False(hud.goScreen.activeSelf);
        Host.Run(1.3f);
        Assert.True(hud.goScreen.activeSelf);
        Assert.False(hud.controlButtons.activeSelf);
        // The stage-skip offer stays hidden after one death and appears after the second.
        Assert.False(hud.stageSkipButton.activeSelf);

        // Respawn revives the player in the same scene and hides the game-over screen. A second
        // death then raises the counter from 1 to 2.
        hud.BUT_Respawn();
        Host.Frame();
        Assert.True(PlayerHealth.isAlive);
        Assert.False(hud.goScreen.activeSelf);
        Assert.True(hud.controlButtons.activeSelf);
        PlayerHealth.isAlive = false;
        Host.Run(2.5f);
        Assert.Equal(2, hud.deathCounter);
        Assert.True(hud.goScreen.activeSelf);
        Assert.True(hud.stageSkipButton.activeSelf);

        // Retry reloads the same scene, which creates a new HUD.
        hud.BUT_Retry();
        Host.Frame();
        Assert.Equal(2, Scene);
        Assert.NotSame(hud, Find<HUDScript>());
    }

    [Fact]
    public void AClearSavesItsStarsKeepsTheBestAndSavesNoStarsAs4()
    {
        HUDScript hud = Stage(2);
        // Each Stage() call reloads the scene, so totalStars starts fresh. Five seconds let the
        // clear sequence finish and save.
        hud.totalStars = 2;
        hud.stageClear = true;
        Host.Run(5f);
        Assert.Equal(2, PlayerPrefs.GetInt("stage2"));
        Assert.True(hud.scStar2.activeSelf);
        Assert.False(hud.scStar3.activeSelf);

        // A later clear with 1 star, and then one with no stars, both leave the saved best at 2.
        hud = Stage(2);
        hud.totalStars = 1;
        hud.stageClear = true;
        Host.Run(5f);
        Assert.Equal(2, PlayerPrefs.GetInt("stage2"));

        hud = Stage(2);
        hud.stageClear = true;
        Host.Run(5f);
        Assert.Equal(2, PlayerPrefs.GetInt("stage2"));

        // A first clear without stars saves 4 rather than 0, yet a starless clear did not replace
        // the earlier 2 saved for stage2.
        hud = Stage(3);
        hud.stageClear = true;
        Host.Run(5f);
        Assert.Equal(4, PlayerPrefs.GetInt("stage3"));
    }

    [Fact]
    public void ARandomWorldShowsItsNameAndAClearGives20CoinsButNoStars()
    {
        // Stage 42 is the random world: its clear pays 20 coins and writes no stage42 score,
        // whatever totalStars says.
        HUDScript hud = Stage(42);
        Assert.Equal("Random: Mixed Lands", hud.stageText.text);
        hud.totalStars = 3;
        hud.stageClear = true;
        Host.Run(5f);
        Assert.Equal(20, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(0, PlayerPrefs.GetInt("stage42"));
    }

    [Fact]
    public void LeavingGoesOnOrToTheMenuWithAnInterstitialFromTheFourthLeaveOn()
    {
        HUDScript hud = Stage(2);
        string log = Log(() =>
        {
            // Next from stage 2 loads scene 3, and Home afterwards returns to the menu on page 1.
            hud.BUT_Next();
            Host.Frame();
        });
        Assert.Equal(3, Scene);
        Host.Frame();
        log += Log(() =>
        {
            Find<HUDScript>().BUT_Home();
            Host.Frame();
        });
        Assert.Equal(0, Scene);
        Assert.Equal(1, GameMaster.menuPoint);

        // Stage 9 is the last stage of its world, so Next leads to the menu. After these three
        // leaves no interstitial has appeared.
        hud = Stage(9);
        log += Log(() =>
        {
            hud.BUT_Next();
            Host.Frame();
        });
        Assert.Equal(0, Scene);
        Assert.DoesNotContain("Advertisement video", log);

        hud = Stage(2);
        // The log restarts here: this fourth leave, counted in cGame as 4, is the one that shows
        // the interstitial.
        log = Log(() =>
        {
            hud.BUT_StageSel();
            Host.Frame();
        });
        Assert.Equal(0, Scene);
        Assert.Equal(4, PlayerPrefs.GetInt("cGame"));
        Assert.Contains("Advertisement video", log);
    }

    [Fact]
    public void HealthCarriesToTheNextStageButAStageNeverStartsDead()
    {
        HUDScript hud = Stage(2);
        // Health left at 1 carries into the next stage, while a retry from 0 health starts with 3.
        hud.pHP.health = 1;
        hud.BUT_Next();
        Host.Run(0.1f);
        hud = Find<HUDScript>();
        Assert.Equal(1, hud.pHP.health);
        hud.pHP.health = 0;
        hud.BUT_Retry();
        Host.Run(0.1f);
        Assert.Equal(3, Find<HUDScript>().pHP.health);
    }

    [Fact]
    public void AfterTwoDeathsAVideoFromEitherNetworkSkipsTheStage()
    {
        HUDScript hud = Stage(2);
        // Two deaths are set directly so the skip video is available. The first video skips to
        // scene 3 and saves stage2 as 4, the starless-clear value, leaving stage3 untouched.
        hud.deathCounter = 2;
        hud.StageSkipVideo();
        Host.Run(0.5f);
        Assert.Equal(3, Scene);
        Assert.Equal(4, PlayerPrefs.GetInt("stage2"));
        Assert.Equal(0, PlayerPrefs.GetInt("stage3"));

        // The other network's video is used up with completes set to false, so later skips depend
        // on Unity Ads. A skipped video stays in scene 3; a finished one moves to scene 4 and
        // saves stage3.
        CBVideo.completes = false;
        Find<AdMaster>().ShowCBRewardVideoSkip();
        Host.Frame();
        hud = Find<HUDScript>();
        hud.deathCounter = 2;
        Advertisement.result = ShowResult.Skipped;
        hud.StageSkipVideo();
        Host.Run(0.5f);
        Assert.Equal(3, Scene);
        Advertisement.result = ShowResult.Finished;
        hud.StageSkipVideo();
        Host.Run(0.5f);
        Assert.Equal(4, Scene);
        Assert.Equal(4, PlayerPrefs.GetInt("stage3"));
    }

    [Fact]
    public void AStageCoinVideoGives200Coins()
    {
        HUDScript hud = Stage(2);
        hud.RewardCoinsVideo();
        Host.Run(2f);
        Assert.Equal(200, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("200", hud.bonusText.text);

        // The other network's video is used up; a skipped Unity Ads video gives nothing, but the
        // button works again.
        Advertisement.result = ShowResult.Skipped;
        hud.RewardCoinsVideo();
        Host.Run(2f);
        Assert.Equal(200, PlayerPrefs.GetInt("Coins"));
        // Finished adds another 200, for 400 in all.
        Advertisement.result = ShowResult.Finished;
        hud.RewardCoinsVideo();
        Host.Run(2f);
        Assert.Equal(400, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void TheStageWardrobeDressesThePlayerAndTheCoinShopSellsCoinsEvenWhilePaused()
    {
        HUDScript hud = Stage(2);
        PlayerCostumes outfit = Find<PlayerCostumes>();
        // Hat 0 is worn at the start; the new hat and costume only show once the wardrobe closes.
        Assert.True(outfit.hats[0].activeSelf);
        GameMaster.currentHat = 1;
        GameMaster.currentCostume = 1;
        hud.But_WardrobeIN();
        // The coin shop is requested while the wardrobe is open, so it gets no trigger.
        hud.But_CoinShopIN();
        Assert.Empty(hud.coinshopWin.triggers);
        hud.But_WardrobeOUT();
        Assert.True(outfit.hats[1].activeSelf);
        Assert.False(outfit.hats[0].activeSelf);
        Assert.True(outfit.costumes[1].activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("cuH"));

        Host.Run(0.5f);
        // Reopened after half a second, the shop completes the Coins1 purchase of 1000 coins
        // during Host.Run even though the stage is paused. Its window also receives WOut.
        hud.But_CoinShopIN();
        AppStore.pays = true;
        hud.BUTIAP_Coins1();
        hud.BUT_Pause();
        Host.Run(1f);
        Assert.Equal(1000, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(new[] { "WIn", "WOut" }, hud.coinshopWin.triggers);
    }

    [Fact]
    public void TheLanguageLabelShowsTheTextOfTheSystemLanguage()
    {
        CultureInfo culture = CultureInfo.CurrentUICulture;
        // The UI culture is switched to German only for the load. It is restored in finally, so
        // later tests keep the usual culture even if Load throws. The label then shows the text
        // for langID 1.
        CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
        try
        {
            Load(2);
        }
        finally
        {
            CultureInfo.CurrentUICulture = culture;
        }
        Assert.Equal(1, GameMaster.langID);
        Assert.Equal("Deutsch", Find<LangDisplay>().texti.text);
    }
}
