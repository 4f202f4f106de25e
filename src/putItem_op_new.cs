/*
 * Accepts any selected item whose name contains useItems. On a match that GetCanOp allows, it
 * plays the sound, sends callUseItemMethod to CallObj, and records the use for CallObj's current
 * scene. Then, unless 不销毁道具 is set, it consumes the item before calling onOpen and setting isOver.
 * A non-matching click does nothing and raises no event.
 */
using UnityEngine;

/// <summary>
/// 使用道具 有时候有固定的名字开头包含的道具
/// 缺点只有在点击的时候检验  影响系统性能
/// </summary>
public class putItem_op_new : baseGuizi
{
    public delegate void EventHandler();
    public event EventHandler cantOPEvent;
    Transform click_btn;
    [Tooltip("使用道具的名字")]
    public string useItems;
    [Tooltip("使用的道具所包含的字符串")]
    public string callUseItemMethod;
    public int itemCount = 0;
    [Tooltip("使用道具后不销毁道具")]
    public bool 不销毁道具;
    [Tooltip("使用道具后不销毁道具")]
    public bool isOver = false;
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
        // Matching is by substring: useItems "key" accepts "key_2" or "old_key", and an empty
        // useItems accepts every selected item.
        if (tr == click_btn)
        {
            //得到可以使用的OBJ
            GameObject itemOBJ = gameSceneManager.instance.GetSelectOBJ();
            //判断空确认不为空
            if (itemOBJ != null && itemOBJ.name.Contains(useItems))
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
                //销毁道具
                if (!不销毁道具)
                {
                    // Consumed before onOpen runs, so the item is gone from the selection by the
                    // time the result opens.
                    gameSceneManager.instance.useItem(itemOBJ.name, true);
                }
                onOpen();
                isOver = true;
            }
        }
    }
}
