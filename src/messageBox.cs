/*
 * Shows a message from otherInfo entry 27 with a shop button and a close button, both bound to
 * onClick. Either click plays a sound and shrinks the panel to zero before destroying it. The shop
 * button also calls GameManager's showWaiting with 30.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class messageBox : MonoBehaviour
{
    Transform shop_btn;
    Transform close_btn1;
    Transform root;
    Text message;
    public Text tipText;

    void Awake()
    {
        root = transform.Find("root");
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
        shop_btn = transform.Find("root/gotoShop");
        close_btn1 = transform.Find("root/close");
        message = transform.Find("root/message").GetComponent<Text>();

        EventInterface.AddOnEvent(shop_btn.gameObject, gameObject, "onClick", "onClick");
        EventInterface.AddOnEvent(close_btn1.gameObject, gameObject, "onClick", "onClick");
        message.text = otherInfo.getInfo(27);
    }
    public void onClick(GameObject go)
    {
        Transform tf = go.transform;
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tf == shop_btn)
        {
            GameManager.GetInstance().showWaiting(30);
        }
        // DOScale with a single float scales all three axes by the same amount.
        root.DOScale(0f, 0.3f).SetEase(Ease.InBack).OnKill(() => { Destroy(gameObject); });
    }
    void Update () {
		
	}
}
