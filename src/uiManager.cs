/*
 * Runs a game scene's overlay UI: a settings bar that slides away on its own, a row of buttons, a
 * scrollable inventory of item slots, and the detail panels opened when an inventory item is
 * selected. Awake finds child transforms by path, routes every button to Click through
 * NewEventInterface, and subscribes to GameManager's tip and guide-page events, which OnDestroy
 * unsubscribes. GetItem records a picked-up item with SQLManager, then animates a copy toward the
 * bag before passing the name to gameSceneManager. initAddItem, deleItem and intItemList maintain
 * the slot children, itemListName and itemCount. selectItem highlights a slot and reports it to
 * gameSceneManager, and hasEvent may open a panel into one of the showOBJ, commonOBJ or zhiOBJ
 * fields after closePanel has dealt with any other tracked panel still open.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
public class uiManager : MonoBehaviour {
//基础 UI 组件
    private Transform btn_help;
    private Transform btn_home;
    private Transform btn_dianzan;
    private Transform btn_moreGame;
    private Transform Gold;
    private Transform itemRoot;
    private Transform itemRootShow;
    private Transform Magnifier;
    private Transform itemClone;
    private Transform addGoldRoot;
    private Transform setting_btn;
    private Transform root;
    private Transform vedio_btn;
    private Transform removeAD_btn;
    private Transform root2;
    private Transform voice_btn;
    private Transform shouHui_btn;
    private Transform huiquBtn;
//成就 UI 组件
    private Transform chenjiu_btn;
//实例/单例设计模式
    public static uiManager instance;
//场景物品数据
    private ArrayList DontDestoryInventoryItems = new ArrayList();
    /// <summary>
    /// Names of the items in the bar, in slot order; deleItem refills the first slots from this
    /// list, so its order decides where each remaining item lands.
    /// </summary>
    public ArrayList itemListName = new ArrayList();
    /// <summary>
    /// Items added through initAddItem minus those removed by deleItem; initAddItem uses it as the
    /// 1-based slot number, so the first item goes to child 0.
    /// </summary>
    public int itemCount;//物品数量 
//设置栏状态
    private bool isShowSetting;


    /// <summary>
    /// Seconds counted toward the settings bar's auto-hide; Update hides the bar at 10, so the
    /// start value of 8.5 set in Awake leaves it visible for about 1.5 seconds unless a click
    /// resets it to 0.
    /// </summary>
    private float showTime;
//事件弹窗控制 
    public GameObject showOBJ1;
    public GameObject showOBJ2;
    public GameObject showOBJ3;
    public GameObject showOBJ4;
    public GameObject showOBJ5;
    public GameObject showOBJ6;
    public GameObject showOBJ7;
    public GameObject showOBJ8;
    public GameObject showOBJ9;
    public GameObject showOBJ10;
    public GameObject zhiOBJ;
    public GameObject zhi1OBJ;
    public GameObject showOBJ11;
    public GameObject showOBJ12;
    public GameObject showOBJ13;
    public GameObject showOBJ14;
    public GameObject showOBJ15;
    public GameObject showOBJ16;
    public GameObject commonOBJ1;
    public GameObject commonOBJ2;
    public GameObject commonOBJ3;
    public GameObject commonOBJ4;
    /// <summary>
    /// beibao and openBeibao are not looked up in Awake, so their values must already be set on the
    /// component as public serialized fields; showInventory swaps their visibility.
    /// </summary>
    public Transform beibao;
    public Transform openBeibao;
    public Transform lookBtn;
    public Transform adBG;
    public Transform removeAD_btn2;
    public Transform storeBtn;

    public Transform jihuoma_btn;
    
    public Transform lookBuyPage;
    void Awake () {
        // Each Awake overwrites the static reference, so it points at the most recently woken
        // instance.
        instance = this;
        isShowSetting =true;
        itemCount = 0;
        showTime = 8.5f;
        // Paths are relative to this object and Transform.Find returns null when no child matches,
        // so the hierarchy must contain each of these paths for the later calls to work.
        root = transform.Find("mask/root");
        root2 = transform.Find("mask/root2");
        setting_btn = transform.Find("Button_setting");
        btn_help = transform.Find("Button_help");
        adBG = transform.Find("adBG");
        btn_home = transform.Find("mask/root/Button_home");
        btn_dianzan= transform.Find("mask/root/Button_dianzan");
        btn_moreGame = transform.Find("mask/root2/more_game");
        Gold = transform.Find("mask/root/Button_Gold");
        itemRoot = transform.Find("itemRoot/root/Viewport/root");
        itemRootShow = transform.Find("itemRoot");
        // Looked up under itemRootShow, so itemRootShow must be found first.
        huiquBtn = itemRootShow.Find("huiqu");
        chenjiu_btn = transform.Find("mask/root2/chenjiu");
        itemClone = transform.Find("item");
        lookBtn = transform.Find("look");
        addGoldRoot = transform.Find("mask/root/Button_Gold");
        vedio_btn = transform.Find("Button_vedio/Button");
        removeAD_btn = transform.Find("mask/root/Button_removeAD");
        removeAD_btn2 = transform.Find("Button_removeAD");
        voice_btn = transform.Find("mask/root2/Button_voice");
        shouHui_btn = transform.Find("mask/root/shouqi");
        storeBtn = transform.Find("storeBtn");
        jihuoma_btn = transform.Find("jihuoma_btn");
        lookBuyPage = transform.Find("Button_buyhelp");
        // Every button routes to the single Click method, which tells them apart by comparing the
        // transform reference.
        NewEventInterface.AddOnEvent(lookBtn,Click , "onClick");
        NewEventInterface.AddOnEvent(chenjiu_btn,Click , "onClick");
        NewEventInterface.AddOnEvent(shouHui_btn,Click , "onClick");
        NewEventInterface.AddOnEvent(btn_help,Click , "onClick");
        NewEventInterface.AddOnEvent(btn_home,Click , "onClick");
        NewEventInterface.AddOnEvent(btn_dianzan,Click , "onClick");
        NewEventInterface.AddOnEvent(btn_moreGame,Click , "onClick");
        NewEventInterface.AddOnEvent(addGoldRoot,Click , "onClick");
        NewEventInterface.AddOnEvent(setting_btn,Click , "onClick");
        NewEventInterface.AddOnEvent(vedio_btn,Click , "onClick");
        NewEventInterface.AddOnEvent(removeAD_btn,Click , "onClick");
        NewEventInterface.AddOnEvent(removeAD_btn2,Click , "onClick");
        NewEventInterface.AddOnEvent(voice_btn,Click , "onClick");
        NewEventInterface.AddOnEvent(beibao,Click , "onClick");
        NewEventInterface.AddOnEvent(openBeibao,Click,"onClick");
        NewEventInterface.AddOnEvent(huiquBtn,Click,"onClick");
        NewEventInterface.AddOnEvent(storeBtn,Click,"onClick");
        NewEventInterface.AddOnEvent(jihuoma_btn,Click , "onClick");
        NewEventInterface.AddOnEvent(lookBuyPage,Click , "onClick");
        // useCode reads as 0 when the key has never been saved, so the button shows until a
        // nonzero value is stored.
        if (PlayerPrefs.GetInt("useCode",0) == 0)
        {
            jihuoma_btn.gameObject.SetActive(true);
        }else{
            jihuoma_btn.gameObject.SetActive(false);
        }

        // The gold count is shown with an X prefix, e.g. 25 becomes X25.
        transform.Find("mask/root/Button_Gold/Text").GetComponent<Text>().text = string.Format("X{0}",GameManager.GetInstance().getGoldCount());
        // On level 0 the settings and help controls are hidden, and Update also skips its
        // auto-hide timer there.
        if (GameManager.cur_level==0) {
            setting_btn.gameObject.SetActive(false);
            root.gameObject.SetActive(false);
            root2.gameObject.SetActive(false);
            btn_help.gameObject.SetActive(false);
            transform.Find("Button_vedio").gameObject.SetActive(false);
        }
        // g1_showDJS reads as 300 when unset, so the time object appears only on level 1 after
        // some other value has been stored.
        if (GameManager.cur_level==1 && PlayerPrefs.GetInt("g1_showDJS",300) != 300) {
            transform.Find("time").gameObject.SetActive(true);
        }
        // These subscriptions are removed in OnDestroy; the tips label is filled once here so it
        // is right before any event fires.
        GameManager.GetInstance().AddEvent_tip(upDataTipsShow);
        GameManager.GetInstance().AddEvent_buyPage(upDatabuyPageShow);
        GameManager.GetInstance().setHaveOverPage();
        GameManager.GetInstance().SetbuyPageCount();
        upDataTipsShow();
    }
    void OnDestroy()
    {
        // Removing the same delegates stops GameManager from holding and calling handlers bound to
        // this component after it is destroyed.
        GameManager.GetInstance().DeleEvent_tip(upDataTipsShow);
        GameManager.GetInstance().DeleEvent_buyPage(upDatabuyPageShow);
    }
    public Text showTipsCount,showBuyPageCountText;
    public void upDataTipsShow()
    {
        // Concatenating with an empty string turns the count into text, e.g. 3 becomes "3".
        showTipsCount.text = string.Empty +GameManager.GetInstance().getTipsCount();
    }
    public void upDatabuyPageShow()
    {
        // Shows the number of entries in GameManager's buyPageCount collection.
        showBuyPageCountText.text = GameManager.GetInstance().buyPageCount.Count +string.Empty;
    }
    public void HeidADBG()
    {
        removeAD_btn2.gameObject.SetActive(false);
    }
    void Update () 
    {
        // Level 122 is set by the home button just before the loading scene, and Awake already
        // hides the bar on level 0, so the timer runs on neither.
        if (GameManager.cur_level == 122 || GameManager.cur_level == 0) {
            return;
        }
        if (isShowSetting)
        {
            // Counts only while the bar is shown; Click resets showTime to 0 for the rate and gold
            // buttons, which postpones the hide.
            showTime+=Time.deltaTime;
            if (showTime >=10 ) {
                hideSetting();
            }
        }
    }
    void hideSetting()
    {
        // isShowSetting is private and only Awake sets it true, so the timed hide fires at most
        // once per instance, though the shouqi button can still call this.
        isShowSetting = false;
        showTime = 0;
        // Slides the left bar off to local X -550 over 0.5 s while root2 moves to Y 388; DOTween
        // runs OnKill when the tween is killed, which by default is on completion, and that
        // reveals the settings button.
        root.DOLocalMoveX(-550,0.5f).OnKill(showBtn);
        root2.DOLocalMoveY(388,0.5f);
    }
    private void showBtn()
    {
        setting_btn.gameObject.SetActive(true);

    }
    /// <summary>
    /// Toggles on itemRootShow's active state: when open it slides out to X 655 and heid1
    /// deactivates it after the tween; when closed it is activated first so the slide to X 524 can
    /// be seen, and show1 shows the return button only once that slide has ended.
    /// </summary>
    void showInventory()
    {   
        //物品栏
        if (itemRootShow.gameObject.activeSelf)
        {
            itemRootShow.DOLocalMoveX(655,0.5f).OnKill(heid1);
            huiquBtn.gameObject.SetActive(false);
        }
        else{
            itemRootShow.gameObject.SetActive(true);
            beibao.gameObject.SetActive(false);
            openBeibao.gameObject.SetActive(true);
            itemRootShow.DOLocalMoveX(524,0.5f).OnKill(show1);
        }
    }
    /// <summary>
    /// Tween-end handler for the slide-out: deactivates the panel and swaps the bag button back in
    /// for the open button.
    /// </summary>
    void heid1()
    {
        itemRootShow.gameObject.SetActive(false);
        beibao.gameObject.SetActive(true);
        openBeibao.gameObject.SetActive(false);
    }
    void show1()
    {
        huiquBtn.gameObject.SetActive(true);
    }

    /// <summary>
    /// Plays the click sound for every button, then picks one branch by reference equality against
    /// the cached transforms; a transform that matches no branch only plays the sound.
    /// </summary>
    public void Click(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tr == btn_help) {//帮助
            GameManager.GetInstance().reqHelp();
        }
        else if (tr == btn_home) {//主页
            // Setting 122 before the async load makes Update stop the settings timer during the
            // transition.
            GameManager.cur_level = 122;
             Application.LoadLevelAsync("loading");
        }
        else if (tr == btn_dianzan) {//评价
            showTime = 0;
            GameManager.GetInstance().goToPJ();
        }
        else if (tr == btn_moreGame) {//更多游戏
            GameManager.GetInstance().moGame();
        }
        else if (tr == removeAD_btn || tr == storeBtn) {//去广告
            GameManager.GetInstance().showStore();
        }
        else if (tr==removeAD_btn2) {//去广告
            GameManager.BuyAD();
        }
        else if (tr==beibao || tr==huiquBtn || tr==openBeibao) {//物品栏
            showInventory();
        }else if (tr==addGoldRoot) {//领取金币
            showTime = 0;
            PanelManager.GetInstance().LoadOther("Prefabs/public/ADPanel",transform);
        }else if (tr==voice_btn) {
            PanelManager.GetInstance().LoadOther("Prefabs/public/voicePanel",transform);

        }else if (tr==setting_btn ) {
            PanelManager.GetInstance().LoadOther("Prefabs/public/setingPanel",transform);
        }else if(tr==vedio_btn) {
            PanelManager.GetInstance().LoadOther("Prefabs/public/ADPanel",transform);

        }
        else if (tr==shouHui_btn) {
            hideSetting();
        } else if (tr == lookBtn) {
                // Opens the look panel for whatever gameSceneManager reports as selected, keyed by
                // that object's name.
                showLookItem(gameSceneManager.instance.GetSelectOBJ().name);
        } else if (tr == chenjiu_btn) {
                PanelManager.GetInstance().LoadOther("Prefabs/public/CJPanel",transform);
        } else if (tr == jihuoma_btn) {
            PanelManager.GetInstance().LoadOther("Prefabs/public/jihuomaPanel",transform);
        }else if (tr == lookBuyPage) {
            // With no entries, a message is shown instead of loading the guide panel.
            if (GameManager.GetInstance().buyPageCount.Count == 0) {
                GameManager.GetInstance().showMessage("提示","你没有查看过的攻略！");
            }else
            PanelManager.GetInstance().LoadOther("help/helpPanel_buy",transform);
        }
    }

    /// <summary>
    /// 将图片图标删除
    /// </summary>
    private void deleImage()
    {
        // Resets every slot to the empty state: icon and highlight off, click listeners removed,
        // and the name set back to "item", which selectItem treats as an empty slot.
        for (int i = 0; i < itemRoot.childCount; i ++) {
            Transform item = itemRoot.GetChild(i);
            item.Find("daoju").gameObject.SetActive(false);
            item.Find("Image_jihuo").gameObject.SetActive(false);
            item.GetComponent<Button>().onClick.RemoveAllListeners();
            item.name = "item";
        }
    }

    /// <summary>
    /// 通过物品名字在物品栏添加物品，只能添加在空白处
    /// </summary>
    public void initAddItem(string itemName)
    {   
        // Incremented first so itemCount becomes the new item's 1-based position; with 3 items
        // already, the new one is the 4th and goes to child index 3.
        itemCount++;

        itemListName.Add(itemName);
        Transform item;
        // The first six positions reuse slot children that must already exist under itemRoot; the
        // seventh and later clone itemClone and append it at the end.
        if (itemCount <= 6) {
            item = itemRoot.GetChild(itemCount-1);
        }
        else {
            item = Instantiate(itemClone);
            item.SetParent(itemRoot,false);
            item.gameObject.SetActive(true);
        }
        // Icons load from Resources under a per-level folder, e.g. level 3 with item key gives
        // item3/key; a missing sprite logs the name and falls back to the default sprite.
        string file = "item"+GameManager.cur_level+"/";
        //图片加载失败
        Sprite daoju_img = Resources.Load(file+itemName,typeof(Sprite)) as Sprite;
        if (daoju_img == null) {
            print("没有找到资源,已经加载默认图标，请检查！！！"+itemName);
            daoju_img =  Resources.Load("default",typeof(Sprite)) as Sprite;
        }
        item.name = itemName;
        GameObject daoju_go = item.Find("daoju").gameObject;
        daoju_go.GetComponent<Image>().sprite = daoju_img;
        
        // Attaches selectItem to the slot; deleImage clears the slot's onClick listeners before
        // the slot is reused.
        NewEventInterface.AddOnEvent(item,selectItem,"ButtononClick");
        daoju_go.SetActive(true);
        int row = 0;
        // Height is 94 units per row plus 10: with fewer than seven children it stays at 6 rows
        // (574), otherwise the rows follow itemCount, e.g. 8 items give 762.
        if (itemRoot.childCount<7) {
            row = 6;
        }else{
            row = itemCount;
        }
        itemRoot.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0,94*row+10);
    }

    public void addItem(string itemName)
    {   
        initAddItem(itemName);
    }


    public void deleItem(string itemName)
    {
        // A name not in itemListName is logged and ignored.
        if (!itemListName.Contains(itemName)) {
            print("没有该道具--"+itemName);
            return;
        }
        
        // If SQLManager refuses the use, the bar and the counters stay as they were.
        if (!SQLManager.GetInstance().UseItem(itemName)) {
            return;
        }
        itemCount --;

        // ArrayList.Remove drops only the first matching entry, so one of several items with the
        // same name is removed.
        itemListName.Remove(itemName);
        // With fewer than seven slots, every slot is cleared and refilled from itemListName in
        // order, so the remaining items close the gap; e.g. removing b from a, b, c leaves a in
        // slot 0 and c in slot 1.
        if (itemRoot.childCount < 7) {
            deleImage();
            for (int i = 0; i < itemListName.Count; i ++) {
                addItem1(itemListName[i] as string,i);
            }
        }
        else {
            // With seven or more slots, the first slot with that name is destroyed;
            // DestroyImmediate is needed because the childCount test just below must already see
            // the smaller count.
            for (int i = 0; i < itemRoot.childCount; i++) {
                if (itemRoot.GetChild(i).name == itemName) {
                    DestroyImmediate(itemRoot.GetChild(i).gameObject);
                    break;
                }
            }
        }
        int row = 0;
        if (itemRoot.childCount < 7) {
            row = 6;
            // Back at the six-row minimum, the content's local Y and Z are reset to 0 while its X
            // is kept.
            itemRoot.localPosition = new Vector3(itemRoot.localPosition.x, 0, 0);
        }
        else {
            row = itemCount;
        }
            
        itemRoot.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 94 * row + 10);
        // Any successful removal also hides the look button.
        heidLookItem();
    }
    /// <summary>
    /// Like initAddItem, but writes the item into a given slot index and leaves itemCount,
    /// itemListName and the content size alone; deleItem handles those around its refill loop.
    /// </summary>
    private void addItem1(string itemName,int index)
        {
        Transform item;
        if (index < 6) {
            item = itemRoot.GetChild(index);
        }
        else if (itemRoot.GetChild(index) == null) {
            item = Instantiate(itemClone);
            item.SetParent(itemRoot,false);
            item.gameObject.SetActive(true);
        }
        else {
            item = itemRoot.GetChild(index);
        }
        string file = "item"+GameManager.cur_level+"/";
        //图片加载失败
        Sprite daoju_img = Resources.Load(file+itemName,typeof(Sprite)) as Sprite;
        if (daoju_img == null) {
            print("没有找到资源,已经加载默认图标，请检查！！！"+itemName);
            daoju_img =  Resources.Load("default",typeof(Sprite)) as Sprite;
        }
        item.name = itemName;
        GameObject daoju_go = item.Find("daoju").gameObject;
        daoju_go.GetComponent<Image>().sprite = daoju_img;
        
        NewEventInterface.AddOnEvent(item,selectItem,"ButtononClick");
        daoju_go.SetActive(true);
    }

    /// <summary>
    /// 更新物品栏列表
    /// </summary>
    public void updataItemList()
    {
        intItemList();  
    }
    /// <summary>
    /// 初始化物品栏
    /// </summary>
    public void initItemRoot(int item_count)
    {
        //删除物品
        while (itemRoot.childCount > 0) {
            // DestroyImmediate is what lets this loop end: Destroy would leave childCount
            // unchanged until the end of the frame, so the while condition would stay true.
            DestroyImmediate(itemRoot.GetChild(0).gameObject);
        }
        
        int row = 0;
        // Same sizing rule as initAddItem, but based on the requested slot count: 4 slots still
        // size for 6 rows, 9 slots for 9 rows (856).
        if (item_count<7) {
            row = 6;
        }else{
            row = item_count;
        }
        // Creates exactly item_count fresh slots from the itemClone template.
        for (int i =0; i< item_count; i++) {
            Transform item = Instantiate(itemClone);
            item.SetParent(itemRoot,false);
            item.gameObject.SetActive(true);
        }
        itemRoot.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0,94*row+10);

    }


    public void clearSeleObj(GameObject go)
    {
        // Turns off the selection highlight on every slot.
        int row = itemRoot.childCount;
        for (int i = 0; i < row; i++) {
            //熄灭选中标志
            itemRoot.GetChild(i).Find("Image_jihuo").gameObject.SetActive(false);
        }
    }
    //初始化 物品栏
    void intItemList()
    {   
        // Rebuilds the slots from gameSceneManager's itemList, one slot per entry, each named
        // after its item, showing its icon and wired to selectItem; itemCount and itemListName are
        // not changed here.
        List<string> itemList = gameSceneManager.instance.itemList;
        initItemRoot(itemList.Count);
        for (int i = 0; i < itemList.Count; i++) {
            string file = "item"+GameManager.cur_level+"/";
            Sprite daoju_img = Resources.Load(file+itemList[i],typeof(Sprite)) as Sprite;
            if (daoju_img == null) {
                print(itemList[i]);
                print("没有找到资源");
                daoju_img =  Resources.Load("default",typeof(Sprite)) as Sprite;
            }
            itemRoot.GetChild(i).name = itemList[i];
            GameObject daoju_go = itemRoot.GetChild(i).Find("daoju").gameObject;
            daoju_go.GetComponent<Image>().sprite = daoju_img;
            
            NewEventInterface.AddOnEvent(itemRoot.GetChild(i),selectItem,"ButtononClick");
            daoju_go.SetActive(true);
        }
    }
    /// <summary>
    /// 选择物品，进行物品互动
    /// </summary>
    public void selectItem(Transform tr)
    {
        // All highlights are cleared first so at most one slot is marked afterwards.
        audioManager.GetInstance().PlaySoundEffect("music/lookItem");
        int row = itemRoot.childCount;
        for (int i = 0; i < row; i++) {
            //熄灭选中标志
            itemRoot.GetChild(i).Find("Image_jihuo").gameObject.SetActive(false);
        }
        if (tr != null) {
            tr.Find("Image_jihuo").gameObject.SetActive(true);
            // A slot still named "item" is empty: its highlight is turned back off and
            // gameSceneManager is told nothing is selected.
            if (tr.name == "item") {
                tr.Find("Image_jihuo").gameObject.SetActive(false);
                gameSceneManager.instance.onSelectItem(null);
                return;
            }
        }
        // For a real item, the selection goes to gameSceneManager, then hasEvent may open a detail
        // panel and ShowText shows text for the item name.
        gameSceneManager.instance.onSelectItem(tr.gameObject);
        hasEvent(tr.name);
        ShowText.instance.showText(tr.name);
    }
    
    //添加物品 从场景中增加物品
    public void GetItem(Transform item,string itemName,bool dontDestoryItemByLoad = true,int useTimes = 1){
        // The item is recorded with SQLManager before any animation, with a quantity of 1 and the
        // given use count.
        SQLManager.GetInstance().AddItem(itemName,1,useTimes);
        // With no scene object there is no fly-in animation, and gameSceneManager gets the name at
        // once.
        if (item == null) {
            gameSceneManager.instance.getItem(itemName);
            return;
        }
        // A copy is animated, so the passed object itself is not moved; the copy starts at the
        // same position, rotation and parent, then is reparented under this UI with
        // worldPositionStays true so it appears where the original is.
        GameObject itemObj = Instantiate(item.gameObject,item.position,item.rotation,item.parent);
        item = itemObj.transform;
        item.SetParent(transform, true);
        //出现位置
        item.gameObject.SetActive(true);
        // With a null material the Image draws with its default material.
        item.GetComponent<Image>().material = null;
        //大小移动等动画
        item.DOLocalMove(new Vector3(0,0,0), 0.5f);
        item.DOScale(2, 0.5f).OnKill(()=>{onOver1(item,itemName);});
    }
    private void onOver1(Transform item,string itemName)
    {
        // Second stage: shrinks to 0 over 0.5 s while moving toward the bag, and onOver2 runs when
        // the shrink ends.
        item.DOScale(0, 0.5f).OnKill(()=>{onOver2(item,itemName);});
        if (itemRootShow.gameObject.activeSelf) {
            //消失
            if (itemCount<4) {
                item.DOLocalMove(new Vector3(beibao.transform.localPosition.x,100-(itemCount-1)*100,0), 0.5f);
            }else{
                item.DOLocalMove(new Vector3(beibao.transform.localPosition.x,-163,0), 0.5f);
            }
        }
        else {
            // With the panel closed, the copy flies to the bag button's local position.
            item.DOLocalMove(beibao.transform.localPosition, 0.5f);
        }
    }
    private void onOver2(Transform item,string itemName)
    {
        // The item reaches gameSceneManager by name only here, after both 0.5 s stages, and the
        // animated copy is then destroyed.
        item.gameObject.SetActive(false); 
        gameSceneManager.instance.getItem(itemName);
        DestroyObject(item.gameObject);
    }

    private void showLookItem(string name)
    {
        // This one name uses its own panel from ComonPanel/, kept in showOBJ7; any other name
        // opens the shared Event_Look panel in showOBJ6, which is sent show on every call,
        // including when an open panel is reused.
        if (name == "g5_tuzi_LookItem") {
            closePanel(showOBJ7);
            if (showOBJ7 == null || !showOBJ7.gameObject.activeSelf) {
                showOBJ7 = PanelManager.GetInstance().Load("ComonPanel/","Event_g5_tuzi_LookItem",false);
            }
            return;
        }
        closePanel(showOBJ6);
        if (showOBJ6 == null || !showOBJ6.gameObject.activeSelf) {
            showOBJ6 = PanelManager.GetInstance().Load("","Event_Look",false);
        }
        showOBJ6.SendMessage("show");
    }
    public void heidLookItem(){
        if (lookBtn.gameObject.activeSelf) {
            lookBtn.gameObject.SetActive(false);
        }
    }
    private void hasEvent(string name)
    {
        // Names containing _zhi open the shared Event_zhi panel, except those that also contain
        // g1_bolipian; e.g. g2_zhi_a opens it on any level. All other names get panels only on
        // level 1.
        if (name.Contains("_zhi") && !name.Contains("g1_bolipian")) {
            closePanel(zhiOBJ);
            if (zhiOBJ == null || !zhiOBJ.gameObject.activeSelf) {
                zhiOBJ = PanelManager.GetInstance().Load("","Event_zhi",false);
            }
            zhiOBJ.SendMessage("show");
            return;
        }
        else if(GameManager.cur_level == 1){
            level1Event(name);
        }
        
    }
    /// <summary>
    /// Each branch follows one pattern: closePanel handles the other tracked panels, then the panel
    /// is loaded only if its field is null or inactive, so clicking the same item again reuses the
    /// open one. Most names match exactly, but g1_sui and g1_shunzi match by substring, and g1_sui
    /// is tested first, so any name containing it goes there.
    /// </summary>
    private void level1Event(string name)
    {
        //为了隐藏其他
        if (name.Contains("g1_sui")) {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf) {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_g1_sui2",false);
            }
            return;
        }
        else if(name == "g1_sidiaodeye1----")
        {
            closePanel(showOBJ2);
            if (showOBJ2 == null || !showOBJ2.gameObject.activeSelf) {
                showOBJ2 = gameSceneManager.instance.showPanel("Event_g1_sidiaodeye1",false);
            }
            return;
        }else if(name == "g1_mingpai_aimike")
        {
            closePanel(showOBJ3);
            if (showOBJ3 == null || !showOBJ3.gameObject.activeSelf) {
                showOBJ3 = gameSceneManager.instance.showPanel("Event_g1_mingpai_aimike",false);
            }
            return;
        }else if(name == "g1_bujiaqoang")
        {
            closePanel(showOBJ4);
            if (showOBJ4 == null || !showOBJ4.gameObject.activeSelf) {
                showOBJ4 = gameSceneManager.instance.showPanel("Event_g1_bujiaqoang",false);
            }
            return;
        }else if(name == "g1_aimike_riji")
        {
            closePanel(showOBJ5);
            if (showOBJ5 == null || !showOBJ5.gameObject.activeSelf) {
                showOBJ5 = gameSceneManager.instance.showPanel("Event_g1_aimike_riji",false);
            }
            return;
        }else if(name == "g1_mingpai_kelisi")
        {
            closePanel(showOBJ6);
            if (showOBJ6 == null || !showOBJ6.gameObject.activeSelf) {
                showOBJ6 = gameSceneManager.instance.showPanel("Event_g1_mingpai_kelisi",false);
            }
            return;
        }else if(name == "g1_qian")
        {
            closePanel(showOBJ7);
            if (showOBJ7 == null || !showOBJ7.gameObject.activeSelf) {
                showOBJ7 = gameSceneManager.instance.showPanel("Event_g1_qian",false);
            }
            return;
        }else if(name == "g1_huaibiao")
        {
            closePanel(showOBJ8);
            if (showOBJ8 == null || !showOBJ8.gameObject.activeSelf) {
                showOBJ8 = gameSceneManager.instance.showPanel("Event_g1_huaibiao",false);
            }
            return;
        }else if(name == "g1_book")
        {
            closePanel(showOBJ9);
            if (showOBJ9 == null || !showOBJ9.gameObject.activeSelf) {
                showOBJ9 = gameSceneManager.instance.showPanel("Event_g1_book",false);
            }
            return;
        }else if(name == "g1_mingpai_faerman")
        {
            closePanel(showOBJ10);
            if (showOBJ10 == null || !showOBJ10.gameObject.activeSelf) {
                showOBJ10 = gameSceneManager.instance.showPanel("Event_g1_mingpai_faerman",false);
            }
            return;
        }else if(name == "g1_mingpai_xinuo")
        {
            closePanel(showOBJ11);
            if (showOBJ11 == null || !showOBJ11.gameObject.activeSelf) {
                showOBJ11 = gameSceneManager.instance.showPanel("Event_g1_mingpai_xinuo",false);
            }
            return;
        }else if(name == "g1_mingpai_hailun")
        {
            closePanel(showOBJ12);
            if (showOBJ12 == null || !showOBJ12.gameObject.activeSelf) {
                showOBJ12 = gameSceneManager.instance.showPanel("Event_g1_mingpai_hailun",false);
            }
            return;
        }else if(name == "g1_juanzhou")
        {
            closePanel(showOBJ13);
            if (showOBJ13 == null || !showOBJ13.gameObject.activeSelf) {
                showOBJ13 = gameSceneManager.instance.showPanel("Event_g1_juanzhou",false);
            }
            return;
        }else if(name == "g1_mingpai_wanda")
        {
            closePanel(showOBJ14);
            if (showOBJ14 == null || !showOBJ14.gameObject.activeSelf) {
                showOBJ14 = gameSceneManager.instance.showPanel("Event_g1_mingpai_wanda",false);
            }
            return;
        }else if(name == "g1_popleInfos")
        {
            closePanel(showOBJ15);
            if (showOBJ15 == null || !showOBJ15.gameObject.activeSelf) {
                showOBJ15 = gameSceneManager.instance.showPanel("Event_g1_popleInfos",false);
            }
            return;
        }else if(name == "g1_chuanzhanrj")
        {
            closePanel(showOBJ16);
            if (showOBJ16 == null || !showOBJ16.gameObject.activeSelf) {
                showOBJ16 = gameSceneManager.instance.showPanel("Event_g1_chuanzhanrj",false);
            }
            return;
            //普通物品
        }else if(name == "g1_shijianbo")
        {
            closePanel(commonOBJ1);
            if (commonOBJ1 == null || !commonOBJ1.gameObject.activeSelf) {
                commonOBJ1 = gameSceneManager.instance.showPanel("Event_g1_shijianbo",false);
            }
            return;
        }else if(name.Contains("g1_shunzi"))
        {
            closePanel(commonOBJ2);
            if (commonOBJ2 == null || !commonOBJ2.gameObject.activeSelf) {
                commonOBJ2 = gameSceneManager.instance.showPanel("Event_g1_shunzi1",false);
            }
            return;
        }else if(name == "g1_tiegou")
        {
            closePanel(commonOBJ3);
            if (commonOBJ3 == null || !commonOBJ3.gameObject.activeSelf) {
                commonOBJ3 = gameSceneManager.instance.showPanel("Event_g1_tiegou",false);
            }
            return;
        }else if(name == "g1_lunjiftuzhi")
        {
            closePanel(commonOBJ4);
            if (commonOBJ4 == null || !commonOBJ4.gameObject.activeSelf) {
                commonOBJ4 = gameSceneManager.instance.showPanel("Event_g1_lunjiftuzhi",false);
            }
            return;
        }
    }
    /// <summary>
    /// Calls gameSceneManager.lastPanel(false,false) once for each of the 22 tracked fields whose
    /// object exists, is active and is not selfobj, so two other open panels give two calls;
    /// Unity's bool conversion treats null and destroyed objects as false.
    /// </summary>
    private void closePanel(GameObject selfobj){
        if (zhiOBJ && zhiOBJ.gameObject.activeSelf && selfobj != zhiOBJ) {
            gameSceneManager.instance.lastPanel(false,false);
        }if (zhi1OBJ && zhi1OBJ.gameObject.activeSelf && selfobj != zhi1OBJ) {
            gameSceneManager.instance.lastPanel(false,false);
        }
        if (showOBJ1 && showOBJ1.gameObject.activeSelf && selfobj != showOBJ1) {
            gameSceneManager.instance.lastPanel(false,false);
        }if (showOBJ2 &&showOBJ2.gameObject.activeSelf  && selfobj!=showOBJ2) {
            gameSceneManager.instance.lastPanel(false,false);
        }if (showOBJ3 && showOBJ3.gameObject.activeSelf && selfobj!=showOBJ3) {
            gameSceneManager.instance.lastPanel(false,false);
        }if (showOBJ4 && showOBJ4.gameObject.activeSelf && selfobj!=showOBJ4) {
            gameSceneManager.instance.lastPanel(false,false);
        }if (showOBJ5 &&showOBJ5.gameObject.activeSelf && selfobj!=showOBJ5) {
            gameSceneManager.instance.lastPanel(false,false);
        }if (showOBJ6 &&showOBJ6.gameObject.activeSelf  && selfobj!=showOBJ6) {
            gameSceneManager.instance.lastPanel(false,false);
        }if (showOBJ7 && showOBJ7.gameObject.activeSelf && selfobj!=showOBJ7) {
            gameSceneManager.instance.lastPanel(false,false);
        }if (showOBJ8 && showOBJ8.gameObject.activeSelf && selfobj!=showOBJ8) {
            gameSceneManager.instance.lastPanel(false,false);
        }if (showOBJ9 && showOBJ9.gameObject.activeSelf &&selfobj!=showOBJ9) {
            gameSceneManager.instance.lastPanel(false,false);
        }if (showOBJ10 && showOBJ10.gameObject.activeSelf && selfobj!=showOBJ10) {
            gameSceneManager.instance.lastPanel(false,false);
        }if (showOBJ11 && showOBJ11.gameObject.activeSelf && selfobj!=showOBJ11) {
            gameSceneManager.instance.lastPanel(false,false);
        }if (showOBJ12 && showOBJ12.gameObject.activeSelf && selfobj!=showOBJ12) {
            gameSceneManager.instance.lastPanel(false,false);
        }if (showOBJ13 && showOBJ13.gameObject.activeSelf && selfobj!=showOBJ13) {
            gameSceneManager.instance.lastPanel(false,false);
        }if (showOBJ14 && showOBJ14.gameObject.activeSelf && selfobj!=showOBJ14) {
            gameSceneManager.instance.lastPanel(false,false);
        }if (showOBJ15 && showOBJ15.gameObject.activeSelf && selfobj!=showOBJ15) {
            gameSceneManager.instance.lastPanel(false,false);
        }if (showOBJ16 && showOBJ16.gameObject.activeSelf && selfobj!=showOBJ16) {
            gameSceneManager.instance.lastPanel(false,false);
        }
        if (commonOBJ1 && commonOBJ1.gameObject.activeSelf && selfobj!=commonOBJ1) {
            gameSceneManager.instance.lastPanel(false,false);
        }if (commonOBJ2 && commonOBJ2.gameObject.activeSelf && selfobj!=commonOBJ2) {
            gameSceneManager.instance.lastPanel(false,false);
        }if (commonOBJ3 &&commonOBJ3.gameObject.activeSelf && selfobj!=commonOBJ3) {
            gameSceneManager.instance.lastPanel(false,false);
        }if (commonOBJ4  && commonOBJ4.gameObject.activeSelf && selfobj!=commonOBJ4) {
            gameSceneManager.instance.lastPanel(false,false);
        }

    }

    /// <summary>
    /// Same close, load-or-reuse pattern as level1Event, for two exact names stored in showOBJ1 and
    /// showOBJ2.
    /// </summary>
    private void doScene8Event(string name)
    {
        if (name=="L3_3_riji") {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf) {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_riji",false);
            }
            return;
            
        }
        if (name=="L3_3_shizijia") {
            closePanel(showOBJ2);
            if (showOBJ2 == null || !showOBJ2.gameObject.activeSelf) {
                showOBJ2 = gameSceneManager.instance.showPanel("Event_shizijia",false);
            }
            return;
        }

    }
    /// <summary>
    /// One-name form of the same pattern, kept in showOBJ1.
    /// </summary>
    private void doScene1Event(string name)
    {
        if (name=="L1_1_ruyuanZM") {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf) {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_ruyuanZM",false);
            }
            return;
        }

    }
    /// <summary>
    /// One-name form of the same pattern, kept in showOBJ1.
    /// </summary>
    private void doScene2Event(string name)
    {
        if (name=="L2_1_tip") {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf) {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_tip",false);
            }
            return;
        }

    }
    /// <summary>
    /// Two exact names, stored in showOBJ1 and showOBJ2.
    /// </summary>
    private void doScene7Event(string name)
    {
        if (name=="L3_bolisuip") {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf) {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_bolisuip",false);
            }
            return;
            
            }
        if (name=="L3_kong") {
            closePanel(showOBJ2);
            if (showOBJ2 == null || !showOBJ2.gameObject.activeSelf) {
                showOBJ2 = gameSceneManager.instance.showPanel("Event_kong",false);
            }
            return;
        }

    }
    /// <summary>
    /// Three exact names, each kept in its own showOBJ field.
    /// </summary>
    private void doScene3Event(string name)
    {
        if (name=="L2_2_book") {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf) {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_book",false);
            }
            return;
            
        }
        if (name=="L2_2_bingli") {
            closePanel(showOBJ2);
            if (showOBJ2 == null || !showOBJ2.gameObject.activeSelf) {
                showOBJ2 = gameSceneManager.instance.showPanel("Event_bingli",false);
            }
            return;
        }
        if (name=="L2_2_xinfeng") {
            closePanel(showOBJ4);
            if (showOBJ4 == null || !showOBJ4.gameObject.activeSelf) {
                showOBJ4 = gameSceneManager.instance.showPanel("Event_xinfen",false);
            }
            return;
        }

    }
    /// <summary>
    /// Three exact names, stored in showOBJ1, showOBJ2 and showOBJ3.
    /// </summary>
    private void doScene4Event(string name)
    {
        if (name=="L2_guanzi") {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf) {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_guanzi",false);
            }
            return;
            
        }
        if (name=="L2_konggz") {
            closePanel(showOBJ2);
            if (showOBJ2 == null || !showOBJ2.gameObject.activeSelf) {
                showOBJ2 = gameSceneManager.instance.showPanel("Event_konggz",false);
            }
            return;
        }
        if (name=="L2_xinjian") {
            closePanel(showOBJ3);
            if (showOBJ3 == null || !showOBJ3.gameObject.activeSelf) {
                showOBJ3 = gameSceneManager.instance.showPanel("Event_xinjian",false);
            }
            return;
        }
    }
    /// <summary>
    /// Matches by substring and sends show every time, including when an open panel is reused.
    /// </summary>
    private void doScene5Event(string name)
    {
        if (name.Contains("L5_suiTie")) {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf) {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_tieSui",false);
            }
            showOBJ1.SendMessage("show");
        }
    }
    /// <summary>
    /// Two exact names, stored in showOBJ1 and showOBJ2.
    /// </summary>
    private void doScene6Event(string name)
    {
        if (name=="L6_suipian") {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf) {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_suizhi",false);
            }
            return;
            
        }
        if (name=="L6_dianhuahaoma") {
            closePanel(showOBJ2);
            if (showOBJ2 == null || !showOBJ2.gameObject.activeSelf) {
                showOBJ2 = gameSceneManager.instance.showPanel("Event_dianhuahaoma",false);
            }
            return;
        }
    }
}
