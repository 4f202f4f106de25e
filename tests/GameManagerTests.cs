/*
 * Exercises GameManager's coins, tips, hint pages, level loading and passing, one-at-a-time
 * panels, the ad timer, launch settings and timerManager, mostly by setting PlayerPrefs keys and
 * then reading on-screen labels and saved keys. Tests that need the running game go through Play,
 * which follows the real route from the title screen into the game scene. Others call the
 * singleton directly, sometimes from the home scene only. PlayerPrefs keys set before Play are
 * read when the scenes start, which is why several tests set them first.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Coins, hints, progress (GameManager) and the rules they rest on.
public class GameManagerTests : GameTest
{
    /// <summary>
    /// Bar is the in-game overlay and Gold is its coin label, shown as "X" plus the count. Home is
    /// the title screen's root.
    /// </summary>
    const string Ui = "Canvas_ui/Root/", Bar = Ui + "uiPanel/", Gold = Bar + "mask/root/Button_Gold/Text", Home = Ui + "homePanel/root/";
    const string Tip22 = "还不能跳过，请先完成前面的步骤";
    /// <summary>
    /// Fetches the singleton on every use, so a scene load cannot leave a test holding a stale
    /// instance.
    /// </summary>
    static GameManager GM => GameManager.GetInstance();

    // As the start does: title screen, then its Start button through loading into the game scene.
    static void Play()
    {
        Engine.LoadScene("home"); Engine.Run(1.5f);
        // Each step is given 1.5 seconds, enough for the scene load and the loading screen.
        Engine.Click(Home + "start_btn"); Engine.Run(1.5f);
    }

    /// <summary>
    /// Counts direct children with exactly this name. Tests use it to show a second call did not
    /// open a duplicate, which Find alone could not reveal.
    /// </summary>
    static int Count(string parent, string name)
    {
        Transform r = Find(parent).transform;
        return Enumerable.Range(0, r.childCount).Count(i => r.GetChild(i).name == name);
    }

    [Fact]
    public void ReqHelp12OpensStoreAndReqHelp11ChargesCoins()
    {
        Play();
        GameManager.cur_level = 2;
        PlayerPrefs.SetInt("goldCount", 3);
        // With 3 coins reqHelp12 goes to the store, not to the first-pay offer.
        GM.reqHelp12();
        Assert.NotNull(Find(Ui + "storePanel(Clone)"));
        Assert.Null(Find(Bar + "FirstPayPanel(Clone)"));
        PlayerPrefs.SetInt("goldCount", 20); PlayerPrefs.SetInt("allTip", 1);
        // With 20 coins and allTip set, reqHelp11 still charges 5 coins (20 to 15) and records
        // Tips1_2 as bought.
        GM.reqHelp11();
        Assert.Equal("X15", TextOf(Gold));
        Assert.Equal(1, PlayerPrefs.GetInt("Tips1_2", 0));
    }

    [Theory] // rule: help's order - owned, 5 coins, first pay, store
    [InlineData(1, 20, 0, "helpPanel(Clone)", 20)]
    [InlineData(0, 20, 0, "helpPanel(Clone)", 15)]
    [InlineData(0, 4, 0, "uiPanel/FirstPayPanel(Clone)", 4)]
    [InlineData(0, 4, 1, "storePanel(Clone)", 4)]
    public void HelpOrder(int allTip, int gold, int firstPay, string opened, int goldAfter)
    {
        // Set before Play so the game scene reads these values when it starts.
        PlayerPrefs.SetInt("allTip", allTip); PlayerPrefs.SetInt("goldCount", gold); PlayerPrefs.SetInt("firstPay", firstPay);
        Play();
        GameManager.cur_level = 2;
        Engine.Click(Bar + "Button_help");
        Assert.NotNull(Find(Ui + opened));
        Assert.Equal("X" + goldAfter, TextOf(Gold));
        // Tips1_2 is saved exactly when coins were spent, so a free or failed request records
        // nothing.
        Assert.Equal(goldAfter != gold, PlayerPrefs.GetInt("Tips1_2", 0) == 1);
    }

    [Fact] // rule: coin and tip defaults - 20 coins, 2 tips, level 1's first hint owned
    public void Defaults()
    {
        Engine.LoadScene("home"); Engine.Run(1.5f);
        // The title screen shows the bare count, while the game overlay adds the "X" prefix.
        Assert.Equal("20", TextOf(Home + "Gold/Text"));
        Engine.Click(Home + "start_btn"); Engine.Run(1.5f);
        Assert.Equal("X20", TextOf(Gold));
        Assert.Equal("2", TextOf(Bar + "Button_help/Text"));
        PlayerPrefs.SetInt("goldCount", 0);
        // With 0 coins help still opens, because level 1's first hint counts as owned.
        GM.reqHelp12();
        Assert.NotNull(Find(Ui + "helpPanel(Clone)"));
        Assert.Null(Find(Ui + "storePanel(Clone)"));
        // The first hint is owned by default, not by a stored key: Tips1_1 stays unset.
        Assert.Equal(-1, PlayerPrefs.GetInt("Tips1_1", -1));
        PlayerPrefs.DeleteKey("goldCount");
        // With goldCount deleted, -5 is applied to the default 20, giving 15. Tips go from the
        // default 2 to 1.
        GM.setGoldCount(-5); GM.ChangeTipsCount(-1);
        Assert.Equal("X15", TextOf(Gold));
        Assert.Equal("1", TextOf(Bar + "Button_help/Text"));
    }

    [Fact]
    public void GoldAndTipChanges_RefreshLabelsAndRaiseEvents()
    {
        Engine.LoadScene("home"); Engine.Run(1.5f);
        // setGoldCount adds to the count: 20 + 30 = 50. The title label refreshes straight away.
        GM.setGoldCount(30);
        Assert.Equal("50", TextOf(Home + "Gold/Text"));
        Engine.Click(Home + "start_btn"); Engine.Run(1.5f);
        GM.showStore();
        // Coins go 50 - 10 = 40 and tips go 2 + 3 = 5. The overlay and the open store both
        // refresh.
        GM.setGoldCount(-10); GM.ChangeTipsCount(3);
        Assert.Equal(40, GM.getGoldCount()); Assert.Equal(5, GM.getTipsCount());
        Assert.Equal("X40", TextOf(Gold));
        Assert.Equal("X 40", TextOf(Ui + "storePanel(Clone)/myGold"));
        Assert.Equal("5", TextOf(Bar + "Button_help/Text"));
        Assert.Equal("X 5", TextOf(Ui + "storePanel(Clone)/myTips"));
    }

    [Fact]
    public void HintPages_75OnLevel1_OpenedAndBoughtCounted()
    {
        // PageOpOver1_3 marks page 3 of level 1 as opened, and Tips5_1 marks hint 5 as bought.
        PlayerPrefs.SetInt("PageOpOver1_3", 1); PlayerPrefs.SetInt("Tips5_1", 1);
        Play();
        Assert.Equal(75, GM.hasOverPage.Count);
        // Level 1 has 75 page flags. The key suffix counts from 1, so page 3 becomes index 2.
        Assert.Equal(new[] { 2 }, Enumerable.Range(0, 75).Where(i => GM.hasOverPage[i]));
        Assert.Equal(new List<int> { 5 }, GM.buyPageCount);
        Assert.Equal("1", TextOf(Bar + "Button_buyhelp/Text"));
        PlayerPrefs.SetInt("allTip", 1);
        GM.SetbuyPageCount();
        // With allTip set, the bought-hints label counts all 75 pages.
        Assert.Equal("75", TextOf(Bar + "Button_buyhelp/Text"));
    }

    [Fact] // loadLevel
    public void LoadLevel_SavesTheLevel_AndMarksPassOverPastMaxLevel()
    {
        Engine.LoadScene("home"); Engine.Run(1.5f);
        GM.loadLevel(1);
        // Loading level 1 from the title screen leaves IsPassOver at 0.
        Assert.Equal(0, GM.GetIsPassOver());
        GM.loadLevel(2);
        // After one frame the loading screen exists, and curLevel and IsPassOver are already
        // saved.
        Engine.Step();
        Assert.NotNull(Find("loading"));
        Assert.Equal(2, PlayerPrefs.GetInt("curLevel", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("IsPassOver", 0));
        Engine.Run(1.5f);
        // The loading screen then leads into the game scene and its scene27 room.
        Assert.NotNull(Find("Canvas_scene/PanelRoot/scene27"));
    }

    [Fact] // passLevel
    public void PassLevel_UnlocksTheNextLevel_AndLoadsTheGivenOne()
    {
        Play();
        GameManager.passLevel(3);
        Engine.Step();
        Assert.NotNull(Find("loading"));
        // passLevel(3) unlocks level 2 (state 1), leaves level 3 at 0 and saves 3 as the current
        // level.
        Assert.Equal(1, GameManager.GetLevelState(2));
        Assert.Equal(0, GameManager.GetLevelState(3));
        Assert.Equal(3, PlayerPrefs.GetInt("curLevel", 0));
    }

    [Fact] // passLevel_sly3
    public void PassLevelSly3_UnlocksAndGoesThroughPassloading()
    {
        Play();
        GameManager.passLevel_sly3(5);
        Engine.Step();
        Assert.NotNull(Find("loading"));
        // passLevel_sly3 sets levelUnlock2 and still goes through the loading screen into the game
        // scene.
        Assert.Equal(1, PlayerPrefs.GetInt("levelUnlock2", 0));
        Engine.Run(1.5f);
        Assert.NotNull(Find("Canvas_scene/PanelRoot/scene27"));
        Assert.Equal(1, GameManager.cur_level);
    }

    [Fact] // goHome (settings' home button)
    public void GoHome_FromSettings_LoadsTheTitleScreen()
    {
        Play();
        // Running 11 seconds lets the settings bar hide, which reveals Button_setting.
        Engine.Run(11);
        Engine.Click(Bar + "Button_setting");
        Engine.Click(Bar + "setingPanel(Clone)/root/goHomeBtn");
        // goHome sets cur_level to 122 at once. The scene tests show that 122 loads no room.
        Assert.Equal(122, GameManager.cur_level);
        Engine.Run(1.5f);
        Assert.NotNull(Find(Ui + "homePanel"));
    }

    [Fact] // clear
    public void Clear_MovesCurPassLevelOneLevelAtATime()
    {
        GameManager.cur_level = 1; GM.clear();
        // Jumping from 1 to 3 does not move curPassLevel, which stays 1. Only the next level, 2,
        // moves it.
        GameManager.cur_level = 3; GM.clear();
        Assert.Equal(1, PlayerPrefs.GetInt("curPassLevel", 0));
        GameManager.cur_level = 2; GM.clear();
        Assert.Equal(2, PlayerPrefs.GetInt("curPassLevel", 0));
    }

    [Fact] // Set/GetCurScene(TX)
    public void SavedSceneAndView_AreShownOnEnteringTheLevel()
    {
        Play();
        // The saved room and view are stored per level; the view name is saved under curSceneTX_1.
        GM.SetCurScene(5); GM.SetCurSceneTX("Event_g1_chuanzhanrj");
        // rundom_numb 2 makes the saved view open as its "_2" variant.
        PlayerPrefs.SetInt("rundom_numb", 2);
        GM.loadLevel(1); Engine.Run(1.5f);
        Assert.NotNull(Find("Canvas_scene/PanelRoot/scene5"));
        Assert.NotNull(Find("Canvas_scene/PanelRoot/Event_g1_chuanzhanrj_2"));
        Assert.Equal("Event_g1_chuanzhanrj", PlayerPrefs.GetString("curSceneTX_1"));
    }

    [Fact] // events
    public void Events_SetThenAllDeleted()
    {
        // Event names may contain non-ASCII characters.
        GM.setEventIsOk("p1_7_血迹"); GM.setEventIsOk("s3_door");
        Assert.True(GM.GetEventIsOk("p1_7_血迹"));
        Assert.False(GM.GetEventIsOk("s4_door"));
        // deleAllEvent clears every event and leaves the allEvent string empty.
        GM.deleAllEvent();
        Assert.False(GM.GetEventIsOk("p1_7_血迹"));
        Assert.False(GM.GetEventIsOk("s3_door"));
        Assert.Equal("", PlayerPrefs.GetString("allEvent"));
    }

    [Fact] // CanShowFirstTip, GetPJState/SetPJState
    public void CanShowFirstTip_NeedsVideoAndRating()
    {
        // A rating alone is not enough. CanShowFirstTip also needs lookVedio set to 1.
        GameManager.SetPJState();
        Assert.True(GameManager.GetPJState());
        Assert.False(GameManager.CanShowFirstTip());
        PlayerPrefs.SetInt("lookVedio", 1);
        Assert.True(GameManager.CanShowFirstTip());
    }

    [Fact] // rule: one message at a time
    public void OneMessageAtATime()
    {
        Play();
        // With no bought hints this button opens a message box, which the next two calls run into.
        Engine.Click(Bar + "Button_buyhelp");
        GM.showMessage("b", "second");
        GM.showMessageHaveCB("c", "third", "ok", null);
        // While that box is open, both later messages are dropped, with no second box and no
        // callback box, and its text is unchanged.
        Assert.Equal(1, Count("Canvas_ui/Root", "messageBox(Clone)"));
        Assert.Equal("你没有查看过的攻略！", TextOf(Ui + "messageBox(Clone)/root/message"));
        Assert.Null(Find(Ui + "messageBoxHaveCB(Clone)"));
        Engine.Click(Ui + "messageBox(Clone)/root/ok"); Engine.Run(0.5f);
        // After OK and half a second for the box to close, a new message shows again.
        GM.showMessage("b", "second");
        Assert.Equal("second", TextOf(Ui + "messageBox(Clone)/root/message"));
    }

    [Fact] // showWaiting/closeWaiting
    public void Waiting_ClosesItselfAfterItsSeconds_OrOnCloseWaiting()
    {
        Play();
        GM.showWaiting(30);
        // 29.9 and then 0.2 seconds bracket the 30-second self-close.
        Engine.Run(29.9f);
        Assert.NotNull(Find(Ui + "waiting(Clone)"));
        Engine.Run(0.2f);
        Assert.Null(Find(Ui + "waiting(Clone)"));
        // Two calls leave one waiting panel. One frame lets any destroyed duplicate disappear
        // before counting.
        GM.showWaiting(30); GM.showWaiting(30); Engine.Step();
        Assert.Equal(1, Count("Canvas_ui/Root", "waiting(Clone)"));
        GM.closeWaiting(); Engine.Step();
        Assert.Null(Find(Ui + "waiting(Clone)"));
    }

    [Fact] // showStore (settings' store button)
    public void ShowStore_FromSettings()
    {
        Play();
        Engine.Run(11);
        Engine.Click(Bar + "Button_setting");
        Engine.Click(Bar + "setingPanel(Clone)/root/storeBtn");
        // The store opened from settings shows the coin count, and the settings panel closes.
        Assert.Equal("X 20", TextOf(Ui + "storePanel(Clone)/myGold"));
        Assert.Null(Find(Bar + "setingPanel(Clone)"));
    }

    [Fact] // rule: the buy-tip offer opens at most twice, one at a time, never once level 1 is bought
    public void BuyTipLimit()
    {
        Play();
        PlayerPrefs.SetInt("allTips1", 1);
        // Once level 1's tips (allTips1) are bought, the offer never opens.
        GM.showBuyTip();
        Assert.Null(Find(Ui + "BuyTip(Clone)"));
        PlayerPrefs.DeleteKey("allTips1");
        // A second call while the offer is open adds no copy.
        GM.showBuyTip(); GM.showBuyTip();
        Assert.Equal(1, Count("Canvas_ui/Root", "BuyTip(Clone)"));
        Engine.Click(Ui + "BuyTip(Clone)/root/close"); Engine.Run(0.5f);
        GM.showBuyTip();
        Assert.NotNull(Find(Ui + "BuyTip(Clone)"));
        Engine.Click(Ui + "BuyTip(Clone)/root/close"); Engine.Run(0.5f);
        // After two offers have been shown and closed, a third call opens nothing.
        GM.showBuyTip();
        Assert.Null(Find(Ui + "BuyTip(Clone)"));
    }

    [Fact] // showFristPay
    public void ShowFirstPay_OnlyWhileNotBought()
    {
        Play();
        GM.showFristPay();
        Assert.NotNull(Find(Bar + "FirstPayPanel(Clone)"));
        PlayerPrefs.SetInt("firstPay", 1);
        // With firstPay set, a second call adds no panel, and showCount_fristPayPanel stays 1.
        GM.showFristPay();
        Assert.Equal(1, Count("Canvas_ui/Root/uiPanel", "FirstPayPanel(Clone)"));
        Assert.Equal(1, GM.showCount_fristPayPanel);
    }

    [Fact] // showSelep
    public void ShowSleep_ThenTheTipAfterItsTime()
    {
        Play();
        // The sleep panel opens at once and tip 22 follows after 2 seconds; 1.9 and then 0.2
        // seconds bracket that.
        GM.showSelep(22, 2f);
        Assert.NotNull(Find(Ui + "sleepPanel(Clone)"));
        Engine.Run(1.9f);
        Assert.Null(Find(Ui + "tipPanel(Clone)"));
        Engine.Run(0.2f);
        Assert.Equal(Tip22, TextOf(Ui + "tipPanel(Clone)/Text"));
    }

    [Fact] // showDead
    public void ShowDead_CountsTheDeath_ReloadsScene1_ThenTalk6()
    {
        Play();
        // showDead resets s16Position to 0 and records one death in deadTimer.
        PlayerPrefs.SetInt("s16Position", 3);
        GM.showDead();
        Assert.Equal("1001", TextOf(Ui + "deadheiping(Clone)/Text"));
        // The home button is absent at first.
        Assert.Null(Find(Ui + "deadheiping(Clone)/gotohome"));
        Assert.Equal(1, PlayerPrefs.GetInt("deadTimer", 0));
        Assert.Equal(0, PlayerPrefs.GetInt("s16Position", 0));
        // About 2 seconds later scene1 is shown without a talk. Talk 6 opens about 2 seconds after
        // that.
        Engine.Run(2.1f);
        Assert.NotNull(Find("Canvas_scene/PanelRoot/scene1"));
        Assert.Null(Find("Canvas_scene/PanelRoot/talkPanel(Clone)"));
        Engine.Run(2);
        Assert.NotNull(Find("Canvas_scene/PanelRoot/talkPanel(Clone)"));
        // The home button sets cur_level to 122, and the title screen follows about 1.2 seconds
        // later.
        Engine.Click(Ui + "deadheiping(Clone)/gotohome");
        Assert.Equal(122, GameManager.cur_level);
        Engine.Run(1.2f);
        Assert.NotNull(Find(Ui + "homePanel"));
    }

    [Fact]
    public void AdTimer_ShowsAnInterstitialEvery240s_UntilTheLevelIsLeft()
    {
        Play();
        GM.upDataADTime();
        // 239.5 and then 0.6 seconds bracket the 240-second interval.
        Engine.Run(239.5f);
        Assert.Null(Find(Ui + "NowShowADPanel(Clone)"));
        Engine.Run(0.6f);
        Assert.NotNull(Find(Ui + "NowShowADPanel(Clone)"));
        Engine.Click(Ui + "NowShowADPanel(Clone)/root/goOnGameBtn");
        // Leaving the level stops the timer: 241 more seconds bring no interstitial.
        GM.levelGameScene();
        Engine.Run(241);
        Assert.Null(Find(Ui + "NowShowADPanel(Clone)"));
    }

    [Fact] // offline: PanelTests.NoNetPanel_OfflineThenQuit
    public void Launch_RollsVariantsOnce_ReadsTheUpdate_ChinaPrompt()
    {
        Engine.Language = SystemLanguage.ChineseSimplified;
        // A preset rundom_numb is kept. rundom_numb_1 is rolled at launch within 0 to 4.
        PlayerPrefs.SetInt("rundom_numb", 3);
        Engine.LoadScene("home"); Engine.Run(0.2f);
        Assert.Equal(3, PlayerPrefs.GetInt("rundom_numb"));
        Assert.InRange(PlayerPrefs.GetInt("rundom_numb_1", -1), 0, 4);
        Assert.Equal("http://203.0.113.10/android_updata/625.apk", GameManager.updata_apkURL);
        // With Simplified Chinese, launch shows the gotoChina prompt and saves isInChina as 1.
        Assert.NotNull(Find(Ui + "gotoChina(Clone)"));
        Assert.Equal(1, PlayerPrefs.GetInt("isInChina", 0));
        Engine.Run(1.1f);
        // No no-network panel appears after 1.1 seconds.
        Assert.Null(Find(Ui + "NoNetPanel(Clone)"));
    }

    [Fact] // rule: timer ids are never 0 and each callback gets its own; one-shots fire once, repeats until cancelled
    public void TimerIdsAndCancelling()
    {
        var got = new List<string>();
        timerManager tm = timerManager.GetInstance();
        // This overload passes the extra object to the callback along with the timer id.
        int a = tm.addTimer(0.5f, (id, o) => got.Add(id + ":" + o), "a");
        int b = tm.addTimer(0.5f, (id, o) => got.Add(id + ":" + o), "b");
        int c = tm.addTimer(0.5f, (id, o) => got.Add("c"));
        // Repeating form: first after 1 second, then every 1 second.
        int r = tm.addTimer(1f, 1f, (id, o) => got.Add("r" + id));
        // c is cancelled before it fires.
        tm.cancelTimer(c);
        Engine.Run(3.5f);
        Assert.DoesNotContain(0, new[] { a, b, c, r });
        Assert.Equal(4, new[] { a, b, c, r }.Distinct().Count());
        // In 3.5 seconds, a and b each fire once in creation order with their own objects, and r
        // fires at 1, 2 and 3 seconds.
        Assert.Equal(new[] { a + ":a", b + ":b", "r" + r, "r" + r, "r" + r }, got);
        tm.cancelTimer(r);
        // After r is cancelled, 2 more seconds add nothing to the five entries.
        Engine.Run(2);
        Assert.Equal(5, got.Count);
    }
}
