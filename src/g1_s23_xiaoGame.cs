/*
 * Runs a small puzzle panel. Clicking one of btns selects it, the left and right buttons step that
 * button's value between zero and its max while sliding it sideways, and the change button cycles
 * which of images is visible. btns, max, curValues and StartPositions are parallel arrays sharing
 * one index. After each arrow step, check calls onOpen once the values are 0, 4 and 1 and the
 * seventh image is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class g1_s23_xiaoGame : baseGuizi
{
    public Transform[] btns;
    public Transform[] images;

    public int[] max;
    public int[] curValues;
    public int[] StartPositions;


    private Transform changeBtn;
    private Transform leftBtn;
    private Transform rightBtn;

    private Transform seleTr;
    private int showIndex = 0;
    private bool isOver;
    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < btns.Length; i++)
        {
            NewEventInterface.AddOnEvent(btns[i], Click);
        }

        changeBtn = transform.Find("change_btn");
        leftBtn = transform.Find("lift_btn");
        rightBtn = transform.Find("right_btn");

        NewEventInterface.AddOnEvent(changeBtn, Click_change);
        // Both arrows share Click1, which tells them apart by comparing the clicked transform.
        NewEventInterface.AddOnEvent(leftBtn, Click1);
        NewEventInterface.AddOnEvent(rightBtn, Click1);
    }

    void Click(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (seleTr != null)
        {
            // The first child acts as the selection marker, so only the latest pick shows it.
            seleTr.GetChild(0).gameObject.SetActive(false);
        }
        seleTr = tr;
        seleTr.GetChild(0).gameObject.SetActive(true);
    }


    void Click1(Transform tr)
    {
        if (seleTr == null)
        {
            return;
        }
        int index = getIndex(seleTr);
        if (index == -1)
        {
            return;
        }
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");

        int value = curValues[index];
        if (tr == leftBtn)
        {
            if (value == 0)
            {
                return;
            }
            value--;
        }
        else if (tr == rightBtn)
        {
            if (value == max[index])
            {
                return;
            }
            value++;
        }
        curValues[index] = value;
        // Each step is 46 local units; for example, start 100 with value 2 tweens to x 192 over
        // 0.2 seconds.
        seleTr.DOLocalMoveX(StartPositions[index] + value * 46, 0.2f);

        check();
    }

    void Click_change(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        showIndex++;
        // Wraps back to the first image after the last.
        if (showIndex >= images.Length)
        {
            showIndex = 0;
        }

        for (int i = 0; i < images.Length; i++)
        {
            images[i].gameObject.SetActive(false);
        }
        images[showIndex].gameObject.SetActive(true);

    }

    int getIndex(Transform tr)
    {
        for (int i = 0; i < btns.Length; i++)
        {
            if (btns[i] == tr)
            {
                return i;
            }
        }
        return -1;
    }

    void check()
    {
        // Only arrow steps run this check, so reaching image 6 by cycling alone does not call
        // onOpen.
        if (curValues[0] == 0 && curValues[1] == 4 && curValues[2] == 1 && showIndex == 6)
        {
            onOpen();
        }
    }
}
