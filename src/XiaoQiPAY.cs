/*
 * Store back end that drives the Android UnityPlayer current activity. init turns the home exit
 * button on and ads off, then asks the activity to start the SDK. Readiness is reported only when
 * initCB receives "1". Purchases send ID, description and price as strings. OnBuy, payFail and
 * payOtherFail are the public result callbacks.
 */
using UnityEngine;

public class XiaoQiPay : PayBase
{
    AndroidJavaClass jc;

    AndroidJavaObject currentActivity;

    string sdkClase = "com.unity3d.player.UnityPlayer";
    string sdkActivity = "currentActivity";


    public override void init()
    {
        GameManager.has_home_exit_btn = true;
        GameManager.has_ADS = false;

        AndroidJavaClass jc = new AndroidJavaClass(sdkClase);
        AndroidJavaObject obj_Activity = jc.GetStatic<AndroidJavaObject>(sdkActivity);
        obj_Activity.Call("initSDK");
    }

    public void initCB(string code)
    {
        if (code == "1")
        {
            initFinish();
            print("初始化成功！！");
        }
        else
        {
            print("初始化失败！！");
        }
    }



    public override void exit()
    {
        print("exit！");
        AndroidJavaClass jc = new AndroidJavaClass(sdkClase);
        AndroidJavaObject obj_Activity = jc.GetStatic<AndroidJavaObject>(sdkActivity);
        obj_Activity.Call("exit");
    }

    public override void Buyproduct(string productName)
    {
        print("buy");
        AndroidJavaClass jc = new AndroidJavaClass(sdkClase);
        AndroidJavaObject obj_Activity = jc.GetStatic<AndroidJavaObject>(sdkActivity);
        float price = PayManager.productPrice[productName];
        // For example, GOLD30 sends "3", its description and "6".
        obj_Activity.Call("buyproduct", productName + string.Empty, PayManager.productBoby[productName], price + string.Empty);
    }

    public override void OnBuy(string productName)
    {

        GameManager.GetInstance().showMessage("恭喜", "商品<" + PayManager.productBoby[productName] + ">购买成功，感谢您的支持！");
        base.OnBuy(productName);
    }

    /// <summary>
    /// The argument is passed on unchanged as the message that PayManager shows.
    /// </summary>
    public void payOtherFail(string productName)
    {
        base.payFail(productName);
    }

    /// <summary>
    /// The argument is ignored. The fixed cancel text makes PayManager.payFail also open the SD
    /// panel.
    /// </summary>
    public void payFail(string productName)
    {
        base.payFail("支付取消");
    }
}
