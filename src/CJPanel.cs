/*
 * Shows a scrollable list whose rows are the existing children of the scroll view's Content. Awake
 * scales the panel in, sets the title from otherInfo entry 35 and fills in each row. The close
 * button, bound through NewEventInterface, shrinks the panel and destroys it.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class CJPanel : MonoBehaviour {
    Transform close_btn1;
    Transform root;
    Transform Content;
    Text TitleText;
    void Awake() {
        root = transform.Find("root");
        Content = root.Find("Scroll View/Viewport/Content");
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
        close_btn1 = transform.Find("root/close");
        TitleText = transform.Find("root/biaoti").GetComponent<Text>();
        NewEventInterface.AddOnEvent(close_btn1, onClick, "onClick");
        TitleText.text = otherInfo.getInfo(35);
        initChild();
    }

    /// <summary>
    /// Row i takes its flag from WRText.instance.GetInfo(i): true activates the icon/1 child, false
    /// activates icon/2, and the other icon is left as authored. Its description is otherInfo entry
    /// 28+i, so row 0 reads entry 28 and row 3 reads entry 31.
    /// </summary>
    void initChild()
    {
        for (int i = 0; i < Content.childCount; i++)
        {
            if (WRText.instance.GetInfo(i))
            {
                Content.GetChild(i).Find("icon/1").gameObject.SetActive(true);
            }
            else
            {
                Content.GetChild(i).Find("icon/2").gameObject.SetActive(true);
            }
            Content.GetChild(i).Find("miaoshu").GetComponent<Text>().text = otherInfo.getInfo(28+i);
        }
    }
    public void onClick(Transform tr)
    {
        // The sound plays for any click, but only the close button closes the panel.
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tr == close_btn1)
        {
            root.DOScale(new Vector3(0f, 0f, 0f), 0.4f).SetEase(Ease.InBack).OnKill(()=> { Destroy(gameObject); });
        }
    }
    void Update () {
        
	}
}
