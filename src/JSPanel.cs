/*
 * Pages through a fixed set of text pages. nowPage runs from 1 to pageCount (5), and page n shows
 * otherInfo entry n+5, so pages 1 to 5 read entries 6 to 10; the title is entry 11. Every click
 * goes to onClick, which moves the page, then refreshes which arrow buttons are visible and
 * updates the text. The close button instead starts the shrink-and-destroy tween.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class JSPanel : MonoBehaviour
{
    #region --变量--
    Transform Last_btn, Next_btn;
    Transform close_btn1;
    Transform root;
    Text TitleText, contentText;
    string appl;
    int pageCount = 5;
    int nowPage =1;
   
    #endregion

    #region --主方法--
    void Awake()
    {
        Last_btn = transform.Find("root/last");
        Next_btn = transform.Find("root/next");
        root = transform.Find("root");
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
        close_btn1 = transform.Find("root/close");
        TitleText = transform.Find("root/biaoti").GetComponent<Text>();
        contentText = transform.Find("root/neirong").GetComponent<Text>();
        EventInterface.AddOnEvent(Last_btn.gameObject, gameObject, "onClick", "onClick");
        EventInterface.AddOnEvent(Next_btn.gameObject, gameObject, "onClick", "onClick");
        EventInterface.AddOnEvent(close_btn1.gameObject, gameObject, "onClick", "onClick");
       
        TitleText.text = otherInfo.getInfo(11);
        contentText.text = otherInfo.getInfo(nowPage + 5);
        // The panel starts on page 1, so the previous arrow is hidden from the start.
        Last_btn.gameObject.SetActive(false);
    }

    public void onClick(GameObject go)
    {
        Transform tf = go.transform;
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tf == Last_btn)
        {
            nowPage--;
        }
        else if (tf == Next_btn)
        {
            nowPage++;
        }
        else if (tf == close_btn1)
        {
            root.DOScale(new Vector3(0f, 0f, 0f), 0.4f).SetEase(Ease.InBack).OnKill(() => { Destroy(gameObject); });
        }
        // Hiding the arrow at each end keeps nowPage within 1..pageCount. On page 1 only next is
        // shown, on page 5 only previous, and on the pages between both are shown.
        if (nowPage == 1)
        {
            Last_btn.gameObject.SetActive(false);
            Next_btn.gameObject.SetActive(true);
        }
        else if (nowPage == pageCount)
        {
            Next_btn.gameObject.SetActive(false);
            Last_btn.gameObject.SetActive(true);
        }
        else
        {
            Next_btn.gameObject.SetActive(true);
            Last_btn.gameObject.SetActive(true);
        }
        contentText.text = otherInfo.getInfo(nowPage + 5);

    }
    #endregion
    void Update () {
		
	}
}
