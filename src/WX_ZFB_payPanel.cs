/*
 * Popup that lets the player pick WeChat or Alipay for one product. Awake caches the buttons,
 * plays a 0.4 second grow-in tween, and sends clicks on the buttons, the panel and its background
 * to Click. SetpayItem must run before a pay button is pressed, because prices are looked up by
 * the stored product ID.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class WX_ZFB_payPanel : MonoBehaviour
{
    Transform root;
    Transform WXBtn;
    Transform ZFBBtn;
    Transform bg;
    Transform closeBtn;

    private string productID;
    private bool isclose = false;
    private Text productBoby;

    void Awake()
    {
        root = transform.Find("root");
        productBoby = root.Find("tt").GetComponent<Text>();
        WXBtn = root.Find("WXBtn");
        ZFBBtn = root.Find("ZFBBtn");
        bg = root.Find("bg"); ;

        closeBtn = root.Find("closeBtn");

        root.DOScale(new Vector3(1f, 1f, 1f), 0.4f).SetEase(Ease.OutBack);
        NewEventInterface.AddOnEvent(WXBtn, Click, "onClick");
        NewEventInterface.AddOnEvent(ZFBBtn, Click, "onClick");
        NewEventInterface.AddOnEvent(transform, Click, "onClick");
        NewEventInterface.AddOnEvent(bg, Click, "onClick");
        NewEventInterface.AddOnEvent(closeBtn, Click, "onClick");
    }

    public void SetpayItem(string productID)
    {
        this.productID = productID;
        productBoby.text = "购买信息：" + PayManager.productBoby[productID] + " " + PayManager.productPrice[productID] + " 元";
    }

    void Click(Transform tr)
    {
        // This flag is set in Close, so clicks during the shrink animation are ignored.
        if (isclose)
            return;

        if (tr == WXBtn)//WX支付
        {
            // Shows the waiting overlay with 30 before starting the payment. Any other click
            // target only closes the panel.
            GameManager.GetInstance().showWaiting(30);
            WX_ZFB_PayManager.GetInstance().BuyProduct("WX", productID, PayManager.productPrice[productID]);

        }
        else if (tr == ZFBBtn)//支付宝支付
        {

            GameManager.GetInstance().showWaiting(30);
            WX_ZFB_PayManager.GetInstance().BuyProduct("ZFB", productID, PayManager.productPrice[productID], PayManager.productBoby[productID]);

        }

        Close();

    }

    private void Close()
    {
        isclose = true;
        root.DOScale(new Vector3(0f, 0f, 0f), 0.4f).SetEase(Ease.InBack)
           .OnKill(
               () =>
               {
                   Destroy(gameObject);
               }
           );

    }

}
