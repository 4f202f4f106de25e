/*
 * Counts down from showTalk's showTime in Update, then destroys itself and calls the callback
 * once; until showTalk is called, it does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 提示面板(Prefabs/public/tipPanel_new)：显示 GameTip 里的提示 showTime 秒，然后关闭并回调
/// </summary>
public class showTipPanel_new : MonoBehaviour
{
    public delegate void OverCallback();

    Text tipText;
    float time;
    bool isShow = false;
    OverCallback callB = null;

    void Awake()
    {
        tipText = transform.Find("Text").GetComponent<Text>();
    }

    public void showTalk(int id, float showTime, OverCallback cb)
    {
        tipText.text = GameTIshi.getInfo(id);
        time = showTime;
        callB = cb;
        isShow = true;
    }

    void Update()
    {
        if (!isShow)
            return;
        time -= Time.deltaTime;
        // For example, showTime 2 with 0.5 s frames reaches 0 on the fourth frame; Destroy waits
        // until the end of the frame, so the callback still runs.
        if (time <= 0)
        {
            isShow = false;
            Destroy(gameObject);
            if (callB != null)
            {
                callB();
            }
        }
    }
}
