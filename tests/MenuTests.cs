/*
 * Drives the main menu scene through its public button handlers and checks page positions,
 * animator triggers, GameMaster statics and saved PlayerPrefs. Simulated time moves only through
 * Host. Each test opens the menu through Menu(), so any value the menu reads at start, such as
 * menuPoint or stored stars, must be set before that call. Purchases and reward videos take effect
 * during Host.Run, and the AppStore.pays and Advertisement.result switches decide whether they
 * succeed. Links and quitting are checked only through the text the calls write to the log.
 */
using System;
using System.Linq;
using Store;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Scene 0 is the menu scene. The component is looked up after the load, so it belongs to the
    /// fresh scene.
    /// </summary>
    static MainMenu Menu()
    {
        Load(0);
        return Find<MainMenu>();
    }

    [Fact]
    public void BackLeadsBackOneLevelEachTimeByButtonOrEscape()
    {
        MainMenu menu = Menu();
        // Back is pressed on the opening page first. The Play step after it still lands on page 2,
        // so this Back did not move the menu off its opening position.
        menu.Back();
        Host.Run(0.1f);
        menu.But_Play();
        Host.Run(1f);
        Assert.Equal(2, menu.currentPosition);
        // Entering a world also stores its page, 3, in GameMaster.menuPoint, the value a later
        // menu load opens on.
        menu.But_World1();
        Host.Run(3f);
        Assert.Equal(3, menu.currentPosition);
        Assert.Equal(3, GameMaster.menuPoint);
        menu.Back();
        Host.Run(1.5f);
        Assert.Equal(2, menu.currentPosition);
        Host.Press(KeyCode.Escape);
        Host.Run(1f);
        Assert.Equal(1, menu.currentPosition);
        // The info page is page 8, yet Escape from it returns straight to page 1 rather than one
        // page lower.
        menu.But_info();
        Host.Run(1f);
        Assert.Equal(8, menu.currentPosition);
        Host.Press(KeyCode.Escape);
        Host.Run(1f);
        Assert.Equal(1, menu.currentPosition);
    }

    [Fact]
    public void AMenuEnteredAtMenuPoint4OpensOnWorld2sPage()
    {
        // This is set before Menu() because the menu picks its opening page and animations while
        // it loads.
        GameMaster.menuPoint = 4;
        MainMenu menu = Menu();
        Assert.Equal(4, menu.currentPosition);
        Assert.Contains("W2I", menu.GetComponent<Animator>().triggers);
        Assert.Contains("IdleWin", menu.skies.triggers);
    }

    [Fact]
    public void ALockedWorldOpensItsDialogAndUnlocksOnlyWithEnoughCoins()
    {
        MainMenu menu = Menu();
        // The four arrays run in parallel: index i pairs a world's open button, unlock call, price
        // and saved key with worldunlockDialogs[i], from World2 up to WorldX.
        Action[] opens = { menu.But_World2, menu.But_World3, menu.But_World4, menu.But_World5, menu.But_WorldX };
        Action[] unlocks = { menu.UnlockW2, menu.UnlockW3, menu.UnlockW4, menu.UnlockW5, menu.UnlockWX };
        int[] prices = { menu.w2Price, menu.w3Price, menu.w4Price, menu.w5Price, menu.wXPrice };
        string[] keys = { "w2u", "w3u", "w4u", "w5u", "wXu" };
        for (int i = 0; i < 5; i++)
        {
            // With one coin short, the unlock call closes the dialog but leaves the key at 0 and
            // the coins untouched.
            GameMaster.totalCoins = prices[i] - 1;
            opens[i]();
            Assert.True(menu.worldunlockDialogs[i].activeSelf);
            unlocks[i]();
            Assert.False(menu.worldunlockDialogs[i].activeSelf);
            Assert.Equal(0, PlayerPrefs.GetInt(keys[i]));
            Assert.Equal(prices[i] - 1, GameMaster.totalCoins);

            // With five coins over the price, the unlock saves the key as 1 and stores (price + 5)
            // − price = 5 coins. So the price is taken and the balance is written to PlayerPrefs.
            GameMaster.totalCoins = prices[i] + 5;
            unlocks[i]();
            Assert.Equal(1, PlayerPrefs.GetInt(keys[i]));
            Assert.Equal(5, PlayerPrefs.GetInt("Coins"));
        }
        // These are checked after one frame, once all five worlds are unlocked.
        Host.Frame();
        Assert.False(menu.w2unlockButton.activeSelf);
        Assert.False(menu.wXdarkener.activeSelf);
    }

    [Fact]
    public void WorldStarTotalsCountOneToThreeStarsOfEachWorldsEightStages()
    {
        // apUw is stored as 5 before the menu loads and totals the stars; 5 is the value a paid
        // world unlock saves.
        PlayerPrefs.SetInt("apUw", 5);
        // Stages 2–41 form five worlds of eight stages, 8 × 3 = 24 stars each. Only values 1–3
        // count, so the 0 and the 4 saved for a starless clear add nothing. For example, stages
        // 34–41 give 2 + 3 = 5, and stages 2–9 give 3 + 1 = 4.
        int[] stages = { 2, 3, 4, 9, 10, 17, 18, 26, 33, 34, 41 };
        int[] stars = { 3, 4, 0, 1, 2, 1, 1, 3, 4, 2, 3 };
        for (int i = 0; i < stages.Length; i++)
        {
            PlayerPrefs.SetInt("stage" + stages[i], stars[i]);
        }
        MainMenu menu = Menu();
        Assert.Equal(new[] { "3 / 24", "1 / 24", "3 / 24", "5 / 24", "4 / 24" }, menu.worldStarsText.Select(t => t.text));
    }

    [Fact]
    public void AMenuCoinVideoFromEitherNetworkGives200CoinsOnlyWhenFinished()
    {
        MainMenu menu = Menu();
        // The first video comes from the network reported as "cb". Afterwards the button is
        // hidden, though the handler is still called directly below.
        Assert.True(menu.rewVidButton.activeSelf);
        menu.RewardVideoButton();
        Host.Run(1f);
        Assert.Equal(200, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("cb", menu.adDebug.text);
        Assert.False(menu.rewVidButton.activeSelf);

        // With that network used up, the Unity Ads result decides: Skipped leaves the balance at
        // 200, and Finished adds 200 more and reports "uni".
        Advertisement.result = ShowResult.Skipped;
        menu.RewardVideoButton();
        Host.Run(1f);
        Assert.Equal(200, GameMaster.totalCoins);
        Advertisement.result = ShowResult.Finished;
        menu.RewardVideoButton();
        Host.Run(1f);
        Assert.Equal(400, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("uni", menu.adDebug.text);
    }

    [Fact]
    public void UnpaidPurchasesGrantNothing()
    {
        MainMenu menu = Menu();
        // AppStore.pays is not set here, so none of the three purchases completes, even after a
        // second of simulated time.
        menu.BUTIAP_UnlockWorlds();
        menu.BUTIAP_RemoveAds();
        menu.BUTIAP_Coins1();
        Host.Run(1f);
        Assert.Equal(0, GameMaster.apUw);
        Assert.Equal(0, GameMaster.apRa);
        Assert.Equal(0, GameMaster.w2Unlocked);
        Assert.Equal(0, GameMaster.totalCoins);
        Assert.True(menu.apUwButton.activeSelf);
    }

    [Fact]
    public void PaidPurchasesUnlockTheWorldsRemoveTheAdsAndBringTheCoins()
    {
        MainMenu menu = Menu();
        // With pays set, each purchase completes during the following Host.Run. The world unlock
        // marks every world up to wX as unlocked and hides its buttons, and Coins2 brings 3000
        // coins.
        AppStore.pays = true;
        menu.BUTIAP_UnlockWorlds();
        menu.BUTIAP_RemoveAds();
        menu.BUTIAP_Coins2();
        Host.Run(1f);
        Assert.Equal(5, PlayerPrefs.GetInt("apUw"));
        Assert.Equal(1, PlayerPrefs.GetInt("wXu"));
        Assert.False(menu.w5unlockButton.activeSelf);
        Assert.False(menu.apUwButton.activeSelf);
        Assert.False(menu.apRaButton.activeSelf);
        Assert.Equal(3000, PlayerPrefs.GetInt("Coins"));

        // counterScene is set to 5 and a stage is loaded, to check that after RemoveAds the stage
        // start logs no interstitial and hides noAdGame.
        Find<AdMaster>().counterScene = 5;
        string log = Log(() => Load(2));
        Assert.DoesNotContain("Advertisement video", log);
        Assert.False(Find<HUDScript>().noAdGame.activeSelf);
    }

    [Fact]
    public void ShopWindowsOpenOneAtATimeAndClosingTheWardrobeSavesTheOutfit()
    {
        MainMenu menu = Menu();
        // The wardrobe is requested while the coin shop is still open, so only the coin shop gets
        // its WIn trigger. The wardrobe opens later, once the shop has closed and half a second
        // has passed.
        menu.But_CoinShopIN();
        menu.But_WardrobeIN();
        Host.Run(1f);
        Assert.Equal(new[] { "WIn" }, menu.coinshopWin.triggers);
        Assert.Empty(menu.wardrobeWin.triggers);
        menu.But_CoinShopOUT();
        Host.Run(0.5f);
        menu.But_WardrobeIN();
        Host.Run(1f);
        // The outfit is changed in the statics while the wardrobe is open; closing the wardrobe
        // writes them to the cuH and cuC keys.
        GameMaster.currentHat = 1;
        GameMaster.currentCostume = 1;
        menu.But_WardrobeOUT();
        Host.Run(0.5f);
        Assert.Equal(new[] { "WIn", "WOut" }, menu.wardrobeWin.triggers);
        Assert.Equal(1, PlayerPrefs.GetInt("cuH"));
        Assert.Equal(1, PlayerPrefs.GetInt("cuC"));
    }

    [Fact]
    public void AStageButtonLoadsItsStage()
    {
        // The stage index is the scene index, and the load happens on the next frame.
        Menu().But_Stage(5);
        Host.Frame();
        Assert.Equal(5, Scene);
    }

    [Fact]
    public void SoundAndMusicSwitchOffAndOnAndTheChoiceHoldsAtTheNextStart()
    {
        MainMenu menu = Menu();
        // One press of each switches sound and music off. Here 1 is the off state, so isSoundOn
        // becomes 1 and the GameMaster's AudioSource is muted.
        menu.Sound();
        menu.Music();
        Host.Frame();
        Assert.Equal(1, GameMaster.isSoundOn);
        Assert.True(Find<GameMaster>().GetComponent<AudioSource>().mute);

        // GameMaster is destroyed and the statics are zeroed, so the 1s restored by the next menu
        // load can only come from PlayerPrefs.
        UnityEngine.Object.Destroy(GameObject.Find("GameMaster"));
        Host.Frame();
        GameMaster.isSoundOn = 0;
        GameMaster.isMusicOn = 0;
        menu = Menu();
        Assert.Equal(1, GameMaster.isSoundOn);
        Assert.Equal(1, GameMaster.isMusicOn);
        // Pressing again switches both back on, which saves 0 for each and unmutes the music
        // source.
        menu.Sound();
        menu.Music();
        Host.Frame();
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.Equal(0, PlayerPrefs.GetInt("Music"));
        Assert.False(Find<GameMaster>().GetComponent<AudioSource>().mute);
    }

    [Fact]
    public void LinksExitAndTheDebugButtons()
    {
        MainMenu menu = Menu();
        string log = Log(() =>
        {
            menu.MailMe();
            menu.PrivacyPol();
            menu.Exit();
        });
        Assert.Contains("mailto:support@studio.example?subject=", log);
        // Spaces in the mail text must be encoded as %20, and no + may appear.
        Assert.Contains("&body=%20", log);
        Assert.DoesNotContain("+", log);
        Assert.Contains("privacy-policy.html", log);
        Assert.Contains("Application.Quit", log);

        // The debug buttons act on PlayerPrefs at once, without Host.Run. GimmeDat reloads the
        // menu, so a new MainMenu exists after a frame.
        menu.Gibmedats();
        Assert.Equal(2000, PlayerPrefs.GetInt("Coins"));
        menu.RemovedatAds();
        Assert.Equal(1, PlayerPrefs.GetInt("apRa"));
        menu.DeleteAll();
        Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
        menu.GimmeDat();
        Host.Frame();
        Assert.NotSame(menu, Find<MainMenu>());
    }
}
