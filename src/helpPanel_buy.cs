/*
 * Pages through only the hint pages bought so far, using the list of bought help-image numbers in
 * GameManager.buyPageCount. Display page n shows image buyPageCount[n-1], so paging stays
 * continuous even when the bought images are not consecutive. Nothing is charged here, and
 * showPage always succeeds. The current page is saved per level in PlayerPrefs, so the panel
 * reopens where it was left.
 */
using UnityEngine;
using UnityEngine.UI;

public class helpPanel_buy : MonoBehaviour
{

    public static helpPanel_buy instance;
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
    /// Static fields, shared by every instance of this panel.
    /// </summary>
    private static int cur_page;
    private static int cur_level;
    private static int maxPag;
    private Text pageInfoText;
    public Transform FreeGoldBtn;
    /// <summary>
    /// 改变当前页
    /// </summary>
    /// <param name="page"></param>
    private void changeCurPage(int page)
    {
        PlayerPrefs.SetInt("new_showPage_buy" + GameManager.cur_level, page);
    }
    private int GetCurPage()
    {
        // The key is "new_showPage_buy" followed by the level, with a default of 1.
        return PlayerPrefs.GetInt("new_showPage_buy" + GameManager.cur_level, 1);
    }
    /// <summary>
    /// 初始化 最大页数
    /// </summary>
    private static void initMaxPage()
    {        
        // Recomputed on every Start, so newly bought pages appear the next time the panel opens.
        maxPag = GameManager.GetInstance().buyPageCount.Count;
    }
    private void Start()
    {
        instance = this;
        cur_page = GetCurPage();
        cur_level = GameManager.cur_level;

        pageInfoText = base.transform.Find("root/infoText").GetComponent<Text>();
        EventInterface.AddOnEvent(return_btn.gameObject, gameObject, "Click", "onClick");
        EventInterface.AddOnEvent(lastBtn.gameObject, gameObject, "Click", "onClick");
        EventInterface.AddOnEvent(next_btn.gameObject, gameObject, "Click", "onClick");
        EventInterface.AddOnEvent(FreeGoldBtn.gameObject, gameObject, "Click", "onClick");
    
        initMaxPage();
        // The saved page is shown as it is. It must not exceed the bought count, because initPage
        // indexes buyPageCount with it.
        showPage(cur_page);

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
        // With a single bought page, both arrows are hidden, overriding the choice above.
        if (maxPag == 1)
        {
            lastBtn.gameObject.SetActive(false);
            next_btn.gameObject.SetActive(false);
        }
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
            // Each successful move is saved immediately through changeCurPage, so the position
            // persists after the panel closes.
            if (showPage(cur_page - 1))
            {
                cur_page--;
                changeCurPage(cur_page);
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
            if (showPage(cur_page + 1))
            {
                cur_page++;
                changeCurPage(cur_page);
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

    



    /// <summary>
    /// 根据page显示关卡提示面板
    /// </summary>
    /// <param name="page"></param>
    private bool showPage(int page)
    {
        initPage(cur_level, page);
        return true;
    }

    /// <summary>
    /// 初始化help面板并且显示
    /// </summary>
    /// <param name="level"></param>
    /// <param name="page"></param>
    private void initPage(int level, int page)
    {
        jdRoot.GetChild(0).GetComponent<Text>().text = page + "/" + maxPag;
        // Maps the display page to the bought image number; for example, buyPageCount [2, 5] with
        // page 2 gives image 5 and the counter "2/2". The list must hold at least page entries.
        int helpImageIndex = GameManager.GetInstance().buyPageCount[page - 1];
        Sprite sprite = Resources.Load("help/" + level + "/" + helpImageIndex, typeof(Sprite)) as Sprite;
        if (sprite == null)
        {
            print("没有找到资源");
            return;
        }
        item1.GetComponent<Image>().sprite = sprite;
        item1.gameObject.SetActive(true);
        // The info text is looked up by the image number, not by the display page.
        pageInfoText.text = readTipData.getInfo(level, helpImageIndex);
    }
}
