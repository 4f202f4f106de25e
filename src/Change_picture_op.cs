/*
 * Runs a picture-combination lock made of up to nine child buttons named "1" to "9". Each button
 * has its own counter. A click steps the counter through 1..MAXImage and shows only the child
 * picture named after the new value. After every click, the first btnCount counters are compared
 * with a1..a9. On a full match, success calls onOpen and sets isOpen, which freezes all later
 * picture changes. Counters start from start1..start9 and are restored whenever the object is
 * re-enabled before it has been opened.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class Change_picture_op : baseGuizi
{
    private Transform item_btn1;
    private Transform item_btn2;
    private Transform item_btn3;
    private Transform item_btn4;
    private Transform item_btn5;
    private Transform item_btn6;
    private Transform item_btn7;
    private Transform item_btn8;
    private Transform item_btn9;

    /// <summary>
    /// Sets how many counters, counting from button 1, must match their targets. A value outside
    /// 1..9 matches no switch case, so success is never reached.
    /// </summary>
    public int btnCount;
   
    /// <summary>
    /// Highest picture index on each button. Counters cycle 1..MAXImage.
    /// </summary>
    public int MAXImage;//最大值可能不是一分还是两份

    /// <summary>
    /// Counter value shown first on each button. It is restored on every re-enable while the lock
    /// is still closed.
    /// </summary>
    public int start1;
    public int start2;
    public int start3;
    public int start4;
    public int start5;
    public int start6;
    public int start7;
    public int start8;
    public int start9;

    /// <summary>
    /// Target counter value for each button. Only a1 up to a(btnCount) are ever compared.
    /// </summary>
    public int a1;
    public int a2;
    public int a3;
    public int a4;
    public int a5;
    public int a6;
    public int a7;
    public int a8;
    public int a9;
    /// <summary>
    /// Once true, changePassWord returns at its first line, so clicks no longer change pictures and
    /// success cannot fire again.
    /// </summary>
    private bool isOpen = false;
    private bool isInit = false;

    /// <summary>
    /// Current counter of each button, advanced by Click1.
    /// </summary>
    private int lock1;
    private int lock2;
    private int lock3;
    private int lock4;
    private int lock5;
    private int lock6;
    private int lock7;
    private int lock8;
    private int lock9;
    // Use this for initialization
    void Start()
    {
        // Unity calls the first OnEnable before Start, while isInit is still false. The first
        // setup of counters, button lookups and pictures therefore happens here.
        lock1 = start1;
        lock2 = start2;
        lock3 = start3;
        lock4 = start4;
        lock5 = start5;
        lock6 = start6;
        lock7 = start7;
        lock8 = start8;
        lock9 = start9;
        // Buttons are found by child name. A missing child leaves its field null, so init skips it
        // and Click1 never matches it.
        item_btn1 = transform.Find("1");
        item_btn2 = transform.Find("2");
        item_btn3 = transform.Find("3");
        item_btn4 = transform.Find("4");
        item_btn5 = transform.Find("5");
        item_btn6 = transform.Find("6");
        item_btn7 = transform.Find("7");
        item_btn8 = transform.Find("8");
        item_btn9 = transform.Find("9");
        init();
        isInit = true;
    }

    void OnEnable()
    {
        base.OnEnable();
        if (isInit)
        {
            if (!isOpen)
            {
                // The reset runs only while unsolved, so an opened lock keeps its final pictures
                // when re-enabled.
                lock1 = start1;
                lock2 = start2;
                lock3 = start3;
                lock4 = start4;
                lock5 = start5;
                lock6 = start6;
                lock7 = start7;
                lock8 = start8;
                lock9 = start9;
                init();
            }
        }
        showPassBtn();
    }

    void init()
    {
        // Registers Click1 on each existing button and shows its current counter picture. Passing
        // init=true means no sound plays and the answer is not checked.
        if (item_btn1)
        {
            NewEventInterface.AddOnEvent(item_btn1, Click1, NewEventInterface.onClick);
            changePassWord(item_btn1.gameObject, lock1, true);
        }
        if (item_btn2)
        {
            NewEventInterface.AddOnEvent(item_btn2, Click1, NewEventInterface.onClick);
            changePassWord(item_btn2.gameObject, lock2, true);
        }
        if (item_btn3)
        {
            NewEventInterface.AddOnEvent(item_btn3, Click1, NewEventInterface.onClick);
            changePassWord(item_btn3.gameObject, lock3, true);
        }
        if (item_btn4)
        {
            NewEventInterface.AddOnEvent(item_btn4, Click1, NewEventInterface.onClick);
            changePassWord(item_btn4.gameObject, lock4, true);
        }
        if (item_btn5)
        {
            NewEventInterface.AddOnEvent(item_btn5, Click1, NewEventInterface.onClick);
            changePassWord(item_btn5.gameObject, lock5, true);
        }
        if (item_btn6)
        {
            NewEventInterface.AddOnEvent(item_btn6, Click1, NewEventInterface.onClick);
            changePassWord(item_btn6.gameObject, lock6, true);
        }
        if (item_btn7)
        {
            NewEventInterface.AddOnEvent(item_btn7, Click1, NewEventInterface.onClick);
            changePassWord(item_btn7.gameObject, lock7, true);
        }
        if (item_btn8)
        {
            NewEventInterface.AddOnEvent(item_btn8, Click1, NewEventInterface.onClick);
            changePassWord(item_btn8.gameObject, lock8, true);
        }
        if (item_btn9)
        {
            NewEventInterface.AddOnEvent(item_btn9, Click1, NewEventInterface.onClick);
            changePassWord(item_btn9.gameObject, lock9, true);
        }

    }

    /// <summary>
    /// Finds which button was clicked and advances its counter. Example: with MAXImage 3 and lock1
    /// at 3, lock1 becomes 4, which equals MAXImage+1, so it wraps to 1 and picture "1" is shown. A
    /// counter that starts above MAXImage never equals MAXImage+1 and keeps rising.
    /// </summary>
    public void Click1(Transform tr)
    {
        GameObject go = tr.gameObject;
        if (tr == item_btn1)
        {
            lock1++;
            if (lock1 == MAXImage + 1)
                lock1 = 1;
            changePassWord(go, lock1);

        }
        else if (tr == item_btn2)
        {
            lock2++;
            if (lock2 == MAXImage + 1)
                lock2 = 1;
            changePassWord(go, lock2);
        }
        else if (tr == item_btn3)
        {
            lock3++;
            if (lock3 == MAXImage + 1)
                lock3 = 1;
            changePassWord(go, lock3);
        }
        else if (tr == item_btn4)
        {
            lock4++;
            if (lock4 == MAXImage + 1)
                lock4 = 1;
            changePassWord(go, lock4);
        }
        else if (tr == item_btn5)
        {
            lock5++;
            if (lock5 == MAXImage + 1)
                lock5 = 1;
            changePassWord(go, lock5);
        }
        else if (tr == item_btn6)
        {
            lock6++;
            if (lock6 == MAXImage + 1)
                lock6 = 1;
            changePassWord(go, lock6);
        }
        else if (tr == item_btn7)
        {
            lock7++;
            if (lock7 == MAXImage + 1)
                lock7 = 1;
            changePassWord(go, lock7);
        }
        else if (tr == item_btn8)
        {
            lock8++;
            if (lock8 == MAXImage + 1)
                lock8 = 1;
            changePassWord(go, lock8);
        }
        else if (tr == item_btn9)
        {
            lock9++;
            if (lock9 == MAXImage + 1)
                lock9 = 1;
            changePassWord(go, lock9);
        }

    }

    /// <summary>
    /// Hides every child of the button, then shows the one whose name is the counter value. On a
    /// click it also plays the button sound and checks the answer.
    /// </summary>
    void changePassWord(GameObject go, int numb, bool init = false)
    {
        if (isOpen)
        {
            return;
        }
        for (int i = 0; i < go.transform.childCount; i++)
        {
            go.transform.GetChild(i).gameObject.SetActive(false);
        }
        if (init)
        {
            // On the init path a missing child, such as for a start value of 0, simply leaves the
            // button showing nothing.
            if (go.transform.Find("" + numb))
            {
                go.transform.Find("" + numb).gameObject.SetActive(true);
            }
            return;
        }
        // On the click path, a child named after the counter must exist, because Find is used
        // without a check.
        go.transform.Find("" + numb).gameObject.SetActive(true);
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        // Example: with btnCount 2, a1 3 and a2 1, success fires as soon as lock1 is 3 and lock2
        // is 1, whatever lock3..lock9 hold.
        switch (btnCount)
        {
            case 1:
                if (lock1 == a1)
                {
                    success();
                }
                break;
            case 2:
                if (lock1 == a1 && lock2 == a2)
                {
                    success();
                }
                break;
            case 3:
                if (lock1 == a1 && lock2 == a2 && lock3 == a3)
                {
                    success();
                }
                break;
            case 4:
                if (lock1 == a1 && lock2 == a2 && lock3 == a3 && lock4 == a4)
                {
                    success();
                }
                break;
            case 5:
                if (lock1 == a1 && lock2 == a2 && lock3 == a3 && lock4 == a4 && lock5 == a5)
                {
                    success();
                }
                break;
            case 6:
                if (lock1 == a1 && lock2 == a2 && lock3 == a3 && lock4 == a4 && lock5 == a5 && lock6 == a6)
                {
                    success();
                }
                break;
            case 7:
                if (lock1 == a1 && lock2 == a2 && lock3 == a3 && lock4 == a4 && lock5 == a5 && lock6 == a6 && lock7 == a7)
                {
                    success();
                }
                break;
            case 8:
                if (lock1 == a1 && lock2 == a2 && lock3 == a3 && lock4 == a4 && lock5 == a5 && lock6 == a6 && lock7 == a7 && lock8 == a8)
                {
                    success();
                }
                break;
            case 9:
                if (lock1 == a1 && lock2 == a2 && lock3 == a3 && lock4 == a4 && lock5 == a5 && lock6 == a6 && lock7 == a7 && lock8 == a8 && lock9 == a9)
                {
                    success();
                }
                break;
        }
    }

    void success()
    {
        // If GetCanOp returns false, isOpen stays false, and the next click that leaves the
        // counters matching tries again.
        if (GetCanOp())
        {
            onOpen();
            isOpen = true;
        }
    }
}
