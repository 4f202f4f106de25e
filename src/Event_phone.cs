/*
 * Shows a message screen whose info text depends on the device's system language. Any Chinese
 * variant gets Chinese text, Japanese gets Japanese, and every other language gets English. Start
 * binds the return button to Click, which plays a button sound and asks PanelManager to go back to
 * the previous panel.
 */
using UnityEngine;
using UnityEngine.UI;
public class Event_phone : MonoBehaviour {
    Transform return_btn;
    Text infoText;
    // Use this for initialization
    void Start () {
        return_btn = transform.Find("return");
        infoText = transform.Find("info").GetComponent<Text>();
        EventInterface.AddOnEvent(return_btn.gameObject, gameObject, "Click", "onClick");
        SystemLanguage language = Application.systemLanguage;
        if (language == SystemLanguage.ChineseSimplified || language == SystemLanguage.ChineseTraditional || language == SystemLanguage.Chinese) {
            infoText.text = "我需要电脑里的一个文件，通过电子邮件发给我，作为回报，我会告诉你开门密码";
        }
        else if(language == SystemLanguage.Japanese)
        {
          infoText.text = "私はパソコンの中の1つのファイル、電子メール送ってくれて、見返りとして、私はあなたに教えてドアのパスワード";
        }
        else
        {
          infoText.text = "I need a file on the computer and send it to me via email. In return, I'll tell you the password";
        }
    }

    public void Click (GameObject go) {
        print(go.name);
        Transform tf = go.transform;
        // A click from any other object does nothing beyond the log line.
        if (tf == return_btn) {
            audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
            PanelManager.GetInstance().lastPanel(true, false);
        }
	}
}
