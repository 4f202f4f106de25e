/*
 * Lets the player place selected items into slots under the "itemRoot" child, where each slot is a
 * child named after the item it accepts. Whenever the object is enabled after Start, initItem
 * shows each slot by the placed flag stored in SQLManager, except the slot for the currently
 * selected item, which starts hidden. A click on the "click" child with an item listed in useItems
 * shows that slot, either at once or after a clone of the item flies to the button and op11 runs.
 * It then records the flag and may consume the item. When checkIsOk finds every slot active,
 * onOpen is called, sometimes after a timer via over, and isOver ignores later clicks.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 放到一个2*2的组合物品中。
/// 一共4个要放的位置3个已经放了一个还没放。
/// 放的时候出现飞入效果
/// </summary>
public class putItem_op_combItem : baseGuizi
{
    Transform click_btn;
    Transform itemRoot;
    public delegate void EventHandler();
    public event EventHandler clickEvent;
    public event EventHandler cantOPEvent;
    [Tooltip("使用道具的名字")]
    public string useItems;
    [Tooltip("使用的道具所包含的字符串")]
    public string callUseItemMethod;
    [Tooltip("使用道具后不销毁道具")]
    public bool 不销毁道具;
    [Tooltip("使用道具后不销毁道具")]
    public bool isOver = false;
    public bool putFlyAnim = false;
    public bool animPut = false;
    public GameObject noNothingToPutOBJ;
    /// <summary>
    /// 是否加载成功
    /// </summary>
    bool init = false;
    private ArrayList useList = new ArrayList();

    private void Start()
    {
        GetOBJ();
        itemRoot = transform.Find("itemRoot");
        click_btn = transform.Find("click");
        NewEventInterface.AddOnEvent(click_btn, Click, "onClick");
        // Splits on commas without trimming, so "a, b" stores " b", which never equals an item
        // name; an empty useItems stores a single empty entry.
        string[] names = useItems.Split(',');
        for (int i = 0; i < names.Length; i++)
        {
            useList.Add(names[i]);
        }
        initItem();
        // Set only after itemRoot and useList are ready, so OnEnable calls made before Start skip
        // initItem.
        init = true;
    }
    private void OnEnable()
    {
        base.OnEnable();
        //这个_init是因为onenable比start先执行 有时候会空指针
        if (init)
        {
            initItem();
        }
    }

    private void initItem()
    {
        // With nothing selected, aotoClose is queued on a zero-delay timer and the loop below
        // still runs, so every slot follows its stored flag.
        GameObject putOBj = gameSceneManager.instance.GetSelectOBJ();
        if (putOBj == null)
        {
            timerManager.GetInstance().addTimer(0.0f, aotoClose, transform);
        }
        //先进入加载OBJ
        for (int i = 0; i < itemRoot.childCount; i++)
        {
            // The spot for the currently selected item starts hidden, ready for it to be placed;
            // every other spot reflects the stored placed flag.
            if (putOBj != null && itemRoot.GetChild(i).name == putOBj.name)
            {
                itemRoot.GetChild(i).gameObject.SetActive(false);
            }
            else
            {
                //标识已经放过的OBJ
                itemRoot.GetChild(i).gameObject.SetActive(SQLManager.GetInstance().GetPutItemState(itemRoot.GetChild(i).name, LevelInGame, sceneInGame));
            }
        }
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
            if (itemOBJ != null && useList.Contains(itemOBJ.name))
            {
                //标识已经放过的OBJ
                if (itemRoot.Find(itemOBJ.name).gameObject.activeSelf)
                {
                    // An active slot means this item was already placed, so the click is ignored;
                    // every name in useItems needs a child of the same name under itemRoot, or
                    // Find here returns null.
                    return;
                }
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
                //动画放 动画跟放置按钮的之间的效果
                //添加位移透明度的效果
                if (putFlyAnim)
                {
                    //让物品放过来
                    Transform itemT = itemOBJ.transform.Find("daoju");
                    // The clone starts at the item's world position under uiManager, then is moved
                    // under this object keeping its local values, so it animates in this object's
                    // local space.
                    Transform ItemClone = Instantiate(itemT, itemT.position, itemT.rotation, uiManager.instance.transform);
                    ItemClone.SetParent(transform, false);
                    // The 0.5 s delay matches the 0.5 s move, so op11 shows the slot as the clone
                    // arrives; the slot Transform rides along as the timer's object argument.
                    timerManager.GetInstance().addTimer(0.5f, op11, itemRoot.Find(itemOBJ.name));
                    // DOTween kills a tween on completion by default, so OnKill destroys the clone
                    // when it arrives or if the tween is stopped early.
                    ItemClone.DOLocalMove(click_btn.localPosition, .5f).OnKill(() =>
                    {
                        DestroyObject(ItemClone.gameObject);
                    });
                }
                else
                {
                    //物品放上去
                    itemRoot.Find(itemOBJ.name).gameObject.SetActive(true);
                    //针对特殊种类的操作！
                    if (animPut && itemRoot.Find(itemOBJ.name).GetComponent<Image>() != null)
                    {
                        // The zero-duration tweens start the slot transparent and at scale 0; the
                        // 0.3 s tweens then pop it back to full size with an OutBack overshoot.
                        itemRoot.Find(itemOBJ.name).GetComponent<Image>().DOFade(0, 0);
                        itemRoot.Find(itemOBJ.name).DOScale(0, 0);
                        itemRoot.Find(itemOBJ.name).DOScale(1, .3f).SetEase(Ease.OutBack);
                        itemRoot.Find(itemOBJ.name).GetComponent<Image>().DOFade(1, .3f);
                    }
                }
                //执行函数吧
                if (callUseItemMethod != string.Empty)
                    CallObj.gameObject.SendMessage(callUseItemMethod, itemOBJ.name);
                //记录下已经使用过的道具信息
                SQLManager.GetInstance().ChangePutItemState(itemOBJ.name, LevelInGame, sceneInGame, true);
                //动画放置 检查是否完全放置
                if (!putFlyAnim && checkIsOk())
                {
                    if (animPut)
                    {
                        //如果有动画 那么就开个定时器方便动画的完全播放
                        timerManager.GetInstance().addTimer(.5f, over);
                    }
                    else
                    {
                        onOpen();
                        isOver = true;
                    }
                }
                //销毁道具
                if (!不销毁道具 && itemOBJ.name != "g1_chuizi")
                {
                    gameSceneManager.instance.useItem(itemOBJ.name, true);
                }
            }
            else
            {
                // Reached for no selection or an item not in useList: listeners are told and
                // noNothingToPutOBJ is shown if assigned.
                if (clickEvent != null)
                {
                    clickEvent();
                }
                if (noNothingToPutOBJ != null)
                {
                    noNothingToPutOBJ.gameObject.SetActive(true);
                }
            }
        }

        if (CallObj == null && CallObjName != string.Empty)
        {
            Debug.LogWarning("请添加场景");
            return;
        }
    }
    /// <summary>
    /// Timer callback for the flying placement: shows the slot, replays the same pop-in, then runs
    /// the completion check, using a 0.3 s wait instead of 0.5 s.
    /// </summary>
    private void op11(int id, object tr1)
    {
        Transform tr = (Transform)tr1;
        tr.gameObject.SetActive(true);
        //针对特殊种类的操作！
        if (animPut && tr.GetComponent<Image>() != null)
        {
            tr.GetComponent<Image>().DOFade(0, 0);
            tr.DOScale(0, 0);
            tr.DOScale(1, .3f).SetEase(Ease.OutBack);
            tr.GetComponent<Image>().DOFade(1, .3f);
         }
         if (checkIsOk())
         {
            if (animPut)
            {
                //如果有动画 那么就开个定时器方便动画的完全播放
                timerManager.GetInstance().addTimer(.3f, over);
            }
            else
            {
                onOpen();
                isOver = true;
            }
         }
    }

    void over(int ID, object obj)
    {
        onOpen();
        isOver = true;
    }

    /// <summary>
    /// 检查是否完成
    /// </summary>
    bool checkIsOk()
    {
        // Example: with four slots and three active this returns false; once the fourth shows it
        // returns true. An empty itemRoot returns true.
        for (int i = 0; i < itemRoot.childCount; i++)
        {
            if (!itemRoot.GetChild(i).gameObject.activeSelf)
            {
                return false;
            }
        }
        return true;
    }
}
