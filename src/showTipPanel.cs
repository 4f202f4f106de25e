/*
 * On Awake finds its Text child and registers a click on itself; showTalk fills in the tip by ID,
 * and a click plays the button sound and destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 提示面板(Prefabs/public/tipPanel)：显示 GameTip 里的提示，点击面板关闭
/// </summary>
public class showTipPanel : MonoBehaviour
{
    Text tipText;

    void Awake()
    {
        tipText = transform.Find("Text").GetComponent<Text>();
        NewEventInterface.AddOnEvent(transform, Click, "onClick");
    }

    public void showTalk(int id)
    {
        tipText.text = GameTIshi.getInfo(id);
    }

    void Click(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        Destroy(gameObject);
    }
}
