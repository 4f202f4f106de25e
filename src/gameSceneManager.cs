/*
 * Coordinates one game scene. On wake it registers the panel-variant keys, loads the scene's root
 * panel through PanelManager, and starts the main music after a one-second delay. On Start it
 * restores the inventory from SQLManager and opens the last remembered sub-panel. It also keeps
 * the in-scene item list in step with uiManager as items are picked up, used, combined or
 * selected, and it offers a name-to-object registry that other scene objects can share. The static
 * instance is set in Awake, so other scripts can reach it only after this object has woken.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System.Threading;

/// <summary>
/// 游戏场景管理类，用于管理场景中的各种关卡事件、物品和其他交互操作。
/// </summary>
public class gameSceneManager : MonoBehaviour
{
    public int cruLevel = 1;
    public Transform uiRoot;
    public GameObject UIPanel;
    private GameObject seleOBJ;
    public List<string> itemList = new List<string>();
    private GameObject itemShowPanel;
    /// <summary>
    /// Remembered sub-panel name taken from GameManager. It stays empty when level 122 skips the
    /// Awake loading, so Start then opens nothing.
    /// </summary>
    private string nowTX = string.Empty;
    public Dictionary<string, GameObject> GlobalOBJ = new Dictionary<string, GameObject>();
    /// <summary>
    /// Id of the first-pay timer. A value of 0 means no timer was added, and OnDestroy relies on
    /// that.
    /// </summary>
    private int timer_showFristPanel;
    static Timer.TimerCallback ds;
    public static gameSceneManager instance = null;

    private void Awake()
    {
        // Keys are panel names and values are the PlayerPrefs keys holding the variant number that
        // changeName appends. The field initializer has already created the dictionary, but
        // Dictionary.Add throws if the same key is added twice.
        RandomOPLIst.Add("s13_guizi2", "rundom_numb");
        RandomOPLIst.Add("Event_g1_chuanzhanrj", "rundom_numb");
        RandomOPLIst.Add("s26_guizi2", "rundom_numb_1");
        instance = this;
        StartCoroutine(playMainMusic());
        if (GameManager.cur_level != 122)
        {
            string sceneName = "scene" + GameManager.GetInstance().GetCurScene();
            nowTX = GameManager.GetInstance().GetCurSceneTX();
            showPanel(sceneName, true, true);
            GameManager.GetInstance().loadOver();
        }
    }
    private void Start()
    {
        if (GameManager.GetInstance().showCount_fristPayPanel <= 3 && PlayerPrefs.GetInt("firstPay", 0) == 0)
        {
            // Scheduled only while the offer has been shown at most three times and the firstPay
            // flag is unset. The timer id is kept so OnDestroy can cancel it if the scene ends
            // first.
            timer_showFristPanel = timerManager.GetInstance().addTimer(300f, (timerId, useData) =>
                {
                    GameManager.GetInstance().showFristPay();
                });
        }
        ArrayList inventory = SQLManager.GetInstance().GetInventory();
        for (int i = 0; i < inventory.Count; i++)
        {
            // Empty inventory slots are skipped, so uiManager receives only real item names.
            if ((string)inventory[i] != string.Empty)
            {
                uiManager.instance.initAddItem((string)inventory[i]);
            }
        }
        //显示核心的默认view
        if (!nowTX.Contains("scene") & nowTX != string.Empty)
        {
            if (nowTX.Contains("Event"))
            {
                showPanel(nowTX, false);
            }
            else
            {
                showPanel(nowTX, true, false);
            }
        }
    }

    IEnumerator playMainMusic()
    {
        yield return new WaitForSeconds(1f);
        audioManager.GetInstance().PlayMainMuisc("music/mainMusic");
    }
    
    //场景物体的全局注册
    public void registerGlobalOBJ(string keyName, GameObject obj)
    {
        // An existing key is overwritten instead of throwing, so re-registering after a panel
        // reload points to the newer object.
        if (GlobalOBJ.ContainsKey(keyName))
        {
            print("已经存在相同KEY,已经替换");
            GlobalOBJ[keyName] = obj;
        }
        else
        {
            GlobalOBJ.Add(keyName, obj);
        }
    }
    public GameObject FindGlobalOBJ(string keyName)
    {
        // Unity's overloaded != treats a destroyed GameObject as null, so a stale registration
        // also returns null.
        if (GlobalOBJ.ContainsKey(keyName)&&GlobalOBJ[keyName]!=null)
        {
            return GlobalOBJ[keyName];
        }
        return null;
    }
    private void OnDestroy()
    {
        GameManager.GetInstance().levelGameScene();
        // The timer is cancelled only when one was scheduled.
        if (timer_showFristPanel != 0)
        {
            timerManager.GetInstance().cancelTimer(timer_showFristPanel);
        }
    }
    //获得道具
    public void getItem(string name)
    {
        audioManager.GetInstance().PlaySoundEffect("music/getItem");
        itemList.Add(name);
        uiManager.instance.addItem(name);
    }
    /// <summary>
    ///   获得道具 有noSound参数的是拿到道具不需要播放获取道具的音效
    /// </summary>
    /// <param name="name"></param>
    public void getItem(string name,bool noSound)
    {
        // Same as getItem(name), but without the pickup sound.
        itemList.Add(name);
        uiManager.instance.addItem(name);
    }
    public void getItem(Transform item, string itemName, bool dontDestoryItemByLoad = false,int useTimes = 1)
    {
        // Without uiManager the item is not added to itemList either, which keeps the two lists
        // aligned.
        if (!uiManager.instance)
        {
            print("请初始化uiManager！");
            return;
        }
        itemList.Add(itemName);
        uiManager.instance.GetItem(item, itemName, dontDestoryItemByLoad, useTimes);
    }
    //根据用户上次的选择设定场景被点击后加载那个随机的Panel，比如加载出gaizi3_1，还是gaizi3_2，如果在这里没有注册该名称，直接返回
    public Dictionary<string, string> RandomOPLIst = new Dictionary<string, string>();
    /// <summary>
    /// Maps a panel name to its stored variant. With PlayerPrefs "rundom_numb" = 2, "s13_guizi2"
    /// becomes "s13_guizi2_2". An unset preference reads as 0 and gives "_0". Unregistered names
    /// pass through unchanged.
    /// </summary>
    string changeName(string name)
    {
        if (RandomOPLIst.ContainsKey(name))
        {
            return name + "_" + PlayerPrefs.GetInt(RandomOPLIst[name]);
        }
        else
        {
            return name;
        }
    }
    /// <summary>
    /// 显示场景面板
    /// </summary>
    /// <param name="panelName"></param>
    /// <param name="heidLastPanel"></param>
    /// <param name="aotodestory">选择true：以后每次进入该场景，会初始化这个scene。用于特殊panel,例如过渡动画scene</param>
    /// <returns></returns>
    public GameObject showPanel(string panelName, bool heidLastPanel = true, bool aotodestory = true)
    {
        //根据用户上次的选择设定scene1加载那个Panel，比如加载出gaizi3_1，还是gaizi3_2
        string folder = "game" + GameManager.cur_level + "/scene/";
        // Panels load from a per-level folder; for example, level 3 gives "game3/scene/" followed
        // by the mapped name.
        return PanelManager.GetInstance().Load(folder, changeName(panelName), heidLastPanel, aotodestory);
    }
    public void lastPanel(bool showInit = false, bool dele = false)
    {
        PanelManager.GetInstance().lastPanel(showInit, dele);
    }
    public void heidPanel(bool dele = false)
    {
        PanelManager.GetInstance().heidPanel(dele);
    }
    public GameObject GetSelectOBJ()
    {
        return seleOBJ;
    }
    /// <summary>
    /// 鉴定
    /// </summary>
    public void onMagnifierClick()
    {
        if (seleOBJ != null)
        {
            lookItem();
        }
    }
    /// <summary>
    /// 查看物品详情方法
    /// </summary>
    private void lookItem()
    {
        // The item panel is created once and cached, and later calls reuse it, passing the
        // selected object's name.
        if (itemShowPanel == null)
        {
            itemShowPanel = showPanel("itemShow", true, true);
            itemShowPanel.gameObject.SendMessage("showItem", seleOBJ.name);
        }
        if (itemShowPanel != null)
        {
            itemShowPanel.gameObject.SendMessage("showItem", seleOBJ.name);
        }
    }
    /// <summary>
    /// 使用物品
    /// </summary>
    /// <param name="name"></param>
    /// <param name="voide"></param>
    public void useItem(string name, bool voide = true)
    {
        if (voide)
            audioManager.GetInstance().PlaySoundEffect("music/useItem");
        // The selection is cleared before removal, so no reference to the used item remains
        // selected.
        onSelectItem(null);
        // The name leaves itemList only when SQLManager reports exactly one left, so an item with
        // more uses stays listed. uiManager.deleItem is called in every case.
        if (SQLManager.GetInstance().GetItemCount(name) == 1)
        {
            itemList.Remove(name);
        }
        uiManager.instance.deleItem(name);
    }
    //选择道具
    public void onSelectItem(GameObject go)
    {
        seleOBJ = go;
    }
    //合成道具
    public void composeItem(string item1, string item2, string finallyItem)
    {
        // List.Remove drops only the first matching entry, so one copy of each ingredient is
        // consumed.
        itemList.Add(finallyItem);
        itemList.Remove(item1);
        itemList.Remove(item2);
        uiManager.instance.updataItemList();
    }
    /// <summary>
    /// 清空选中状态
    /// </summary>
    /// <param name="go"></param>
    public void ClearselectItem(GameObject go)
    {
        // uiManager receives the current selection before it is set to null, so it still knows
        // which object to clear.
        uiManager.instance.clearSeleObj(seleOBJ);
        onSelectItem(null);
    }
}
