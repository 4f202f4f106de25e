/*
 * Prompt panel that offers to remove ads, watch an ad or carry on. Awake caches the three buttons,
 * sends their clicks to Click, fills the labels from otherInfo text IDs 119 to 123, and shows the
 * carry-on button on every other opening by flipping a shared GameManager flag. The caller hands
 * in the watch-ad action through showTip. Closing records the ad time and destroys the panel.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class NowShowADPanel : MonoBehaviour
{




    Transform root;
    Transform removeAD_btn;
    Transform lookBtn;
    Transform goOnGameBtn;



    public System.Action CB;
    public static NowShowADPanel instance;

    void Awake()
    {
        instance = this;

        root = transform.Find("root");
        removeAD_btn = root.Find("removeAD");
        lookBtn = root.Find("lookBtn");
        goOnGameBtn = root.Find("goOnGameBtn");

        NewEventInterface.AddOnEvent(removeAD_btn, Click, "onClick");
        NewEventInterface.AddOnEvent(lookBtn, Click, "onClick");
        NewEventInterface.AddOnEvent(goOnGameBtn, Click, "onClick");

        root.Find("taitl").GetComponent<Text>().text = otherInfo.getInfo(119);

        root.Find("miaoshu").GetComponent<Text>().text = otherInfo.getInfo(120);
        root.Find("121").GetComponent<Text>().text = otherInfo.getInfo(121);
        root.Find("removeAD/Text").GetComponent<Text>().text = otherInfo.getInfo(122);
        root.Find("lookBtn/Text").GetComponent<Text>().text = otherInfo.getInfo(123);

        if (GameManager.showGoToGameBtn)
        {
            goOnGameBtn.gameObject.SetActive(true);
        }
        else
        {
            goOnGameBtn.gameObject.SetActive(false);
        }
        // The flag flips after it is read, so if this opening showed the carry-on button the next
        // one hides it, and the other way round.
        GameManager.showGoToGameBtn = !GameManager.showGoToGameBtn;
    }

    public void showTip(System.Action _cb)
    {
        CB = _cb;
    }

    void Click(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");

        if (tr == removeAD_btn)
        {
            // The panel stays open here; a completed ad purchase closes it through
            // PayManager.OnBuy.
            GameManager.GetInstance().showStore();
        }
        else if (tr == lookBtn)
        {
            // If no callback was set, the watch button does nothing and the panel stays open.
            if (CB != null)
            {
                CB();
                close();
            }
        }
        else if (tr == goOnGameBtn)
        {
            close();
        }
    }

    public void close()
    {
        GameManager.GetInstance().upDataADTime();

        Destroy(gameObject);
    }

    void Update()
    {
    }
}
