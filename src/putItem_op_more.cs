/*
 * Accepts either of two named items on the "click" child and opens a different result for each.
 * The matched item decides whether the fields ending in 1 or in 2 are copied into the base-class
 * fields that onOpen uses. Before the copy, the item's use is recorded in GameInfoDataManager
 * under the current scene of CallObj's scenePanel_common. Only one use is handled, since isOver
 * then ignores further clicks; a missing or different item raises clickEvent instead.
 */
using UnityEngine;

/// <summary>
/// 使用多个道具 并且指向多个结果
/// 确保使用的道具一定是两个！
/// </summary>
public class putItem_op_more : baseGuizi {

    Transform click_btn;
    public delegate void EventHandler();
    public event EventHandler clickEvent;
    public event EventHandler cantOPEvent;
    /// <summary>
    /// Fields ending in 1 take effect when useItem1 is used and those ending in 2 when useItem2 is;
    /// Click copies them into the base fields.
    /// </summary>
    public string Overed_Dont_Open_guizi1;

    //第一次打开
    public string Overed_Open_guizi1;
    public string Overed_Dont_Open_guizi2;

    //第一次打开
    public string Overed_Open_guizi2;
    public GameObject CloseOpenOBJ1;
    public GameObject CloseOpenOBJ2;

    //OBJ里面的GUIZIPATH 第1个和第二个
    public string GuiziPath1;
    public string GuiziPath2;

    [Tooltip("使用道具的名字")]
    public string useItem1;
    [Tooltip("使用道具的名字")]
    public string useItem2;
    [Tooltip("使用的道具所包含的字符串")]
    public string callUseItemMethod;
    [Tooltip("使用道具后不销毁道具")]
    public bool 不销毁道具;
    [Tooltip("使用道具后不销毁道具")]
    public bool isOver=false;
    private void Start()
    {
        click_btn = transform.Find("click");
        NewEventInterface.AddOnEvent(click_btn, Click, "onClick");
    }

    //检查是否满足条件
    private bool canUseItem()
    {
        Transform panel1 = PanelManager.GetInstance().GetPanel(checkTrans1);
        if (getbool(panel1, checkbool1))
        {
            return false;
        }
        return true;
    }

    void Click(Transform tr)
    {
        //使用过了默认不能再点击啦！
        if (isOver)
        {
            return;
        }
        if (tr == click_btn)
        {
            //得到可以使用的OBJ
            GameObject itemOBJ = gameSceneManager.instance.GetSelectOBJ();
            //判断空确认不为空
            if (itemOBJ != null)
            {
                if (useItem1 == itemOBJ.name || useItem2 == itemOBJ.name)
                {
                    //检查是否满足操作条件
                    if (!GetCanOp())
                    {
                        if (cantOPEvent != null)
                        {
                            cantOPEvent();
                        }
                        return;
                    }
                    //播放放置音效
                    audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
                    //执行函数吧
                    if (callUseItemMethod != string.Empty)
                        CallObj.gameObject.SendMessage(callUseItemMethod, itemOBJ.name);
                    //记录下已经使用过的道具信息
                    GameInfoDataManager.GetInstance().ChangePutItemState(itemOBJ.name, CallObj.GetComponent<scenePanel_common>().Cur_scene, true, 10000);
                    //赋值  确认取值
                    if (itemOBJ.name==useItem1)
                    {
                        // If useItem1 and useItem2 hold the same name, this branch always wins and
                        // the second set is never used.
                        Overed_Dont_Open_guizi=Overed_Dont_Open_guizi1;
                        Overed_Open_guizi=Overed_Open_guizi1;
                        完成后要打开的OBJ = CloseOpenOBJ1;
                        guiziPath = GuiziPath1;
                    }
                    else if (itemOBJ.name== useItem2)
                    {
                        Overed_Dont_Open_guizi=Overed_Dont_Open_guizi2;
                        Overed_Open_guizi=Overed_Open_guizi2;
                        完成后要打开的OBJ = CloseOpenOBJ2;
                        guiziPath = GuiziPath2;
                    }
                    //销毁道具
                    if (!不销毁道具)
                    {
                        gameSceneManager.instance.useItem(itemOBJ.name, true);
                    }
                    // Runs after the copy above, so onOpen sees the values that belong to the item
                    // just used.
                    onOpen();
                    isOver = true;
                }
                else
                {
                    if (clickEvent != null)
                    {
                        clickEvent();
                    }
                }
            }
            else
            {
                if (clickEvent != null)
                {
                    clickEvent();
                }
            }
        }
    }

    /// <summary>
    /// Timer-callback signature; both arguments are ignored and it finishes exactly like the click
    /// path.
    /// </summary>
    void over(int ID, object obj)
    {
        onOpen();
        isOver = true;
    }
}
