/*
 * Shows a panel with a title, three content lines and two buttons, all labelled from otherInfo
 * entries 1 to 6. Each button is disabled if its PlayerPrefs flag is 1: lookVedio for the video
 * button and hasPJ for the pj button. When onClick receives the pj button, it calls
 * GameManager.goToPJ and stores hasPJ = 1, so that button is disabled the next time the panel
 * opens. Every onClick call then shrinks and destroys the panel.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class LookVedioPanel : MonoBehaviour
{
    #region --变量--
    Transform vedio_btn,pj_btn;
    Transform close_btn1;
    Transform root;
    Text TitleText,contentText,contentText1,contentText2;
    string appl;
    int pageCount = 5;
    int nowPage = 1;

    #endregion

    #region --主方法--
    void Awake()
    {
        vedio_btn = transform.Find("root/LookVedio");
        pj_btn = transform.Find("root/pjBtn");
        root = transform.Find("root");
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
        close_btn1 = transform.Find("root/close");
        TitleText = transform.Find("root/biaoti").GetComponent<Text>();
        contentText = transform.Find("root/neirong1").GetComponent<Text>();
        contentText1 = transform.Find("root/neirong2").GetComponent<Text>();
        contentText2 = transform.Find("root/neirong3").GetComponent<Text>();

        // The two buttons are registered with the method name ButtononClick, while the close
        // button uses onClick.
        EventInterface.AddOnEvent(vedio_btn.gameObject, gameObject, "onClick", "ButtononClick");
        EventInterface.AddOnEvent(pj_btn.gameObject, gameObject, "onClick", "ButtononClick");
        EventInterface.AddOnEvent(close_btn1.gameObject, gameObject, "onClick", "onClick");
        TitleText.text = otherInfo.getInfo(1);
        contentText.text = otherInfo.getInfo(2);
        contentText1.text = otherInfo.getInfo(3);
        contentText2.text = otherInfo.getInfo(4);
        vedio_btn.Find("Text").GetComponent<Text>().text = otherInfo.getInfo(5);
        pj_btn.Find("Text").GetComponent<Text>().text = otherInfo.getInfo(6);
        // Only a stored value of exactly 1 disables a button; a missing key reads as 0.
        if (PlayerPrefs.GetInt("lookVedio", 0) == 1)
        {
            vedio_btn.GetComponent<Button>().interactable = false;
        }
        if (PlayerPrefs.GetInt("hasPJ", 0) == 1)
        {
            pj_btn.GetComponent<Button>().interactable = false;
        }
    }

    public void onClick(GameObject go)
    {
        Transform tf = go.transform;
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tf == pj_btn)
        {
            GameManager.GetInstance().goToPJ();
            PlayerPrefs.SetInt("hasPJ", 1);
        }
        root.DOScale(new Vector3(0f, 0f, 0f), 0.4f).SetEase(Ease.InBack).OnKill(() => { Destroy(gameObject); });
    }
    #endregion
    void Update()
    {

    }
}
