// stand-in for the phone's Java side: the UnityPlayer activity and the SDK classes the game calls. Each call is answered
// with the callback the game expects, sent (UnitySendMessage) to the GameObject of that name on the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        // method -> { receiver, callback, argument } (null: no callback). Billing answers unpaid unless Engine.BillingPaid.
        static readonly Dictionary<string, Func<object[], string[]>> answers = new Dictionary<string, Func<object[], string[]>>
        {
            { "initSDK", a => new[] { "XiaoQiPay", "initCB", "1" } },
            // XiaoQiPay and YunbuPay share buyproduct: YunbuPay answers when its object exists (PayManager uses XiaoQiPay)
            { "buyproduct", a => Engine.Find("YunbuPay") != null
                ? new[] { "YunbuPay", Engine.BillingPaid ? "OnBuy" : "payFail", "{\"orderID\":1,\"productId\":\"" + a[0] + "\"}" }
                : new[] { "XiaoQiPay", Engine.BillingPaid ? "OnBuy" : "payFail", (string)a[0] } },
            { "initSdk", a => null },
            { "Buyproduct", a => new[] { "HuaweiPay", Engine.BillingPaid ? "OnBuy" : "payFail", Engine.BillingPaid ? (string)a[0] : "支付取消" } },
            { "getPayWeiXin", a => new[] { "WX_ZFB_PayManager", "PayResult_WX", Engine.BillingPaid ? "SUCCESS" : "NOTPAY" } },
            { "Alipay", a => Engine.BillingPaid ? new[] { "WX_ZFB_PayManager", "PayResult_ZFB", (string)a[1] } : new[] { "WX_ZFB_PayManager", "PayFail", "支付取消" } },
            { "getVersion", a => new[] { "WX_ZFB_PayManager", "onReqGetVersion", "1" } },
            { "adIsReady", a => null },
            { "playVideo", a => new[] { (string)a[0], "onVideoResult", "Finished" } },
            { "exit", a => { Application.Quit(); return null; } },
        };

        public void Call(string method, params object[] args)
        {
            Func<object[], string[]> answer;
            if (!answers.TryGetValue(method, out answer))
            {
                Console.WriteLine("java: " + method);
                return;
            }
            string[] cb = answer(args);
            if (cb != null)
                Engine.Post(() =>
                {
                    GameObject go = Engine.Find(cb[0]);
                    if (go != null) go.SendMessage(cb[1], cb[2]);
                    else Console.WriteLine("java: no object " + cb[0] + " for " + cb[1]);
                });
        }

        public T Call<T>(string method, params object[] args)
        {
            Call(method, args);
            return method == "adIsReady" ? (T)(object)true : default(T);
        }

        public T CallStatic<T>(string method, params object[] args)
        {
            return (T)(object)new AndroidJavaObject();
        }

        public T GetStatic<T>(string field)
        {
            return (T)(object)new AndroidJavaObject();
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }
    }
}
