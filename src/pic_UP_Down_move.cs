/*
 * A vertical version of the sliding lock: up to five sliders under "op" move up and down between
 * stops on click, and the panel opens when every slider in use rests on its answer stop. Start
 * places each slider at its starting stop without sound. Click1 steps the clicked slider back and
 * forth, and changePassWord moves it and tests the full combination. Opening happens only through
 * checkOpen, which also needs GetCanOp to return true.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class pic_UP_Down_move : baseGuizi
{
    private Transform btn_return;
    private Transform showItemGet;
    private Transform item1;
    private Transform openRoot;

    /// <summary>
    /// Sliders found under "op/1" to "op/5"; a missing child stays null and is left alone.
    /// </summary>
    private Transform item_btn1;
    private Transform item_btn2;
    private Transform item_btn3;
    private Transform item_btn4;
    private Transform item_btn5;

    /// <summary>
    /// Number of sliders, from lock1 on, that must match; values outside 1 to 5 never open.
    /// </summary>
    public int btnCount;
    public int levelCount;

    /// <summary>
    /// Current stop index of each slider, starting from the value set on the component.
    /// </summary>
    public int lock1;
    public int lock2;
    public int lock3;
    public int lock4;
    public int lock5;

    /// <summary>
    /// Local Y of stops 0 to 4; any other index moves the slider to Y = 0.
    /// </summary>
    public float targetPos1;
    public float targetPos2;
    public float targetPos3;
    public float targetPos4;
    public float targetPos5;

    public int ans1;
    public int ans2;
    public int ans3;
    public int ans4;
    public int ans5;



    /// <summary>
    /// True once opened; Click1 then ignores all clicks.
    /// </summary>
    private bool isOpen = false;

    /// <summary>
    /// Per-slider direction: true while the stop index is counting down.
    /// </summary>
    private bool up1 = false;
    private bool up2 = false;
    private bool up3 = false;
    private bool up4 = false;
    private bool up5 = false;

    void Start()
    {
        item_btn1 = transform.Find("op/1");
        item_btn2 = transform.Find("op/2");
        item_btn3 = transform.Find("op/3");
        item_btn4 = transform.Find("op/4");
        item_btn5 = transform.Find("op/5");

        openRoot = transform.Find("openRoot");

        if (item_btn1 != null)
        {
            EventInterface.AddOnEvent(item_btn1.gameObject, gameObject, "Click1", "onClick");
            // Passing false keeps setup silent; the answer check still runs, so a starting layout
            // that already matches can open at once.
            changePassWord(item_btn1.gameObject, lock1, false);
        }
        if (item_btn2 != null)
        {
            EventInterface.AddOnEvent(item_btn2.gameObject, gameObject, "Click1", "onClick");
            changePassWord(item_btn2.gameObject, lock2, false);
        }
        if (item_btn3 != null)
        {
            EventInterface.AddOnEvent(item_btn3.gameObject, gameObject, "Click1", "onClick");
            changePassWord(item_btn3.gameObject, lock3, false);
        }
        if (item_btn4 != null)
        {
            EventInterface.AddOnEvent(item_btn4.gameObject, gameObject, "Click1", "onClick");
            changePassWord(item_btn4.gameObject, lock4,false);
        }
        if (item_btn5 != null)
        {
            EventInterface.AddOnEvent(item_btn5.gameObject, gameObject, "Click1", "onClick");
            changePassWord(item_btn5.gameObject, lock5, false);
        }
     
    }

    /// <summary>
    /// Steps the clicked slider one stop and bounces at the ends. With levelCount 3 and a start of
    /// 0, clicks give 1, 2, then 3 becomes 1 going down, then 0, then -1 becomes 1 going up.
    /// </summary>
    public void Click1(GameObject go)
    {
        if (isOpen == true )
            return;
        Transform tr = go.transform;

        if (tr == item_btn1)
        {
            if (up1 == true)
            {
                lock1 -= 1;
                if (lock1 == -1)
                {
                    lock1 = 1;
                    up1 = false;
                }
            }
            else
            {
                lock1 += 1;
                // A lock that starts at or above levelCount never equals it and keeps climbing.
                if (lock1 == levelCount)
                {
                    lock1 = levelCount - 2;
                    up1 = true;
                }
            }

            changePassWord(go, lock1);
        }
        else if (tr == item_btn2)
        {

            if (up2 == true)
            {
                lock2 -= 1;
                if (lock2 == -1)
                {
                    lock2 = 1;
                    up2 = false;
                }
            }
            else
            {
                lock2 += 1;
                if (lock2 == levelCount)
                {
                    lock2 = levelCount - 2;
                    up2 = true;
                }
            }
            changePassWord(go, lock2);
        }
        else if (tr == item_btn3)
        {
            if (up3 == true)
            {
                lock3 -= 1;
                if (lock3 == -1)
                {
                    lock3 = 1;
                    up3 = false;
                }
            }
            else
            {
                lock3 += 1;
                if (lock3 == levelCount)
                {
                    lock3 = levelCount - 2;
                    up3 = true;
                }
            }

            changePassWord(go, lock3);
        }
        else if (tr == item_btn4)
        {

            if (up4 == true)
            {
                lock4 -= 1;
                if (lock4 == -1)
                {
                    lock4 = 1;
                    up4 = false;
                }
            }
            else
            {
                lock4 += 1;
                if (lock4 == levelCount)
                {
                    lock4 = levelCount - 2;
                    up4 = true;
                }
            }

            changePassWord(go, lock4);
        }
        else if (tr == item_btn5)
        {

            if (up5 == true)
            {
                lock5 -= 1;
                if (lock5 == -1)
                {
                    lock5 = 1;
                    up5 = false;
                }
            }
            else
            {
                lock5 += 1;
                if (lock5 == levelCount)
                {
                    lock5 = levelCount - 2;
                    up5 = true;
                }
            }
            changePassWord(go, lock5);
        }
    }

    /// <summary>
    /// Moves the slider to the Y of stop numb over 0.3 s, plays the click sound unless audio is
    /// false, then tests the locks in use against the answers.
    /// </summary>
    private void changePassWord(GameObject go, int numb, bool audio = true)
    {
        float tarPos = 0;
        switch (numb)
        {
            case 0:
                tarPos = targetPos1;
                break;
            case 1:
                tarPos = targetPos2;
                break;
            case 2:
                tarPos = targetPos3;
                break;
            case 3:
                tarPos = targetPos4;
                break;
            case 4:
                tarPos = targetPos5;
                break;
        }
        go.transform.DOLocalMoveY(tarPos, 0.3f);
        if (audio == true)
        {
            audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        }

        // A full match only hands off to checkOpen; the panel opens there if GetCanOp allows.
        if (btnCount == 1)
        {
            if (lock1 == ans1)
            {
                checkOpen();
            }
        }
        else if (btnCount == 2)
        {
            if (lock1 == ans1 && lock2 == ans2)
            {
                checkOpen();
            }
        }
        else if (btnCount == 3)
        {
            if (lock1 == ans1 && lock2 == ans2 && lock3 == ans3)
            {
                checkOpen();
            }
        }
        else if (btnCount == 4)
        {
            if (lock1 == ans1 && lock2 == ans2 && lock3 == ans3 && lock4 == ans4)
            {
                checkOpen();
            }
        }
        else if (btnCount == 5)
        {
            if (lock1 == ans1 && lock2 == ans2 && lock3 == ans3 && lock4 == ans4 && lock5 == ans5)
            {
                checkOpen();
            }
        }
    }

    /// <summary>
    /// Opens and sets isOpen only when GetCanOp returns true. Otherwise isOpen stays false, so a
    /// later click that reaches a match tries again.
    /// </summary>
    private void checkOpen(){
        if( GetCanOp() == true ){
            onOpen();
            isOpen = true;
        }
    }
}
