/*
 * Shows a four-option choice: showTalk loads "talkID|text" entries from seleInfos and writes the
 * first four onto buttons 1 to 4. Clicking one records its 1-based number, opens the entry's
 * follow-up talk through GameManager unless its talkID is 0, then close passes the number to the
 * caller's callback and destroys the panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class readSeleInfoPanel : MonoBehaviour {
    // UI
    Transform talk;
    Image talkImage;
    Transform seleA, seleB, seleC, seleD;

    Text talkText_A, talkText_B, talkText_C, talkText_D;
    Text nextText;
    Text passText;
    Text pbaiText;
    public static readSeleInfoPanel instance;
    private int taskIndex = 0;
    private ArrayList talkList;
    bool isAvatarTalk = false;
    bool isOtherTalk = false;
    /// <summary>
    /// The chosen option numbered from 1; it stays 0 until a choice is made.
    /// </summary>
    public int SeleIndex = 0;

    seleOverCallback callB = null;

    public delegate void seleOverCallback(int index);

    /// <summary>
    /// Parallel lists filled by showSeleData: the follow-up talk id and the option text of each
    /// entry, at the same index.
    /// </summary>
    private ArrayList OverTalkID = new ArrayList();
    private ArrayList ShowText = new ArrayList();

    bool isinit = false;
    void Awake() {
        init();
    }
    void init() {
        // The guard lets Awake and showTalk both call init without registering the buttons twice.
        if (isinit) return;
        isinit = true;
        instance = this;
         talk = transform.Find("info");
        talkImage = transform.Find("info").gameObject.GetComponent<Image>();
        seleA = talk.Find("1");
        seleB = talk.Find("2");
        seleC = talk.Find("3");
        seleD = talk.Find("4");
        talkText_A = seleA.Find("Text").gameObject.GetComponent<Text>();
        talkText_B = seleB.Find("Text").gameObject.GetComponent<Text>();
        talkText_C = seleC.Find("Text").gameObject.GetComponent<Text>();
        talkText_D = seleD.Find("Text").gameObject.GetComponent<Text>();
        NewEventInterface.AddOnEvent(seleA, new NewEventInterface.callBC(SeleClick), "onClick");
        NewEventInterface.AddOnEvent(seleB, new NewEventInterface.callBC(SeleClick), "onClick");
        NewEventInterface.AddOnEvent(seleC, new NewEventInterface.callBC(SeleClick), "onClick");
        NewEventInterface.AddOnEvent(seleD, new NewEventInterface.callBC(SeleClick), "onClick");
       
    }

    void SeleClick(Transform tr) {

        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tr == seleA)
        {
            showSele(0);
        }
        else if (tr == seleB)
        {
            showSele(1);
        }
        else if (tr == seleC)
        {
            showSele(2);
        }
        else if (tr ==seleD)
        {
            showSele(3);
        }
    }
    void showSele(int numb) {
        // Clicking the third button gives numb 2, so SeleIndex 3 and the talk id of the third
        // entry.
        SeleIndex = numb + 1;
        int talkID = int.Parse(OverTalkID[numb].ToString());
        if (talkID != 0)
        {
            // The follow-up talk is opened before close, so it is already on screen when the
            // callback runs.
            GameManager.GetInstance().showTalk(talkID, null, "Canvas_scene/PanelRoot");
        }
        close();
    }
    //谈话对话框
    public void showTalk(int talkID, seleOverCallback CB = null) {
        callB = CB;
        init();
        talkList = seleInfos.getTalkList(talkID);
        showSeleData();
    }

    void showSeleData() {
        // Each entry must contain a |; at least four entries are needed, and any beyond the fourth
        // are stored but not shown.
        foreach (string item in talkList)
        {
            string[] parts=item.Split(new char[]{ '|' });
            OverTalkID.Add(parts[0]);
            ShowText.Add(parts[1]);
        }
        talkText_A.text=1+": "+ShowText[0].ToString();
        talkText_B.text = 2 + ": " +ShowText[1].ToString();
        talkText_C.text = 3 + ": " + ShowText[2].ToString();
        talkText_D.text = 4 + ": " + ShowText[3].ToString(); ;

    }
   

    public void close() {
        if (callB != null)
        {
            callB.Invoke(SeleIndex);
        }
        DestroyObject(this.gameObject);
    }
}
