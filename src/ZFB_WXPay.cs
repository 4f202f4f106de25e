/*
 * Payment backend that opens an in-game payment panel for the requested product and receives
 * results through WX_ZFB_PayManager, which is told to call back this object's OnBuy and payFail
 * methods.
 */
using UnityEngine;

/// <summary>
/// 支付宝和微信支付
/// </summary>
public class ZFB_WXPay : PayBase {

    public ZFB_WXPay()
        : base() {

    }

    public override void init() {
        WX_ZFB_PayManager.GetInstance().UsePayManager(base.gameObject, "OnBuy", "payFail");
        initFinish();//初始化完成
    }

    public override void Buyproduct(string productName) {
        // Needs scene objects named GameManager and Canvas_ui/Root; Find returns null if either is
        // missing and the call on it throws.
        GameObject.Find("GameManager").SendMessage("closeWaiting");
        GameObject go = (GameObject)PanelManager.GetInstance().LoadOther("Prefabs/public/WX_ZFB_payPanel", GameObject.Find("Canvas_ui/Root").transform);
        go.GetComponent<WX_ZFB_payPanel>().SetpayItem(productName);
    }

    public override void OnBuy(string productName) {
        //支付成功
        GameManager.GetInstance().showMessage("恭喜", "商品<" + PayManager.productBoby[productName] + ">购买成功，感谢您的支持！");
        base.OnBuy(productName);
    }
}
