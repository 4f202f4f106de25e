/*
 * Loads the home scene through the engine harness and checks the title screen by its effects:
 * found or missing objects, their texts, PlayerPrefs, the SQLManager store and console output. It
 * covers the timed start of music and welcome panels and the start button's two paths. It also
 * covers the panels, links and quit behind the buttons, the platform-dependent store buttons, and
 * the two dialogs that wipe saved progress.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class TitleScreenTests : GameTest
{
    const string H = "Canvas_ui/Root/homePanel/";

    [Fact]
    public void OpenShowsGoldWelcomeThenFirstPayAndMusicAfterASecond()
    {
        Engine.LoadScene("home"); Engine.Run(0.9f);
        Assert.Null(Find("audioManager")?.GetComponent<AudioSource>().clip);
        Engine.Run(0.6f);
        Assert.Equal("mainMusic", Find("audioManager").GetComponent<AudioSource>().clip.name);
        Assert.Equal("20", TextOf(H + "root/Gold/Text"));
        Assert.Equal("打赏", TextOf(H + "root/sport_btn/Text"));
        Assert.NotNull(Find(H + "FristEnterPanel(Clone)"));
        Assert.Equal(1, PlayerPrefs.GetInt("showFristEnterPanel", 0));
        Engine.Click(H + "FristEnterPanel(Clone)/root/close"); Engine.Run(0.5f);
        Assert.Null(Find(H + "FristEnterPanel(Clone)"));
        Engine.LoadScene("home"); Engine.Step();
        Assert.Null(Find(H + "FristEnterPanel(Clone)"));
        Assert.NotNull(Find(H + "FirstPayPanel(Clone)"));
        PlayerPrefs.SetInt("firstPay", 1);
        Engine.LoadScene("home"); Engine.Step();
        Assert.Null(Find(H + "FirstPayPanel(Clone)"));
    }

    [Fact]
    public void StartLoadsLevelOneOrAsksToRestartOncePassed()
    {
        Engine.LoadScene("home"); Engine.Run(1.5f);
        // IsPassOver 1 turns start into a restart prompt with no loading object. With 0, start
        // shows loading, sets curLevel to 1 and reaches scene27 within 1.2 s.
        PlayerPrefs.SetInt("IsPassOver", 1);
        Engine.Click(H + "root/start_btn");
        Assert.NotNull(Find(H + "reStartGame(Clone)"));
        Assert.Null(Find("loading"));
        PlayerPrefs.SetInt("IsPassOver", 0);
        Engine.Click(H + "root/start_btn");
        Assert.NotNull(Find("loading"));
        Assert.Equal(1, PlayerPrefs.GetInt("curLevel", 0));
        Engine.Run(1.2f);
        Assert.NotNull(Find("Canvas_scene/PanelRoot/scene27"));
    }

    [Theory]
    [InlineData("removeAd_btn", "Canvas_ui/Root/storePanel(Clone)")]
    [InlineData("voice_btn", H + "voicePanel(Clone)")]
    [InlineData("about_btn", H + "aboutPanel(Clone)")]
    [InlineData("Gold/add", H + "shopPanel(Clone)")]
    [InlineData("reData_btn", H + "reData(Clone)")]
    [InlineData("share_btn", H + "sharePanel(Clone)")]
    [InlineData("jihuoma_btn", H + "jihuomaPanel(Clone)")]
    public void ButtonOpensItsPanel(string button, string panel)
    {
        Engine.LoadScene("home"); Engine.Run(1.5f);
        Engine.Click(H + "root/" + button);
        Assert.NotNull(Find(panel));
    }

    [Theory]
    [InlineData("MoreGame_btn", "http://www.studio.example")]
    [InlineData("dianZan_btn", "http://www.studio.example")]
    [InlineData("wb_btn", "http://weibo.com/example_studio")]
    [InlineData("feaceBook_btn", "https://www.facebook.com/examplestudio/")]
    public void LinkOpensItsAddress(string button, string url)
    {
        Engine.LoadScene("home"); Engine.Run(1.5f);
        // Console output is captured to read the OpenURL line the click writes, and is restored in
        // finally even if the click throws.
        TextWriter stdout = Console.Out;
        var seen = new StringWriter();
        Console.SetOut(seen);
        try { Engine.Click(H + "root/" + button); } finally { Console.SetOut(stdout); }
        Assert.Contains("OpenURL: " + url + Environment.NewLine, seen.ToString());
    }

    [Fact]
    public void ExitQuits()
    {
        Engine.LoadScene("home"); Engine.Run(1.5f);
        Assert.False(Engine.QuitRequested);
        Engine.Click(H + "root/exit_btn");
        Assert.True(Engine.QuitRequested);
    }

    [Theory]
    [InlineData(RuntimePlatform.Android, false)]
    [InlineData(RuntimePlatform.IPhonePlayer, true)]
    public void StoreReadyShowsRemoveAdsAndRestoreOffAndroid(RuntimePlatform platform, bool restore)
    {
        // Platform is set before loading. hasInit is still 0 after the first Step and 1 by 0.5 s,
        // when removeAd_btn exists and reBuy_btn exists only in the iPhone case.
        Engine.Platform = platform;
        Engine.LoadScene("home"); Engine.Step();
        Assert.Null(Find(H + "root/reBuy_btn"));
        Assert.Equal(0, PlayerPrefs.GetInt("hasInit", 0));
        Engine.Run(0.5f);
        Assert.Equal(1, PlayerPrefs.GetInt("hasInit", 0));
        Assert.NotNull(Find(H + "root/removeAd_btn"));
        Assert.Equal(restore, Find(H + "root/reBuy_btn") != null);
    }

    // Rule: reData (yes only) and restartPanel wipe the whole store and the saved room; restart then loads level 1.
    [Fact]
    public void ReDataAndRestartClearTheStore()
    {
        SQLManager db = SQLManager.GetInstance();
        db.AddItem("g1_chuizi", 1, 1);
        db.SaveOverGuiZi(1, 5, 2, 1);
        PlayerPrefs.SetInt("curScene_1", 5);
        Engine.LoadScene("home"); Engine.Run(1.5f);
        // quxiao closes the dialog with the item still held. yes wipes the inventory and the over
        // value at 5,2 and resets the current scene to 27.
        Engine.Click(H + "root/reData_btn");
        Assert.Equal("清除数据将删除所有进度", TextOf(H + "reData(Clone)/root/Text"));
        Engine.Click(H + "reData(Clone)/root/quxiao");
        Engine.Run(0.5f);
        Assert.Null(Find(H + "reData(Clone)"));
        Assert.Equal(1, db.GetItemCount("g1_chuizi"));
        Engine.Click(H + "root/reData_btn");
        Engine.Click(H + "reData(Clone)/root/yes"); Engine.Run(0.5f);
        Assert.Null(Find(H + "reData(Clone)"));
        Assert.Empty(db.GetInventory());
        Assert.Equal(0, db.GetOverGuiZi(1, 5, 2));
        Assert.Equal(27, GameManager.GetInstance().GetCurScene());
        db.AddItem("g1_chuizi", 1, 1);
        db.ChangePutItemState("g1_tiegou", 1, 5, true);
        PlayerPrefs.SetInt("IsPassOver", 1);
        PlayerPrefs.SetInt("curScene_1", 5);
        // With IsPassOver 1, start asks to restart. yes clears items, put states and IsPassOver,
        // then shows loading and reaches scene27 within 2 s.
        Engine.Click(H + "root/start_btn");
        Assert.Equal("重新开始将清除当前所有进度", TextOf(H + "reStartGame(Clone)/root/Text"));
        Engine.Click(H + "reStartGame(Clone)/root/yes");
        Assert.Equal(0, db.GetItemCount("g1_chuizi"));
        Assert.False(db.GetPutItemState("g1_tiegou", 1, 5));
        Assert.Equal(0, PlayerPrefs.GetInt("IsPassOver", 0));
        Assert.NotNull(Find("loading"));
        Engine.Run(2);
        Assert.NotNull(Find("Canvas_scene/PanelRoot/scene27"));
    }
}
