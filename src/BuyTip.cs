/*
 * Shows a pop-up offering to buy all hints. Awake grows the root in with a DOTween OutBack scale,
 * fills in fixed Chinese texts and routes both the close and buy buttons to onClick. Every click
 * plays a button sound and shrinks the panel away. Only the buy button also shows the waiting
 * overlay and asks GameManager to buy all help.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class BuyTip: MonoBehaviour {
    Transform close_btn1;
    Transform root;
    Transform okBtn;
    Text Tatilmessage, messageText;
    public Text tipText;
    void Awake() {
        root = transform.Find("root");
        okBtn = transform.Find("root/ok");
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
        close_btn1 = transform.Find("root/close");
        Tatilmessage = transform.Find("root/message1").GetComponent<Text>();
        messageText = transform.Find("root/message").GetComponent<Text>();
        EventInterface.AddOnEvent(close_btn1.gameObject, gameObject, "onClick", "onClick");
        EventInterface.AddOnEvent(okBtn.gameObject, gameObject, "onClick", "onClick");
        Tatilmessage.text = "被困住了吗？";
        messageText.text = "小的已经为您准备好了通关攻略，祝您一臂之力";
        okBtn.Find("Text").GetComponent<Text>().text = "购买";
    }
    public void onClick(GameObject go) {
        if (go == okBtn.gameObject) {
            GameManager.GetInstance().showWaiting(30);
            GameManager.GetInstance().buyAllHelp();
        }
        Transform tf = go.transform;
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        // The OnKill callback destroys the whole panel object once the shrink tween ends or is
        // killed.
        root.DOScale(new Vector3(0f, 0f, 0f), 0.3f).SetEase(Ease.InBack).OnKill(() => { Destroy(gameObject); });
    }
    void Update () {
		
	}
}
