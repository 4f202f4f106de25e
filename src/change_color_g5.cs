/*
 * Runs a cell-toggle puzzle with no neighbour effect. Each click flips one lit cell under
 * dianLiangRoot. The puzzle passes when the set of lit cells equals the comma-separated list in
 * Answerstr, or the alternative list in Answerstr1. On a pass, it calls onOpen if GetCanOp allows
 * and then ignores further clicks.
 */
using UnityEngine;
public class change_color_g5 : baseGuizi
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
    public string Answerstr;
    public string Answerstr1;
    private string[] answerCells;
    private string[] answerCells1;
    private bool isPass = false;
    // Use this for initialization
    void Start ()
    {
        LightRoot = transform.Find("dianLiangRoot");
        // An empty Answerstr leaves answerCells null, and isOK then throws on the first check, so Answerstr
        // must be set.
        if (Answerstr != string.Empty)
        {
            answerCells = Answerstr.Split(',');
        }
        if (Answerstr1 != string.Empty)
        {
            answerCells1 = Answerstr1.Split(',');
        }
    }

    /// <summary>
    /// Invoked by name through SendMessage from btnClick or btnClick_c on a cell's grandparent,
    /// with the clicked GameObject. That object's name must match a child of dianLiangRoot.
    /// </summary>
    public void Click1(GameObject go)
    {
        if (isPass)
        {
            return;
        }
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        changeState(go.name);
        check();
    }

    void changeState(string cellName)
    {
        Transform lightCell = LightRoot.Find(cellName);
        lightCell.gameObject.SetActive(!lightCell.gameObject.activeSelf);
    }

    /// <summary>
    /// Requires an exact set match. With Answerstr "1,5,9", lit {1,5,9} passes. Lit {1,5} fails the
    /// second loop, and lit {1,2,5,9} fails the first loop.
    /// </summary>
    bool isOK()
    {
        for (int i = 0; i < LightRoot.childCount; i++)
        {
            if (LightRoot.GetChild(i).gameObject.activeSelf)
            {
                if (System.Array.IndexOf(answerCells, LightRoot.GetChild(i).name) == -1)
                {
                    return false;
                }
            }
           
        }
        // Entries are looked up as child names exactly as written after Split, so they must not
        // carry spaces.
        for (int i = 0; i < answerCells.Length; i++)
        {
            if (!LightRoot.Find(answerCells[i]).gameObject.activeSelf)
            {
                return false;
            }
        }
        return true;
    }
    bool isOK1()
    {
        // An empty alternative answer never matches.
        if (Answerstr1 == string.Empty)
            return false;
        for (int i = 0; i < LightRoot.childCount; i++)
        {
            if (LightRoot.GetChild(i).gameObject.activeSelf)
            {
                if (System.Array.IndexOf(answerCells1, LightRoot.GetChild(i).name) == -1)
                {
                    return false;
                }
            }

        }
        for (int i = 0; i < answerCells1.Length; i++)
        {
            if (!LightRoot.Find(answerCells1[i]).gameObject.activeSelf)
            {
                return false;
            }
        }
        return true;
    }

    void check()
    {
        if (isOK() || isOK1())
        {
            // If GetCanOp returns false, isPass stays false, and a later click that keeps the
            // matching pattern tries again.
            if (GetCanOp())
            {
                print("11111");
                onOpen();
                isPass = true;
            }
        }
    }
}
