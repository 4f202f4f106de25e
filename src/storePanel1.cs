/*
 * Builds the store panel. Awake finds each shop entry under the scroll content, fills its price
 * and name labels, and wires the entries' buy buttons, plus close and free-tip, to onClick. Prices
 * come from GameManager.payManager only once the store has initialised, and the first-pay entry is
 * greyed out after a first purchase. The first click on any wired button plays a sound and
 * destroys the panel. For entries that have a branch, that click also starts the matching
 * purchase, the restore or the free-tip panel.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class storePanel1 : MonoBehaviour
{
	Transform goldBtn1;
	Transform goldBtn2;
	Transform goldBtn3;
	Transform allTipBtn;
	Transform root;
    Transform removeADBtn;
    Transform ReStoreBtn;
	Transform scrollRoot;
	Transform close_btn1;
	Transform firstPayRoot;
	Transform firstPayBtn;
	Transform freeTip;

    public Text myGold;

    Text priceText1;
    Text priceText2;
    Text priceText3;
    Text priceText4;
    Text priceText5;

    Text detil1;
    Text detil2;
    Text detil3;
    Text detil4;
    Text detil5;
    Text detil6;

    Text resotreText;
    Text tipText;

    Text detilFirstPay;

    // Use this for initialization
    void Awake()
    {
        // myGold must be assigned in the inspector; the balance is read once here and is not
        // refreshed while the panel is open.
        myGold.text = "" + GameManager.GetInstance().getGoldCount();
        root = transform.Find("root");
		freeTip = root.Find ("freeTip");

        scrollRoot = root.Find("Scroll View/Viewport/Content");
        goldBtn1 = scrollRoot.Find("gold1");
        goldBtn2 = scrollRoot.Find("gold2");
        goldBtn3 = scrollRoot.Find("gold3");
        allTipBtn = scrollRoot.Find("allTip");
        removeADBtn = scrollRoot.Find("removeAD");
        ReStoreBtn = scrollRoot.Find("ReStore");
		firstPayRoot = scrollRoot.Find ("firstPay");

        // On Android the restore entry is hidden, though its labels are still filled and its
        // button still wired below.
        if (Application.platform == RuntimePlatform.Android)
        {
            ReStoreBtn.gameObject.SetActive(false);
        }

		// Resets the content's horizontal scroll to 0 while keeping its vertical position.
		scrollRoot.localPosition = new Vector3(0,scrollRoot.localPosition.y,0);
        close_btn1 = transform.Find("root/close");

        //获取价格
        priceText1 = goldBtn1.Find("price").GetComponent<Text>();
        detil1 = goldBtn1.Find("itemName").GetComponent<Text>();
        
        priceText2 = goldBtn2.Find("price").GetComponent<Text>();
        detil2 = goldBtn2.Find("itemName").GetComponent<Text>();

        priceText3 = goldBtn3.Find("price").GetComponent<Text>();
        detil3 = goldBtn3.Find("itemName").GetComponent<Text>();

        priceText4 = allTipBtn.Find("price").GetComponent<Text>();
        detil4 = allTipBtn.Find("itemName").GetComponent<Text>();

        priceText5 = removeADBtn.Find("price").GetComponent<Text>();
        detil5 = removeADBtn.Find("itemName").GetComponent<Text>();

        detil6 = ReStoreBtn.Find("itemName").GetComponent<Text>();
        resotreText = ReStoreBtn.Find("buyBtn/Text").GetComponent<Text>();

        detilFirstPay= firstPayRoot.Find("itemName").GetComponent<Text>();

        tipText = root.Find("tip").GetComponent<Text>();

        // From here on, the button fields point at each entry's buyBtn child, which is what
        // onClick compares against; the label lookups above need the entry transforms, so they
        // must stay before this.
        goldBtn1 = goldBtn1.Find("buyBtn");
        goldBtn2 = goldBtn2.Find("buyBtn");
        goldBtn3 = goldBtn3.Find("buyBtn");
        allTipBtn = allTipBtn.Find("buyBtn");
		firstPayBtn = firstPayRoot.Find ("buyBtn");
		removeADBtn = removeADBtn.Find ("buyBtn");
        ReStoreBtn = ReStoreBtn.Find("buyBtn");

        NewEventInterface.AddOnEvent(goldBtn1, onClick, "ButtononClick");
        NewEventInterface.AddOnEvent(goldBtn2, onClick, "ButtononClick");
        NewEventInterface.AddOnEvent(goldBtn3, onClick, "ButtononClick");
        NewEventInterface.AddOnEvent(allTipBtn, onClick, "ButtononClick");
		NewEventInterface.AddOnEvent(removeADBtn, onClick, "ButtononClick");
		NewEventInterface.AddOnEvent(ReStoreBtn, onClick, "ButtononClick");
		NewEventInterface.AddOnEvent(close_btn1, onClick, "ButtononClick");
		NewEventInterface.AddOnEvent(freeTip, onClick, "ButtononClick");

        // Only a stored firstPay of 1 disables the entry, and its button is then never wired to
        // onClick.
        if (PlayerPrefs.GetInt("firstPay", 0) == 1)
		{
			firstPayBtn.GetComponent<Button>().interactable = false;

		}
		else
		{
			NewEventInterface.AddOnEvent(firstPayBtn, onClick, "ButtononClick");
		}
        string price3 = string.Empty;
        string price2 = string.Empty;
        string price1 = string.Empty;
        string price4 = string.Empty;
        string price5 = string.Empty;

		// If the store has not initialised, every price label stays empty; price2 and price3 are
		// empty in any case.
		if (GameManager.storeInitOk) {

            var pay = GameManager.payManager;
            // Product id "3" is also what goldBtn1 buys in onClick, so its shown price and its
            // purchase match.
            price1 = pay.GetPrice("3");
            price4 = pay.GetPrice("1");
            price5 = pay.GetPrice("kbyl_ads");
		}

		priceText1.text = price1;
		priceText2.text = price2;
		priceText3.text = price3;
		priceText4.text = price4;
        priceText5.text = price5;

        detil1.text = otherInfo.getInfo(400);
        detil2.text = otherInfo.getInfo(401);
        detil3.text = otherInfo.getInfo(402);
        detil4.text = otherInfo.getInfo(403);
        detil5.text = otherInfo.getInfo(404);
        detil6.text = otherInfo.getInfo(405);

        // Text 405 serves as both the restore entry's name and its button label.
        resotreText.text = otherInfo.getInfo(405);
        tipText.text ="Tip:"+ otherInfo.getInfo(411);



    }

	/// <summary>
	/// Set on the first click and never cleared, so a second click before the deferred Destroy
	/// takes effect does nothing.
	/// </summary>
	bool isClick;

    public void onClick(Transform tr)
    {
		if (isClick)
		{
			return;
		}
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
		isClick = true;

		// Destroy is deferred to the end of the frame, so the branches below still run. Buttons
		// without their own branch, such as close, gold2 and gold3, only close the panel.
		Destroy(gameObject);
        if (tr == goldBtn1)
        {
            // A waiting indicator is shown before purchases and restore, which carry on after this
            // panel is gone.
            GameManager.GetInstance().showWaiting(30);
            GameManager.GetInstance().BuyProduct("3");

        }
        else if (tr == allTipBtn)
		{
			GameManager.GetInstance().buyAllHelp();
		}
		else if (tr == removeADBtn)
		{
			GameManager.BuyAD();
        }
        else if (tr == ReStoreBtn)
        {
            GameManager.GetInstance().showWaiting(30);
            GameManager.payManager.Restore();
        }
		else if (tr == freeTip)
		{
			GameManager.GetInstance().showSDPanel();
		}
		else if (tr == firstPayBtn)
		{
			GameManager.GetInstance().showWaiting(30);
			// First-pay buys product id "2".
			GameManager.GetInstance().BuyProduct("2");
		}
        
    }

	

    // Update is called once per frame
    void Update()
    {

    }
}
