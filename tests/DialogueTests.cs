/*
 * Checks the talk, choice and tip panels, the per-language text tables, the achievement flag file
 * and two tap-handling cases through the Engine harness. Panels are located by their path under
 * the scene or UI canvas, and a missing path means the panel is closed. Timed effects such as line
 * typing, fades and self-closing tips are checked by running the engine just short of and just
 * past the expected time. Each test starts from the state the constructor leaves: the "game" scene
 * loaded and running.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DialogueTests : GameTest
{
    /// <summary>
    /// Root of the instantiated talk panel. Child names such as "info/Text", "pbj", "avatar" and
    /// "next" are appended to it.
    /// </summary>
    const string Talk = "Canvas_scene/PanelRoot/talkPanel(Clone)/";

    public DialogueTests()
    {
        // xUnit builds a new instance for every test, so each test gets a freshly loaded game
        // scene.
        Engine.LoadScene("game");
        // Gives the scene 1.5 seconds of start-up before the test calls into it.
        Engine.Run(1.5f);
    }

    [Fact]
    public void TalkTypesEachLineWithItsSpeakerAndCallsBackAfterTheLast()
    {
        // Counts how often the completion callback fires, so the test can show it fires exactly
        // once and only after the last line.
        int done = 0;
        GameManager.GetInstance().showTalk(6, () => done++);
        Engine.Run(0.8f);
        string typed = TextOf(Talk + "info/Text");
        // After 0.8 seconds the line is still being typed. The text must be non-empty, shorter
        // than 15 characters and a prefix of the full line, which fails if the line appeared all
        // at once. The second argument prints the typed text when the assertion fails.
        Assert.True(typed.Length > 0 && typed.Length < 15 && "我这是怎么了……又回到这里了？".StartsWith(typed), typed);
        Engine.Run(1);
        Assert.Equal("我这是怎么了……又回到这里了？", TextOf(Talk + "info/Text"));
        // The first line has no speaker label object, and its avatar sits at x -430. The second
        // line shows a label and moves the avatar to -1000.
        Assert.Null(Find(Talk + "pbj"));
        Assert.Equal(-430, Find(Talk + "avatar").transform.localPosition.x);
        // Advancing needs a click on "next". The 1.5-second run then lets the second line finish
        // typing.
        Engine.Click(Talk + "next");
        Engine.Run(1.5f);
        Assert.Equal("你刚才差点没命，这次可要小心一点！", TextOf(Talk + "info/Text"));
        Assert.Equal("葡萄精:", TextOf(Talk + "pbj"));
        Assert.Equal(-1000, Find(Talk + "avatar").transform.localPosition.x);
        // The callback has not fired yet, because "next" has not been pressed on the final line.
        Assert.Equal(0, done);
        // Pressing "next" on the last line ends the talk. Within half a second the callback has
        // run once and the panel is gone.
        Engine.Click(Talk + "next");
        Engine.Run(0.5f);
        Assert.Equal(1, done);
        Assert.Null(Find(Talk));
    }

    // Quick finish completes the line, return goes back a panel, pass ends the talk at once.
    [Fact]
    public void TalkQuickFinishReturnAndPass()
    {
        // Opens s1_guizi1 over scene27 so that "return" has a panel to go back from.
        gameSceneManager.instance.showPanel("s1_guizi1");
        int done = 0;
        GameManager.GetInstance().showTalk(3, () => done++);
        Engine.Run(0.6f);
        // The "next" button stays absent while a line is still typing.
        Assert.Null(Find(Talk + "next"));
        // No engine time passes after this click, so quick finish must complete the line within
        // the click itself and reveal "next".
        Engine.Click(Talk + "quickOverTalkClick");
        Assert.Equal("证据就藏在你眼皮底下。", TextOf(Talk + "info/Text"));
        Assert.NotNull(Find(Talk + "next"));
        Assert.Equal("魔鸦:", TextOf(Talk + "pbj"));
        Assert.Equal("avatar_3", Find(Talk + "other").GetComponent<Image>().sprite.name);
        // "return" closes the top room panel and shows scene27 beneath it, while the talk panel
        // stays open.
        Engine.Click(Talk + "return");
        Assert.Null(Find("Canvas_scene/PanelRoot/s1_guizi1"));
        Assert.NotNull(Find("Canvas_scene/PanelRoot/scene27"));
        // "pass" skips the remaining lines: the callback still fires once and the panel is
        // removed.
        Engine.Click(Talk + "pass");
        Engine.Run(0.4f);
        Assert.Equal(1, done);
        Assert.Null(Find(Talk));
    }

    [Fact]
    public void ChoiceShowsFourOptionsAndStartsTheChosenTalk()
    {
        const string Sele = "Canvas_scene/PanelRoot/selePanel(Clone)/info/";
        int chosen = 0;
        // The callback receives the number of the option tapped.
        GameManager.GetInstance().showSele(1, i => chosen = i);
        // Options are labelled with their number, a colon and a space before the text.
        Assert.Equal("1: 和葡萄精说话", TextOf(Sele + "1/Text"));
        Assert.Equal("4: 和魔王说话", TextOf(Sele + "4/Text"));
        // Tapping option 3 passes 3 to the callback and removes the choice panel at once, with no
        // engine time needed.
        Engine.Click(Sele + "3");
        Assert.Equal(3, chosen);
        Assert.Null(Find(Sele));
        Engine.Run(1.5f);
        // After 1.5 seconds the talk panel shows the same line that talk 3 shows in the previous
        // test.
        Assert.Equal("证据就藏在你眼皮底下。", TextOf(Talk + "info/Text"));
    }

    [Fact]
    public void TipShowsUntilTappedAndTimedTipCallsBack()
    {
        // The one-argument form opens "tipPanel", which stays open until it is tapped.
        GameManager.GetInstance().showTip(22);
        Assert.Equal("还不能跳过，请先完成前面的步骤", TextOf("Canvas_ui/Root/tipPanel(Clone)/Text"));
        Engine.Click("Canvas_ui/Root/tipPanel(Clone)");
        Assert.Null(Find("Canvas_ui/Root/tipPanel(Clone)"));
        int done = 0;
        // The timed form uses the "tipPanel_new" prefab. It closes itself after 2 seconds and then
        // calls back; runs of 1.8 and then 0.4 seconds bracket that moment.
        GameManager.GetInstance().showTip(22, 2, () => done++);
        Engine.Run(1.8f);
        Assert.Equal("还不能跳过，请先完成前面的步骤", TextOf("Canvas_ui/Root/tipPanel_new(Clone)/Text"));
        Assert.Equal(0, done);
        Engine.Run(0.4f);
        Assert.Null(Find("Canvas_ui/Root/tipPanel_new(Clone)"));
        Assert.Equal(1, done);
        // A tip of the other kind takes the place of the open one.
        GameManager.GetInstance().showTip(22, 2);
        GameManager.GetInstance().showTip(22);
        // One frame lets the replaced panel's removal take effect.
        Engine.Step();
        Assert.Null(Find("Canvas_ui/Root/tipPanel_new(Clone)"));
        Assert.Equal("还不能跳过，请先完成前面的步骤", TextOf("Canvas_ui/Root/tipPanel(Clone)/Text"));
    }

    // Japanese rows leave their text cells out, as the sheet's export does, and give ""; so does a missing id.
    [Theory]
    [InlineData(SystemLanguage.ChineseSimplified, "打赏", "还不能跳过，请先完成前面的步骤", "锤子")]
    [InlineData(SystemLanguage.English, "Tip Us", "You can't skip this yet, finish the steps before it first", "Hammer")]
    [InlineData(SystemLanguage.Japanese, "", "", "")]
    public void TextsByIdAndLanguage(SystemLanguage language, string info, string tip, string item)
    {
        // The language is set before the lookups, because each table returns the column for the
        // current language.
        Engine.Language = language;
        Assert.Equal(info, otherInfo.getInfo(24));
        Assert.Equal(tip, GameTIshi.getInfo(22));
        Assert.Equal(item, readItemData.getInfo("g1_chuizi"));
        // Console output is captured only around the two missing-id lookups. It is restored before
        // any assertion, so a failing test still reports normally.
        var log = new StringWriter();
        TextWriter was = Console.Out;
        Console.SetOut(log);
        string[] missing = { otherInfo.getInfo(9999), GameTIshi.getInfo(9999) };
        Console.SetOut(was);
        Assert.Equal(new[] { "", "" }, missing);
        // A missing numeric id logs a line containing "GameID--" followed by the id.
        Assert.Contains("GameID--9999", log.ToString());
        // A missing item name also returns "".
        Assert.Equal("", readItemData.getInfo("no_such_item"));
    }

    [Fact]
    public void AchievementFlagsAreKeptInMyData()
    {
        // The flags live in MyData.txt under the persistent data path, one character per line.
        // Joining the lines gives the seven flags in order.
        string file = Path.Combine(Application.persistentDataPath, "MyData.txt");
        Assert.Equal("0000000", string.Concat(File.ReadAllLines(file)));
        // SetInfo(3) sets the fourth flag, index 3 counted from zero, and writes the file straight
        // away.
        WRText.instance.SetInfo(3);
        Assert.Equal("0001000", string.Concat(File.ReadAllLines(file)));
    }

    // A handler re-added by OnEnable (Change_picture_op) still turns the wheel one step per tap.
    [Fact]
    public void ReaddedTapHandlerRunsOnce()
    {
        // The lock object starts inactive, so the component's OnEnable does not run before its
        // fields are set.
        var lockObj = new GameObject("lock");
        lockObj.SetActive(false);
        lockObj.transform.SetParent(Find("Canvas_scene/PanelRoot/scene27").transform, false);
        foreach (string n in new[] { "1/1", "1/2", "1/3", "1/4" }) lockObj.transform.Find(n);
        var op = (Change_picture_op)lockObj.AddComponent(typeof(Change_picture_op));
        // A wheel of 4 images starting at image 1, with one button.
        op.MAXImage = 4; op.start1 = 1; op.btnCount = 1; op.a1 = 4;
        lockObj.SetActive(true);
        // One frame lets the component start after activation.
        Engine.Step();
        // Toggling the object off and on runs OnEnable again, which re-adds the tap handler.
        lockObj.SetActive(false);
        lockObj.SetActive(true);
        Engine.Click("Canvas_scene/PanelRoot/scene27/lock/1");
        // One tap moves the wheel from image 1 to image 2 and not to 3, so the handler ran once
        // despite being added twice.
        Assert.NotNull(Find("Canvas_scene/PanelRoot/scene27/lock/1/2"));
        Assert.Null(Find("Canvas_scene/PanelRoot/scene27/lock/1/3"));
    }

    // A "ButtononClick" handler (the store's coins-for-tips button) does nothing while the button is not interactable.
    [Fact]
    public void ButtonHandlerBlockedWhileNotInteractable()
    {
        Engine.Click("Canvas_ui/Root/uiPanel/storeBtn");
        GameObject tip6 = Find("Canvas_ui/Root/storePanel(Clone)/tip6");
        // The click goes through the harness even while the button is not interactable, so the
        // handler itself must refuse it: no message box opens.
        tip6.GetComponent<Button>().interactable = false;
        Engine.Click(tip6);
        Assert.Null(Find("Canvas_ui/Root/messageBox(Clone)"));
    }
}
