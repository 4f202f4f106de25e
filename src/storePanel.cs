/*
 * In-game store showing the player's gold and tip counts. It has buttons for buying products,
 * exchanging gold for tips, watching a video for a free tip, and closing. It registers changeGold
 * and changeTips with GameManager in Awake and removes them in OnDestroy, so the labels follow
 * changes made elsewhere while the panel exists. The static instances field points at the live
 * panel between those two calls.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class storePanel : MonoBehaviour {
	private Transform goldBtn1;
	private Transform allTipBtn;
	private Transform root;
	private Transform removeADBtn;
	private Transform ReStoreBtn;
	private Transform scrollRoot;
	private Transform close_btn1;
	private Transform firstPayBtn;
	private Transform freeTip;
	private Transform firstPayEd;
	public Transform tip6;
	public Transform tip13;
	public Transform tip30;
	
	private bool isClick;

	public Text myGold;
	public Text myTips;
	public static storePanel instances;
	void Awake()
	{ 
		instances = this;
		// These can run before the child lookups because they only use myGold and myTips, which
		// are public and set from outside.
		changeGold();
		changeTips();
		root = transform.Find("root");
		freeTip = transform.Find("lookVedio");
		scrollRoot = transform;
		goldBtn1 = scrollRoot.Find("gold30");
		allTipBtn = scrollRoot.Find("allTip");
		ReStoreBtn = scrollRoot.Find("ReStore");
		close_btn1 = transform.Find("return");
		firstPayBtn = scrollRoot.Find("firstPay");
		firstPayEd = scrollRoot.Find("firstPayEd");
		NewEventInterface.AddOnEvent(goldBtn1, onClick, "ButtononClick");
		NewEventInterface.AddOnEvent(allTipBtn, onClick, "ButtononClick");
		NewEventInterface.AddOnEvent(close_btn1, onClick, "ButtononClick");
		NewEventInterface.AddOnEvent(freeTip, onClick, "ButtononClick");
		NewEventInterface.AddOnEvent(firstPayBtn, onClick, "ButtononClick");
		NewEventInterface.AddOnEvent(tip6, onClick, "ButtononClick");
		NewEventInterface.AddOnEvent(tip13, onClick, "ButtononClick");
		NewEventInterface.AddOnEvent(tip30, onClick, "ButtononClick");
		// A stored firstPay of 1 swaps the first-purchase button for its already-bought marker.
		if (PlayerPrefs.GetInt("firstPay", 0) == 1){
			heidFirstBuy();
		}
		
		//let UI interface change at any time;
		GameManager.GetInstance().AddEvent_gold(changeGold);
		GameManager.GetInstance().AddEvent_tip(changeTips);
	}

	public void heidFirstBuy()
	{
		firstPayEd.gameObject.SetActive(true);
		firstPayBtn.gameObject.SetActive(false);
	}

	void changeGold()
	{
		myGold.text = "X "+GameManager.GetInstance().getGoldCount();
	}

	void changeTips()
	{
		myTips.text = "X "+GameManager.GetInstance().getTipsCount();
	}

// / <summary>
// / 按钮回调
// / </summary>
	public void onClick(Transform tr){
		audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
		if (tr == goldBtn1){
			// Purchase branches show the waiting screen with 30 before starting the request.
			GameManager.GetInstance().showWaiting(30);
			GameManager.GetInstance().BuyProduct("3");
		}
		else if (tr == allTipBtn) {
			GameManager.GetInstance().showWaiting(30);
			GameManager.GetInstance().buyAllHelp();
		}
		else if (tr == removeADBtn) {
			GameManager.GetInstance().showWaiting(30);
			GameManager.BuyAD();
		}
		else if (tr == ReStoreBtn) {
			GameManager.GetInstance().showWaiting(30);
			GameManager.payManager.Restore();
		}
		else if (tr == freeTip){
			// With no ads the handler returns here and skips the ad timer reset at the end.
			if (!GameManager.has_ADS)
            {
                GameManager.GetInstance().showMessage("提示", "功能尚未开放");
                return;  
            }
			GameManager.GetInstance().showSDPanel();
DestroyObject(gameObject);
		}
		else if (tr == firstPayBtn) {
			// Ignores the tap once firstPay is set, even if the button is still visible.
			if (PlayerPrefs.GetInt("firstPay", 0) == 0){
			GameManager.GetInstance().showWaiting(30);
			GameManager.GetInstance().BuyProduct("2");
			}
		}
		else if (tr == tip6) {
			changeGoldToTip(6);
		}
		else if (tr == tip13) {
			changeGoldToTip(13);
		}
		else if (tr == tip30) {
			changeGoldToTip(30);
		
		}
		else if (tr == close_btn1) {
			DestroyObject(gameObject);
		}
		// Every other click, including close, resets the ad manager's last show time to zero.
		GetInstance<ADManager>.Instance().lastShowAdTime = 0;
	}

	private void changeGoldToTip(int tip)
	{
		// Maps 6 tips to 30 gold, 13 to 60 and 30 to 120. Any other count keeps a cost of 0.
		int needGol = 0;
		if(tip==6){
			needGol = 30;
		}else if(tip==13){
			needGol = 60;
		}else if(tip==30){
			needGol = 120;
		}

		int m = GameManager.GetInstance().getGoldCount();
		// With 50 gold, a request for 13 tips (cost 60) stops here with a notice and changes
		// nothing. With 70 gold, the cost is passed as -60 and 13 is passed to ChangeTipsCount.
		if(m<needGol){
			GameManager.GetInstance().showMessage("提示","金币不足！");
			return;
		}

		GameManager.GetInstance().setGoldCount(-needGol);
		GameManager.GetInstance().showMessage("恭喜","购买成功！");
		GameManager.GetInstance().ChangeTipsCount(tip);
	}

	
	// Update is called once per frame
	void Update(){
		
	}


	void OnDestroy(){
		// Unregistering here keeps GameManager from calling back into a destroyed panel.
		GameManager.GetInstance().DeleEvent_gold(changeGold);
		GameManager.GetInstance().DeleEvent_tip(changeTips);
		instances = null;
	}
}
