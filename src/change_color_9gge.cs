/*
 * Runs a 3x3 lights-out puzzle in a pop-up panel. Each cell has a lit object under dianLiangRoot
 * and an unlit object with the same name under the second root. Pressing a button toggles that
 * cell and its up, down, left and right neighbours. After each press, check opens the puzzle when
 * every cell except "5" is lit and "5" is dark. Clicking the panel itself plays a shrink-and-fade
 * animation and then deactivates it. Re-enabling it resets all cells to unlit and replays the
 * pop-in.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class change_color_9gge : baseGuizi
{
    private Transform LightRoot;
    private Transform extinctRoot;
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
    /// The panel's own transform. Clicks on it go to Click1, which closes the panel.
    /// </summary>
    private Transform Mask;
    
    /// <summary>
    /// Set once the puzzle is solved. Afterwards, cell clicks are ignored.
    /// </summary>
    private bool isPass;
    private bool isInit;
    // Use this for initialization
    void Start ()
    {
	    LightRoot = transform.Find("dianLiangRoot");
        extinctRoot = transform.Find("ximieRoot ");
        btn1 = transform.Find("btnRoot/1");
	    btn2 = transform.Find("btnRoot/2");
	    btn3 = transform.Find("btnRoot/3");
	    btn4 = transform.Find("btnRoot/4");
	    btn5 = transform.Find("btnRoot/5");
	    btn6 = transform.Find("btnRoot/6");
	    btn7 = transform.Find("btnRoot/7");
	    btn8 = transform.Find("btnRoot/8");
	    btn9 = transform.Find("btnRoot/9");
	    NewEventInterface.AddOnEvent(btn1,Click,NewEventInterface.onClick);
        NewEventInterface.AddOnEvent(btn2, Click, NewEventInterface.onClick);
        NewEventInterface.AddOnEvent(btn3, Click, NewEventInterface.onClick);
        NewEventInterface.AddOnEvent(btn4, Click, NewEventInterface.onClick);
        NewEventInterface.AddOnEvent(btn5, Click, NewEventInterface.onClick);
        NewEventInterface.AddOnEvent(btn6, Click, NewEventInterface.onClick);
        NewEventInterface.AddOnEvent(btn7, Click, NewEventInterface.onClick);
        NewEventInterface.AddOnEvent(btn8, Click, NewEventInterface.onClick);
        NewEventInterface.AddOnEvent(btn9, Click, NewEventInterface.onClick);
        Mask = transform;
	    NewEventInterface.AddOnEvent(Mask, Click1, NewEventInterface.onClick);
	    isInit = true;
    }

    void OnEnable()
    {
        // On the first enable Start has not run yet, so the roots are still unset and the reset is
        // skipped. Later enables turn every cell unlit.
        if (isInit)
        {
            for (int i = 0; i < LightRoot.childCount; i++)
            {
                LightRoot.GetChild(i).gameObject.SetActive(false);
            }
            for (int i = 0; i < extinctRoot.childCount; i++)
            {
                extinctRoot.GetChild(i).gameObject.SetActive(true);
            }
        }
        
        // Scale snaps to 0 and pops back to 1 over 0.3 s. Alpha snaps to 0 and fades to 0.7 over
        // 0.5 s.
        transform.DOScale(0, 0);
        transform.DOScale(1, 0.3f).SetEase(Ease.OutBack);
        transform.GetComponent<Image>().DOFade(0, 0);
        transform.GetComponent<Image>().DOFade(0.7f, 0.5f);
    }

    public void Click1(Transform tr)
    {
        // The OnKill callback deactivates the panel once the 0.4 s shrink ends or is killed, so
        // the next activation goes through OnEnable again.
        transform.DOScale(0, 0.4f).SetEase(Ease.InBack).OnKill(()=>
        {
            transform.gameObject.SetActive(false);
        });
        transform.GetComponent<Image>().DOFade(0, 0.35f);

    }


    void Click(Transform tr)
	{
        if(isPass)
        {
            return;
        }
		audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
		// Button names must be the digits 1..9, because they are used both as child names and in
		// int.Parse.
		changeState(tr.name);
        changeOther(int.Parse(tr.name));
	    check();

	}

    void changeState(string str)
    {
        // Toggling the lit and unlit objects together keeps each pair opposite, as long as they
        // start opposite.
        Transform tr_l = LightRoot.Find(str);
        Transform tr_x = extinctRoot.Find(str);
        tr_l.gameObject.SetActive(!tr_l.gameObject.activeSelf);
        tr_x.gameObject.SetActive(!tr_x.gameObject.activeSelf);
    }

    void check()
    {
        // Returns as soon as any cell other than "5" is dark. Only when all eight outer cells are
        // lit is "5" tested, and it must be dark for the puzzle to open.
        for (int i = 0; i < LightRoot.childCount; i++)
        {
            if (!LightRoot.GetChild(i).gameObject.activeSelf)
            {
                if (LightRoot.GetChild(i).name != "5")
                {
                    return;

                }

            }

        }
        if (!LightRoot.Find("5").gameObject.activeSelf)
        {
            onOpen();
            isPass = true;

        }
    }

    /// <summary>
    /// 上下左右的值都是自己的值+3，-3，-1，+1
    /// </summary>
    /// <param name="index"></param>
    void changeOther(int index)
    {
        // Example: pressing 4 toggles 1 (4-3) and 7 (4+3), skips the left neighbour because 4 is
        // in the first column, and toggles 5. Pressing 3 rejects 0, toggles 2 and 6, and skips the
        // right neighbour.
        int neighbor = index - 3;
        if (neighbor > 0 && neighbor < 10)
        {
            changeState("" + neighbor);

        }
        neighbor = index - 1;
        // These guards keep left and right toggles within one row, so 3 does not wrap to 4 and 4
        // does not wrap to 3.
        if (index != 1 && index != 4 && index != 7)
        {
            if (neighbor >= 1 && neighbor <= 3 || neighbor >= 4 && neighbor <= 6 || neighbor >= 7 && neighbor <= 9)
            {
                changeState("" + neighbor);
            }
           
        }
        neighbor = index + 1;
        if (index != 3 && index != 6 && index != 9)
        {
            if (neighbor >= 1 && neighbor <= 3 || neighbor >= 4 && neighbor <= 6 || neighbor >= 7 && neighbor <= 9)
            {
                changeState("" + neighbor);
            }
            
        }
        neighbor = index + 3;
        if (neighbor > 0 && neighbor < 10)
        {
            changeState("" + neighbor);
        }
    }
}
