// stand-in for the analytics wrapper: prints the charge events it is told
using System;

public class TDGManager
{
    static TDGManager instance;

    public static TDGManager GetInstance()
    {
        if (instance == null)
            instance = new TDGManager();
        return instance;
    }

    public void OnChargeRequest(string orderId, string device, float price, string currency, int coins, string body)
    {
        Tell("OnChargeRequest " + orderId + " " + device + " " + price + " " + currency + " " + coins + " " + body);
    }

    public void OnChargeSuccess(string orderId)
    {
        Tell("OnChargeSuccess " + orderId);
    }

    void Tell(string e)
    {
        Console.WriteLine("analytics: " + e);
    }
}
