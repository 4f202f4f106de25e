/*
 * Drives each puzzle component through the engine harness. Place shows room scene5 inside a
 * freshly loaded game scene, hangs the puzzle on a new inactive child and lets the test set its
 * fields, then activates everything and steps once. Each test then clicks the puzzle's buttons or
 * inventory items. It checks the 完成后要打开的OBJ target, which starts off and should turn on only on a
 * solve, along with saved state read back through Sql, PlayerPrefs and GameManager. A second
 * puzzle can share the first one's room when that room is passed to Place.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Puzzles: each placed as a room places it, solved or refused through its own buttons.
public class PuzzleTests : GameTest
{
    /// <summary>
    /// Prefix for inventory slots. Appending an item name gives the slot to click to select that
    /// item, or the slot to look for once the item is granted, as gem is after a solve.
    /// </summary>
    const string Bag = "Canvas_ui/Root/uiPanel/itemRoot/root/Viewport/root/";
    /// <summary>
    /// Fetched on every access, so each use gets whatever GetInstance returns at that moment.
    /// </summary>
    static SQLManager Sql => SQLManager.GetInstance();

    // Room scene5 (scenePanel_common) shown by the game; the puzzle on a child with its inspector fields, an inactive object to open.
    static T Place<T>(Action<T> set, Transform room = null) where T : baseGuizi
    {
        // With no room given, a fresh game scene is loaded and run for 1.5 s, then scene5 is
        // shown. Passing a room skips all of this, so a second puzzle joins the same panel without
        // a reload.
        if (room == null)
        {
            Engine.LoadScene("game");
            Engine.Run(1.5f);
            room = gameSceneManager.instance.showPanel("scene5").transform;
            // The room is turned off before scenePanel_common is added, so that component's Awake
            // and OnEnable wait until the room is turned back on at the end. By then Cur_scene is
            // 5 and overEvents holds e1, the event the eventOver1 case later sets.
            room.gameObject.SetActive(false);
            var common = (scenePanel_common)room.gameObject.AddComponent(typeof(scenePanel_common));
            common.Cur_scene = 5;
            common.overEvents = new[] { "e1" };
        }
        // The child is named p plus the room's current child count, and its open target is the
        // room's child with that name plus open. For example, with 4 children the puzzle is p4 and
        // opens p4open. That child must already exist, or Find returns null and the gameObject
        // access throws.
        var go = new GameObject("p" + room.childCount);
        // The puzzle stays inactive and its target off until set has run. This way the puzzle's
        // Awake and OnEnable see the test's field values, and the target can only be on later if
        // the puzzle turned it on.
        go.SetActive(false);
        go.transform.SetParent(room, false);
        var p = (T)go.AddComponent(typeof(T));
        p.完成后要打开的OBJ = room.Find(go.name + "open").gameObject;
        p.完成后要打开的OBJ.SetActive(false);
        set(p);
        // Puzzle first, then room, then one Step before returning, so the puzzle has been through
        // a frame before the caller clicks anything.
        go.SetActive(true);
        room.gameObject.SetActive(true);
        Engine.Step();
        return p;
    }

    /// <summary>
    /// One click on button 1 solves this one-button puzzle (answer a1 1, jiaodu 90). The test
    /// expects that single solve to fire all of the configured effects: open and close targets,
    /// saved over values, the scene's over method, cabinet objects, item gain and loss, open-state
    /// keys, OverEvent, hiding itself, and closing scene5 for scene27.
    /// </summary>
    [Fact]
    public void Solved_RunsOtherCheck()
    {
        Sql.AddItem("key", 1, 1);
        bool fired = false;
        pic_ro p = Place<pic_ro>(x =>
        {
            Transform room = x.transform.parent;
            x.btnCount = 1; x.a1 = 1; x.jiaodu = 90;
            x.完成后要关闭的OBJ = room.Find("lamp").gameObject;
            x.overChangeValue_inOtherScene = "1,3,4";
            x.CallOverMethodString = "1,5,2";
            x.CallObjName = "scene5"; x.guiziPath = "openGuiziRoot/box"; x.GuiziName = "box"; x.Overed_Open_guizi = "door";
            // Both start hidden, so the later checks prove the solve turned them on.
            room.Find("openGuiziRoot/box").gameObject.SetActive(false);
            room.Find("btn_door").gameObject.SetActive(false);
            x.overGetItemName = "gem"; x.overDesotryItemName = "key";
            x.OverOpenOtherGUiziChild = "k_a"; x.OverCloseOtherGUiziChild = "k_b,3";
            x.完成后是否隐藏自己 = true; x.saveOpenInfoKey = "k_self"; x.over_Aoto_close = true;
            x.OverEvent += () => fired = true;
        });
        Transform r = p.transform.parent;
        r.gameObject.AddComponent(typeof(guiziContl));
        Engine.Click(p.transform.Find("1").gameObject);
        Assert.True(p.完成后要打开的OBJ.activeSelf);
        Assert.False(r.Find("lamp").gameObject.activeSelf);
        // The three numbers of overChangeValue_inOtherScene 1,3,4 are the arguments of this
        // lookup, which must now return 1.
        Assert.Equal(1, Sql.GetOverGuiZi(1, 3, 4));
        Assert.True(r.GetComponent<scenePanel_common>().GetOver2());
        Assert.True(r.Find("openGuiziRoot/box").gameObject.activeSelf);
        Assert.True(r.Find("btn_door").gameObject.activeSelf);
        Assert.Contains("door", Sql.GetCanOpenNames(5, 1, true).Cast<string>());
        Assert.Equal(1, Sql.GetItemCount("gem"));
        Assert.Equal(0, Sql.GetItemCount("key"));
        Assert.NotNull(Find(Bag + "gem"));
        Assert.True(Sql.GetOPState("k_a", 1, 5, false));
        // k_b,3 names scene 3 after the comma, so its state is read with 3. k_a has no number and
        // is read with the room's scene 5.
        Assert.False(Sql.GetOPState("k_b", 1, 3, true));
        // The puzzle hides itself on solve, and its own key k_self is expected to be cleared along
        // with it.
        Assert.False(Sql.GetOPState("k_self", 1, 5, true));
        Assert.True(fired);
        Assert.False(p.gameObject.activeSelf);
        // over_Aoto_close needs about half a second before scene5 is gone and scene27 is shown.
        Engine.Run(0.5f);
        Assert.Null(Find("Canvas_scene/PanelRoot/scene5"));
        Assert.NotNull(Find("Canvas_scene/PanelRoot/scene27"));
    }

    /// <summary>
    /// With isCheck set, pressing the right answer 7 must not solve until the check named by
    /// checkbool1 passes. isOver3 and save both look for an over value at 5,3 (checkString1),
    /// eventOver1 looks for the e1 event Place gave the room, and allTips looks for the allTips1
    /// preference. readSaveData is on only for save.
    /// </summary>
    [Theory]
    [InlineData("isOver3")]
    [InlineData("eventOver1")]
    [InlineData("save")]
    [InlineData("allTips")]
    public void GetCanOp_HoldsTheRightAnswerUntilTheFlag(string check)
    {
        click_by_one_by p = Place<click_by_one_by>(x =>
        {
            x.Answerstr = "7"; x.isCheck = true; x.readSaveData = check == "save";
            x.checkString1 = "5,3"; x.checkTrans1 = "scene5"; x.checkbool1 = check;
            x.transform.Find("b/7").gameObject.AddComponent(typeof(btnClick));
        });
        GameObject seven = p.transform.Find("b/7").gameObject;
        Engine.Click(seven);
        Assert.False(p.完成后要打开的OBJ.activeSelf);
        // Each branch satisfies only the check chosen by the case; isOver3 and save share the
        // saved over value at scene 5, index 3.
        if (check == "eventOver1") GameManager.GetInstance().setEventIsOk("e1");
        else if (check == "allTips") PlayerPrefs.SetInt("allTips1", 1);
        else Sql.SaveOverGuiZi(1, 5, 3, 1);
        Engine.Click(seven);
        Assert.True(p.完成后要打开的OBJ.activeSelf);
    }

    /// <summary>
    /// With xiaoGameIdKey g5, the pass button's text ends in 1 元. A click while Engine.BillingPaid
    /// is false leaves the puzzle unsolved and xiaoGamePassg5 at 0. Once payment is allowed, the
    /// same click solves it and stores 1 under xiaoGamePass plus the key. Each click gets 0.2 s
    /// before the checks.
    /// </summary>
    [Fact]
    public void PassButton_BuysTheSkip()
    {
        pic_ro p = Place<pic_ro>(x => { x.btnCount = 1; x.a1 = 1; x.jiaodu = 90; x.xiaoGameIdKey = "g5"; });
        GameObject pass = p.transform.Find("pass").gameObject;
        Assert.True(pass.activeSelf);
        Assert.EndsWith("1 元", pass.transform.Find("Text").GetComponent<Text>().text);
        Engine.Click(pass);
        Engine.Run(0.2f);
        Assert.False(p.完成后要打开的OBJ.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("xiaoGamePassg5"));
        Engine.BillingPaid = true;
        Engine.Click(pass);
        Engine.Run(0.2f);
        Assert.True(p.完成后要打开的OBJ.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("xiaoGamePassg5"));
    }

    /// <summary>
    /// With isCanClose set, clicking bg inside the puzzle does not close it, but clicking the
    /// puzzle object itself does after 0.5 s; return closes at once. Each close should clear open
    /// state k for scene 5. It is set true beforehand so that a false reading proves the clear.
    /// </summary>
    [Fact]
    public void ReturnAndTapOutside_CloseAndSave()
    {
        pic_ro p = Place<pic_ro>(x => { x.isCanClose = true; x.saveOpenInfoKey = "k"; });
        Sql.ChangeOPState("k", 1, 5, true);
        Engine.Click(p.transform.Find("bg").gameObject);
        Engine.Run(0.5f);
        Assert.True(p.gameObject.activeSelf);
        Engine.Click(p.gameObject);
        Engine.Run(0.5f);
        Assert.False(p.gameObject.activeSelf);
        Assert.False(Sql.GetOPState("k", 1, 5, true));
        Sql.ChangeOPState("k", 1, 5, true);
        p.gameObject.SetActive(true);
        Engine.Click(p.transform.Find("return").gameObject);
        Assert.False(p.gameObject.activeSelf);
        Assert.False(Sql.GetOPState("k", 1, 5, true));
    }

    /// <summary>
    /// Return disables p, p's list disables q, and q's own disable turns off lamp and clears its
    /// k_q state. One click therefore reaches two levels of the cascade.
    /// </summary>
    [Fact]
    public void OnDisable_ClosesItsListInCascade()
    {
        pic_ro p = Place<pic_ro>(x => { });
        baseGuizi q = Place<baseGuizi>(x => x.saveOpenInfoKey = "k_q", p.transform.parent);
        GameObject lamp = p.transform.parent.Find("lamp").gameObject;
        p.关闭后页会关闭的物体列表 = new[] { q.gameObject };
        q.关闭后页会关闭的物体列表 = new[] { lamp };
        Sql.ChangeOPState("k_q", 1, 5, true);
        Engine.Click(p.transform.Find("return").gameObject);
        Assert.False(q.gameObject.activeSelf);
        Assert.False(lamp.activeSelf);
        Assert.False(Sql.GetOPState("k_q", 1, 5, true));
    }

    [Fact]
    public void Change_picture_op()
    {
        // Both pictures start at 1 of 3. One click moves picture 1 to its answer 2. One click
        // moves picture 2 to 2 (its child 2 now shows), still short of its answer 3, and a second
        // click reaches 3 and solves.
        Change_picture_op p = Place<Change_picture_op>(x => { x.btnCount = 2; x.MAXImage = 3; x.start1 = x.start2 = 1; x.a1 = 2; x.a2 = 3; });
        GameObject w2 = p.transform.Find("2").gameObject;
        Engine.Click(p.transform.Find("1").gameObject);
        Engine.Click(w2);
        Assert.False(p.完成后要打开的OBJ.activeSelf);
        Assert.True(w2.transform.Find("2").gameObject.activeSelf);
        Engine.Click(w2);
        Assert.True(p.完成后要打开的OBJ.activeSelf);
    }

    [Fact]
    public void Change_picture_op_random()
    {
        // The stored value 1 selects ans[1], which is 3, as the answer. From start1 1, the first
        // click (to 2) fails and the second (to 3) solves.
        PlayerPrefs.SetInt("rundom_numb_1", 1);
        Change_picture_op_random p = Place<Change_picture_op_random>(x => { x.btnCount = 1; x.MAXImage = 3; x.start1 = 1; x.ans = new[] { "2", "3" }; });
        GameObject w1 = p.transform.Find("1").gameObject;
        Engine.Click(w1);
        Assert.False(p.完成后要打开的OBJ.activeSelf);
        Engine.Click(w1);
        Assert.True(p.完成后要打开的OBJ.activeSelf);
    }

    /// <summary>
    /// Runs with saveOpenInfoKey k and with it empty, expecting the same result either way. Root
    /// and cabinet start open; close_btn hides both and saves rootK false for scene 5, and open_btn
    /// restores both and saves rootK true.
    /// </summary>
    [Theory]
    [InlineData("k")]
    [InlineData("")]
    public void canOpen_closeGuiziRoot(string key)
    {
        canOpen_closeGuiziRoot p = Place<canOpen_closeGuiziRoot>(x =>
        {
            x.saveOpenInfoKey = key; x.saveRootInfo = "rootK"; x.The_GuiZiName = "g"; x.CallObjName = "scene5";
        });
        GameObject root = p.transform.Find("root").gameObject, g = p.transform.parent.Find("openGuiziRoot/g").gameObject;
        Assert.True(root.activeSelf);
        Assert.True(p.完成后要打开的OBJ.activeSelf);
        Engine.Click(p.transform.Find("close_btn").gameObject);
        Assert.False(root.activeSelf);
        Assert.False(g.activeSelf);
        Assert.False(Sql.GetOPState("rootK", 1, 5, true));
        Engine.Click(p.transform.Find("open_btn").gameObject);
        Assert.True(root.activeSelf);
        Assert.True(g.activeSelf);
        Assert.True(Sql.GetOPState("rootK", 1, 5, false));
    }

    [Fact]
    public void change_color_9gge()
    {
        change_color_9gge p = Place<change_color_9gge>(x =>
        {
            for (int i = 1; i <= 9; i++) { x.transform.Find("dianLiangRoot/" + i).gameObject.SetActive(false); x.transform.Find("ximieRoot /" + i); }
        });
        // Pressing 5 alone leaves the puzzle unsolved. Pressing 5 again and then the other eight
        // once each solves it, with light 5 ending off.
        Engine.Click(p.transform.Find("btnRoot/5").gameObject);
        Assert.False(p.完成后要打开的OBJ.activeSelf);
        foreach (char c in "512346789") Engine.Click(p.transform.Find("btnRoot/" + c).gameObject);
        Assert.True(p.完成后要打开的OBJ.activeSelf);
        Assert.False(p.transform.Find("dianLiangRoot/5").gameObject.activeSelf);
    }

    [Fact]
    public void change_color_g5()
    {
        change_color_g5 p = Place<change_color_g5>(x =>
        {
            // The presses 1,2,3 do not match Answerstr 1,3, but one more press of 2 does; only
            // buttons carrying btnClick take part.
            x.Answerstr = "1,3";
            for (int i = 1; i <= 3; i++) { x.transform.Find("dianLiangRoot/" + i).gameObject.SetActive(false); x.transform.Find("b/" + i).gameObject.AddComponent(typeof(btnClick)); }
        });
        foreach (char c in "123") Engine.Click(p.transform.Find("b/" + c).gameObject);
        Assert.False(p.完成后要打开的OBJ.activeSelf);
        Engine.Click(p.transform.Find("b/2").gameObject);
        Assert.True(p.完成后要打开的OBJ.activeSelf);
    }

    [Fact]
    public void click_by_one_by()
    {
        click_by_one_by p = Place<click_by_one_by>(x =>
        {
            x.Answerstr = "3,1";
            foreach (string n in new[] { "1", "3" }) x.transform.Find("b/" + n).gameObject.AddComponent(typeof(btnClick));
        });
        // Presses 3,3,1 fail against Answerstr 3,1, and the next 3,1 still solves, so a wrong try
        // does not block a later right one.
        foreach (char c in "331") Engine.Click(p.transform.Find("b/" + c).gameObject);
        Assert.False(p.完成后要打开的OBJ.activeSelf);
        foreach (char c in "31") Engine.Click(p.transform.Find("b/" + c).gameObject);
        Assert.True(p.完成后要打开的OBJ.activeSelf);
    }

    [Fact]
    public void click_by_one_by_g1_czs()
    {
        // The stored value 1 selects Answerstrs[1], which is 2,1, so 1,2 fails. reStart then
        // clears the attempt before 2,1 solves.
        PlayerPrefs.SetInt("rundom_numb", 1);
        click_by_one_by_g1_czs p = Place<click_by_one_by_g1_czs>(x =>
        {
            x.Answerstrs = new[] { "1,2", "2,1" };
            foreach (string n in new[] { "1", "2" }) x.transform.Find("b/" + n).gameObject.AddComponent(typeof(btnClick));
        });
        foreach (char c in "12") Engine.Click(p.transform.Find("b/" + c).gameObject);
        Assert.False(p.完成后要打开的OBJ.activeSelf);
        Engine.Click(p.transform.Find("reStart").gameObject);
        foreach (char c in "21") Engine.Click(p.transform.Find("b/" + c).gameObject);
        Assert.True(p.完成后要打开的OBJ.activeSelf);
    }

    [Fact]
    public void click_by_one_by_move()
    {
        click_by_one_by_move p = Place<click_by_one_by_move>(x =>
        {
            x.Answerstr = "2,4";
            foreach (string n in new[] { "2", "4" }) x.transform.Find("b/" + n).gameObject.AddComponent(typeof(btnClick));
        });
        // Pressing 4 before 2 fails, while 2 then 4 solves. Half a second later, button 4 is
        // expected at local y -21.
        GameObject four = p.transform.Find("b/4").gameObject;
        Engine.Click(four);
        Assert.False(p.完成后要打开的OBJ.activeSelf);
        Engine.Click(p.transform.Find("b/2").gameObject);
        Engine.Click(four);
        Assert.True(p.完成后要打开的OBJ.activeSelf);
        Engine.Run(0.5f);
        Assert.Equal(-21, four.transform.localPosition.y);
    }

    [Fact]
    public void colorChange()
    {
        // Alpha runs from startValue 0 to EndValue 0.8 over time 1. Nothing opens at placement;
        // after 1.1 s the target is on and alpha is 0.8 to three decimals.
        colorChange p = Place<colorChange>(x => { x.changeImage = x.transform.Find("img").GetComponent<Image>(); x.startValue = 0; x.EndValue = 0.8f; x.time = 1; });
        Assert.False(p.完成后要打开的OBJ.activeSelf);
        Engine.Run(1.1f);
        Assert.True(p.完成后要打开的OBJ.activeSelf);
        Assert.Equal(0.8f, p.changeImage.color.a, 3);
    }

    [Fact]
    public void g1_s23_xiaoGame()
    {
        g1_s23_xiaoGame p = Place<g1_s23_xiaoGame>(x =>
        {
            x.btns = new[] { "a", "b", "c" }.Select(n => x.transform.Find(n)).ToArray();
            foreach (Transform t in x.btns) t.Find("sel").gameObject.SetActive(false);
            x.images = Enumerable.Range(0, 7).Select(i => x.transform.Find("img" + i)).ToArray();
            x.max = new[] { 5, 5, 5 }; x.curValues = new[] { 0, 3, 1 }; x.StartPositions = new[] { 10, 10, 10 };
        });
        GameObject right = p.transform.Find("right_btn").gameObject;
        // Values start at 0,3,1 with max 5. Selecting b and pressing right fails, and six changes
        // plus a lift still fail. A second right solves, after which b is expected at local x 194.
        Engine.Click(p.btns[1].gameObject);
        Engine.Click(right);
        Assert.False(p.完成后要打开的OBJ.activeSelf);
        for (int i = 0; i < 6; i++) Engine.Click(p.transform.Find("change_btn").gameObject);
        Engine.Click(p.transform.Find("lift_btn").gameObject);
        Assert.False(p.完成后要打开的OBJ.activeSelf);
        Engine.Click(right);
        Assert.True(p.完成后要打开的OBJ.activeSelf);
        Engine.Run(0.3f);
        Assert.Equal(194, p.btns[1].localPosition.x);
    }

    [Fact]
    public void pic_R_L_move()
    {
        // Two clicks reach answer level 2 of 4. Afterwards the piece is expected at targetPos3,
        // which is 20.
        pic_R_L_move p = Place<pic_R_L_move>(x => { x.btnCount = 1; x.levelCount = 4; x.ans1 = 2; x.targetPos2 = 10; x.targetPos3 = 20; });
        GameObject piece = p.transform.Find("op/1").gameObject;
        Engine.Click(piece);
        Assert.False(p.完成后要打开的OBJ.activeSelf);
        Engine.Click(piece);
        Assert.True(p.完成后要打开的OBJ.activeSelf);
        Engine.Run(0.5f);
        Assert.Equal(20, piece.transform.localPosition.x);
    }

    [Fact]
    public void pic_UP_Down_move()
    {
        // Two clicks leave the piece short of answer level 0 and a third reaches it. It then sits
        // at targetPos1, which is 5.
        pic_UP_Down_move p = Place<pic_UP_Down_move>(x => { x.btnCount = 1; x.levelCount = 3; x.lock1 = 1; x.ans1 = 0; x.targetPos1 = 5; });
        GameObject piece = p.transform.Find("op/1").gameObject;
        Engine.Click(piece);
        Engine.Click(piece);
        Assert.False(p.完成后要打开的OBJ.activeSelf);
        Engine.Click(piece);
        Assert.True(p.完成后要打开的OBJ.activeSelf);
        Engine.Run(0.5f);
        Assert.Equal(5, piece.transform.localPosition.y);
    }

    [Fact]
    public void pic_ro()
    {
        // Button 2 starts at star2 3 with answer a2 0, and one click is expected to bring it
        // there. Button 1 needs one click to reach a1 1, shown as a z rotation of 90 with jiaodu
        // 90.
        pic_ro p = Place<pic_ro>(x => { x.btnCount = 2; x.jiaodu = 90; x.star2 = 3; x.a1 = 1; x.a2 = 0; });
        Engine.Click(p.transform.Find("2").gameObject);
        Assert.False(p.完成后要打开的OBJ.activeSelf);
        Engine.Click(p.transform.Find("1").gameObject);
        Assert.True(p.完成后要打开的OBJ.activeSelf);
        Engine.Run(0.3f);
        Assert.Equal(90, p.transform.Find("1").localRotation.eulerAngles.z);
    }

    [Fact]
    public void putItem_op()
    {
        Sql.AddItem("gem", 1, 1);
        Sql.AddItem("coin", 1, 1);
        // Marking key as put beforehand makes its slot show on placement. A coin then shows
        // noNothingToPutOBJ, while gem completes useItems key,gem, is consumed and is saved as put
        // for scene 5.
        Sql.ChangePutItemState("key", 1, 5, true);
        putItem_op p = Place<putItem_op>(x =>
        {
            x.useItems = "key,gem"; x.noNothingToPutOBJ = x.transform.parent.Find("nothing").gameObject;
            x.noNothingToPutOBJ.SetActive(false);
            x.transform.Find("itemRoot/key").gameObject.SetActive(false);
            x.transform.Find("itemRoot/gem").gameObject.SetActive(false);
        });
        GameObject click = p.transform.Find("click").gameObject;
        Assert.True(p.transform.Find("itemRoot/key").gameObject.activeSelf);
        Engine.Click(Bag + "coin");
        Engine.Click(click);
        Assert.True(p.noNothingToPutOBJ.activeSelf);
        Assert.False(p.完成后要打开的OBJ.activeSelf);
        Engine.Click(Bag + "gem");
        Engine.Click(click);
        Assert.True(p.完成后要打开的OBJ.activeSelf);
        Assert.True(Sql.GetPutItemState("gem", 1, 5));
        Assert.Equal(0, Sql.GetItemCount("gem"));
    }

    [Fact]
    public void putItem_op_2C1()
    {
        Sql.AddItem("gem", 1, 1);
        Sql.AddItem("coin", 1, 1);
        putItem_op_2C1 p = Place<putItem_op_2C1>(x =>
        {
            x.useItem1 = "key"; x.useItem2 = "gem"; x.CallObjName = "scene5";
            x.overShowOBJ1 = x.transform.parent.Find("other").gameObject; x.overShowOBJ1.SetActive(false);
            x.overShowOBJ2 = x.完成后要打开的OBJ;
            x.transform.Find("itemRoot/slot").gameObject.SetActive(false);
        });
        GameObject click = p.transform.Find("click").gameObject;
        // Coin is neither use item, so the slot stays hidden. gem, as useItem2, turns on
        // overShowOBJ2 (the open target) and leaves overShowOBJ1 off.
        Engine.Click(Bag + "coin");
        Engine.Click(click);
        Assert.False(p.transform.Find("itemRoot/slot").gameObject.activeSelf);
        Assert.False(p.overShowOBJ2.activeSelf);
        Engine.Click(Bag + "gem");
        Engine.Click(click);
        Assert.True(p.overShowOBJ2.activeSelf);
        Assert.False(p.overShowOBJ1.activeSelf);
        Assert.True(Sql.GetPutItemState("gem", 1, 5));
    }

    [Fact]
    public void putItem_op_3()
    {
        Sql.AddItem("gem", 1, 1);
        Sql.AddItem("coin", 1, 1);
        putItem_op_3 p = Place<putItem_op_3>(x =>
        {
            x.useItem1 = "key"; x.useItem2 = "gem"; x.useItem3 = "ring"; x.CallObjName = "scene5";
            // Putting gem, the second of three items, turns on CloseOpenOBJ2 and, through
            // Overed_Open_guizi2 door, the room's btn_door.
            x.CloseOpenOBJ2 = x.完成后要打开的OBJ; x.Overed_Open_guizi2 = "door";
            x.transform.parent.Find("btn_door").gameObject.SetActive(false);
        });
        GameObject click = p.transform.Find("click").gameObject;
        Engine.Click(Bag + "coin");
        Engine.Click(click);
        Assert.False(p.CloseOpenOBJ2.activeSelf);
        Engine.Click(Bag + "gem");
        Engine.Click(click);
        Assert.True(p.CloseOpenOBJ2.activeSelf);
        Assert.True(p.transform.parent.Find("btn_door").gameObject.activeSelf);
        Assert.True(Sql.GetPutItemState("gem", 1, 5));
        Assert.Equal(0, Sql.GetItemCount("gem"));
    }

    [Fact]
    public void putItem_op_canGet()
    {
        Sql.AddItem("key", 1, 1);
        Sql.AddItem("redkey", 1, 1);
        Sql.AddItem("gem", 1, 1);
        putItem_op_canGet p = Place<putItem_op_canGet>(x =>
        {
            x.useItems = "redkey,gem"; x.saveCanGetPutOpIndex = "s1";
            foreach (string s in new[] { "1", "2" })
            {
                x.transform.Find("itemRoot/" + s + "/redkey").gameObject.SetActive(false);
                x.transform.Find("itemRoot/" + s + "/gem").gameObject.SetActive(false);
                x.transform.Find("itemRoot/" + s).gameObject.SetActive(false);
            }
        });
        // key is not in useItems, so b1 refuses it. gem in b1 is saved as gem,null, one entry per
        // slot in useItems order, and does not solve because slot 1 wants redkey.
        GameObject b1 = p.transform.Find("btn/1").gameObject, b2 = p.transform.Find("btn/2").gameObject;
        Engine.Click(Bag + "key");
        Engine.Click(b1);
        Assert.False(p.transform.Find("itemRoot/1").gameObject.activeSelf);
        Engine.Click(Bag + "gem");
        Engine.Click(b1);
        Assert.Equal("gem,null", Sql.GetPutItemState_canGet("s1", 1, 5));
        Assert.False(p.完成后要打开的OBJ.activeSelf);
        // Clicking a filled slot takes its item back, and 1.1 s later gem is in the inventory
        // again. Then redkey in slot 1 and gem in slot 2 match the order and solve.
        Engine.Click(b1);
        Engine.Run(1.1f);
        Assert.Equal(1, Sql.GetItemCount("gem"));
        Engine.Click(Bag + "redkey");
        Engine.Click(b1);
        Engine.Click(Bag + "gem");
        Engine.Click(b2);
        Assert.True(p.完成后要打开的OBJ.activeSelf);
        Assert.Equal("redkey,gem", Sql.GetPutItemState_canGet("s1", 1, 5));
    }

    [Fact]
    public void putItem_op_combItem()
    {
        Sql.AddItem("key", 1, 1);
        Sql.AddItem("gem", 1, 1);
        Sql.AddItem("coin", 1, 1);
        putItem_op_combItem p = Place<putItem_op_combItem>(x =>
        {
            x.useItems = "key,gem"; x.noNothingToPutOBJ = x.transform.parent.Find("nothing").gameObject;
            x.noNothingToPutOBJ.SetActive(false);
            x.transform.Find("itemRoot/key");
            x.transform.Find("itemRoot/gem");
        });
        GameObject click = p.transform.Find("click").gameObject;
        Engine.Click(Bag + "coin");
        Engine.Click(click);
        Assert.True(p.noNothingToPutOBJ.activeSelf);
        Engine.Click(Bag + "key");
        // The puzzle is cycled off and on while key is selected. The next click still places key,
        // shows its slot and saves it, but nothing solves until gem is put too.
        p.gameObject.SetActive(false);
        p.gameObject.SetActive(true);
        Engine.Click(click);
        Assert.True(p.transform.Find("itemRoot/key").gameObject.activeSelf);
        Assert.True(Sql.GetPutItemState("key", 1, 5));
        Assert.False(p.完成后要打开的OBJ.activeSelf);
        Engine.Click(Bag + "gem");
        Engine.Click(click);
        Assert.True(p.完成后要打开的OBJ.activeSelf);
    }

    [Fact]
    public void putItem_op_more()
    {
        Sql.AddItem("key", 1, 1);
        Sql.AddItem("coin", 1, 1);
        putItem_op_more p = Place<putItem_op_more>(x =>
        {
            x.useItem1 = "key"; x.useItem2 = "gem"; x.CallObjName = "scene5";
            x.CloseOpenOBJ1 = x.完成后要打开的OBJ; x.GuiziPath1 = "openGuiziRoot/a";
            x.transform.parent.Find("openGuiziRoot/a").gameObject.SetActive(false);
        });
        GameObject click = p.transform.Find("click").gameObject;
        Engine.Click(Bag + "coin");
        Engine.Click(click);
        Assert.False(p.CloseOpenOBJ1.activeSelf);
        Engine.Click(Bag + "key");
        Engine.Click(click);
        Assert.True(p.CloseOpenOBJ1.activeSelf);
        Assert.True(p.transform.parent.Find("openGuiziRoot/a").gameObject.activeSelf);
        Assert.True(Sql.GetPutItemState("key", 1, 5));
    }

    [Fact]
    public void putItem_op_new()
    {
        Sql.AddItem("gem", 1, 1);
        Sql.AddItem("redkey", 1, 1);
        // With useItems key, gem is refused while redkey is accepted, used up and saved as put
        // under GameManager.cur_level and scene 5.
        putItem_op_new p = Place<putItem_op_new>(x => { x.useItems = "key"; x.CallObjName = "scene5"; });
        GameObject click = p.transform.Find("click").gameObject;
        Engine.Click(Bag + "gem");
        Engine.Click(click);
        Assert.False(p.完成后要打开的OBJ.activeSelf);
        Engine.Click(Bag + "redkey");
        Engine.Click(click);
        Assert.True(p.完成后要打开的OBJ.activeSelf);
        Assert.Equal(0, Sql.GetItemCount("redkey"));
        Assert.True(Sql.GetPutItemState("redkey", GameManager.cur_level, 5));
    }

    [Fact]
    public void putItem_op_xwj()
    {
        string[] slides = { "g1_bolipian_xueye_hailun", "g1_bolipian_xueye_luodeni", "g1_bolipian_xueye_xinuo", "g1_bolipian_zhiwen_faerman",
            "g1_bolipian_zhiwen_haidao", "g1_bolipian_zhiwen_wanda", "g1_bopian_shiwu" };
        // Five of the seven slides are already put. Putting slides[6] stores 1 under g1_blq_7
        // (index plus one) and sets the named event but does not solve; slides[5] then stores
        // g1_blq_6 and solves. The waits leave time for putFlyAnim and animPut.
        foreach (string s in slides.Take(5)) Sql.ChangePutItemState(s, 1, 5, true);
        Sql.AddItem(slides[6], 1, 1);
        Sql.AddItem(slides[5], 1, 1);
        putItem_op_xwj p = Place<putItem_op_xwj>(x => { x.useItems = string.Join(",", slides); x.putFlyAnim = true; x.animPut = true; });
        GameObject click = p.transform.Find("click").gameObject;
        Engine.Click(Bag + slides[6]);
        Engine.Click(click);
        Engine.Run(1);
        Assert.False(p.完成后要打开的OBJ.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("g1_blq_7"));
        Assert.True(GameManager.GetInstance().GetEventIsOk("p3_6_液体版"));
        Engine.Click(Bag + slides[5]);
        Engine.Click(click);
        Engine.Run(1.2f);
        Assert.True(p.完成后要打开的OBJ.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("g1_blq_6"));
    }

    [Fact]
    public void showAnimHas1()
    {
        // The puzzle is disabled during placement, so nothing happens then. Enabling it creates
        // the anim/s5_fire clone under Canvas_ui/Root and turns the target on with no frame
        // stepped.
        showAnimHas1 p = Place<showAnimHas1>(x => { x.path = "anim/s5_fire"; x.enabled = false; });
        Assert.False(p.完成后要打开的OBJ.activeSelf);
        p.enabled = true;
        Assert.NotNull(Find("Canvas_ui/Root/s5_fire(Clone)"));
        Assert.True(p.完成后要打开的OBJ.activeSelf);
    }

    [Fact]
    public void showAnimHasCB()
    {
        showAnimHasCB plain = Place<showAnimHasCB>(x => x.path = "anim/s5_smoke");
        ((GameObject)Resources.Load("anim/s5_door", typeof(GameObject))).AddComponent(typeof(animCB));
        showAnimHasCB withCB = Place<showAnimHasCB>(x => x.path = "anim/s5_door", plain.transform.parent);
        Engine.Step();
        Assert.NotNull(Find("Canvas_ui/Root/s5_smoke(Clone)"));
        Assert.False(plain.完成后要打开的OBJ.activeSelf);
        Assert.True(withCB.完成后要打开的OBJ.activeSelf);
    }

    [Fact]
    public void showFristPanel()
    {
        // Disabled during placement; once enabled, one Step shows FirstPayPanel under uiPanel and
        // opens the target.
        showFristPanel p = Place<showFristPanel>(x => x.enabled = false);
        Assert.False(p.完成后要打开的OBJ.activeSelf);
        p.enabled = true;
        Engine.Step();
        Assert.NotNull(Find("Canvas_ui/Root/uiPanel/FirstPayPanel(Clone)"));
        Assert.True(p.完成后要打开的OBJ.activeSelf);
    }
}
