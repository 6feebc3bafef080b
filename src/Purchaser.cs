using UnityEngine;
using Store;

/// <summary>
/// Lives on "GameMaster": buys through the app store. Only a paid purchase grants anything; coin
/// packs go to the menu or the stage HUD as inMenu says.
/// </summary>
public class Purchaser : MonoBehaviour
{
    public bool inMenu;

    public int coins1Amount;
    public int coins2Amount;
    public int coins3Amount;

    public void BuyNonConsumable()
    {
        AppStore.Buy("unlockworlds", paid =>
        {
            if (paid)
            {
                GameMaster.apUw = 5;
                PlayerPrefs.SetInt("apUw", 5);
                FindObjectOfType<MainMenu>().UnlockAllWorlds();
            }
        });
    }

    public void BuyRemoveAds()
    {
        AppStore.Buy("removeads", paid =>
        {
            if (paid)
            {
                GameMaster.apRa = 5;
                PlayerPrefs.SetInt("apRa", 5);
            }
        });
    }

    public void BuyCoins1()
    {
        BuyCoins("coins1", coins1Amount);
    }

    public void BuyCoins2()
    {
        BuyCoins("coins2", coins2Amount);
    }

    public void BuyCoins3()
    {
        BuyCoins("coins3", coins3Amount);
    }

    void BuyCoins(string productId, int amount)
    {
        AppStore.Buy(productId, paid =>
        {
            if (paid && inMenu)
            {
                FindObjectOfType<MainMenu>().CoinPurchase(amount);
            }
            else if (paid)
            {
                FindObjectOfType<HUDScript>().CoinPurchase(amount);
            }
        });
    }
}
