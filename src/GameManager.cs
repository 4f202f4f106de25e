/*
 * Acts as the game's long-lived controller. It keeps global settings and references to open UI
 * panels in static fields, and wraps PlayerPrefs keys for level progress, gold, tips, bought help
 * pages and finished events. Start keeps the object alive across scene loads, stores two random
 * numbers once, starts the update-file download and schedules the no-network and region timers.
 * Help requests go through the reqHelp variants: they check purchase flags, spend 5 gold, or fall
 * back to the store, first-pay panel or a purchase. Purchase outcomes close the waiting overlay
 * that showWaiting opened. Changes to gold, tips and bought pages reach listeners through three
 * delegate fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using System.Text;
using System;
public class GameManager : MonoBehaviour {
    //发布游戏的ID
    public static string GameID = "625";
    //更多游戏的地址
    public static string MoreGameURL = "http://203.0.113.10/android_google_1/";
    //版本更新的地址
    public static string updataURL = "http://203.0.113.10/android_updata/";
    //更新的apk地址
    public static string updata_apkURL = string.Empty;
    //是不是国内的游戏
    public static bool isChinaAPP = true;
    //当前关卡
    public static int cur_level = 1;
    //最后一关
    public static int Max_level = 1;
    //切换场景的过程时间
    public static float sceneAnimTime = 0.6f;
    //当前场景编号
    public static int cur_scene = 1;
    //小游戏 URL
    public static string xiaoGame = string.Empty;
    //显示小游戏砸金蛋按钮
    public static bool showGoToGameBtn = true;
    //显示首页退出按钮
    public static bool has_home_exit_btn = true;
    //是否有广告
    public static bool has_ADS = true;
    /// <summary>
    /// Backing field for the singleton. Only GetInstance assigns it, creating a new GameObject
    /// carrying this component the first time it finds the field null.
    /// </summary>
    private static GameManager instance;

    /// <summary>
    /// These static panel references act as open-panel guards: most show methods load a new panel
    /// only while the matching field is null. messageShowObj is shared by both message-box methods,
    /// so only one box of either kind can be up at a time.
    /// </summary>
    public static GameObject helpPanelOBJ;
    public static GameObject waitingPanel;
    public static GameObject talkPanelOBJ;
    public static GameObject SelePanelOBJ;
    public static GameObject tipPanelOBJ;
    public static GameObject NoNetPanelOBJ;
    public static GameObject messageShowObj;
    /// <summary>
    /// The three change delegates are combined and removed through the AddEvent_/DeleEvent_ methods
    /// below. They are invoked only after a null check, so having no subscribers is fine.
    /// </summary>
    public GoldChangeCall goldChangeCall;
    public delegate void GoldChangeCall();

    public TipsCountChange tipsCountChange;
    public delegate void TipsCountChange();
    public BuyPageCountChange buyPageCountChange;
    public delegate void BuyPageCountChange();
    public static GameObject BuyTip;

    public static bool storeInitOk;
    public static bool isDbug;
    public static bool playVideo;
    //本游戏的小游戏控件
    public static Transform xiaoGameTR;
    //定时显示广告的定时器ID
    int TimerID;
    //定时显示网络无连接
    int NetTimeId;
    //显示购买提示
    int showBuyTipCount;
    //显示更新事件的次数
    int showUpdataCount;
    //记录购买了那几页提示
    public List<bool> hasOverPage;
    //记录已经购买的页数
    public List<int> buyPageCount;
    //帮助的最大页数
    public int HelpMaxPage;
    /// <summary>
    /// Assigned in Start. BuyAD, exit, BuyProduct, buyHelp and buyAllHelp all call through it, so
    /// they depend on Start having run first.
    /// </summary>
    public static PayManager payManager;

    /// <summary>
    /// Incremented only by showFristPay. reqHelp loads the same first-pay prefab without counting
    /// it.
    /// </summary>
    public int showCount_fristPayPanel = 0;

    void Start()
    {
        //读取广告
        ADManager adManager = GetInstance<ADManager>.Instance();
        payManager = GetInstance<PayManager>.Instance();
        //设置30帧
        Application.targetFrameRate = 30;
        // Keeping this object across scene loads lets coroutines started on it, such as
        // UploadConfig and closeCoro, continue after loadLevel switches scenes.
        DontDestroyOnLoad(this.gameObject);
        TDGManager.GetInstance();
        // -1 marks "never stored", so each random number is drawn only on the first launch and
        // read back from PlayerPrefs afterwards.
        int numb = PlayerPrefs.GetInt("rundom_numb", -1);
        int numb_1 = PlayerPrefs.GetInt("rundom_numb_1", -1);
        if (numb == -1)
        {//保存随机数
            // The integer Random.Range excludes its upper bound, so numb is 0 to 3 and numb_1
            // (below) is 0 to 4.
            numb = UnityEngine.Random.Range(0, 4);
            PlayerPrefs.SetInt("rundom_numb", numb);
        }
        if (numb_1 == -1)
        {//保存随机数
            numb_1 = UnityEngine.Random.Range(0, 5);
            PlayerPrefs.SetInt("rundom_numb_1", numb_1);
        }
        StartCoroutine(UploadConfig());
        // The returned id is kept so showNoNetPanel can ignore callbacks that carry any other
        // timer id.
        NetTimeId = timerManager.GetInstance().addTimer(1.0f, 1.0f, showNoNetPanel);
        // A zero-delay timer, so the region check runs through timerManager's callback rather than
        // directly inside Start.
        timerManager.GetInstance().addTimer(0, showChinaPanel);
    }

    void Update()
    {
    }
    /// <summary>
    /// Lazily creates a fresh GameObject named "GameManager" with this component the first time it
    /// is called. Later calls return the same component.
    /// </summary>
    public static GameManager GetInstance()
    {
        if (instance == null)
        {
            GameObject gameObject = new GameObject();
            gameObject.name = "GameManager";
            instance = gameObject.AddComponent(typeof(GameManager)) as GameManager;
        }
        return instance;
    }
    public int setHelpMaxPage(int level)
    {
        // Only level 1 sets a page count. For any other level HelpMaxPage keeps its previous
        // value, which is 0 on an instance that has never handled level 1, so the page lists built
        // from it come out empty.
        if (level == 1)
        {
            HelpMaxPage = 75;
        }
        return HelpMaxPage;
    }
    /// <summary>
    /// A stored firstPay of 0 means the panel may still be shown. It is parented under
    /// uiManager.instance, so that instance must exist when this is called.
    /// </summary>
    public void showFristPay()
    {
        if (PlayerPrefs.GetInt("firstPay", 0) == 0)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/FirstPayPanel", uiManager.instance.transform);
            showCount_fristPayPanel++;
        }
    }
    public void setHaveOverPage()
    {
        setHelpMaxPage(cur_level);
        hasOverPage = new List<bool>();
        for (int i = 0; i < HelpMaxPage; i++)
        {
            // One bool per help page, keyed level first and then the 1-based page. For example,
            // level 1 page 3 reads "PageOpOver1_3", while the purchase key for the same page is
            // "Tips3_1".
            if (PlayerPrefs.GetInt("PageOpOver" + cur_level + "_" + (i + 1), 0) == 1)
            {
                hasOverPage.Add(true);
            }
            else
            {
                hasOverPage.Add(false);
            }
        }
    }
    /// <summary>
    /// Rebuilds the list of bought help pages as 1-based page numbers, then notifies
    /// buyPageCountChange listeners.
    /// </summary>
    public void SetbuyPageCount()
    {
        setHelpMaxPage(cur_level);
        buyPageCount = new List<int>();
        for (int i = 0; i < HelpMaxPage; i++)
        {
            // The two all-tips checks do not depend on i, so when either one is set, every page
            // from 1 to HelpMaxPage is added.
            if (PlayerPrefs.GetInt("Tips" + (i + 1) + "_" + cur_level, 0) == 1 || GameManager.GetInstance().GetAllTip_allGame() || GameManager.GetInstance().GetAllTips(cur_level))
            {
                buyPageCount.Add(i + 1);
            }
        }
        print("已经买的页数为---" + buyPageCount.Count);
        if (buyPageCountChange != null)
        {
            buyPageCountChange();
        }
    }
    /// <summary>
    /// 添加金币购买事件
    /// </summary>
    /// <param name="cb"></param>
    public void AddEvent_gold(GoldChangeCall cb)
    {
        // Delegate combination means adding the same callback twice makes it run twice per change.
        // Removing it takes one instance off.
        goldChangeCall += cb;
    }
    /// <summary>
    /// 添加金币购买事件
    /// </summary>
    /// <param name="cb"></param>
    public void DeleEvent_gold(GoldChangeCall cb)
    {
        goldChangeCall -= cb;
    }
    /// <summary>
    /// 提示增加事件
    /// </summary>
    /// <param name="cb"></param>
    public void AddEvent_tip(TipsCountChange cb)
    {
        tipsCountChange += cb;
    }
    /// <summary>
    /// 提示增加事件
    /// </summary>
    /// <param name="cb"></param>
    public void DeleEvent_tip(TipsCountChange cb)
    {
        tipsCountChange -= cb;
    }
    public void AddEvent_buyPage(BuyPageCountChange cb)
    {
        buyPageCountChange += cb;
    }
    public void DeleEvent_buyPage(BuyPageCountChange cb)
    {
        buyPageCountChange -= cb;
    }
    /// <summary>
    /// 显示广告
    /// </summary>
    public void showSDPanel()
    {
        // Like most panel methods here, this resolves the parent with
        // GameObject.Find("Canvas_ui/Root"). If that object is not active in the current scene,
        // Find returns null and the .transform access throws.
        PanelManager.GetInstance().LoadOther("Prefabs/public/ADPanel", GameObject.Find("Canvas_ui/Root").transform);
    }
    /// <summary>
    /// 显示语音界面
    /// </summary>
    public void showVoicePanel()
    {
        PanelManager.GetInstance().LoadOther("Prefabs/public/voicePanel", GameObject.Find("Canvas_ui/Root").transform);
    }
    /// <summary>
    /// 去评价页面
    /// </summary>
    public void goPJPanel()
    {
        goToPJ();
    }
    /// <summary>
    /// 回到首页
    /// </summary>
    public void goHome()
    {
        // Uses the same "loading" scene as loadLevel but sets the static cur_level to 122. The
        // saved curLevel preference is left unchanged.
        cur_level = 122;
        Application.LoadLevelAsync("loading");
    }
    /// <summary>
    /// 定时显示连接网络说明，什么时候连接了什么时候为空
    /// </summary>
    void showNoNetPanel(int id, System.Object obj)
    {
        // The timer callback is shared by id, so only the no-network timer created in Start gets
        // past this check.
        if (id != NetTimeId)
        {
            return;
        }
        // The panel is loaded only while offline and no earlier no-network panel is still
        // referenced. A new one can appear only after NoNetPanelOBJ becomes null again.
        if (!IsConentNet() && NoNetPanelOBJ == null)
        {
            NoNetPanelOBJ = PanelManager.GetInstance().LoadOther("Prefabs/public/NoNetPanel", GameObject.Find("Canvas_ui/Root").transform) as GameObject;
        }
    }
    /// <summary>
    /// 游戏显示错误提示
    /// </summary>
    public void showMessage(string tatil, string message)
    {
        // If a message box is already referenced, this call is dropped and its title and message
        // are not shown.
        if (messageShowObj == null)
        {
            messageShowObj = PanelManager.GetInstance().LoadOther("Prefabs/public/messageBox", GameObject.Find("Canvas_ui/Root").transform) as GameObject;
            messageShowObj.GetComponent<messageShow>().showMessage(tatil, message);
        }
    }
    /// <summary>
    /// 显示提示框
    /// </summary>
    /// <param name="tatil">标题</param>
    /// <param name="message">内容</param>
    /// <param name="btnText">按钮文字</param>
    /// <param name="cb">回调</param>
    public void showMessageHaveCB(string tatil, string message, string btnText, Action cb)
    {
        // Uses the same messageShowObj guard as showMessage, so a plain message box that is still
        // open also blocks this one.
        if (messageShowObj == null)
        {
            messageShowObj = PanelManager.GetInstance().LoadOther("Prefabs/public/messageBoxHaveCB", GameObject.Find("Canvas_ui/Root").transform) as GameObject;
            messageShowObj.GetComponent<messageBoxHaveCB>().showMessage(tatil, message, btnText, cb);
        }
    }
    /// <summary>
    /// 检测是不是有更新
    /// </summary>
    IEnumerator UploadConfig()
    {
        //请求更新地址
        String random = System.DateTime.Now.ToString("yyyyMMddHHmmss");
        // The timestamp makes each request URL different, which keeps a cached copy of the text
        // file from being returned.
        WWW www = new WWW(updataURL + "/" + GameID + ".txt?v=" + random);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            print(www.error);
        }
        else
        {
            var itemArray = www.text.Split(new char[] { '\n' });
            updata_apkURL = itemArray[1].Trim();
        }
    }
    /// <summary>
    /// 是不是设置国区
    /// </summary>
    void showChinaPanel(int id, System.Object obj)
    {
        // The result is written to isInChina on every launch, while the region panel itself is
        // shown only when checkInChina passes.
        if (checkInChina())
        {
            PlayerPrefs.SetInt("isInChina", 1);
            showInChina();
        }
        else
        {
            PlayerPrefs.SetInt("isInChina", 0);
        }
    }
    void showInChina()
    {
        //显示国区信息
        PanelManager.GetInstance().LoadOther("Prefabs/public/gotoChina", GameObject.Find("Canvas_ui/Root").transform);
    }
    /// <summary>
    /// Passes only while hasInit is still 0 and the system language is Chinese or Simplified
    /// Chinese. Nothing in this class sets hasInit.
    /// </summary>
    bool checkInChina()
    {
        if (PlayerPrefs.GetInt("hasInit", 0) == 0 && (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// 是否连接了网络
    /// </summary>
    /// <returns></returns>
    bool IsConentNet()
    {
        // Only NotReachable counts as offline. Any carrier or local-network reachability counts as
        // connected, even if no server can be reached.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// 是否看过视频并且评价过
    /// </summary>
    public static bool CanShowFirstTip()
    {
        // True only when both the video-watched flag and the rating flag are stored as exactly 1.
        int LookVedioOver = PlayerPrefs.GetInt("lookVedio", 0);
        int GoPJOver = PlayerPrefs.GetInt("hasPJ", 0);
        if (LookVedioOver == 1 && GoPJOver == 1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 判断攻略有没有买
    /// </summary>
    public void showBuyTip()
    {
        // This checks the all-tips flag of level 1, whatever the current level is.
        if (GetInstance().GetAllTips(1))
        {
            return;
        }
        // showBuyTipCount is a plain field, not a preference, so the buy tip shows at most twice
        // per GameManager lifetime, and only while no earlier BuyTip is referenced.
        if (BuyTip == null && showBuyTipCount < 2)
        {
            showBuyTipCount++;
            BuyTip = PanelManager.GetInstance().LoadOther("Prefabs/public/BuyTip", GameObject.Find("Canvas_ui/Root").transform) as GameObject;
        }
    }

    /// <summary>
    /// 获取设置的emblem编号
    /// </summary>
    public string GetCurSceneTX()
    {
        // The key comes from the saved curLevel preference, not the static cur_level, so
        // "curSceneTX_3" is used while the saved level is 3.
        return PlayerPrefs.GetString("curSceneTX_" + GetCurLevel(), string.Empty);
    }
    /// <summary>
    /// 设置当前场景编号
    /// </summary>
    /// <param name="numb"></param>
    public void SetCurSceneTX(string numb)
    {
        PlayerPrefs.SetString("curSceneTX_" + GetCurLevel(), numb);
    }
    /// <summary>
    /// 获取当前场景编号
    /// </summary>
    public int GetCurScene()
    {
        // Defaults to scene 27 for a level with nothing stored yet.
        return PlayerPrefs.GetInt("curScene_" + GetCurLevel(), 27);
    }
    /// <summary>
    /// 设置当前场景编号
    /// </summary>
    /// <param name="numb"></param>
    public void SetCurScene(int numb)
    {
        PlayerPrefs.SetInt("curScene_" + GetCurLevel(), numb);
    }
    /// <summary>
    /// 获取设置的关卡
    /// </summary>
    public int GetCurLevel()
    {
        // The saved level can differ from the static cur_level. loadLevel writes both, but goHome
        // changes only the static one.
        return PlayerPrefs.GetInt("curLevel", 1);
    }
    /// <summary>
    /// 设置关卡
    /// </summary>
    /// <param name="level"></param>
    public void SetCurLevel(int level)
    {
        PlayerPrefs.SetInt("curLevel", level);
    }

    /// <summary>
    /// The pass flags are only ever set to 1 here and are never cleared by this class.
    /// </summary>
    public int GetIsPassOver()
    {
        return PlayerPrefs.GetInt("IsPassOver", 0);
    }
    public void SetIsPassOver()
    {
        PlayerPrefs.SetInt("IsPassOver", 1);
    }
    public int GetIsPassOver_7()
    {
        return PlayerPrefs.GetInt("IsPassOver_7", 0);
    }
    public void SetIsPassOver_7()
    {
        PlayerPrefs.SetInt("IsPassOver_7", 1);
    }

    /// <summary>
    /// Closes the PanelManager waiting view even when no level-select panel is open to unlock.
    /// </summary>
    public void BuylevelUnlock()
    {
        if (seleLevelPanel.instance != null)
        {
            seleLevelPanel.instance.Unlock();
        }
        PanelManager.GetInstance().closeWaiting();
    }
    /// <summary>
    /// 加载下个关卡
    /// </summary>
    /// <param name="level">跳转</param>
    public static void passLevel(int level)
    {
        // The unlocked level is always cur_level + 1, independent of the argument. With cur_level
        // 4, passLevel(6) unlocks 5 and then loads 6.
        UnlockLevel(cur_level + 1);
        GetInstance().loadLevel(level);
    }
    /// <summary>
    /// 加载下个关卡
    /// </summary>
    /// <param name="level">跳转</param>
    public static void passLevel_sly3(int level)
    {
        // Unlocks cur_level + 1 and loads the "Passloading" scene. Neither cur_level nor the saved
        // level changes.
        UnlockLevel(cur_level + 1);
        Application.LoadLevelAsync("Passloading");
    }
    public void loadLevel(int level)
    {
        // With Max_level at 1, every load of level 2 or higher sets IsPassOver. For example,
        // loadLevel(2) sets the flag, then stores 2 as the current level.
        if (level > Max_level)
        {//已经叫最大关了
            SetIsPassOver();
        }
        cur_level = level;
        SetCurLevel(cur_level);
        Application.LoadLevelAsync("loading");
    }
    public void loadOver()
    {
    }
    /// <summary>
    /// 更新广告展示的时间，游戏时要用
    /// </summary>
    public void upDataADTime()
    {
        // Zero means "no ad timer". Cancelling the previous timer first keeps a single 240-second
        // ad timer alive, and showNextAD ignores any other id.
        if (TimerID != 0)
        {
            timerManager.GetInstance().cancelTimer(TimerID);
        }
        TimerID = timerManager.GetInstance().addTimer(240.0f, 240.0f, showNextAD);
    }
    /// <summary>
    /// 从关卡回到主页
    /// </summary>
    public void levelGameScene()
    {
        // Resetting to 0 keeps upDataADTime from cancelling a timer id that no longer exists.
        if (TimerID != 0)
        {
            timerManager.GetInstance().cancelTimer(TimerID);
            TimerID = 0;
        }
    }
    /// <summary>
    /// 定时显示插屏广告
    /// </summary>
    void showNextAD(int id, System.Object obj)
    {
        if (id != TimerID)
        {
            return;
        }
        // Interstitials are shown only while a game scene manager exists, so the timer firing on
        // other screens shows nothing.
        if (gameSceneManager.instance == null)
        {
            return;
        }
        GetInstance<ADManager>.Instance().showInter();
    }
    IEnumerator requestNextAD()
    {
        yield return new WaitForSeconds(10.0f);
    }
    public void clear()
    {
        int passLevel = PlayerPrefs.GetInt("curPassLevel", 0);
        // Progress advances only one level at a time. With curPassLevel 3, a cur_level of 4 stores
        // 4, while a cur_level of 6 leaves it at 3.
        if (passLevel + 1 == cur_level)
        {
            PlayerPrefs.SetInt("curPassLevel", cur_level);
        }
    }
    public void heidAD()
    {
    }
    public void showHeidAD()
    {
    }
    /// <summary>
    /// The "as Sprite" cast returns null when nothing is found at the Resources path or the asset
    /// is not a Sprite.
    /// </summary>
    public Sprite loadUISprite(string path)
    {
        return Resources.Load(path, typeof(Sprite)) as Sprite;
    }
    public Sprite loadUISpriteByCruLevel(string name)
    {
        // Looks in a folder named after the static level number: cur_level 3 with name "bg" loads
        // "3/bg".
        return Resources.Load(cur_level + "/" + name, typeof(Sprite)) as Sprite;
    }
    #region 购买相关
    /// <summary>
    /// Reads the same hasPJ key that SetPJState writes and CanShowFirstTip checks.
    /// </summary>
    public static bool GetPJState()
    {//已经评价过了
        int ispj = PlayerPrefs.GetInt("hasPJ", 0);
        if (ispj == 1)
        {
            return true;
        }
        return false;
    }
    public static void BuyAD()
    {
        // The waiting overlay closes by itself after 30 seconds unless something closes it
        // earlier.
        GetInstance().showWaiting(30);
        payManager.Buyproduct("kbyl_ads");
    }
    public void exit()
    {
        payManager.exit();
    }
    /// <summary>
    /// 设置已经评价过了
    /// </summary>
    public static void SetPJState()
    {
        PlayerPrefs.SetInt("hasPJ", 1);
    }
    /// <summary>
    /// 获取关卡是否已经解锁
    /// </summary>
    /// <returns></returns>
    public static int GetLevelState(int level)
    {
        // Returns the raw stored int, 1 after UnlockLevel and 0 when the level was never unlocked.
        return PlayerPrefs.GetInt("levelUnlock" + level, 0);
    }
    /// <summary>
    /// 解锁关卡的某些功能
    /// </summary>
    /// <param name="level"></param>
    public static void UnlockLevel(int level)
    {
        PlayerPrefs.SetInt("levelUnlock" + level, 1);
    }
    /// <summary>
    /// 提示全部买了,信号小就不 买了
    /// </summary>
    /// <returns></returns>
    public bool GetAllTips(int level)
    {
        // A per-level key, "allTips" plus the level number. It is separate from the game-wide
        // "allTip" key read by GetAllTip_allGame.
        int allTipsOK = PlayerPrefs.GetInt("allTips" + level, 0);
        if (allTipsOK == 1)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 广告购买成功
    /// </summary>
    public void RestoreAds()
    {
        // Stores the ad-free flag before hiding the ad background through deleADS.
        PanelManager.GetInstance().closeWaiting();
        PlayerPrefs.SetInt("ads", 1);
        deleADS();
    }
    /// <summary>
    /// 隐藏ADS
    /// </summary>
    public void deleADS()
    {
        // The ad background is hidden only if the home UI manager exists. Otherwise only the
        // waiting view closes.
        PanelManager.GetInstance().closeWaiting();
        if (uiManager.instance != null)
        {//首页界面加载成功了，隐藏广告
            uiManager.instance.HeidADBG();
        }
    }
    /// <summary>
    /// 提示全部买了,信号小就不 买了
    /// </summary>
    /// <returns></returns>
    public bool GetFristTips(int level)
    {
        // Reads the same "Tips1_<level>" key that the gold path in the reqHelp methods writes, and
        // that GetLevelTips(level, 1) reads.
        int tip1OK;
        if (level == 1)
        {//怕有些人已经买了的 还是生效
            // For level 1 a missing key defaults to 1, so its first help page counts as owned
            // unless 0 was stored explicitly.
            tip1OK = PlayerPrefs.GetInt("Tips1_" + level, 1);
        }
        else {
            tip1OK = PlayerPrefs.GetInt("Tips1_" + level, 0);
        }
        if (tip1OK == 1)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 判断所有关有没 有买
    /// </summary>
    /// <returns></returns>
    public bool GetAllTip_allGame()
    {
        int getAll = PlayerPrefs.GetInt("allTip", 0);
        if (getAll == 1)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 检查说明是不是已经免费看过了
    /// </summary>
    /// <param name="level">当前关卡</param>
    /// <param name="page">说明的页数</param>
    /// <returns></returns>
    public bool GetLevelTips(int level, int page)
    {
        // Key format is page first, then level: page 2 of level 5 reads "Tips2_5".
        int tips = PlayerPrefs.GetInt("Tips" + page + "_" + level, 0);
        if (tips == 1)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 游戏的帮助逻辑，优先级：已购买>首次免费>金币兑换>商店
    /// </summary>
    public void reqHelp12()
    {
        // Uses the static cur_level, whereas buyHelp prices the purchase by the saved GetCurLevel
        // value.
        int level = cur_level;

        // Any of the three ownership flags opens the help panel, and only if none is already
        // referenced.
        if (GetAllTips(level) || GetFristTips(level) || GetAllTip_allGame())
        {
            if (helpPanelOBJ == null)
            {
                helpPanelOBJ = PanelManager.GetInstance().LoadOther("help/helpPanel", GameObject.Find("Canvas_ui/Root").transform) as GameObject;
            }
        }
        else
        {
            // Spending needs at least 5 gold. Gold defaults to 20, so a new player can pay for
            // four first pages.
            if (getGoldCount() >= 5)
            {
                // The reduced amount is written directly. With 12 gold it stores 7; addGold then
                // refreshes the display from the stored value and notifies gold listeners.
                int cur_gold = getGoldCount() - 5;
                PlayerPrefs.SetInt("goldCount", cur_gold);
                addGold(cur_gold);
                PlayerPrefs.SetInt("Tips1_" + level, 1);
                // After the first-page flag is written, the call into reqHelp passes GetFristTips
                // and opens the panel, so this does not recurse again.
                reqHelp();
            }
            else
            {
                print("123123123");
                showStore();
            }
        }
    }
    /// <summary>
    /// 跳转到帮助面板
    /// </summary>
    public void reqHelp()
    {
        print(2);
        // Same flow as reqHelp12 except for the fallback: without enough gold it shows the
        // first-pay panel while firstPay is 0, and the store afterwards.
        int level = cur_level;
        if (GetAllTips(level) || GetFristTips(level) || GetAllTip_allGame())
        {
            if (helpPanelOBJ == null)
            {
                helpPanelOBJ = PanelManager.GetInstance().LoadOther("help/helpPanel", GameObject.Find("Canvas_ui/Root").transform) as GameObject;
            }
        }
        else
        {
            if (getGoldCount() >= 5)
            {
                int cur_gold = getGoldCount() - 5;
                PlayerPrefs.SetInt("goldCount", cur_gold);
                addGold(cur_gold);
                PlayerPrefs.SetInt("Tips1_" + level, 1);
                reqHelp();
            }
            else
            {
                print("123123123");
                ///显示首次充值
                if (PlayerPrefs.GetInt("firstPay", 0) == 0)
                {
                    // This first-pay panel goes under uiManager.instance and does not increment
                    // showCount_fristPayPanel.
                    PanelManager.GetInstance().LoadOther("Prefabs/public/FirstPayPanel", uiManager.instance.transform);
                }
                else
                {
                    GetInstance().showStore();
                }
            }
        }
    }
    public void reqHelp11()
    {
        // Unlike the other two variants, this one ignores the game-wide all-tips flag.
        if (GetAllTips(cur_level) || GetFristTips(cur_level))
        {
            if (helpPanelOBJ == null)
            {
                helpPanelOBJ = PanelManager.GetInstance().LoadOther("help/helpPanel", GameObject.Find("Canvas_ui/Root").transform) as GameObject;
            }
        }
        else
        {
            if (getGoldCount() >= 5)
            {
                int cur_gold = getGoldCount() - 5;
                PlayerPrefs.SetInt("goldCount", cur_gold);
                addGold(cur_gold);
                PlayerPrefs.SetInt("Tips1_" + cur_level, 1);
                reqHelp();
            }
            else
            {
                // With under 5 gold this starts a real purchase for the level's help instead of
                // opening the store.
                buyHelp();
            }
        }
    }
    public void showStore()
    {
        // Opens a new store panel on every call, with no open-panel guard.
        PanelManager.GetInstance().LoadOther("Prefabs/public/storePanel", GameObject.Find("Canvas_ui/Root").transform);
    }
    public void BuyProduct(string productName)
    {
        // The waiting overlay opened here closes after 10 seconds unless a purchase result closes
        // it first.
        GetInstance().showWaiting(10);
        payManager.Buyproduct(productName);
    }
    /// <summary>
    /// 购买当前关卡的帮助
    /// </summary>
    public void buyHelp()
    {
        GetInstance().showWaiting(10);

        print(GameManager.GetInstance().GetCurLevel());
        // The product name comes from PayManager.GetProductName for the saved level.
        payManager.Buyproduct(PayManager.GetProductName(GameManager.GetInstance().GetCurLevel()));
    }
    public void buyAllHelp()
    {
        GetInstance().showWaiting(10);
        payManager.Buyproduct(
            "1"
            );
    }

    public void Failed()
    {
        // Closes both waiting views, the one PanelManager tracks and the overlay this class
        // created in showWaiting.
        GetInstance().closeWaiting();
        closeWaiting_();
    }
    public void Buyhelp()
    {
        GetInstance().closeWaiting();
        // Running reqHelp again opens the help panel only if the purchase has already stored an
        // ownership flag. Otherwise it falls back to gold or the store again.
        reqHelp();
    }
    public int getGoldCount()
    {
        // A player with no stored gold starts with 20.
        return PlayerPrefs.GetInt("goldCount", 20);
    }
    public void setGoldCount(int addCount)
    {
        int cur_count = PlayerPrefs.GetInt("goldCount", 20);
        // Adds the argument to the stored total: 20 plus 15 stores 35. A negative argument
        // subtracts, and nothing stops the total from going below zero.
        cur_count = addCount + cur_count;
        PlayerPrefs.SetInt("goldCount", cur_count);
        // addGold refreshes the in-game text and notifies gold listeners. The home panel is
        // refreshed separately below.
        addGold(getGoldCount());
        if (homePanel.instance != null)
        {
            homePanel.instance.upDataGold();
        }
    }
    //获取当前提示数目
    public int getTipsCount()
    {
        // Defaults to 2 tips when nothing is stored.
        return PlayerPrefs.GetInt("TipsCount", 2);
    }
    //修改当前提示数目，AddCount可以为负
    public void ChangeTipsCount(int addCount)
    {
        // No clamping: 2 plus -3 stores -1, and listeners are notified either way.
        int cur_count = PlayerPrefs.GetInt("TipsCount", 2);
        cur_count = addCount + cur_count;
        PlayerPrefs.SetInt("TipsCount", cur_count);
        if (tipsCountChange != null)
        {
            tipsCountChange();
        }
    }
    public void addGold(int gold)
    {
        // The in-game gold text is updated only for a non-zero level inside a game scene. It reads
        // getGoldCount and depends on that exact hierarchy path existing.
        if (cur_level != 0)
        {
            if (gameSceneManager.instance != null)
            {//游戏里需要刷新金币数目
                GameObject.Find("Canvas_ui/Root/uiPanel/mask/root/Button_Gold/Text").GetComponent<Text>().text = "X" + GetInstance().getGoldCount();
            }
        }
        // Closing the waiting view here means every gold change also ends any pending waiting
        // indicator.
        PanelManager.GetInstance().closeWaiting();
        if (goldChangeCall != null)
        {
            goldChangeCall();
        }
    }
    /// <summary>
    /// Closes both waiting views: PanelManager's and this class's overlay.
    /// </summary>
    public void closeWaiting()
    {
        PanelManager.GetInstance().closeWaiting();
        closeWaiting_();
    }
    public void showWaiting(int second)
    {
        // In the macOS editor no overlay is created, so the following close calls find nothing to
        // destroy.
        if (Application.platform == RuntimePlatform.OSXEditor)
        {
            return;
        }
        // Any earlier overlay is destroyed first, so at most one waiting overlay from this method
        // exists at a time.
        closeWaiting_();
        GameObject Prefabs = Resources.Load("Prefabs/public/waiting") as GameObject;
        Prefabs = GameObject.Instantiate(Prefabs);
        // The overlay goes under "Canvas_scene" when neither the game scene nor level select is
        // active. Otherwise it goes under "Canvas_ui/Root".
        if (gameSceneManager.instance == null && seleLevelPanel.instance == null)
        {
            Prefabs.transform.SetParent(GameObject.Find("Canvas_scene").transform, false);
        }
        else
        {
            Prefabs.transform.SetParent(GameObject.Find("Canvas_ui/Root").transform, false);
        }
        Prefabs.gameObject.SetActive(true);
        waitingPanel = Prefabs;
        // A second of 0 leaves the overlay up until closeWaiting_ runs.
        if (second != 0)
        {
            // Any non-zero second schedules an automatic close after that many seconds.
            StartCoroutine(closeCoro(second));
        }
    }
    /// <summary>
    /// 关闭等待页面
    /// </summary>
    public void closeWaiting_()
    {
        // Safe to call when no overlay exists: the null check skips the Destroy.
        if (waitingPanel != null)
        {
            GameObject.Destroy(waitingPanel);
            waitingPanel = null;
        }
    }
    public static int GetStep(int avatarType)
    {
        // One step counter per avatar type, starting at 1 when nothing is stored.
        return PlayerPrefs.GetInt("step" + avatarType, 1);
    }
    public static void SetStep(int count, int avatarType)
    {
        PlayerPrefs.SetInt("step" + avatarType, count);
    }
    /// <summary>
    /// 对话用
    /// </summary>
    public void showTip(int id)
    {
        // Both showTip overloads share tipPanelOBJ. A panel of the other kind is destroyed first,
        // so the prefab matching this overload gets loaded.
        if (tipPanelOBJ != null && tipPanelOBJ.GetComponent<showTipPanel>() == null)
        {
            GameObject.Destroy(tipPanelOBJ);
            tipPanelOBJ = null;
        }
        if (tipPanelOBJ == null)
        {
            tipPanelOBJ = PanelManager.GetInstance().LoadOther("Prefabs/public/tipPanel", GameObject.Find("Canvas_ui/Root").transform) as GameObject;
        }
        // An existing panel of the right kind is reused, so a new talk id replaces what it shows
        // instead of stacking a second panel.
        tipPanelOBJ.GetComponent<showTipPanel>().showTalk(id);
    }
    public void showTip(int id,float showTime,showTipPanel_new.OverCallback cb = null)
    {
        // Same reuse rule as the one-argument overload, but it keeps a showTipPanel_new panel and
        // passes the display time and optional completion callback to it.
        if (tipPanelOBJ != null && tipPanelOBJ.GetComponent<showTipPanel_new>() == null)
        {
            GameObject.Destroy(tipPanelOBJ);
            tipPanelOBJ = null;
        }
        if (tipPanelOBJ == null)
        {
            tipPanelOBJ = PanelManager.GetInstance().LoadOther("Prefabs/public/tipPanel_new", GameObject.Find("Canvas_ui/Root").transform) as GameObject;
        }
        tipPanelOBJ.GetComponent<showTipPanel_new>().showTalk(id, showTime, cb);
    }
    public static void SetPassLevel(int level)
    {
        // Stored as 1 and read back as a bool by GetPassLevel. This class never clears it.
        PlayerPrefs.SetInt("isPassLevel" + level, 1);
    }
    public static bool GetPassLevel(int level)
    {
        int passLevel = PlayerPrefs.GetInt("isPassLevel" + level, 0);
        if (passLevel == 1)
        {
            return true;
        }
        return false;
    }
    public delegate void talkOverCallback();
    /// <summary>
    /// 对话游戏里的
    /// </summary>
    public void showTalk(int id, readMessagePanel.talkOverCallback CB = null, string root = "Canvas_scene/PanelRoot")
    {
        // On the Windows standalone player no talk panel appears: the callback runs at once, as if
        // the talk had finished.
        if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            if (CB != null)
            {
                CB();
            }
            return;
        }
        // A talk panel that is still open is closed before a new one loads, so only one exists at
        // a time.
        if (talkPanelOBJ != null)
        {
            talkPanelOBJ.GetComponent<readMessagePanel>().close();
            talkPanelOBJ = null;
        }
        // root is a hierarchy path for GameObject.Find, so it must name an active object in the
        // current scene.
        talkPanelOBJ = PanelManager.GetInstance().LoadOther("Prefabs/public/talkPanel", GameObject.Find(root).transform) as GameObject;
        talkPanelOBJ.GetComponent<readMessagePanel>().showTalk(id, CB);
    }
    /// <summary>
    /// 对话上级场景里的
    /// </summary>
    public void showSele(int id, readSeleInfoPanel.seleOverCallback CB = null)
    {
        // There is no open-panel guard: every call loads another selection panel and overwrites
        // SelePanelOBJ.
        SelePanelOBJ = PanelManager.GetInstance().LoadOther("Prefabs/public/selePanel", GameObject.Find("Canvas_scene/PanelRoot").transform) as GameObject;
        SelePanelOBJ.GetComponent<readSeleInfoPanel>().showTalk(id, CB);
    }
    /// <summary>
    /// 当前游戏需要更新了
    /// </summary>
    public void showUpdataSJ()
    {
        // The counter lives in a field, so the video plays on every second call within one
        // GameManager lifetime: calls 2 and 4 play it, calls 1 and 3 do not.
        showUpdataCount++;
        PanelManager.GetInstance().LoadOther("Prefabs/public/UpdataSJ", GameObject.Find("Canvas_ui/Root").transform);
        //每显示两次播放一次视频
        if (showUpdataCount == 2)
        {
            showUpdataCount = 0;
            GetInstance<YunbuAD>.Instance().PlayNorVideo("UPDATA_EVENT");
        }
    }
    public void showSelep(int id, float time)
    {
        PanelManager.GetInstance().LoadOther("Prefabs/public/sleepPanel", GameObject.Find("Canvas_ui/Root").transform);
        // The id travels as the timer's object argument and is cast back to int in showTipOBJ when
        // the delay ends.
        timerManager.GetInstance().addTimer(time, showTipOBJ, id);
    }
    /// <summary>
    /// Any callback given by this timer shows the tip whose id was passed as the object.
    /// </summary>
    void showTipOBJ(int id, System.Object obj)
    {
        showTip((int)obj);
    }
    /// <summary>
    /// The wait is in seconds of scaled game time, and the coroutine closes whichever overlay
    /// waitingPanel refers to when it ends.
    /// </summary>
    IEnumerator closeCoro(int second)
    {
        yield return new WaitForSeconds(second);
        closeWaiting_();
    }
    public void goToWB()
    {
        // Opens an external web page through the platform's URL handler.
        Application.OpenURL("http://weibo.com/example_studio");
    }
    public void goToPJ()
    {
        // Chooses the rating destination by the isChinaAPP flag: a web page for the domestic
        // build, a store URI otherwise.
        if (isChinaAPP)
        {//国内的APP
            Application.OpenURL("http://www.studio.example");
        }
        else
        {
            Application.OpenURL("market://details?id=com.example.kbyl");
        }
    }
    public void moGame()
    {
        // Same switch on isChinaAPP as goToPJ, choosing between the web page and a developer page
        // on the store.
        if (isChinaAPP)
        {
            Application.OpenURL("http://www.studio.example");
        }
        else
        {
            Application.OpenURL("http://play.google.com/store/apps/dev?id=DEVELOPER_ID");
        }
    }
    /// <summary>
    /// 设置当前行为结束了
    /// </summary>
    public void setEventIsOk(string name)
    {
        // Event names are appended to one comma-separated list, so they must not contain commas.
        // Marking a name twice appends it twice, which deleAllEvent handles without trouble.
        string allEvent = PlayerPrefs.GetString("allEvent", string.Empty);
        if (allEvent == string.Empty)
        {
            allEvent = name;
        }
        else
        {
            allEvent = allEvent + "," + name;
        }
        PlayerPrefs.SetString("allEvent", allEvent);
        // The event's own int key is what GetEventIsOk reads. The list exists only so deleAllEvent
        // can find each key again.
        PlayerPrefs.SetInt(name, 1);
    }
    /// <summary>
    /// 判断某个行为是不是已经结束了
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public bool GetEventIsOk(string name)
    {
        // Any non-zero stored value counts as finished.
        return PlayerPrefs.GetInt(name, 0) == 0 ? false : true;
    }
    /// <summary>
    /// 删除所有的记录
    /// </summary>
    public void deleAllEvent()
    {
        // Deletes each listed event key and then the list itself, so GetEventIsOk returns false
        // afterwards for every event recorded through setEventIsOk.
        string allEvent = PlayerPrefs.GetString("allEvent", string.Empty);
        string[] allEventStr = allEvent.Split(',');
        for (int i = 0; i < allEventStr.Length; i++)
        {
            PlayerPrefs.DeleteKey(allEventStr[i]);
        }
        PlayerPrefs.DeleteKey("allEvent");
    }
    /// <summary>
    /// Deletes three saved positions, counts the death and shows a dark overlay. Two timers then
    /// reopen a scene panel and start a talk.
    /// </summary>
    public void showDead()
    {
        PlayerPrefs.DeleteKey("s16Position");
        PlayerPrefs.DeleteKey("s5Position");
        PlayerPrefs.DeleteKey("s6Position");
        // The death count accumulates across sessions. This class never resets it.
        int cur_time = PlayerPrefs.GetInt("deadTimer", 0);
        cur_time++;
        PlayerPrefs.SetInt("deadTimer", cur_time);
        //显示UIImage

        PanelManager.GetInstance().LoadOther("Prefabs/public/deadheiping", GameObject.Find("Canvas_ui/Root").transform);
        // Runs after 2 seconds and needs gameSceneManager.instance to still exist at that moment.
        timerManager.GetInstance().addTimer(2f, (id, obj) =>
        {
            gameSceneManager.instance.showPanel("scene1", true, true);
        });

        // Runs after 4 seconds, so talk 6 starts after the scene1 panel timer has fired.
        timerManager.GetInstance().addTimer(4f, (id, obj) =>
        {
            showTalk(6);
        });
    }
    #endregion
}
