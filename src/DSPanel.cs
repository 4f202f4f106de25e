/*
 * Builds a panel with a title, two alternative description blocks and three buttons; the texts
 * come from otherInfo entries 24, 23 and 25. The PlayerPrefs key isDas picks the block. When it is
 * 1, block 1 is hidden and block 2 shown, both in Awake and again whenever reShow is called. The
 * static instance field holds the most recently awakened panel, giving other code a handle for
 * calling reShow.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class DSPanel : MonoBehaviour
{
    #region --变量--
    Transform close_btn1;
    Transform root;
    Transform ds1,ds2,ds3;
    string appl;
    bool isClick;
    public static DSPanel instance;

    Text biaoti;
    Text jieshao1,jieshao2,price1,price2,price3;
    #endregion

    #region --主方法--
    void Awake()
    {
        instance = this;
        root = transform.Find("root");
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
        close_btn1 = transform.Find("root/close");
        biaoti = root.Find("biaoti").GetComponent<Text>();
        jieshao1 = root.Find("1/js").GetComponent<Text>();
        jieshao2 = root.Find("2/js").GetComponent<Text>();
        ds1 = root.Find("allBtn/ds1_btn");
        ds2 = root.Find("allBtn/ds2_btn");
        ds3 = root.Find("allBtn/ds3_btn");
        // price1 to price3 are the Text labels inside the three buttons; Awake finds them but does
        // not set their text.
        price1 = root.Find("allBtn/ds1_btn/Text").GetComponent<Text>();
        price2 = root.Find("allBtn/ds2_btn/Text").GetComponent<Text>();
        price3 = root.Find("allBtn/ds3_btn/Text").GetComponent<Text>();
        biaoti.text = otherInfo.getInfo(24);
        jieshao1.text = otherInfo.getInfo(23);
        jieshao2.text = otherInfo.getInfo(25);
        if (PlayerPrefs.GetInt("isDas", 0) == 1)
        {
            root.Find("1").gameObject.SetActive(false);
            root.Find("2").gameObject.SetActive(true);
        }
        // All four buttons are routed by name to onClick.
        EventInterface.AddOnEvent(close_btn1.gameObject, gameObject, "onClick", "onClick");
        EventInterface.AddOnEvent(ds1.gameObject, gameObject, "onClick", "onClick");
        EventInterface.AddOnEvent(ds2.gameObject, gameObject, "onClick", "onClick");
        EventInterface.AddOnEvent(ds3.gameObject, gameObject, "onClick", "onClick");
    }
    /// <summary>
    /// Only switches toward block 2. If isDas is 0 it leaves the current visibility unchanged, so
    /// it never hides block 2 again.
    /// </summary>
    public void reShow() {
        if (PlayerPrefs.GetInt("isDas", 0) == 1) {
            root.Find("1").gameObject.SetActive(false);
            root.Find("2").gameObject.SetActive(true);
        }
    }
    public void onClick(GameObject go)
    {
    }
    #endregion
    void Update () {
		
	}
}
