// stand-in for the analytics wrapper: keeps and prints the charge events it is told
using System;
using System.Collections.Generic;

public class TDGManager
{
    static TDGManager instance;
    public List<string> events = new List<string>();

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
        events.Add(e);
        Console.WriteLine("analytics: " + e);
    }
}
