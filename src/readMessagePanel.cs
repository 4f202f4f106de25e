/*
 * Plays a dialogue sequence: showTalk loads a list of "speaker|text" lines, fades in the info box,
 * then types each line with a DOTween text tween while sliding the player and NPC portraits in or
 * out according to the speaker. The next button advances through the lines; at the end, or when
 * pass is pressed, both portraits slide away, the box fades out and close runs the caller's
 * callback before destroying the panel. A blinking ">>>" label runs on the next button meanwhile.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class readMessagePanel : MonoBehaviour {
    // UI
    Transform return_btn;
    Transform avatar;
    Transform other;
    Transform talk;
    Transform nextBtn;
    Transform passBtn;
    Transform pbjRoot;
    Transform quickOverTalkClick;
    Image talkImage;
    Text talkText;
    Text nextText;
    Text passText;
    Text pbaiText;
    public static readMessagePanel instance;
    /// <summary>
    /// Index into talkList of the line on screen; showTalk does not reset it, so each panel
    /// instance plays one sequence.
    /// </summary>
    private int taskIndex = 0;
    private ArrayList talkList;
    /// <summary>
    /// Record which portrait is slid in, so a portrait is moved only when the speaking side
    /// changes.
    /// </summary>
    bool isAvatarTalk=false;
    bool isOtherTalk=false;

    talkOverCallback callB=null;

    public  delegate void talkOverCallback();


    public float speed;
    /// <summary>
    /// The running typing tween, kept so a tap can complete it and a new line can stop it.
    /// </summary>
    private Tweener ter;
    bool isinit = false;
    void Awake() {
        init();
    }
    void init() {
        // The guard lets both Awake and showTalk call init without registering the buttons twice.
        if (isinit) return;
        isinit = true;
        instance = this;
        quickOverTalkClick = transform.Find("quickOverTalkClick");
        return_btn = transform.Find("return");
        avatar = transform.Find("avatar");
        other = transform.Find("other");
        talk = transform.Find("info");
        pbjRoot = transform.Find("pbj");
        talkImage = transform.Find("info").gameObject.GetComponent<Image>();
        nextBtn = transform.Find("next");
        talkText = transform.Find("info/Text").gameObject.GetComponent<Text>();
        nextText = nextBtn.Find("Text").gameObject.GetComponent<Text>();
        passBtn = transform.Find("pass");
        passText = passBtn.Find("Text").gameObject.GetComponent<Text>();
        pbaiText = transform.Find("pbj").gameObject.GetComponent<Text>();
        pbaiText.text = otherInfo.getInfo((int)otherInfo.textID.葡萄精);
        EventInterface.AddOnEvent(return_btn.gameObject, this.gameObject, "Click", "onClick");//点击回调函数
        EventInterface.AddOnEvent(quickOverTalkClick.gameObject, this.gameObject, "Click", "onClick");//点击回调函数
        EventInterface.AddOnEvent(nextBtn.gameObject, this.gameObject, "Click", "onClick");//点击回调函数
        EventInterface.AddOnEvent(passBtn.gameObject, this.gameObject, "Click", "onClick");//点击回调函数
    }

    //谈话对话框
    public void showTalk(int talkID,talkOverCallback CB=null) {
        callB = CB;
        init();
        talkList = talkInfos.getTalkList(talkID);
        showTextNext1();
        showAvatar();
    }

    void showTextNext() {
        // showTextNext and showTextNext1 restart each other from OnKill, which DOTween fires when
        // a finished tween is auto-killed, so the label alternates between empty and >>> every
        // half second.
        nextText.DOText(string.Empty, 0.5f).OnKill(showTextNext1);
    }
    void showTextNext1() {
        nextText.DOText(">>>", 0.5f).OnKill(showTextNext);
    }

    void changeImage(Transform tr, string index) {
        // Parsing and reformatting drops leading zeros, so an id of 03 loads avatar/avatar_3; a
        // missing sprite leaves the image unchanged.
        index = int.Parse(index) + string.Empty;
        Sprite im = (Sprite)Resources.Load("avatar/avatar_" + index, typeof(Sprite));
        if (im == null) {
            print("没有找到资源");
            return;
        }
        tr.GetComponent<Image>().sprite =im;
    }
   
    void showAvatar() {
        talk.gameObject.SetActive(true);
        // The box fades to opaque over half a second and the first line starts only once that
        // tween ends.
        talkImage.DOColor(new Color(1, 1,1,1), 0.5f).SetEase(Ease.OutExpo).OnKill(showTalkText);
    }

    void showTalkText() {
        string data = talkList[taskIndex] as string;
        string []talks = data.Split(new char[]{'|'});
        // The first field is the speaker id and the second the text; a line without a | throws
        // when talks[1] is read.
        if (int.Parse(talks[0])==(int)avatarInfo.avatarID.me)//线条鹿
        {
            pbjRoot.gameObject.SetActive(false);
            if (!isAvatarTalk)
            {
                // -430 and 288 are the shown x positions of the two portraits, -1000 and 1000 the
                // hidden ones.
                avatar.DOLocalMoveX(-430, 0.5f);
            }
            if (isOtherTalk)
            {
                other.DOLocalMoveX(1000, 0.5f);
            }

            isAvatarTalk=true;
            isOtherTalk = false;
        }
        else if (int.Parse(talks[0]) == (int)avatarInfo.avatarID.npc_pbj)//葡萄精
        {
            pbjRoot.gameObject.SetActive(true);
            pbjRoot.GetComponent<Text>().text = otherInfo.getInfo((int)(otherInfo.textID.葡萄精)) + ":";
            avatar.DOLocalMoveX(-1000, 0.5f);
            other.DOLocalMoveX(1000, 0.5f);
            isAvatarTalk = false;
            isOtherTalk = false;
        }
        else
        {
            pbjRoot.gameObject.SetActive(false);
            if (int.Parse(talks[0]) == (int)avatarInfo.avatarID.npc_A)//魔鹿
            {
                pbjRoot.gameObject.SetActive(true);
                pbjRoot.GetComponent<Text>().text = otherInfo.getInfo((int)(otherInfo.textID.魔鹿)) + ":";
            }
            else if (int.Parse(talks[0]) == (int)avatarInfo.avatarID.npc_B)//魔鸦
            {
                pbjRoot.gameObject.SetActive(true);
                pbjRoot.GetComponent<Text>().text = otherInfo.getInfo((int)(otherInfo.textID.魔鸦)) + ":";
            }
            else if (int.Parse(talks[0]) == (int)avatarInfo.avatarID.npc_C)//魔王
            {
                pbjRoot.gameObject.SetActive(true);
                pbjRoot.GetComponent<Text>().text = otherInfo.getInfo((int)(otherInfo.textID.魔王)) + ":";
            }
            changeImage(other, talks[0]);
            if (!isOtherTalk)
            {
                other.DOLocalMoveX(288, 0.5f);
            }
            if (isAvatarTalk)
            {
                avatar.DOLocalMoveX(-1000, 0.5f);
            }
            isAvatarTalk = false;
            isOtherTalk = true;
        }
        

        // Typing time is length times speed, with 22 characters discounted for colour tag markup
        // and 5 more above 50; e.g. a 60-character line with a tag counts 38, one without counts
        // 55.
        int length = talks[1].Length;
        if (talks[1].Contains("<color=#"))
        {
            length -= 22;
        }
        if (length > 50)
        {
            length -= 5;
        }
        float duration = length * speed;
        talkText.text = string.Empty;
        nextBtn.gameObject.SetActive(false);
        // A previous typing tween is stopped without completing before the new one is stored.
        if (ter != null) { ter.Kill(false); }
        ter = talkText.DOText(talks[1], duration).OnKill(showNextButton);
    }

    void showNextButton() {
        nextBtn.gameObject.SetActive(true);
    }
	// Update is called once per frame
	void Update () {
	
	}
    //事件函数
    public void Click(GameObject go) {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        Transform tr=go.transform;
        if (tr == return_btn)
        {
            // Return goes back through PanelManager without calling close, so the callback is not
            // invoked here.
            PanelManager.GetInstance().lastPanel(false, false);
        }
        else if (tr == nextBtn)
        {
            nextBtn.gameObject.SetActive(false);
            taskIndex++;
            talkText.text = string.Empty;
            // Past the last line, the portraits slide out and the box fades over 0.3 seconds
            // before close runs.
            if (taskIndex == talkList.Count)
            {
                avatar.DOLocalMoveX(-1000, 0.5f);
                other.DOLocalMoveX(1000, 0.5f);
                talkImage.DOColor(new Color(1, 1, 1, 0), 0.3f).SetEase(Ease.OutExpo).OnKill(close);
                return;
            }
            showTalkText();
        }
        else if (tr == passBtn)
        {
            // Pass skips the remaining lines with the same exit; hiding the button keeps a second
            // press from starting another fade.
            passBtn.gameObject.SetActive(false);
            avatar.DOLocalMoveX(-1000, 0.5f);
            other.DOLocalMoveX(1000, 0.5f);
            talkImage.DOColor(new Color(1, 1, 1, 0), 0.3f).SetEase(Ease.OutExpo).OnKill(close);
        }
        else if (tr == quickOverTalkClick)
        {
            if (ter != null)
            {
                // Complete writes the full line at once; the finished tween is then killed, so its
                // OnKill shows the next button.
                ter.Complete();
            }
        }
    }

    public void close() {
        if (callB != null) {
            callB.Invoke();
        }
        DestroyObject(this.gameObject);
    }
}
