/*
 * A rotating-tile puzzle: up to nine child pieces named "1" to "9" each turn by a fixed angle per
 * click, and the panel opens when the first btnCount pieces all reach their target step counts.
 * Start hooks clicks to Click and snaps each piece to its starting angle. Click advances one
 * piece's step count, wraps it after a full turn, animates the turn, then check compares the
 * counts with the answers. Success needs GetCanOp to return true, and after that clicks are
 * ignored.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class pic_ro : baseGuizi
{
    /// <summary>
    /// Number of pieces, from star1 on, that must match; values outside 1 to 9 never succeed.
    /// </summary>
    public int btnCount;

    private Transform btn1;
    private Transform btn2;
    private Transform btn3;
    private Transform btn4;
    private Transform btn5;
    private Transform btn6;
    private Transform btn7;
    private Transform btn8;
    private Transform btn9;

    /// <summary>
    /// Current step count of each piece; the angle is star times jiaodu.
    /// </summary>
    public int star1;
    public int star2;
    public int star3;
    public int star4;
    public int star5;
    public int star6;
    public int star7;
    public int star8;
    public int star9;

    /// <summary>
    /// Target step count of each piece.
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
    /// Set on success; Click then returns before sound or rotation.
    /// </summary>
    private bool isOver = false;

    /// <summary>
    /// Degrees turned per click; its sign sets the direction.
    /// </summary>
    public float jiaodu;


    void Start()
    {
        btn1 = transform.Find("1");
        btn2 = transform.Find("2");
        btn3 = transform.Find("3");
        btn4 = transform.Find("4");
        btn5 = transform.Find("5");
        btn6 = transform.Find("6");
        btn7 = transform.Find("7");
        btn8 = transform.Find("8");
        btn9 = transform.Find("9");

        if (btn1)
        {
            NewEventInterface.AddOnEvent(btn1, Click, "onClick");
        }
        if (btn2)
        {
            NewEventInterface.AddOnEvent(btn2, Click, "onClick");
        }
        if (btn3)
        {
            NewEventInterface.AddOnEvent(btn3, Click, "onClick");
        }
        if (btn4)
        {
            NewEventInterface.AddOnEvent(btn4, Click, "onClick");
        }
        if (btn5)
        {
            NewEventInterface.AddOnEvent(btn5, Click, "onClick");
        }
        if (btn6)
        {
            NewEventInterface.AddOnEvent(btn6, Click, "onClick");
        }
        if (btn7)
        {
            NewEventInterface.AddOnEvent(btn7, Click, "onClick");
        }
        if (btn8)
        {
            NewEventInterface.AddOnEvent(btn8, Click, "onClick");
        }
        if (btn9)
        {
            NewEventInterface.AddOnEvent(btn9, Click, "onClick");
        }
        // Runs after the handlers are attached, so every piece starts at its configured angle with
        // no animation.
        init();
    }

    /// <summary>
    /// Sets each piece's Z rotation at once to its starting step times jiaodu. With jiaodu 90 and
    /// star1 2, piece 1 starts at 180 degrees.
    /// </summary>
    private void init()
    {
        if (btn1)
        {
            btn1.transform.localRotation = Quaternion.Euler(0, 0, star1 * jiaodu);
        }
        if (btn2)
        {
            btn2.transform.localRotation = Quaternion.Euler(0, 0, star2 * jiaodu);
        }
        if (btn3)
        {
            btn3.transform.localRotation = Quaternion.Euler(0, 0, star3 * jiaodu);
        }
        if (btn4)
        {
            btn4.transform.localRotation = Quaternion.Euler(0, 0, star4 * jiaodu);
        }
        if (btn5)
        {
            btn5.transform.localRotation = Quaternion.Euler(0, 0, star5 * jiaodu);
        }
        if (btn6)
        {
            btn6.transform.localRotation = Quaternion.Euler(0, 0, star6 * jiaodu);
        }
        if (btn7)
        {
            btn7.transform.localRotation = Quaternion.Euler(0, 0, star7 * jiaodu);
        }
        if (btn8)
        {
            btn8.transform.localRotation = Quaternion.Euler(0, 0, star8 * jiaodu);
        }
        if (btn9)
        {
            btn9.transform.localRotation = Quaternion.Euler(0, 0, star9 * jiaodu);
        }
    }

    /// <summary>
    /// Plays the click sound, adds one step to the clicked piece and rotates it to its new angle
    /// over 0.2 s, then checks the puzzle.
    /// </summary>
    public void Click(Transform tr)
    {
        if (isOver == true) return;

        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tr == btn1)
        {
            star1++;
            // Wraps the count after a full turn. With jiaodu 90, star goes 1, 2, 3, then 4 gives
            // 360 and resets to 0; with jiaodu -90, 4 gives -360 and also resets. For this to be
            // reachable, the answers a1 to a9 must lie below the step where the angle reaches 360
            // or -360.
            if (star1 * jiaodu >= 360 || star1 * jiaodu <= -360 )
            {
                star1 = 0;
            }
            // The tween aims at the absolute angle, so after a wrap it targets 0 rather than 360.
            tr.DOLocalRotate(new Vector3(0, 0, star1 * jiaodu), 0.2f);
        }
        else if (tr == btn2)
        {
            star2++;
            if (star2 * jiaodu >= 360 || star2 * jiaodu <= -360)
            {
                star2 = 0;
            }
            tr.DOLocalRotate(new Vector3(0, 0, star2 * jiaodu), 0.2f);
        }
        else if (tr == btn3)
        {
            star3++;
            if (star3 * jiaodu >= 360 || star3 * jiaodu <= -360)
            {
                star3 = 0;
            }
            tr.DOLocalRotate(new Vector3(0, 0, star3 * jiaodu), 0.2f);
        }
        else if (tr == btn4)
        {
            star4++;
            if (star4 * jiaodu >= 360 || star4 * jiaodu <= -360)
            {
                star4 = 0;
            }
            tr.DOLocalRotate(new Vector3(0, 0, star4 * jiaodu), 0.2f);
        }
        else if (tr == btn5)
        {
            star5++;
            if (star5 * jiaodu >= 360 || star5 * jiaodu <= -360)
            {
                star5 = 0;
            }
            tr.DOLocalRotate(new Vector3(0, 0, star5 * jiaodu), 0.2f);
        }
        else if (tr == btn6)
        {
            star6++;
            if (star6 * jiaodu >= 360 || star6 * jiaodu <= -360)
            {
                star6 = 0;
            }
            tr.DOLocalRotate(new Vector3(0, 0, star6 * jiaodu), 0.2f);
        }
        else if (tr == btn7)
        {
            star7++;
            if (star7 * jiaodu >= 360 || star7 * jiaodu <= -360)
            {
                star7 = 0;
            }
            tr.DOLocalRotate(new Vector3(0, 0, star7 * jiaodu), 0.2f);
        }
        else if (tr == btn8)
        {
            star8++;
            if (star8 * jiaodu >= 360 || star8 * jiaodu <= -360)
            {
                star8 = 0;
            }
            tr.DOLocalRotate(new Vector3(0, 0, star8 * jiaodu), 0.2f);
        }
        else if (tr == btn9)
        {
            star9++;
            if (star9 * jiaodu >= 360 || star9 * jiaodu <= -360)
            {
                star9 = 0;
            }
            tr.DOLocalRotate(new Vector3(0, 0, star9 * jiaodu), 0.2f);
        }

        // Runs after every handled click, including one on a transform that matches no piece.
        check();
    }

    /// <summary>
    /// Compares the step counts of the first btnCount pieces with their targets; pieces beyond
    /// btnCount are ignored.
    /// </summary>
    private void check()
    {
        if (btnCount == 1)
        {
            if (star1 == a1)
            {
                success();
            }
        }
        else if (btnCount == 2)
        {
            if (star1 == a1 && star2 == a2)
            {
                success();
            }
        }
        else if (btnCount == 3)
        {
            if (star1 == a1 && star2 == a2 && star3 == a3)
            {
                success();
            }
        }
        else if (btnCount == 4)
        {
            if (star1 == a1 && star2 == a2 && star3 == a3 && star4 == a4)
            {
                success();
            }
        }
        else if (btnCount == 5)
        {
            if (star1 == a1 && star2 == a2 && star3 == a3 && star4 == a4 && star5 == a5)
            {
                success();
            }
        }
        else if (btnCount == 6)
        {
            if (star1 == a1 && star2 == a2 && star3 == a3 && star4 == a4 && star5 == a5 && star6 == a6)
            {
                success();
            }
        }
        else if (btnCount == 7)
        {
            if (star1 == a1 && star2 == a2 && star3 == a3 && star4 == a4 && star5 == a5 && star6 == a6 && star7 == a7)
            {
                success();
            }
        }
        else if (btnCount == 8)
        {
            if (star1 == a1 && star2 == a2 && star3 == a3 && star4 == a4 && star5 == a5 && star6 == a6 && star7 == a7 && star8 == a8)
            {
                success();
            }
        }
        else if (btnCount == 9)
        {
            if (star1 == a1 && star2 == a2 && star3 == a3 && star4 == a4 && star5 == a5 && star6 == a6 && star7 == a7 && star8 == a8 && star9 == a9)
            {
                success();
            }
        }
    }

    /// <summary>
    /// Opens and sets isOver only when GetCanOp returns true. Otherwise a later click that keeps
    /// the match, or reaches it again, retries.
    /// </summary>
    private void success()
    {
        if (GetCanOp() == true)
        {
            onOpen();
            isOver = true;
        }
    }

    void Update()
    {
    }

}
