/*
 * Central purchase controller. Start fills three static tables keyed by product ID with price,
 * description and gold amount, then picks XiaoQiPay as the store back end and initializes it.
 * Buyproduct logs a charge request and passes the product to the back end. The back end's success
 * path comes back into OnBuy, which applies the item's effect, and its failure path comes into
 * payFail. Only one order ID is kept, so success is reported against the latest request.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PayManager : MonoBehaviour
{
    public static bool initFinish = false;

    /// <summary>
    /// Every product ID must be in all three tables, because lookups index them directly and throw
    /// on an unknown key.
    /// </summary>
    public static Dictionary<string, float> productPrice = new Dictionary<string, float>();
    public static Dictionary<string, string> productBoby = new Dictionary<string, string>();
    public static Dictionary<string, int> GoldS = new Dictionary<string, int>();

    public const string ADS = "kbyl_ads";

    public const string ALLTIP = "1";
    public const string GOLD30 = "3";
    public const string FRISTPAY = "2";

    public const string GAMEPASS = "4";

    public PayBase paybase;

    string orldID = string.Empty;

    void Start()
    {
        initproductInfo();
        paybase = GetInstance<XiaoQiPay>.Instance();
        paybase.init();
    }

    /// <summary>
    /// These are Add calls on static dictionaries that outlive this object, so a second call in the
    /// same session throws on the duplicate keys.
    /// </summary>
    void initproductInfo()
    {

        productPrice.Add(ADS, 1f);
        productPrice.Add(ALLTIP, 25f);
        productPrice.Add(GOLD30, 6f);
        productPrice.Add(GAMEPASS, 1f);

        productPrice.Add(FRISTPAY, 1f);

        productBoby.Add(ADS, "去除游戏内广告");
        productBoby.Add(ALLTIP, "所有关卡全部提示");
        productBoby.Add(GOLD30, "30个金币");
        productBoby.Add(GAMEPASS, "跳过一个小游戏");
        productBoby.Add(FRISTPAY, "一元首充");


        GoldS.Add(ADS, 0);
        GoldS.Add(ALLTIP, 0);
        GoldS.Add(GOLD30, 30);
        GoldS.Add(GAMEPASS, 0);
        GoldS.Add(FRISTPAY, 15);

    }

    void Update()
    {

    }

    public static string GetProductName(int level)
    {
        return string.Empty;
    }

    public void payFail(string info)
    {
        // The GameManager object is told by message name before the error text is shown. Only the
        // exact cancel text, which XiaoQiPay.payFail passes, also opens the SD panel.
        GameObject.Find("GameManager").SendMessage("Failed");
        GameManager.GetInstance().showMessage("提示", info);

        if (info == "支付取消")
        {
            GameManager.GetInstance().showSDPanel();
        }
    }

    public string GetPrice(string productName)
    {
        return paybase.GetPrice(productName);
    }

    public void Buyproduct(string productName)
    {
        // The order ID is the current UTC file time written as a number string.
        orldID = DateTime.Now.ToFileTimeUtc().ToString();
        TDGManager.GetInstance().OnChargeRequest(orldID, SystemInfo.deviceName, productPrice[productName], "CN", GoldS[productName], productBoby[productName]);

        // In debug mode the store SDK is skipped and the back end's OnBuy runs at once, which
        // leads back into OnBuy below.
        if (GameManager.isDbug)
        {

            paybase.OnBuy(productName);
            return;
        }
        paybase.Buyproduct(productName);

    }

    public void OnBuy(string productName)
    {
        TDGManager.GetInstance().OnChargeSuccess(orldID);

        GameObject.Find("GameManager").SendMessage("closeWaiting");

        // This runs for every product, before the per-item effects below.
        GameManager.GetInstance().deleADS();
        switch (productName)
        {
            case PayManager.ALLTIP:
                GameManager.GetInstance().RestoreAds();
                PlayerPrefs.SetInt("allTip", 1);
                // The Buyhelp message is sent only when the home panel is not open.
                if (homePanel.instance == null)
                {
                    GameObject.Find("GameManager").SendMessage("Buyhelp");
                }

                GameManager.GetInstance().SetbuyPageCount();
                break;
            case PayManager.ADS:
                PlayerPrefs.SetInt("ads", 1);
                GameManager.GetInstance().deleADS();
                GameObject.Find("GameManager").SendMessage("RestoreAds");
                if (NowShowADPanel.instance != null)
                {
                    NowShowADPanel.instance.close();
                }
                break;

            case PayManager.GOLD30:
                GameManager.GetInstance().setGoldCount(35);
                if (helpPanel.instance != null)
                {
                    helpPanel.instance.upDataGoldShow();
                }
                break;

            case PayManager.FRISTPAY:
                GameManager.GetInstance().setGoldCount(15);
                GameManager.GetInstance().ChangeTipsCount(1);
                PlayerPrefs.SetInt("firstPay", 1);
                if (storePanel.instances != null)
                {
                    storePanel. instances.heidFirstBuy();
                }
                break;

            case PayManager.GAMEPASS:

                // The mini-game name and transform must be set in GameManager beforehand. The pass
                // key is "xiaoGamePass" followed by that name. Both values are then cleared, so
                // one purchase passes one game.
                if (GameManager.xiaoGame != string.Empty)
                {
                    PlayerPrefs.SetInt("xiaoGamePass" + GameManager.xiaoGame, 1);
                    if (GameManager.xiaoGameTR)
                    {
                        GameManager.xiaoGameTR.GetComponent<baseGuizi>().onOpen();
                    }

                    GameManager.xiaoGame = string.Empty;
                    GameManager.xiaoGameTR = null;
                }

                break;
        }
    }

    public void Restore()
    {
        paybase.Restore();
    }

    public void exit()
    {
        paybase.exit();
    }

}
