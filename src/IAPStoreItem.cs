/*
 * Shows one coin pack in the store and starts its purchase. setData stores the key, name, coin
 * count and icon, writes the name and a coin label into the text slots, and wires the buy button
 * to BuyCoinPack, which passes only the key to StoreManager.sm.
 */
using UnityEngine;
using UnityEngine.UI;
using Nakama;
using Nakama.TinyJson;

public class IAPStoreItem : MonoBehaviour {

    [Header("Image")]
    public Image coinImage;

    [Header("Button")]
    public Button buyButton;

    [Header("Texts")]
    public Text[] texts;
    public Text buyBtnText;

    [Header("Required Variables")]
    public string iapKeyName;
    public int amountOfCoins;
    public string packPrice;
    public int serialNumber;
    public string packName;
    string coinAmountStr;



    public void BuyCoinPack()
    {
        StoreManager.sm.BuyCoinPack(iapKeyName);
        Debug.Log("IAP StoreItem Tester_  " + iapKeyName + "coinPack1Price "+ packPrice + "  coinsInPack1   " + amountOfCoins);
    }
  
    public void setData(string iapKeyName, string packName, int amountOfCoins, Sprite coinImage)
    {
        this.iapKeyName = iapKeyName;
        this.packName = packName;
        this.amountOfCoins = amountOfCoins;
        this.coinImage.sprite = coinImage;
        coinAmountStr = amountOfCoins.ToString() + " COINS";
        setTexts( packName, coinAmountStr);

        buyButton.onClick.AddListener(BuyCoinPack);
    }

    /// <summary>
    /// Writes each argument into the texts entry at the same index, so the array needs at least as
    /// many slots as arguments; here texts[0] gets the pack name and texts[1] a label such as 500
    /// COINS.
    /// </summary>
    void setTexts(params string[] texts)
    {
        for (int i = 0; i < texts.Length; i++)
        {
            this.texts[i].text = texts[i];
        }
    }

    public void setBuyAmountText(string buyAmount)
    {
        buyBtnText.text = buyAmount;
    }
}
