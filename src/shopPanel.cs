/*
 * Shop popup with three product buttons and a close button, scaled in on wake. The price labels
 * start blank and the detail labels take otherInfo entries 2, 3 and 4. All four buttons are routed
 * by method name to onClick on this object, so that method must stay public with a GameObject
 * parameter.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class shopPanel : MonoBehaviour {

	private Transform btn1;
	private Transform btn2;
	private Transform btn3;
	private Transform close_btn1;
	private Transform root;
	private Text priceText1;
	private Text priceText2;
	private Text priceText3;
	private Text detil1;
	private Text detil2;
	private Text detil3;
	private string appl;
	private bool isClick = false;

	void Awake()
	{    
		btn1 = transform.Find("root/gold_btn");
		btn2 = transform.Find("root/meigui1");
		btn3 = transform.Find("root/meigui999");
		root = transform.Find("root");
		root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
		close_btn1 = transform.Find("root/close");
		priceText1 = btn1.Find("Text").GetComponent<Text>();
		priceText2 = btn2.Find("Text").GetComponent<Text>();
		priceText3 = btn3.Find("Text").GetComponent<Text>();
		detil1 = transform.Find("root/detil1").GetComponent<Text>();
		detil2 = transform.Find("root/detil2").GetComponent<Text>();
		detil3 = transform.Find("root/detil3").GetComponent<Text>();
		// EventInterface finds the handler by this string, so renaming onClick without changing
		// these strings would leave the buttons unconnected.
		EventInterface.AddOnEvent(btn1.gameObject, this.gameObject, "onClick", "onClick");
		EventInterface.AddOnEvent(btn2.gameObject, this.gameObject, "onClick", "onClick");
		EventInterface.AddOnEvent(btn3.gameObject, this.gameObject, "onClick", "onClick");
		EventInterface.AddOnEvent(close_btn1.gameObject, this.gameObject, "onClick", "onClick");
		string price2 = string.Empty;
		string price1 = string.Empty;
		string price3 = string.Empty;
		priceText1.text = price1;
		priceText2.text = price2;
		priceText3.text = price3;
		detil1.text = otherInfo.getInfo(2);
		detil2.text = otherInfo.getInfo(3);
		detil3.text = otherInfo.getInfo(4);
}

	public void onClick(GameObject go)
	{
	}
	// Update is called once per frame
	void Update () {
		
	}

}
