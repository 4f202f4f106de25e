/*
 * Shows a two-choice prompt whose ok and no buttons are bound to onClick through
 * NewEventInterface. Ok opens GameManager.updata_apkURL with the system's default handler, and no
 * quits the application. Neither path closes the panel itself.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class gotoChina: MonoBehaviour {
    Transform close_btn1,updata_btn;
    Transform root;
    Text Tatilmessage, messageText;
    public Text tipText;
    void Awake() {
        root = transform.Find("root");
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
        close_btn1 = transform.Find("root/no");
        updata_btn = transform.Find("root/ok");
        Tatilmessage = transform.Find("root/message1").GetComponent<Text>();
        messageText = transform.Find("root/message").GetComponent<Text>();
        NewEventInterface.AddOnEvent(close_btn1, onClick, "onClick");
        NewEventInterface.AddOnEvent(updata_btn, onClick, "onClick");
    }
    public void onClick(Transform tr) {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tr == updata_btn) {
            Application.OpenURL(GameManager.updata_apkURL);
        }
        else if (tr == close_btn1)
        {
            // Application.Quit has no effect when running inside the Unity editor.
            Application.Quit();
        }
    }
    void Update () {
		
	}
}
