/*
 * A reusable confirmation box. After Awake has found its texts, the caller must call showMessage
 * to set the title, the body, the close button's label and an optional callback. Clicking ok runs
 * the callback if one was given. Either button then shrinks and destroys the box.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class messageBoxHaveCB : MonoBehaviour {
    Transform close_btn1;
    Transform root;
    Transform okBtn;
    Text Tatilmessage, messageText;
    System.Action AC;
    void Awake() {
        root = transform.Find("root");
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
        close_btn1 = root.Find("close");
        okBtn = root.Find("ok");
        Tatilmessage = transform.Find("root/message1").GetComponent<Text>();
        messageText = transform.Find("root/message").GetComponent<Text>();
        NewEventInterface.AddOnEvent(close_btn1, onClick, "onClick");
        NewEventInterface.AddOnEvent(okBtn, onClick, "onClick");
    }
    public void showMessage(string tatil, string message, string btnText, System.Action cb) {
        AC = cb;
        Tatilmessage.text = tatil;
        messageText.text = message;
        // btnText goes into the close button's label; the ok button keeps its authored text.
        close_btn1.Find("Text").GetComponent<Text>().text = btnText;
    }
    public void onClick(Transform tr) {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        // A null callback is allowed: the ok button then simply closes the box like the close
        // button.
        if (tr == okBtn && AC != null) {
            AC();
        }
        root.DOScale(new Vector3(0f, 0f, 0f), 0.3f).SetEase(Ease.InBack).OnKill(() => { Destroy(gameObject); });
    }
    void Update () {
		
	}
}
