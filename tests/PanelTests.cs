/*
 * Drives the game's dialog panels through the engine. Each test loads a scene, clicks or types
 * into objects by path, and checks label texts, saved preferences, console output and which panel
 * clones exist. Preferences set before LoadScene are what the panel reads when it opens;
 * preferences set after loading but before a click are what the click handler reads. Engine.Run
 * and Engine.Step advance game time so animations, delayed closes and payment results complete
 * before the asserts run. Panels with no prefab view and no opener are built by loading a blank
 * object and adding the component by hand.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The store, shop, redeem, help, settings and message panels.
public class PanelTests : GameTest
{
    /// <summary>
    /// R is the UI root, H is the title screen panel, U is the in-game overlay, and Msg is the text
    /// of the shared message box clone.
    /// </summary>
    const string R = "Canvas_ui/Root/", H = R + "homePanel/", U = R + "uiPanel/", Msg = R + "messageBox(Clone)/root/message";

    [Fact]
    public void StorePanel_FromHome_FirstPayOnce_LabelsFollowEvents()
    {
        // Running 1.5 seconds lets the title screen finish its startup, including the store setup.
        Engine.LoadScene("home"); Engine.Run(1.5f);
        Engine.Click(H + "root/removeAd_btn");
        // Store panel clones are placed under the UI root, not under the home panel.
        const string S = R + "storePanel(Clone)/";
        // 20 coins and 2 hints are the starting balance on a fresh data folder.
        Assert.Equal("X 20", TextOf(S + "myGold"));
        Assert.Equal("X 2", TextOf(S + "myTips"));
        // Without BillingPaid the payment comes back unpaid, so the labels must stay unchanged.
        Engine.Click(S + "firstPay"); Engine.Run(0.5f);
        Assert.Equal("支付取消", TextOf(Msg));
        Engine.BillingPaid = true;
        Engine.Click(S + "firstPay"); Engine.Run(0.5f);
        // The first-pay bundle turns 20 coins into 35 and 2 hints into 3.
        Assert.Equal("X 35", TextOf(S + "myGold"));
        Assert.Equal("X 3", TextOf(S + "myTips"));
        // Once bought, the firstPayEd marker replaces the first-pay button.
        Assert.NotNull(Find(S + "firstPayEd"));
        Assert.Null(Find(S + "firstPay"));
        Engine.Click(S + "return");
        Assert.Null(Find(R + "storePanel(Clone)"));
    }

    /// <summary>
    /// Row 1: 30 coins buy 6 hints, leaving 0 coins and 2+6=8 hints. Row 2: 119 coins is one short
    /// of the 120 that 30 hints cost, so nothing changes.
    /// </summary>
    [Theory] // store: 30/60/120 coins buy 6/13/30 hints, fewer coins -> "金币不足！"
    [InlineData("tip6", 30, 0, 8, "购买成功！")]
    [InlineData("tip30", 119, 119, 2, "金币不足！")]
    public void StorePanel_CoinsForHints(string button, int coins, int goldLeft, int tips, string message)
    {
        // Written before the scene loads so the title screen reads this coin count.
        PlayerPrefs.SetInt("goldCount", coins);
        Engine.LoadScene("home"); Engine.Run(1.5f);
        Engine.Click(H + "root/removeAd_btn");
        Engine.Click(R + "storePanel(Clone)/" + button);
        Assert.Equal(message, TextOf(Msg));
        Assert.Equal("X " + goldLeft, TextOf(R + "storePanel(Clone)/myGold"));
        Assert.Equal("X " + tips, TextOf(R + "storePanel(Clone)/myTips"));
        // The purchase must also update the title screen's own coin label, which has no "X "
        // prefix.
        Assert.Equal("" + goldLeft, TextOf(H + "root/Gold/Text"));
        // The fallback of 2 matches the starting hint count.
        Assert.Equal(tips, PlayerPrefs.GetInt("TipsCount", 2));
    }

    /// <summary>
    /// The notice appears and neither the store nor any ad view changes.
    /// </summary>
    [Fact] // lookVedio; XiaoQiPay.init turns ads off, so a notice and the store stays open
    public void StorePanel_LookVedioWithoutAds()
    {
        Engine.LoadScene("home"); Engine.Run(1.5f);
        Engine.Click(H + "root/removeAd_btn");
        // The ADPanel must not open here.
        Engine.Click(R + "storePanel(Clone)/lookVedio");
        Assert.Equal("功能尚未开放", TextOf(Msg));
        Assert.NotNull(Find(R + "storePanel(Clone)"));
        Assert.Null(Find(R + "ADPanel(Clone)"));
    }

    /// <summary>
    /// Both rows take the unpaid path: the panel closes itself and the shared message box reports
    /// the cancellation.
    /// </summary>
    [Theory] // storePanel1 (no view in Resources and no opener: the component on a blank load)
    [InlineData("gold1/buyBtn")]
    [InlineData("firstPay/buyBtn")]
    public void StorePanel1_RowsAndPrices_BuyClosesIt(string buy)
    {
        Engine.LoadScene("home"); Engine.Run(1.5f);
        var go = (GameObject)PanelManager.GetInstance().LoadOther("Prefabs/public/storePanel1", Find("Canvas_ui/Root").transform);
        // Deactivated first so that Awake and OnEnable of the added component run only on
        // reactivation, after myGold has been assigned.
        go.SetActive(false);
        ((storePanel1)go.AddComponent(typeof(storePanel1))).myGold = go.transform.Find("root/gold").GetComponent<Text>();
        go.SetActive(true);
        const string S = R + "storePanel1(Clone)/root/", C = S + "Scroll View/Viewport/Content/";
        // Shows the starting 20 coins without the "X " prefix.
        Assert.Equal("20", TextOf(S + "gold"));
        Assert.Equal("30个金币", TextOf(C + "gold1/itemName"));
        Assert.Equal("6 元", TextOf(C + "gold1/price"));
        Assert.Equal("25 元", TextOf(C + "allTip/price"));
        Assert.Equal("Tip:购买后如未到账，请点击恢复购买", TextOf(S + "tip"));
        // The restore-purchase row is expected to be absent in this setup.
        Assert.Null(Find(C + "ReStore"));
        // The half second lets the payment result arrive.
        Engine.Click(C + buy); Engine.Run(0.5f);
        Assert.Null(Find(R + "storePanel1(Clone)"));
        Assert.Equal("支付取消", TextOf(Msg));
    }

    [Fact] // shopPanel from the title screen's store button
    public void ShopPanel_FromStoreButton()
    {
        Engine.LoadScene("home"); Engine.Run(1.5f);
        Engine.Click(H + "root/Store_btn");
        Assert.Equal("观看一段视频，可获得金币", TextOf(H + "shopPanel(Clone)/root/detil1"));
        Assert.Equal("每项奖励只能领取一次", TextOf(H + "shopPanel(Clone)/root/detil3"));
        // The button label is expected to be empty.
        Assert.Equal("", TextOf(H + "shopPanel(Clone)/root/gold_btn/Text"));
    }

    /// <summary>
    /// Row 1: the first-pay bundle was never bought, so ok attempts the purchase and it is
    /// cancelled. Row 2: it was already bought, so ok only reports that. In both rows the panel
    /// closes.
    /// </summary>
    [Theory] // FirstPayPanel on a later visit; ok buys first pay, or "你已经买过一次了" once bought
    [InlineData(0, "支付取消")]
    [InlineData(1, "你已经买过一次了")]
    public void FirstPayPanel_OkBuysOnlyOnce(int firstPay, string message)
    {
        // Set before loading so the title screen opens FirstPayPanel on entry.
        PlayerPrefs.SetInt("showFristEnterPanel", 1);
        Engine.LoadScene("home"); Engine.Run(1.5f);
        // Set after loading, so only the ok handler sees this value.
        PlayerPrefs.SetInt("firstPay", firstPay);
        Engine.Click(H + "FirstPayPanel(Clone)/root/ok"); Engine.Run(0.5f);
        Assert.Equal(message, TextOf(Msg));
        Assert.Null(Find(H + "FirstPayPanel(Clone)"));
    }

    [Fact] // BuyTip (GameManager.showBuyTip); ok buys all hints
    public void BuyTip_OkBuysAllHints()
    {
        Engine.LoadScene("home"); Engine.Run(1.5f);
        // Start followed by two seconds moves into the game scene, where the overlay exists.
        Engine.Click(H + "root/start_btn"); Engine.Run(2);
        // Called directly, as the game does when the player needs help.
        GameManager.GetInstance().showBuyTip();
        Assert.Equal("被困住了吗？", TextOf(R + "BuyTip(Clone)/root/message1"));
        Assert.Equal("购买", TextOf(R + "BuyTip(Clone)/root/ok/Text"));
        Engine.Click(R + "BuyTip(Clone)/root/ok"); Engine.Run(0.5f);
        Assert.Equal("支付取消", TextOf(Msg));
        Assert.Null(Find(R + "BuyTip(Clone)"));
    }

    /// <summary>
    /// The code reaches the redeem server and is rejected. The panel closes, useCode stays 0 and
    /// the coins stay at 20.
    /// </summary>
    [Fact] // the redeem server refuses the code
    public void Jihuoma_CodeRefusedByServer()
    {
        Engine.LoadScene("home"); Engine.Run(1.5f);
        Engine.Click(H + "root/jihuoma_btn");
        Engine.Type(H + "jihuomaPanel(Clone)/root/InputField", "ABCD1234");
        Engine.Click(H + "jihuomaPanel(Clone)/root/ok"); Engine.Run(0.5f);
        Assert.Equal("兑换码不存在！", TextOf(Msg));
        Assert.Null(Find(H + "jihuomaPanel(Clone)"));
        Assert.Equal(0, PlayerPrefs.GetInt("useCode"));
        Assert.Equal("20", TextOf(H + "root/Gold/Text"));
    }

    /// <summary>
    /// Both errors are detected before any request, and the panel stays open for another attempt.
    /// </summary>
    [Theory] // redeem: empty code, or a code already redeemed: error, panel stays
    [InlineData("", 0, "兑换码不能为空！")]
    [InlineData("ABCD1234", 1, "您已经兑换过了！")]
    public void Jihuoma_EmptyOrUsedCode(string code, int used, string message)
    {
        PlayerPrefs.SetInt("useCode", used);
        Engine.LoadScene("home"); Engine.Run(1.5f);
        Engine.Click(H + "root/jihuoma_btn");
        Engine.Type(H + "jihuomaPanel(Clone)/root/InputField", code);
        Engine.Click(H + "jihuomaPanel(Clone)/root/ok"); Engine.Run(0.5f);
        Assert.Equal(message, TextOf(Msg));
        Assert.NotNull(Find(H + "jihuomaPanel(Clone)"));
    }

    /// <summary>
    /// Help progress is tracked per level. With nothing done on level 1 the panel opens at page 1
    /// of 75 with no back button. Marking page 1 done makes the next opening start at page 2 and
    /// record PageOpOver1_1. Level 2 starts again at page 1.
    /// </summary>
    [Fact] // helpPanel opens at the first page not done; changeCurPage marks a page done
    public void HelpPanel_OpensAtFirstUndonePage()
    {
        Engine.LoadScene("home"); Engine.Run(1.5f);
        Engine.Click(H + "root/start_btn"); Engine.Run(2);
        const string P = R + "helpPanel(Clone)/root/";
        Engine.Click(U + "Button_help");
        Assert.Equal("1/75", TextOf(P + "jd/Text"));
        Assert.Equal("仔细查看每个房间，可疑的东西都可以点开看看。", TextOf(P + "infoText"));
        Assert.Null(Find(P + "last"));
        // A static call, which the panel itself makes when a page is finished.
        helpPanel.changeCurPage(1);
        // Closed and reopened so the panel rereads the saved progress.
        Engine.Click(P + "return");
        Engine.Click(U + "Button_help");
        Assert.Equal("2/75", TextOf(P + "jd/Text"));
        Assert.Equal(1, PlayerPrefs.GetInt("PageOpOver1_1"));
        Assert.NotNull(Find(P + "last"));
        Engine.Click(P + "return");
        GameManager.cur_level = 2;
        Engine.Click(U + "Button_help");
        Assert.Equal("1/75", TextOf(P + "jd/Text"));
    }

    /// <summary>
    /// Tips1_1 marks page 1 as already opened, so next moves to page 2, which is not opened yet.
    /// Row 1: one hint pays for it, the hint label drops to 0 and Tips2_1 becomes 1. Rows 2 and 3:
    /// with no hints the page stays 1/75 and Tips2_1 stays 0. Without the first-pay bundle
    /// FirstPayPanel opens inside the help panel; with it, the store opens under the root.
    /// </summary>
    [Theory] // helpPanel next: an unopened page costs a tip; out of tips -> FirstPayPanel, or the store after first pay
    [InlineData(1, 0, "2/75", "helpPanel(Clone)")]
    [InlineData(0, 0, "1/75", "helpPanel(Clone)/FirstPayPanel(Clone)")]
    [InlineData(0, 1, "1/75", "storePanel(Clone)")]
    public void HelpPanel_NextPaysATipOrOffersToBuy(int tips, int firstPay, string page, string opened)
    {
        PlayerPrefs.SetInt("Tips1_1", 1);
        PlayerPrefs.SetInt("TipsCount", tips);
        PlayerPrefs.SetInt("firstPay", firstPay);
        Engine.LoadScene("home"); Engine.Run(1.5f);
        Engine.Click(H + "root/start_btn"); Engine.Run(2);
        Engine.Click(U + "Button_help");
        Engine.Click(R + "helpPanel(Clone)/root/next");
        Assert.Equal(page, TextOf(R + "helpPanel(Clone)/root/jd/Text"));
        Assert.Equal("0", TextOf(R + "helpPanel(Clone)/root/tips/Text"));
        // Equals tips in each row because the page is recorded as opened only when a hint paid for
        // it.
        Assert.Equal(tips, PlayerPrefs.GetInt("Tips2_1"));
        Assert.NotNull(Find(R + opened));
    }

    /// <summary>
    /// Pages 1 and 3 are marked bought, so the overlay counts 2. The bought-pages panel shows them
    /// as 1/2 and 2/2, with the second showing page 3's text. new_showPage_buy1 keeps the last page
    /// viewed.
    /// </summary>
    [Fact] // helpPanel_buy pages through the bought pages
    public void HelpPanelBuy_PagesThroughBoughtPages()
    {
        PlayerPrefs.SetInt("Tips1_1", 1);
        PlayerPrefs.SetInt("Tips3_1", 1);
        Engine.LoadScene("home"); Engine.Run(1.5f);
        Engine.Click(H + "root/start_btn"); Engine.Run(2);
        Assert.Equal("2", TextOf(U + "Button_buyhelp/Text"));
        Engine.Click(U + "Button_buyhelp");
        const string B = U + "helpPanel_buy(Clone)/root/";
        Assert.Equal("1/2", TextOf(B + "jd/Text"));
        Assert.Null(Find(B + "last"));
        Engine.Click(B + "next");
        Assert.Equal("2/2", TextOf(B + "jd/Text"));
        Assert.Equal("把收集到的血液和指纹玻璃片放到显微镜下检查。", TextOf(B + "infoText"));
        Assert.Null(Find(B + "next"));
        Assert.Equal(2, PlayerPrefs.GetInt("new_showPage_buy1"));
    }

    [Fact] // setingPanel from the settings button: free hint off -> notice, voice -> voicePanel
    public void SetingPanel_FreeTipNoticeAndVoice()
    {
        Engine.LoadScene("home"); Engine.Run(1.5f);
        // Four seconds here before the overlay's settings button is used.
        Engine.Click(H + "root/start_btn"); Engine.Run(4);
        Engine.Click(U + "Button_setting");
        Engine.Click(U + "setingPanel(Clone)/root/freeTip");
        Assert.Equal("功能尚未开放", TextOf(Msg));
        // Pressing voice closes the settings panel and opens voicePanel under the root instead.
        Engine.Click(U + "setingPanel(Clone)/root/voiceBtn");
        Assert.Null(Find(U + "setingPanel(Clone)"));
        Assert.NotNull(Find(R + "voicePanel(Clone)"));
    }

    [Fact] // voicePanel sliders set the music and effect volumes
    public void VoicePanel_SlidersSetVolumes()
    {
        Engine.LoadScene("home"); Engine.Run(1.5f);
        Engine.Click(H + "root/voice_btn");
        const string V = H + "voicePanel(Clone)/root/";
        // Music starts at full volume.
        Assert.Equal(1f, Find(V + "mainVoice").GetComponent<Slider>().value);
        Engine.Slide(V + "mainVoice", 0.3f);
        Engine.Slide(V + "effectVoice", 0.6f);
        // Each slider saves its own preference as soon as it moves.
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("musicVolume"));
        Assert.Equal(0.6f, PlayerPrefs.GetFloat("effectVolume"));
        // The audioManager source follows the music slider, not the effect slider.
        Assert.Equal(0.3f, Find("audioManager").GetComponent<AudioSource>().volume);
        Engine.Click(V + "close"); Engine.Run(0.5f);
        Assert.Null(Find(H + "voicePanel(Clone)"));
    }

    [Fact] // voicePanel volumes are kept across a restart on the same data folder
    public void VoicePanel_VolumesKeptAcrossRestart()
    {
        Engine.LoadScene("home"); Engine.Run(1.5f);
        Engine.Click(H + "root/voice_btn");
        Engine.Slide(H + "voicePanel(Clone)/root/mainVoice", 0.25f);
        Engine.Slide(H + "voicePanel(Clone)/root/effectVoice", 0.5f);
        // The same data folder is reused, so saved preferences survive while statics and scenes
        // start fresh.
        Restart(Engine.DataPath);
        Engine.LoadScene("home"); Engine.Run(1.5f);
        Engine.Click(H + "root/voice_btn");
        Assert.Equal(0.25f, Find(H + "voicePanel(Clone)/root/mainVoice").GetComponent<Slider>().value);
        Assert.Equal(0.5f, Find(H + "voicePanel(Clone)/root/effectVoice").GetComponent<Slider>().value);
        // The restored music volume is applied to the audio source again on load.
        Assert.Equal(0.25f, Find("audioManager").GetComponent<AudioSource>().volume);
    }

    [Fact] // CJPanel marks the achievements WRText reads from MyData.txt
    public void CJPanel_AchievementsFromMyData()
    {
        // Written before the scene loads. The first line is 1 and the others 0, so achievement 1
        // shows icon "1" and achievement 2 shows icon "2".
        File.WriteAllLines(Path.Combine(Engine.DataPath, "MyData.txt"), new[] { "1", "0", "0", "0", "0", "0", "0" });
        Engine.LoadScene("home"); Engine.Run(1.5f);
        Engine.Click(H + "root/start_btn"); Engine.Run(2);
        Engine.Click(U + "mask/root2/chenjiu");
        const string C = U + "CJPanel(Clone)/root/Scroll View/Viewport/Content/";
        Assert.Equal("成就", TextOf(U + "CJPanel(Clone)/root/biaoti"));
        Assert.NotNull(Find(C + "cj1/icon/1"));
        Assert.Null(Find(C + "cj2/icon/1"));
        Assert.NotNull(Find(C + "cj2/icon/2"));
        Assert.Equal("成就二", TextOf(C + "cj2/miaoshu"));
    }

    [Fact] // DSPanel from the title screen's sport button; reShow after a tip
    public void DSPanel_FromSportButton()
    {
        Engine.LoadScene("home"); Engine.Run(1.5f);
        Engine.Click(H + "root/sport_btn");
        const string D = H + "DSPanel(Clone)/root/";
        Assert.Equal("打赏", TextOf(D + "biaoti"));
        Assert.Equal("喜欢这个游戏的话，欢迎打赏支持我们", TextOf(D + "1/js"));
        Assert.Null(Find(D + "2"));
        // After isDas is set, reShow hides section 1 and shows the thank-you section 2.
        PlayerPrefs.SetInt("isDas", 1);
        DSPanel.instance.reShow();
        Assert.Null(Find(D + "1"));
        Assert.Equal("感谢您的打赏支持！", TextOf(D + "2/js"));
    }

    [Fact] // JSPanel's five pages (no view in Resources and no opener: the component on a blank load)
    public void JSPanel_FivePages()
    {
        Engine.LoadScene("home"); Engine.Run(1.5f);
        ((GameObject)PanelManager.GetInstance().LoadOther("Prefabs/public/JSPanel", Find("Canvas_ui/Root").transform)).AddComponent(typeof(JSPanel));
        const string J = R + "JSPanel(Clone)/root/";
        Assert.Equal("去好评", TextOf(J + "neirong"));
        Assert.Null(Find(J + "last"));
        // Four clicks go from page 1 to page 5. The first page has no back button and the last has
        // no next button.
        for (int i = 0; i < 4; i++) Engine.Click(J + "next");
        Assert.Equal("确定", TextOf(J + "neirong"));
        Assert.Null(Find(J + "next"));
        Engine.Click(J + "last");
        Assert.NotNull(Find(J + "next"));
        Engine.Click(J + "close"); Engine.Run(0.5f);
        Assert.Null(Find(R + "JSPanel(Clone)"));
    }

    [Fact] // PJPanel (no view, no opener: blank load with its texts); goto opens the rating page
    public void PJPanel_GotoOpensRatingPage()
    {
        Engine.LoadScene("home"); Engine.Run(1.5f);
        var go = (GameObject)PanelManager.GetInstance().LoadOther("Prefabs/public/PJPanel", Find("Canvas_ui/Root").transform);
        var pj = (PJPanel)go.AddComponent(typeof(PJPanel));
        pj.tex1 = go.transform.Find("bg/tex1").GetComponent<Text>();
        pj.tex2 = go.transform.Find("bg/tex2").GetComponent<Text>();
        pj.btnText1 = go.transform.Find("bg/jujue/Text").GetComponent<Text>();
        pj.btnText2 = go.transform.Find("bg/goto/Text").GetComponent<Text>();
        // The fields are set before a frame runs, so the panel's first update fills its texts.
        Engine.Step();
        Assert.Equal("评价", TextOf(R + "PJPanel(Clone)/bg/goto/Text"));
        var log = new StringWriter();
        // The engine writes each URL it opens to the console, so capturing output shows which
        // address the button opened.
        Console.SetOut(log);
        Engine.Click(R + "PJPanel(Clone)/bg/goto");
        Assert.Contains("OpenURL: http://www.studio.example", log.ToString());
        Assert.Null(Find(R + "PJPanel(Clone)"));
    }

    [Fact] // the overlay's gold and video buttons open the ADPanel view (LookVedioPanel); rating sets hasPJ and is off next time
    public void LookVedioPanel_RatingOnce()
    {
        // Loads the game scene directly, without going through the title screen.
        Engine.LoadScene("game"); Engine.Run(1.5f);
        Engine.Click(U + "mask/root/Button_Gold");
        const string L = U + "ADPanel(Clone)/root/";
        Assert.Equal("免费金币", TextOf(L + "biaoti"));
        Assert.Equal("去好评", TextOf(L + "pjBtn/Text"));
        var log = new StringWriter();
        Console.SetOut(log);
        Engine.Click(L + "pjBtn"); Engine.Run(0.5f);
        Assert.Contains("OpenURL: http://www.studio.example", log.ToString());
        // hasPJ is saved as 1 and the panel closes.
        Assert.Equal(1, PlayerPrefs.GetInt("hasPJ"));
        Assert.Null(Find(U + "ADPanel(Clone)"));
        // Reopened from the video button, the rating button is disabled because hasPJ is set.
        Engine.Click(U + "Button_vedio/Button");
        Assert.False(Find(L + "pjBtn").GetComponent<Button>().interactable);
        Engine.Click(L + "close"); Engine.Run(0.5f);
        Assert.Null(Find(U + "ADPanel(Clone)"));
    }

    [Fact] // the interstitial notice (ADManager.showInter, as the ad timer calls it)
    public void NowShowADPanel_RemoveAdsAndGoOn()
    {
        Engine.LoadScene("home"); Engine.Run(1.5f);
        Engine.Click(H + "root/start_btn"); Engine.Run(2);
        // Called directly, as the ad timer does.
        GetInstance<ADManager>.Instance().showInter();
        const string N = R + "NowShowADPanel(Clone)/root/";
        Assert.Equal("即将为您播放一段广告", TextOf(N + "miaoshu"));
        Assert.Equal("去广告", TextOf(N + "removeAD/Text"));
        // The store opens on top of the notice, and the notice stays open.
        Engine.Click(N + "removeAD");
        Assert.NotNull(Find(R + "storePanel(Clone)"));
        Engine.Click(N + "goOnGameBtn");
        Assert.Null(Find(R + "NowShowADPanel(Clone)"));
    }

    [Fact] // offline, noNetPanel opens, the update file is not read, a redeem code takes the error branch; leaveGame quits
    public void NoNetPanel_OfflineThenQuit()
    {
        // Set before the scene loads so startup sees no network.
        Engine.Reachability = NetworkReachability.NotReachable;
        Engine.LoadScene("home"); Engine.Run(1.5f);
        Assert.Equal("网络未连接", TextOf(R + "NoNetPanel(Clone)/root/taitl"));
        // The update address stays empty because the update file is not read offline.
        Assert.Equal("", GameManager.updata_apkURL);
        var log = new StringWriter();
        Console.SetOut(log);
        Engine.Click(H + "root/jihuoma_btn");
        Engine.Type(H + "jihuomaPanel(Clone)/root/InputField", "ABCD1234");
        Engine.Click(H + "jihuomaPanel(Clone)/root/ok"); Engine.Run(0.5f);
        // The redeem request is refused locally by the engine, so no message box appears and the
        // panel stays open.
        Assert.Contains("host not reachable here", log.ToString());
        Assert.Null(Find(R + "messageBox(Clone)"));
        Assert.NotNull(Find(H + "jihuomaPanel(Clone)"));
        Engine.Click(R + "NoNetPanel(Clone)/root/leaveGame");
        Assert.True(Engine.QuitRequested);
    }

    [Fact] // the phone's version answer opens upDataPanel; ok opens the new apk
    public void UpDataPanel_OpensUpdateAddress()
    {
        Engine.LoadScene("home"); Engine.Run(1.5f);
        // This message plays the phone's version answer. Version 1 against latest 2 opens the
        // update panel.
        WX_ZFB_PayManager.GetInstance().SendMessage("getVersion"); Engine.Run(0.5f);
        Assert.Equal("当前版本：1-->最新版本：2", TextOf(R + "upDataPanel(Clone)/root/message"));
        var log = new StringWriter();
        Console.SetOut(log);
        Engine.Click(R + "upDataPanel(Clone)/root/ok"); Engine.Run(0.5f);
        Assert.Contains("OpenURL: http://203.0.113.10/android_updata/625.apk", log.ToString());
        Assert.Null(Find(R + "upDataPanel(Clone)"));
    }

    [Fact] // moreGamePanel (homePanel.callbc) lists the games; an icon or its goto opens the game
    public void MoreGamePanel_ListAndOpenGames()
    {
        Engine.LoadScene("home"); Engine.Run(1.5f);
        // Creating the manager and running 0.2 seconds lets it load its game list before the panel
        // is opened.
        MoreGameManager.GetInstance(); Engine.Run(0.2f);
        // Opens the panel through the same callback the list loader uses.
        homePanel.instance.SendMessage("callbc", true);
        const string C = H + "moreGamePanel(Clone)/root/Scroll View/Viewport/Content";
        Assert.Equal("更多游戏", TextOf(H + "moreGamePanel(Clone)/root/biaoti"));
        // Three games are listed.
        Assert.Equal(3, Find(C).transform.childCount);
        var log = new StringWriter();
        Console.SetOut(log);
        // Clicking a game's icon and clicking its goto button both open that game's address.
        Engine.Click(C + "/item(Clone)/2");
        Engine.Click(C + "/item(Clone)/3/goto");
        Assert.Contains("OpenURL: http://www.studio.example/game2", log.ToString());
        Assert.Contains("OpenURL: http://www.studio.example/game3", log.ToString());
    }

    [Fact] // gotoChina on a first run in Chinese: ok opens the apk address, no quits
    public void GotoChina_OkOpensApkNoQuits()
    {
        // Restart sets the language to Simplified Chinese, so a first run shows gotoChina.
        Engine.LoadScene("home"); Engine.Run(1.5f);
        var log = new StringWriter();
        Console.SetOut(log);
        Engine.Click(R + "gotoChina(Clone)/root/ok");
        Assert.Contains("OpenURL: http://203.0.113.10/android_updata/625.apk", log.ToString());
        // ok opens the address without quitting. Only no requests a quit.
        Assert.False(Engine.QuitRequested);
        Engine.Click(R + "gotoChina(Clone)/root/no");
        Assert.True(Engine.QuitRequested);
    }

    [Fact] // messageBoxHaveCB (GameManager.showMessageHaveCB): ok runs the callback and closes
    public void MessageBoxHaveCB_OkRunsCallback()
    {
        Engine.LoadScene("home"); Engine.Run(1.5f);
        bool ran = false;
        // The third argument becomes the close button's label; the callback belongs to ok.
        GameManager.GetInstance().showMessageHaveCB("提示", "继续吗", "好的", () => ran = true);
        Assert.Equal("继续吗", TextOf(R + "messageBoxHaveCB(Clone)/root/message"));
        Assert.Equal("好的", TextOf(R + "messageBoxHaveCB(Clone)/root/close/Text"));
        Engine.Click(R + "messageBoxHaveCB(Clone)/root/ok"); Engine.Run(0.5f);
        Assert.True(ran);
        Assert.Null(Find(R + "messageBoxHaveCB(Clone)"));
    }

    [Fact] // messageBox (no view of its own, no opener: the component on a blank object); shop shows waiting
    public void MessageBox_GotoShopShowsWaiting()
    {
        Engine.LoadScene("home"); Engine.Run(1.5f);
        // Named without "(Clone)", so its paths differ from the message box the game spawns.
        var go = new GameObject("messageBox");
        go.transform.SetParent(Find("Canvas_ui/Root").transform, false);
        go.AddComponent(typeof(messageBox));
        Assert.Equal("金币不足，去商店看看吧", TextOf(R + "messageBox/root/message"));
        Engine.Click(R + "messageBox/root/gotoShop"); Engine.Run(0.5f);
        // gotoShop opens the waiting view on the scene canvas and removes the box.
        Assert.NotNull(Find("Canvas_scene/waiting(Clone)"));
        Assert.Null(Find(R + "messageBox"));
    }

    [Fact] // showGX: about slides the panel in, close slides it back and hides it
    public void ShowGX_AboutSlidesInAndOut()
    {
        Engine.LoadScene("home"); Engine.Run(1.5f);
        Engine.Click(H + "root/about_btn"); Engine.Run(0.5f);
        // After half a second the slide-in has ended at x = 28.
        Assert.Equal(28f, Find(H + "root/gx").transform.localPosition.x);
        Engine.Click(H + "root/gx/closeBtn"); Engine.Run(0.5f);
        // Find returns null once closing has hidden the panel.
        Assert.Null(Find(H + "root/gx"));
    }
}
