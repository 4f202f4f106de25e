/*
 * Bridges payments to an Android Java class: init fetches its static "instance" object, calls
 * initSdk and reports the store ready at once, without waiting for a reply from the SDK.
 */
using UnityEngine;

public class HuaweiPay : PayBase 
{
    AndroidJavaClass jc;

    AndroidJavaObject currentActivity;

    string sdkClase = "com.rentador.kbyl.HuaweiPay";

    public override void init()
    {
        jc = new AndroidJavaClass(sdkClase);
        currentActivity = jc.CallStatic<AndroidJavaObject>("instance");

        currentActivity.Call("initSdk");
        initFinish();
    }

    public override void Buyproduct(string productName)
    {
        print("buy");
        // currentActivity is set only in init, so init must run before any purchase.
        currentActivity.Call("Buyproduct", productName);
    }
    public override void OnBuy(string productName)
    {


        GameManager.GetInstance().showMessage("恭喜", "商品<" + PayManager.productBoby[productName] + ">购买成功，感谢您的支持！");
        base.OnBuy(productName);
    }

}
