/*
 * A lazily created singleton that forwards item placement and inventory reads to SQLManager,
 * filling in GameManager.cur_level as the level.
 */
using UnityEngine;

/// <summary>
/// 同一个存档的另一个名字：都交给 SQLManager，关卡取当前关卡。
/// </summary>
public class GameInfoDataManager
{
    private static GameInfoDataManager instance;

    public static GameInfoDataManager GetInstance()
    {
        if (instance == null)
        {
            instance = new GameInfoDataManager();
        }
        return instance;
    }

    public void ChangePutItemState(string item, int scene, bool put)
    {
        SQLManager.GetInstance().ChangePutItemState(item, GameManager.cur_level, scene, put);
    }

    //第四个参数调用处都是10000，存档里没有对应的东西
    public void ChangePutItemState(string item, int scene, bool put, int other)
    {
        ChangePutItemState(item, scene, put);
    }

    //背包里的道具名，逗号隔开
    public string GetAllDontDestoryInventory()
    {
        // An empty inventory gives an empty string; rows picked as key, coin, key give
        // "key,coin,key".
        return string.Join(",", SQLManager.GetInstance().GetInventory().ToArray());
    }
}
