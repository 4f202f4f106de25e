/*
 * Shows the per-level hint pages with previous and next buttons. For each page it decides whether
 * the page is free, already unlocked, or must be bought with one tip. Page bounds live in static
 * fields shared by every instance, so the max page is fetched from GameManager once per level and
 * cur_page survives between openings. Start picks the first page not yet marked as viewed in
 * GameManager.hasOverPage. If that page cannot be shown, the panel removes itself and opens the
 * shop or the first-pay offer. The tip counter stays current through a GameManager callback
 * registered in Start and removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class helpPanel : MonoBehaviour
{

    public static helpPanel instance;
    /// <summary>
    /// 存放单张道具提示的Image
    /// </summary>
    public Transform item1;
    public Transform return_btn;
    public Transform lastBtn;
    public Transform next_btn;
    public Transform jdRoot;
    /// <summary>
    /// help提示面板的 root
    /// </summary>
    public Transform root;
    /// <summary>
    /// Static, so the value survives the panel being destroyed and reopened.
    /// </summary>
    private static int cur_page;
    private static int cur_level;
    private static int maxPag;
    /// <summary>
    /// The level for which maxPag was last computed.
    /// </summary>
    private static int maxPag_level;
    private Text pageInfoText;
    public Text myGold;
    public Transform FreeGoldBtn;
    /// <summary>
    /// 改变当前页
    /// </summary>
    /// <param name="page"></param>
    public static void changeCurPage(int page)
    {
        initMaxPage();
        // Marks the page as viewed both in memory and in PlayerPrefs; for example, level 5 page 2
        // writes "PageOpOver5_2" = 1. Pages count from 1, so page 1 maps to index 0.
        GameManager.GetInstance().hasOverPage[page - 1] = true;
        print("PageOpOver" + GameManager.cur_level + "_" + page);
        PlayerPrefs.SetInt("PageOpOver" + GameManager.cur_level + "_" + page, 1);
    }
    public static int GetCurPage()
    {
        // Defaults to page 1 when nothing was saved for this level.
        return PlayerPrefs.GetInt("new_showPage" + GameManager.cur_level, 1);
    }
    /// <summary>
    /// 初始化 最大页数 并且通知 GameManager本关所能看到的 页数
    /// </summary>
    private static void initMaxPage()
    {
        // maxPag is static and is set again only when the level changes.
        if (maxPag != 0 && maxPag_level == GameManager.cur_level)
            return;
        maxPag_level = GameManager.cur_level;
        // GameManager is notified only when the page count is recomputed, not on every call.
        maxPag = GameManager.GetInstance().setHelpMaxPage(GameManager.cur_level);
        //通知 GameManager
        GameManager.GetInstance().setHaveOverPage();
    }
    private void Start()
    {
        instance = this;
        pageInfoText = base.transform.Find("root/infoText").GetComponent<Text>();
        EventInterface.AddOnEvent(return_btn.gameObject, gameObject, "Click", "onClick");
        EventInterface.AddOnEvent(lastBtn.gameObject, gameObject, "Click", "onClick");
        EventInterface.AddOnEvent(next_btn.gameObject, gameObject, "Click", "onClick");
        EventInterface.AddOnEvent(FreeGoldBtn.gameObject, gameObject, "Click", "onClick");
        // cur_level is fixed for the panel's lifetime, while initMaxPage still reads
        // GameManager.cur_level.
        cur_level = GameManager.cur_level;
        initMaxPage();
        //获得跳过了几项
        for (int i = 0; i < GameManager.GetInstance().hasOverPage.Count; i++)
        {
            // The first page not yet viewed becomes the start page; with hasOverPage [true, true,
            // false], cur_page becomes 3. If every entry is true, cur_page keeps its value from
            // the previous opening because it is static.
            if (!GameManager.GetInstance().hasOverPage[i])
            {
                cur_page = i + 1;
                break;
            }
        }
        if (!showPage(cur_page))
        {
            // Destroy takes effect at the end of the frame, so the rest of Start still runs.
            // OnDestroy later unregisters the callback added below.
            Destroy((gameObject));
            if (PlayerPrefs.GetInt("firstPay", 0) == 0)
            {
                PanelManager.GetInstance().LoadOther("Prefabs/public/FirstPayPanel", uiManager.instance.transform);
            }
            else
            {
                GameManager.GetInstance().showStore();
            }
        }
        GameManager.GetInstance().AddEvent_tip(upDataGoldShow);
        upDataGoldShow();

        // On the first page the previous button is hidden; on the last page the next button is
        // hidden.
        if (cur_page <= 1)
        {
            lastBtn.gameObject.SetActive(false);
            next_btn.gameObject.SetActive(true);
        }
        else if (cur_page >= maxPag)
        {
            lastBtn.gameObject.SetActive(true);
            next_btn.gameObject.SetActive(false);
        }
        else
        {
            lastBtn.gameObject.SetActive(true);
            next_btn.gameObject.SetActive(true);
        }
    }
    private void OnDestroy()
    {
        GameManager.GetInstance().DeleEvent_tip(upDataGoldShow);
    }
    public void upDataGoldShow()
    {
        myGold.text = "" + GameManager.GetInstance().getTipsCount();
    }
    public void Click(GameObject go)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        Transform tr = go.transform;
        if (tr == return_btn)
        {
            Destroy(gameObject);
        }
        else if (tr == FreeGoldBtn)
        {
            if (!GameManager.has_ADS)
            {
                GameManager.GetInstance().showMessage("提示", "功能尚未开放");
                return;
            }
            GameManager.GetInstance().showSDPanel();
        }
        else if (tr == lastBtn)
        {
            // Going back can spend a tip if the earlier page is not unlocked. cur_page moves only
            // when showPage succeeds.
            if (showPage(cur_page - 1))
            {
                cur_page--;
                next_btn.gameObject.SetActive(true);
            }
            if (cur_page <= 1)
            {
                cur_page = 1;
                initPage(cur_level, cur_page);
                lastBtn.gameObject.SetActive(false);
                return;
            }
            initPage(cur_level, cur_page);
        }
        else if (tr == next_btn)
        {
            // From page 3 of 5, a successful showPage(4) sets cur_page to 4. Reaching maxPag
            // clamps the page and hides the next button.
            if (showPage(cur_page + 1))
            {
                cur_page++;
                lastBtn.gameObject.SetActive(true);
            }
            if (cur_page >= maxPag)
            {
                cur_page = maxPag;
                next_btn.gameObject.SetActive(false);
                return;
            }
        }
    }

    private bool buyPage(int page)
    {
        // Costs one tip and saves the unlock; for example, page 2 on level 5 stores "Tips2_5" = 1.
        // With zero tips nothing changes and false is returned.
        if (GameManager.GetInstance().getTipsCount() >= 1)
        {
            GameManager.GetInstance().ChangeTipsCount(-1);
            PlayerPrefs.SetInt("Tips" + page + "_" + cur_level, 1);
            GameManager.GetInstance().SetbuyPageCount();
            return true;
        }//提示tips数量为0
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 根据page显示关卡提示面板
    /// </summary>
    /// <param name="page"></param>
    private bool showPage(int page)
    {
        // The checks run in this order: a whole-game unlock, then this page or the whole level
        // unlocked, then buying with a tip. Only when all of them fail is the shop or first-pay
        // panel opened and false returned.
        if (GameManager.GetInstance().GetAllTip_allGame())
        {
            initPage(cur_level, page);
            return true;
        }//跳据全部游戏关卡
        else if (GameManager.GetInstance().GetLevelTips(cur_level, page) || GameManager.GetInstance().GetAllTips(cur_level))
        {
            initPage(cur_level, page);
            return true;
        }//索取与购买页
        else if (buyPage(page))
        {
            initPage(cur_level, page);
            return true;
        }
        else
        {
            if (PlayerPrefs.GetInt("firstPay", 0) == 0)
            {
                PanelManager.GetInstance().LoadOther("Prefabs/public/FirstPayPanel", transform);
            }
            else
            {
                GameManager.GetInstance().showStore();
            }

            return false;
        }//没钱
    }

    /// <summary>
    /// 初始化help面板并且显示
    /// </summary>
    /// <param name="level"></param>
    /// <param name="page"></param>
    private void initPage(int level, int page)
    {
        // The counter is written before the sprite lookup, so a missing image still updates
        // "page/max" but leaves the old image and text in place. Images load from Resources at
        // "help/level/page", for example "help/5/2".
        jdRoot.GetChild(0).GetComponent<Text>().text = page + "/" + maxPag;
        Sprite sprite = Resources.Load("help/" + level + "/" + page, typeof(Sprite)) as Sprite;
        if (sprite == null)
        {
            print("没有找到资源");
            return;
        }
        item1.GetComponent<Image>().sprite = sprite;
        item1.gameObject.SetActive(true);
        pageInfoText.text = readTipData.getInfo(level, page);
    }
}
