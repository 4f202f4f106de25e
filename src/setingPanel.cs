/*
 * Settings menu whose six buttons share one handler. Each click plays a sound, forwards to the
 * matching GameManager screen, and then destroys the panel at once with no animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class setingPanel : MonoBehaviour {
    private Transform root;
    private Transform freeTip;
    private Transform pjBtn;
    private Transform storeBtn;
    private Transform voiceBtn;
    private Transform returnBtn;
    private Transform goHomeBtn;
    void Awake()
    {
        root = transform.Find("root");
        freeTip = root.Find("freeTip");
        pjBtn = root.Find("pjBtn");
        storeBtn = root.Find("storeBtn");
        voiceBtn = root.Find("voiceBtn");
        returnBtn = root.Find("returnBtn");
        goHomeBtn = root.Find("goHomeBtn");

        NewEventInterface.AddOnEvent(freeTip,Click,"onClick");
        NewEventInterface.AddOnEvent(pjBtn, Click, "onClick");
        NewEventInterface.AddOnEvent(storeBtn, Click, "onClick");
        NewEventInterface.AddOnEvent(voiceBtn, Click, "onClick");
        NewEventInterface.AddOnEvent(returnBtn, Click, "onClick");
        NewEventInterface.AddOnEvent(goHomeBtn, Click, "onClick");
    }

    void Click(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tr == freeTip)
        {
            // Without ads the handler shows a notice and returns early, so the panel stays open.
            // With ads it opens the SD panel and then closes.
            if (!GameManager.has_ADS)
            {
                GameManager.GetInstance().showMessage("提示", "功能尚未开放");
                return;
	        }
            GameManager.GetInstance().showSDPanel();
        }
        else if (tr == pjBtn)
        {
            GameManager.GetInstance().goPJPanel();
        }
        else if (tr == storeBtn)
        {
            GameManager.GetInstance().showStore();
        }
        else if (tr == voiceBtn)
        {
            GameManager.GetInstance().showVoicePanel();
        }
        else if (tr == returnBtn)
        {
        }
        else if (tr == goHomeBtn)
        {
            GameManager.GetInstance().goHome();
        }

        // Reached by every button except the blocked free-tip case, and also by any transform that
        // matches none of them.
        close();
    }

    private void close()
    {
        Destroy(this.gameObject);
    }

}
