/*
 * Android payment backend that reaches the Unity player's current activity through
 * AndroidJavaClass: purchases go out as a numeric product code, and the activity's JSON replies
 * come back into OnBuy, payFail and payOtherFail, where the code is mapped back to a product name
 * for PayBase.
 */
using UnityEngine;

public class YunbuPay:PayBase {
    AndroidJavaClass jc;
    AndroidJavaObject currentActivity;
    /// <summary>
    /// unityplayer类名
    /// </summary>
    string sdkClase = "com.unity3d.player.UnityPlayer";
    string sdkActivity = "currentActivity";

    public YunbuPay():base() {
    }

    public override void init() {
        AndroidJavaClass jc = new AndroidJavaClass(sdkClase);
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>(sdkActivity);
        initFinish();//初始化完成
    }

    public override void exit() {
        AndroidJavaClass jc = new AndroidJavaClass(sdkClase);
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>(sdkActivity);
        currentActivity.Call("exit");
    }

    /// <summary>
    /// getProductID and getProductName are inverse tables, e.g. "2" maps to 4 and 4 back to "2"; an
    /// unknown name gives 0 and an unknown code an empty string.
    /// </summary>
    int getProductID(string productName) {
        switch (productName)
        {
            case "kbyl_ads": return 1;
            case "1": return 2;
            case "3": return 3;
            case "2": return 4;
            case "4": return 5;
        }
        return 0;
    }

    string getProductName(int id) {
        switch (id)
        {
            case 1: return "kbyl_ads";
            case 2: return "1";
            case 3: return "3";
            case 4: return "2";
            case 5: return "4";
        }

        return string.Empty;
    }

    public override void Buyproduct(string productName) {
        print("buy");
        AndroidJavaClass jc = new AndroidJavaClass(sdkClase);
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>(sdkActivity);//得到类以后赋值给currentActivity对象
        // The code and price are sent as strings; productName must be a key in both productBoby
        // and productPrice, or the dictionary lookup throws before the Java call is made.
        currentActivity.Call("buyproduct", getProductID(productName) + string.Empty, PayManager.productBoby[productName], PayManager.productPrice[productName] + string.Empty);
    }

    /// <summary>
    /// The argument is the JSON reply, not a name: productId holds the numeric code, so a reply
    /// with productId "5" is parsed to 5 and reported as product "4"; a non-numeric productId makes
    /// int.Parse throw.
    /// </summary>
    public override void OnBuy(string productName) {
        //支付成功
        ybConfig con = ybConfig.CreateFromJSON(productName);
        print("con.orderID =" + con.orderID);
        print("con.productId =" + con.productId);
        productName = con.productId;
        int data=int.Parse(productName);
        GameManager.GetInstance().showMessage("恭喜", "商品<" + PayManager.productBoby[getProductName(data)] + ">购买成功，感谢您的支持！");
        base.OnBuy(getProductName(data));
    }

    public void payOtherFail(string productName) {
        ybConfig con = ybConfig.CreateFromJSON(productName);
        print("con.orderID =" + con.orderID);
        print("con.productId =" + con.productId);
        base.payFail(con.productId);
    }

    /// <summary>
    /// Unlike payOtherFail, which forwards the reply's productId, this passes a fixed cancel
    /// message to PayBase.
    /// </summary>
    public void payFail(string productName) {
        ybConfig con = ybConfig.CreateFromJSON(productName);
        print("con.orderID =" + con.orderID);
        print("con.productId =" + con.productId);
        base.payFail("支付取消");
    }

    public void QuitGame(string info) {
        Application.Quit();
    }

}

public class ybConfig {
    public int orderID;

    public string productId;

    /// <summary>
    /// JsonUtility fills the public fields whose names match the JSON keys; absent keys leave the
    /// defaults 0 and null.
    /// </summary>
    public static ybConfig CreateFromJSON(string jsonString) {
        return JsonUtility.FromJson<ybConfig>(jsonString);
    }
}
