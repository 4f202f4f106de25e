/*
 * Direct WeChat and Alipay payment bridge to the Android activity, plus a remote version check. A
 * caller registers a target object and two method names with UsePayManager. BuyProduct remembers
 * the product and calls the activity, and the result methods pass outcomes to that target through
 * SendMessage. The version check starts when onReqGetVersion receives the installed version, then
 * downloads a text file whose first line is the latest version and second line an update URL.
 */
using UnityEngine;
using System.Collections;


public class WX_ZFB_PayManager : MonoBehaviour
{
    private static WX_ZFB_PayManager Instance;
    private GameObject CallBOBJ;
    public int Version;
    public int NewVersion;
    public string updataURL;

    private string CbSuccessMethod;
    private string CbFailMethod;
    private string payProductID = string.Empty;

    /// <summary>
    /// The first call builds a host object that persists across scenes. Awake also assigns
    /// Instance, so the most recently awakened copy is the one returned.
    /// </summary>
    public static WX_ZFB_PayManager GetInstance()
    {
        if (Instance == null)
        {
            GameObject temp = new GameObject();
            temp.name = "WX_ZFB_PayManager";
            Instance = temp.AddComponent(typeof(WX_ZFB_PayManager)) as WX_ZFB_PayManager;
        }
        return Instance;
    }

    /// <summary>
    /// Without this call CallBOBJ stays null and every result is silently dropped.
    /// </summary>
    public void UsePayManager(GameObject cbOBJ, string successMethod, string FailMethod)
    {
        CallBOBJ = cbOBJ;
        CbSuccessMethod = successMethod;
        CbFailMethod = FailMethod;
    }

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void checkVersion()
    {
        StartCoroutine(UploadConfig()); ;
    }

    IEnumerator UploadConfig()
    {
        string random = System.DateTime.Now.ToString("yyyyMMddHHmmss");

        // The timestamp query makes each request URL different. The base is GameManager.updataURL,
        // not the updataURL field that is set below.
        WWW www = new WWW(GameManager.updataURL + "/" + GameManager.GameID + ".txt" + "?v=" + random);


        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            print(www.error);
        }
        else
        {
            string[] info = www.text.Split('\n');
            NewVersion = int.Parse(info[0]);
            updataURL = info[1];


            // For example, installed version 3 and file version 4 open the update panel under
            // Canvas_ui/Root.
            if (NewVersion > Version)
            {
                PanelManager.GetInstance().LoadOther("Prefabs/public/upDataPanel", GameObject.Find("Canvas_ui/Root").transform);
            }
        }

        yield break;
    }

    void getVersion()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("getVersion");
    }

    public void onReqGetVersion(string Version)
    {
        // A version string that fails to parse is swallowed, and no check runs.
        try
        {
            this.Version = int.Parse(Version);
            checkVersion();
        }
        catch
        {

        }
    }

    #region 购买游戏道具
    /// <summary>
    /// 购买游戏道具
    /// </summary>
    /// <param name="productID">商品ID</param>
    /// <param name="boby">商品描述</param>
    /// <param name="price">商品价格</param>
    public void BuyProduct(string type, string productID, float price, string boby = "")
    {
        payProductID = productID;
        // Any type other than "WX" or "ZFB" still stores payProductID but starts no payment. The
        // WeChat path ignores boby.
        if (type == "WX")
        {
            _PayWX(productID, price);
        }
        else if (type == "ZFB")
        {
            _PayZFB(productID, price, boby);
        }
    }

    string GetProductBoby(string productID)
    {
        switch (productID)
        {
            case "XX":
                return "超级大礼包";
            default:
                return productID;
        }
    }

    //支付失败的回调
    public void PayFail(string info)
    {
        if (CallBOBJ != null)
        {
            CallBOBJ.SendMessage(CbFailMethod, info);
        }
    }
    #endregion
    #region 微信支付
    /// <summary>
    /// 微信支付
    /// </summary>
    /// <param name="productID"></param>
    /// <param name="price"></param>
    private void _PayWX(string productID, float price)
    {
        string productBoby = GetProductBoby(productID);
        // The price is sent in hundredths: 6 becomes 600 and goes out as the string "600".
        float newPrice = price * 100;
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("getPayWeiXin", productBoby, newPrice + string.Empty);
    }
    /// <summary>
    /// 微信支付回调
    /// </summary>
    /// <param name="info"></param>
    public void PayResult_WX(string info)
    {
        // Only "SUCCESS", "NOTPAY" and "PAYERROR" are handled; any other string is ignored.
        if (info == "SUCCESS")
        {
            print(payProductID + "  购买成功！");

            if (CallBOBJ != null)
            {
                CallBOBJ.SendMessage(CbSuccessMethod, payProductID);
            }
        }
        else if (info == "NOTPAY")
        {
            PayFail("支付被取消");
        }
        else if (info == "PAYERROR")
        {
            PayFail("支付失败");
        }
    }
    #endregion
    #region 支付宝支付
    private void _PayZFB(string productID, float price, string productBoby)
    {
        if (productBoby == string.Empty)
        {
            productBoby = productID;
        }
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call<string>("Alipay", productBoby, productID, price + string.Empty);
    }

    public void PayResult_ZFB(string info)
    {
        // The raw result string, not payProductID, is passed to the success method.
        if (CallBOBJ != null)
        {
            CallBOBJ.SendMessage(CbSuccessMethod, info);
        }
    }
    #endregion

    void Update()
    {
    }
}
