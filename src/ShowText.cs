/*
 * Keeps the last awakened instance in a static field and sets its Text to the item's description
 * from readItemData.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏场景里显示选中道具的说明(Data/itemPro)
/// </summary>
public class ShowText : MonoBehaviour
{
    public static ShowText instance;

    void Awake()
    {
        instance = this;
    }

    public void showText(string itemName)
    {
        GetComponent<Text>().text = readItemData.getInfo(itemName);
    }
}
