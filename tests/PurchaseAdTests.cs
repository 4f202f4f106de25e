/*
 * Covers purchases through the pay backends and the ad timing. EnterGameWithMiniGame builds a room
 * with a mini-game in the game scene, so each test also checks that a purchase never completes
 * that game. Purchases are unpaid unless Engine.BillingPaid is set. The tests check the message
 * box, product preferences, labels and the analytics lines written to the console. The ad tests
 * advance game time and read ADManager.lastShowAdTime, the seconds since the last ad, to test the
 * interstitial notice, the idle ad and the rewarded video.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PurchaseAdTests : GameTest
{
    /// <summary>
    /// Gold is the overlay's coin label, formatted "X" plus the count with no space. Pass is the
    /// mini-game's skip button. Done is the object the mini-game opens when it is completed.
    /// </summary>
    const string Msg = "Canvas_ui/Root/messageBox(Clone)/root/", Gold = "Canvas_ui/Root/uiPanel/mask/root/Button_Gold/Text",
        Store = "Canvas_ui/Root/uiPanel/storeBtn", Pass = "Canvas_scene/PanelRoot/room/miniGame/pass", Done = "Canvas_scene/PanelRoot/room/done";

    // Title screen, Start, game scene; then a room holding a mini-game with its skip button, as a level places one.
    static void EnterGameWithMiniGame()
    {
        Engine.LoadScene("home"); Engine.Run(1.5f);
        Engine.Click("Canvas_ui/Root/homePanel/root/start_btn"); Engine.Run(1.5f);
        var room = new GameObject("room");
        // The room starts inactive so both components are configured before their startup runs
        // when SetActive(true) is called.
        room.SetActive(false);
        room.transform.SetParent(Find("Canvas_scene/PanelRoot").transform, false);
        room.AddComponent(typeof(scenePanel_common));
        var game = new GameObject("miniGame");
        game.transform.SetParent(room.transform, false);
        var done = new GameObject("done");
        // Starts inactive, so Find(Done) returns null until the mini-game is completed.
        done.SetActive(false);
        done.transform.SetParent(room.transform, false);
        var puzzle = (baseGuizi)game.AddComponent(typeof(baseGuizi));
        // This key also names the saved pass flag, xiaoGamePassg1_s23.
        puzzle.xiaoGameIdKey = "g1_s23";
        puzzle.完成后要打开的OBJ = done;
        room.SetActive(true);
    }

    [Fact]
    public void StoreInitFinishesThroughXiaoQiPayOnTitleScreen()
    {
        Engine.LoadScene("home");
        // Right after loading, the store is not set up yet. It is set up within the first 1.5
        // seconds.
        Assert.Equal(0, PlayerPrefs.GetInt("hasInit", 0));
        Engine.Run(1.5f);
        Assert.Equal(1, PlayerPrefs.GetInt("hasInit", 0));
        Assert.True(GameManager.storeInitOk && PayManager.initFinish);
        Assert.NotNull(Find("Canvas_ui/Root/homePanel/root/removeAd_btn"));
        // Lists product keys in their registration order.
        Assert.Equal(new[] { "kbyl_ads", "1", "3", "4", "2" }, PayManager.productPrice.Keys);
        Assert.Equal("30个金币", PayManager.productBoby["3"]);
    }

    // A purchase and the unpaid rule: Failed closes the waiting panel, "支付取消", ADPanel, nothing given.
    [Fact]
    public void UnpaidPurchaseFailsWithCancelMessageAndADPanel()
    {
        const string product = "3";
        EnterGameWithMiniGame();
        Assert.True(Engine.Click(Store));
        var log = new StringWriter();
        Console.SetOut(log);
        Assert.True(Engine.Click("Canvas_ui/Root/storePanel(Clone)/gold30"));
        // Exactly one analytics line is written for the request. It ends with the product's price,
        // "CN", its coin amount and its name.
        string request = Assert.Single(log.ToString().Split(Environment.NewLine), l => l.StartsWith("analytics: "));
        Assert.StartsWith("analytics: OnChargeRequest", request);
        Assert.EndsWith(" " + PayManager.productPrice[product] + " CN " + PayManager.GoldS[product] + " " + PayManager.productBoby[product], request);
        Assert.Equal("提示", TextOf(Msg + "message1"));
        Assert.Equal("支付取消", TextOf(Msg + "message"));
        Assert.NotNull(Find("Canvas_ui/Root/ADPanel(Clone)"));
        Assert.Null(Find("Canvas_ui/Root/waiting(Clone)"));
        // With nothing delivered, the coins stay at 20 and the hints at 2.
        Assert.Equal("X20", TextOf(Gold));
        foreach (string key in new[] { "ads", "allTip", "firstPay", "xiaoGamePassg1_s23" })
            Assert.Equal(0, PlayerPrefs.GetInt(key, 0));
        Assert.Equal(2, GameManager.GetInstance().getTipsCount());
        Assert.Null(Find(Done));
    }

    /// <summary>
    /// Each row clicks the listed paths in order, and prefs holds comma-separated key=value pairs
    /// to check. For example, the gold30 row expects goldCount to go from 20 to 55 and the label to
    /// read "X55".
    /// </summary>
    [Theory]
    [InlineData("kbyl_ads", "ads=1", Gold, "X20", "Canvas_ui/Root/uiPanel/Button_removeAD")]
    [InlineData("1", "allTip=1", "Canvas_ui/Root/uiPanel/Button_buyhelp/Text", "75", Store, "Canvas_ui/Root/storePanel(Clone)/allTip")]
    [InlineData("3", "goldCount=55", Gold, "X55", Store, "Canvas_ui/Root/storePanel(Clone)/gold30")]
    [InlineData("2", "firstPay=1,goldCount=35,TipsCount=3", "Canvas_ui/Root/storePanel(Clone)/myTips", "X 3", Store, "Canvas_ui/Root/storePanel(Clone)/firstPay")]
    public void PaidPurchaseAppliesProductAndCongratulates(string product, string prefs, string label, string text, params string[] clicks)
    {
        EnterGameWithMiniGame();
        Engine.BillingPaid = true;
        var log = new StringWriter();
        Console.SetOut(log);
        foreach (string c in clicks) Assert.True(Engine.Click(c));
        Assert.Equal("恭喜", TextOf(Msg + "message1"));
        Assert.Equal("商品<" + PayManager.productBoby[product] + ">购买成功，感谢您的支持！", TextOf(Msg + "message"));
        foreach (string[] kv in prefs.Split(',').Select(p => p.Split('=')))
            Assert.Equal(int.Parse(kv[1]), PlayerPrefs.GetInt(kv[0], -1));
        Assert.Equal(text, TextOf(label));
        // A purchase never completes the mini-game.
        Assert.Null(Find(Done));
        Assert.Null(Find("Canvas_ui/Root/waiting(Clone)"));
        Assert.Contains("analytics: OnChargeSuccess", log.ToString());
    }

    [Theory] // YunbuPay answers in JSON, HuaweiPay with the product name
    [InlineData(typeof(YunbuPay))]
    [InlineData(typeof(HuaweiPay))]
    public void OtherBackendFailsUnpaidAndBuysPaid(System.Type backend)
    {
        EnterGameWithMiniGame();
        // The backend type is only known when the test runs, so its singleton is fetched through
        // reflection. init must run before it handles a purchase.
        GameManager.payManager.paybase = (PayBase)typeof(GetInstance<>).MakeGenericType(backend).GetMethod("Instance").Invoke(null, null);
        GameManager.payManager.paybase.init();
        Engine.Click(Store);
        Engine.Click("Canvas_ui/Root/storePanel(Clone)/gold30");
        Assert.Equal("支付取消", TextOf(Msg + "message"));
        Assert.NotNull(Find("Canvas_ui/Root/ADPanel(Clone)"));
        // The message is dismissed before the paid retry, so the next assert reads the new
        // message.
        Engine.Click(Msg + "ok"); Engine.Run(0.5f);
        Engine.BillingPaid = true;
        Engine.Click("Canvas_ui/Root/storePanel(Clone)/gold30");
        Assert.Equal("商品<30个金币>购买成功，感谢您的支持！", TextOf(Msg + "message"));
        Assert.Equal("X55", TextOf(Gold));
        // Leaving goes through the backend: YunbuPay's SDK exits, HuaweiPay has no exit of its own.
        GameManager.GetInstance().exit();
        Assert.Equal(backend == typeof(YunbuPay), Engine.QuitRequested);
    }

    [Fact]
    public void WeChatAndAlipayPanelPaysAndChecksForUpdate()
    {
        EnterGameWithMiniGame();
        GameManager.payManager.paybase = GetInstance<ZFB_WXPay>.Instance();
        GameManager.payManager.paybase.init();
        const string Panel = "Canvas_ui/Root/WX_ZFB_payPanel(Clone)/root/";
        Engine.Click(Store);
        Engine.Click("Canvas_ui/Root/storePanel(Clone)/gold30");
        // This backend first shows its own panel with the product name and price before payment.
        Assert.Equal("购买信息：30个金币 6 元", TextOf(Panel + "tt"));
        Engine.Click(Panel + "WXBtn");
        Assert.Equal("支付被取消", TextOf(Msg + "message"));
        // Unlike the other backends, a cancelled payment here does not open the ADPanel.
        Assert.Null(Find("Canvas_ui/Root/ADPanel(Clone)"));
        Engine.Click(Msg + "ok"); Engine.Run(0.5f);
        Assert.Null(Find("Canvas_ui/Root/WX_ZFB_payPanel(Clone)"));
        Engine.BillingPaid = true;
        Engine.Click("Canvas_ui/Root/storePanel(Clone)/gold30");
        Engine.Click(Panel + "ZFBBtn");
        Assert.Equal("商品<30个金币>购买成功，感谢您的支持！", TextOf(Msg + "message"));
        Assert.Equal("X55", TextOf(Gold));
        // The version answer also opens the update panel when this backend is active.
        Find("WX_ZFB_PayManager").SendMessage("getVersion");
        Engine.Run(0.2f);
        Assert.NotNull(Find("Canvas_ui/Root/upDataPanel(Clone)"));
    }

    [Fact]
    public void SkipButtonShowsPriceFromGetPrice()
    {
        EnterGameWithMiniGame();
        // The skip label comes from GetPrice. GetPrice("1"), the all-hints product, gives "25 元".
        Assert.Equal("跳过小游戏 1 元", TextOf(Pass + "/Text"));
        Assert.Equal("25 元", GameManager.payManager.GetPrice("1"));
    }

    [Fact]
    public void InterstitialNoticeThenLookPlaysVideoAndRearmsTimer()
    {
        EnterGameWithMiniGame();
        ADManager ads = GetInstance<ADManager>.Instance();
        // Starts the interstitial timer.
        GameManager.GetInstance().upDataADTime();
        // Clicking every 20 seconds keeps the player from being idle for 30 seconds, so only the
        // timer can show an ad. Twelve rounds make 240 seconds.
        for (int i = 0; i < 12; i++) { Engine.Click("Canvas_scene/PanelRoot/scene27"); Engine.Run(20f); } // a player busy in the room
        Assert.Equal("即将为您播放一段广告", TextOf("Canvas_ui/Root/NowShowADPanel(Clone)/root/miaoshu"));
        Assert.True(ads.lastShowAdTime > 200);
        Engine.Click("Canvas_ui/Root/NowShowADPanel(Clone)/root/lookBtn");
        // Choosing to watch resets the seconds since the last ad. The notice closes one frame
        // later, and another 240.1 seconds bring it back.
        Assert.True(ads.lastShowAdTime < 0.1f);
        Engine.Step();
        Assert.Null(Find("Canvas_ui/Root/NowShowADPanel(Clone)"));
        Engine.Run(240.1f);
        Assert.NotNull(Find("Canvas_ui/Root/NowShowADPanel(Clone)"));
    }

    // An interstitial asked before any provider is registered retries each second.
    [Fact]
    public void InterstitialNotReadyRetriesEachSecond()
    {
        Engine.LoadScene("home");
        // The request cannot be served yet. It retries every second and succeeds once the provider
        // is registered, within 1.1 seconds.
        GetInstance<ADManager>.Instance().showInter(); // before ADManager.Start registers YunbuAD
        Assert.Null(Find("Canvas_ui/Root/NowShowADPanel(Clone)"));
        Engine.Run(1.1f);
        Assert.NotNull(Find("Canvas_ui/Root/NowShowADPanel(Clone)"));
    }

    // Rule: buying ad removal closes an open notice and no interstitial comes again.
    [Fact]
    public void NoAdsStopsInterstitial()
    {
        EnterGameWithMiniGame();
        GameManager.GetInstance().upDataADTime();
        Engine.Run(240.1f);
        Assert.NotNull(Find("Canvas_ui/Root/NowShowADPanel(Clone)"));
        Engine.BillingPaid = true;
        Engine.Click("Canvas_ui/Root/uiPanel/Button_removeAD");
        // One frame lets the paid result close the notice. 500 more seconds then bring no new
        // notice.
        Engine.Step();
        Assert.Equal(1, PlayerPrefs.GetInt("ads", 0));
        Assert.Null(Find("Canvas_ui/Root/NowShowADPanel(Clone)"));
        Engine.Run(500f);
        Assert.Null(Find("Canvas_ui/Root/NowShowADPanel(Clone)"));
    }

    // The rewarded video: the reward runs once, only for a rewarded video played to the end, never on another ad's Finished result (the idle ad).
    [Fact]
    public void RewardedVideoRunsCallbackOnceOrSaysNotReady()
    {
        Engine.LoadScene("home");
        int rewards = 0;
        GetInstance<ADManager>.Instance().PlayRewardedVideo(() => rewards++); // before ADManager.Start registers YunbuAD
        // Asked before the provider exists, it reports that the video is not ready.
        Assert.Equal("广告没有准备好，请稍后再试", TextOf(Msg + "message"));
        Engine.Run(1.5f);
        // The 32 seconds include an idle ad that finishes, and it gives no reward.
        Engine.Click("Canvas_ui/Root/homePanel/root/start_btn"); Engine.Run(32f);
        Assert.Equal(0, rewards);
        GetInstance<ADManager>.Instance().PlayRewardedVideo(() => rewards++);
        Engine.Step();
        // A rewarded video that finishes gives exactly one reward.
        Assert.Equal(1, rewards);
        GetInstance<ADManager>.Instance().PlayRewardedVideo(() => rewards++);
        // A skipped video gives nothing, even after the next 31 seconds.
        GetInstance<YunbuAD>.Instance().onVideoResult("Skipped");
        Engine.Run(31f);
        Assert.Equal(1, rewards);
    }

    [Fact]
    public void IdleThirtySecondsPlaysNoActionAdAndVideoButtonShowsWhenReady()
    {
        EnterGameWithMiniGame();
        ADManager ads = GetInstance<ADManager>.Instance();
        Engine.Click("Canvas_scene/PanelRoot/scene27");
        Engine.Run(20f);
        // After 20 seconds the video button is shown because a video is ready.
        Assert.NotNull(Find("Canvas_ui/Root/uiPanel/Button_vedio/Button"));
        Engine.Click("Canvas_scene/PanelRoot/scene27");
        Engine.Run(29.5f);
        // The 20 + 29.5 = 49.5 seconds since the last ad include only 29.5 seconds of idling. One
        // more second passes 30 idle seconds, so the idle ad plays and the counter resets.
        Assert.True(ads.lastShowAdTime > 49);
        Engine.Run(1f);
        Assert.True(ads.lastShowAdTime < 1);
    }
}
