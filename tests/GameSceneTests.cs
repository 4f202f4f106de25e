/*
 * Covers the game scene's entry, overlay buttons, the item bag, room panel navigation and the
 * SQLManager store behind rooms and items. Most tests load "game", wait for start-up, and then act
 * through gameSceneManager.instance or by clicking paths under the UI canvas. The store test calls
 * SQLManager alone and checks that its keys keep level and scene apart. The put-item test builds a
 * room at runtime from inactive objects, so the components' fields are set before they start.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameSceneTests : GameTest
{
    /// <summary>
    /// U is the overlay, R holds the room panels and Bag is the content object of the bag's scroll
    /// view.
    /// </summary>
    const string U = "Canvas_ui/Root/uiPanel/", R = "Canvas_scene/PanelRoot/", Bag = U + "itemRoot/root/Viewport/root";

    [Fact]
    public void EnterShowsSavedRoomRebuildsBagAndOffersFirstPayAfter300s()
    {
        // Level 1 is saved as being in room 4, so entry shows scene4 instead of the default
        // scene27.
        PlayerPrefs.SetInt("curScene_1", 4);
        SQLManager.GetInstance().AddItem("g1_chuizi", 1, 1);
        SQLManager.GetInstance().AddItem("g1_tiegou", 1, 1);
        Engine.LoadScene("game"); Engine.Run(1.5f);
        Assert.NotNull(Find(R + "scene4"));
        Assert.Null(Find(R + "scene27"));
        // Items already in the store are rebuilt as bag cells, each with a "daoju" child.
        Assert.NotNull(Find(Bag + "/g1_chuizi/daoju"));
        Assert.NotNull(Find(Bag + "/g1_tiegou/daoju"));
        // 1.5 + 297 = 298.5 seconds: no offer yet. After 2 more, at 300.5 seconds, the first-pay
        // offer is shown.
        Engine.Run(297);
        Assert.Null(Find(U + "FirstPayPanel(Clone)"));
        Engine.Run(2);
        Assert.NotNull(Find(U + "FirstPayPanel(Clone)"));
    }

    [Fact]
    public void EnterAtLevel122LoadsNoRoomWithoutError()
    {
        GameManager.cur_level = 122;
        var errors = new StringWriter();
        TextWriter was = Console.Error;
        Console.SetError(errors);
        // Standard error is captured only around loading a non-level, and restored before
        // asserting. Entry must write nothing to it.
        Engine.LoadScene("game"); Engine.Run(1.5f);
        Console.SetError(was);
        Assert.Null(Find(R + "scene27"));
        Assert.Equal("", errors.ToString());
    }

    [Theory]
    [InlineData("mask/root/Button_removeAD", "Canvas_ui/Root/storePanel(Clone)")]
    [InlineData("storeBtn", "Canvas_ui/Root/storePanel(Clone)")]
    [InlineData("mask/root2/Button_voice", U + "voicePanel(Clone)")]
    [InlineData("mask/root2/chenjiu", U + "CJPanel(Clone)")]
    [InlineData("jihuoma_btn", U + "jihuomaPanel(Clone)")]
    public void OverlayButtonOpensItsPanel(string button, string panel)
    {
        Engine.LoadScene("game"); Engine.Run(1.5f);
        Engine.Click(U + button);
        Assert.NotNull(Find(panel));
    }

    [Fact]
    public void OverlayHomeGoesThroughLoadingToTitle()
    {
        Engine.LoadScene("game"); Engine.Run(1.5f);
        Engine.Click(U + "mask/root/Button_home");
        // Home sets cur_level to 122 straight away and shows the loading screen before the title.
        Assert.Equal(122, GameManager.cur_level);
        Assert.NotNull(Find("loading"));
        Engine.Run(1.2f);
        Assert.NotNull(Find("Canvas_ui/Root/homePanel"));
        Assert.Null(Find("Canvas_ui/Root/uiPanel"));
    }

    [Theory]
    [InlineData("mask/root/Button_dianzan")]
    [InlineData("mask/root2/more_game")]
    public void OverlayRateAndMoreGamesOpenTheStudioPage(string button)
    {
        Engine.LoadScene("game"); Engine.Run(1.5f);
        TextWriter stdout = Console.Out;
        var seen = new StringWriter();
        Console.SetOut(seen);
        // finally restores standard output even if the click throws. Both buttons log the same
        // OpenURL line for the studio page.
        try { Engine.Click(U + button); } finally { Console.SetOut(stdout); }
        Assert.Contains("OpenURL: http://www.studio.example" + Environment.NewLine, seen.ToString());
    }

    [Fact]
    public void OverlayBoughtHintsNeedABoughtPage()
    {
        Engine.LoadScene("game"); Engine.Run(1.5f);
        Engine.Click(U + "Button_buyhelp");
        Assert.Equal("你没有查看过的攻略！", TextOf("Canvas_ui/Root/messageBox(Clone)/root/message"));
        Assert.Null(Find(U + "helpPanel_buy(Clone)"));
        PlayerPrefs.SetInt("Tips3_1", 1);
        // The bought-hint count is read on entry, so the scene is loaded again after setting
        // Tips3_1.
        Engine.LoadScene("game"); Engine.Run(1.5f);
        Assert.Equal("1", TextOf(U + "Button_buyhelp/Text"));
        Engine.Click(U + "Button_buyhelp");
        Assert.NotNull(Find(U + "helpPanel_buy(Clone)"));
    }

    [Fact]
    public void SettingsBarHidesAfterOneAndAHalfOrTenSecondsAndLeavesItsButton()
    {
        // At 1.4 seconds the settings bar is still out at x 0 and its button is not shown.
        Engine.LoadScene("game"); Engine.Run(1.4f);
        Assert.Null(Find(U + "Button_setting"));
        Assert.Equal(0, Find(U + "mask/root").transform.localPosition.x);
        Engine.Run(0.7f);
        // By 2.1 seconds the bar has slid to x -550 and root2 to y 388, compared to one decimal
        // place.
        Assert.Equal(-550, Find(U + "mask/root").transform.localPosition.x, 1);
        Assert.Equal(388, Find(U + "mask/root2").transform.localPosition.y, 1);
        Engine.Click(U + "Button_setting");
        Assert.NotNull(Find(U + "setingPanel(Clone)"));
        Engine.LoadScene("game"); Engine.Run(1);
        // Tapping a bar button at 1 second delays hiding to about 10 seconds after the tap: still
        // out after 9.5 seconds, hidden with Button_setting shown by 10.7.
        Engine.Click(U + "mask/root/Button_dianzan");
        Engine.Run(9.5f);
        Assert.Null(Find(U + "Button_setting"));
        Engine.Run(1.2f);
        Assert.NotNull(Find(U + "Button_setting"));
    }

    [Fact]
    public void BagTakesSelectsUsesAndSlides()
    {
        Engine.LoadScene("game"); Engine.Run(1.5f);
        Transform hammer = Find(R + "scene27").transform.Find("hammer");
        gameSceneManager.instance.getItem(hammer, "g1_chuizi");
        // Taking the same item twice makes a stack of 2 in the store. Its cell appears only after
        // about a second.
        gameSceneManager.instance.getItem(hammer, "g1_chuizi");
        Assert.Equal(2, SQLManager.GetInstance().GetItemCount("g1_chuizi"));
        Assert.Null(Find(Bag + "/g1_chuizi"));
        Engine.Run(1.1f);
        Transform bag = Find(Bag).transform;
        Assert.Equal("g1_chuizi", bag.GetChild(1).name);
        Engine.Click(Bag + "/g1_chuizi");
        // Selecting a cell marks it with Image_jihuo and shows the item name.
        Assert.NotNull(Find(Bag + "/g1_chuizi/Image_jihuo"));
        Assert.Equal("锤子", TextOf("Canvas_ui/Root/ShowText"));
        // Using one clears the selection and leaves 1 in the store. The bag is rebuilt with the
        // item now first.
        gameSceneManager.instance.useItem("g1_chuizi");
        Assert.Null(gameSceneManager.instance.GetSelectOBJ());
        Assert.Equal(1, SQLManager.GetInstance().GetItemCount("g1_chuizi"));
        Assert.Equal("g1_chuizi", bag.GetChild(0).name);
        Assert.Equal("item", bag.GetChild(1).name);
        // Using the last one removes its cell.
        gameSceneManager.instance.useItem("g1_chuizi");
        Assert.Null(Find(Bag + "/g1_chuizi"));
        // "huiqu" slides the bag away and shows "beibao". Tapping "beibao" brings the bag back.
        Engine.Click(U + "itemRoot/huiqu"); Engine.Run(0.6f);
        Assert.Null(Find(U + "itemRoot"));
        Assert.NotNull(Find(U + "beibao"));
        Assert.Null(Find(U + "openBeibao"));
        Engine.Click(U + "beibao"); Engine.Run(0.6f);
        Assert.NotNull(Find(U + "itemRoot/huiqu"));
        Assert.Null(Find(U + "beibao"));
    }

    [Fact]
    public void CombiningItemsRebuildsTheBag()
    {
        Engine.LoadScene("game"); Engine.Run(1.5f);
        gameSceneManager.instance.getItem("g1_chuizi");
        gameSceneManager.instance.getItem("g1_tiegou");
        // Composing removes both parts and adds the result. One frame lets the removed cells go.
        gameSceneManager.instance.composeItem("g1_chuizi", "g1_tiegou", "g1_bolipian_xueye_hailun");
        Engine.Step();
        Assert.Equal(1, Find(Bag).transform.childCount);
        Assert.NotNull(Find(Bag + "/g1_bolipian_xueye_hailun/daoju"));
    }

    [Fact]
    public void RoomsShowGoBackHideTakeVariantsAndMagnify()
    {
        // Variant 2 makes s26_guizi2 open under the name s26_guizi2_2.
        PlayerPrefs.SetInt("rundom_numb_1", 2);
        Engine.LoadScene("game"); Engine.Run(1.5f);
        gameSceneManager rooms = gameSceneManager.instance;
        rooms.showPanel("scene3");
        Assert.NotNull(Find(R + "scene3"));
        Assert.Null(Find(R + "scene27"));
        rooms.lastPanel();
        Assert.Null(Find(R + "scene3"));
        Assert.NotNull(Find(R + "scene27"));
        // false keeps scene27 open under the new panel.
        rooms.showPanel("s26_guizi2", false);
        Assert.NotNull(Find(R + "s26_guizi2_2"));
        Assert.NotNull(Find(R + "scene27"));
        // heidPanel(true) closes the top panel. One frame lets the removal take effect.
        rooms.heidPanel(true); Engine.Step();
        Assert.Null(Find(R + "s26_guizi2_2"));
        rooms.getItem(null, "g1_chuizi");
        // The magnifier does nothing until a bag item is selected.
        rooms.onMagnifierClick();
        Assert.Null(Find(R + "itemShow"));
        Engine.Click(Bag + "/g1_chuizi");
        rooms.onMagnifierClick();
        Assert.NotNull(Find(R + "itemShow"));
    }

    // Rule: each store kind is keyed by (name, level, scene), unsaved rows read as the defaults, DeleAll empties it.
    [Fact]
    public void StoreKeysKeepLevelAndSceneApartWithDefaults()
    {
        SQLManager db = SQLManager.GetInstance();
        // An unsaved state returns whatever default the caller passes.
        Assert.True(db.GetOPState("box", 1, 5, true));
        Assert.False(db.GetOPState("box", 1, 5, false));
        // The cabinet state is kept apart from the open state of the same key.
        db.ChangeGuiZiState("box", 1, 5, true);
        Assert.False(db.GetOPState("box", 1, 5, false));
        db.ChangeOPState("box", 1, 5, false);
        Assert.False(db.GetOPState("box", 1, 5, true));
        // Level 1 scene 5 and level 5 scene 1 are different rows.
        Assert.True(db.GetOPState("box", 5, 1, true));
        Assert.Equal(0, db.GetOverGuiZi(1, 5, 3));
        db.SaveOverGuiZi(1, 5, 3, 2);
        Assert.Equal(2, db.GetOverGuiZi(1, 5, 3));
        Assert.Equal(0, db.GetOverGuiZi(5, 1, 3));
        // The third argument is part of the key too.
        Assert.Equal(0, db.GetOverGuiZi(1, 5, 4));
        // An unsaved put-item slot reads as the string "null".
        Assert.Equal("null", db.GetPutItemState_canGet("slots", 1, 5));
        db.ChangePutItemState_canGet("slots", 1, 5, "g1_chuizi,null");
        Assert.Equal("g1_chuizi,null", db.GetPutItemState_canGet("slots", 1, 5));
        Assert.Equal("null", db.GetPutItemState_canGet("slots", 5, 1));
        db.addCanOpenName("door", 5, 1);
        Assert.Equal(new[] { "door" }, db.GetCanOpenNames(5, 1, true).ToArray());
        Assert.Empty(db.GetCanOpenNames(1, 5, true));
        db.AddItem("g1_chuizi", 1, 1);
        // DeleAll resets every kind, including the inventory.
        db.DeleAll();
        Assert.True(db.GetOPState("box", 1, 5, true));
        Assert.Equal(0, db.GetOverGuiZi(1, 5, 3));
        Assert.Equal("null", db.GetPutItemState_canGet("slots", 1, 5));
        Assert.Empty(db.GetCanOpenNames(5, 1, true));
        Assert.Empty(db.GetInventory());
    }

    // Rule: putItem_op_2C1 saves a put item under (name, level, scene), the key putItem_op restores from.
    [Fact]
    public void PutItemStateIsSharedByNameLevelAndScene()
    {
        Engine.LoadScene("game"); Engine.Run(1.5f);
        gameSceneManager.instance.getItem(null, "g1_chuizi");
        GameObject room = new GameObject("room");
        // Built inactive so the components start only after their fields are set.
        room.SetActive(false);
        room.transform.SetParent(Find(R.TrimEnd('/')).transform, false);
        ((scenePanel_common)room.AddComponent(typeof(scenePanel_common))).Cur_scene = 5;
        Transform box = room.transform.Find("box"), shelf = room.transform.Find("shelf");
        shelf.gameObject.SetActive(false);
        var two = (putItem_op_2C1)box.gameObject.AddComponent(typeof(putItem_op_2C1));
        var one = (putItem_op)shelf.gameObject.AddComponent(typeof(putItem_op));
        // customPath makes both look up the room by CallObjName.
        two.useItem1 = "g1_chuizi"; two.useItem2 = "g1_tiegou"; two.CallObjName = one.CallObjName = R + "room";
        two.customPath = one.customPath = true;
        one.useItems = "g1_chuizi";
        box.Find("itemRoot/slot").gameObject.SetActive(false);
        shelf.Find("itemRoot/g1_chuizi").gameObject.SetActive(false);
        room.SetActive(true); Engine.Step();
        Engine.Click(Bag + "/g1_chuizi");
        // Tapping the box with the hammer selected shows the slot and saves the item under level
        // 1, scene 5, but not under the swapped pair.
        Engine.Click(box.Find("click").gameObject);
        Assert.NotNull(Find(R + "room/box/itemRoot/slot"));
        Assert.True(SQLManager.GetInstance().GetPutItemState("g1_chuizi", 1, 5));
        Assert.False(SQLManager.GetInstance().GetPutItemState("g1_chuizi", 5, 1));
        // The placed hammer leaves the bag.
        Assert.Null(Find(Bag + "/g1_chuizi"));
        // Activating the shelf restores the hammer from that same saved key.
        shelf.gameObject.SetActive(true); Engine.Step();
        Assert.NotNull(Find(R + "room/shelf/itemRoot/g1_chuizi"));
    }

    // Rule: an item taken stays in the bag (store and bar) when the game scene is entered again.
    [Fact]
    public void TakenItemIsStillInTheBagAfterComingBack()
    {
        Engine.LoadScene("game"); Engine.Run(1.5f);
        gameSceneManager.instance.getItem(null, "g1_chuizi");
        // Leaving through home and starting again rebuilds the bag from the store.
        Engine.Click(U + "mask/root/Button_home"); Engine.Run(1.5f);
        Engine.Click("Canvas_ui/Root/homePanel/root/start_btn"); Engine.Run(1.5f);
        Assert.NotNull(Find(Bag + "/g1_chuizi/daoju"));
        Assert.Equal(1, SQLManager.GetInstance().GetItemCount("g1_chuizi"));
    }

    // Rule: using an item none is left of changes neither the bar nor the store.
    [Fact]
    public void UsingAnItemNoneIsLeftOfChangesNothing()
    {
        Engine.LoadScene("game"); Engine.Run(1.5f);
        gameSceneManager.instance.getItem(null, "g1_chuizi");
        // Using an item not held leaves the bag alone.
        gameSceneManager.instance.useItem("g1_tiegou");
        Assert.NotNull(Find(Bag + "/g1_chuizi/daoju"));
        // With the store emptied, using the hammer changes neither the cell nor the count of 0.
        SQLManager.GetInstance().DeleAll();
        gameSceneManager.instance.useItem("g1_chuizi");
        Assert.NotNull(Find(Bag + "/g1_chuizi/daoju"));
        Assert.Equal(0, SQLManager.GetInstance().GetItemCount("g1_chuizi"));
    }
}
