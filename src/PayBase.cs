/*
 * Base for the per-store payment back ends. The hooks left empty here do nothing unless a subclass
 * overrides them, while OnBuy and payFail forward to PayManager.
 */
using UnityEngine;

public class PayBase : MonoBehaviour
{
    public virtual void OnBuy(string productName)
    {
        GetInstance<PayManager>.Instance().OnBuy(productName);

    }

    public virtual void init()
    {


    }

    /// <summary>
    /// Sets both static ready flags, saves hasInit, and refreshes the home panel only when it is
    /// open.
    /// </summary>
    public virtual void initFinish()
    {
        PayManager.initFinish = true;
        GameManager.storeInitOk = true;
        PlayerPrefs.SetInt("hasInit", 1);
        if (homePanel.instance != null)
        {
            homePanel.instance.storeIsInitOk();
        }

    }

    /// <summary>
    /// For example, GOLD30 has price 6, which gives "6 元".
    /// </summary>
    public virtual string GetPrice(string productName)
    {
        return PayManager.productPrice[productName] + " 元";
    }

    public virtual void payFail(string info)
    {
        GetInstance<PayManager>.Instance().payFail(info);
    }

    public virtual void Buyproduct(string productName)
    {


    }

    public virtual void Restore()
    {


    }

    public virtual void showLog(string info)
    {
        print(info);

    }

    public virtual void exit()
    {
      
    }
}
