/*
 * Runs a slot board where items can be both put in and taken back. Each itemRoot child named "1"
 * to "5" is a slot holding one child per item, and buttons "btn/1" to "btn/N" map to the slots of
 * the same number. Clicking an open slot returns its shown item to the inventory. Clicking an
 * empty slot while holding a listed item shows that item there. After each change checkIsOk writes
 * all slots to one comma-separated string and saves it under saveCanGetPutOpIndex. Completion
 * needs that string to equal useItems exactly, and Start reads the string back to restore the
 * slots.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class putItem_op_canGet:baseGuizi{
	
	public delegate void EventHandler();
	public event EventHandler clickEvent;
	public event EventHandler cantOPEvent;
	Transform click_btn1;
	Transform click_btn2;
	Transform click_btn3;
	Transform click_btn4;
	Transform click_btn5;
	Transform itemRoot;
	[Tooltip("使用道具的名字")]
	public string useItems;
	[Tooltip("使用的道具所包含的字符串")]
	public string callUseItemMethod;
	[Tooltip("使用道具后不销毁道具")]
	public bool 不销毁道具;
	[Tooltip("使用道具后不销毁道具")]
	public bool isOver;
	public bool animPut;
	public string saveCanGetPutOpIndex;
	/// <summary>
	/// Number of entries in useItems. Start hooks up that many buttons for counts 1 to 5 and none
	/// for any other count.
	/// </summary>
	int itemCount = 0;
	void Start(){

		GetOBJ ();
		 setLevelInGame();
		itemRoot = transform.Find ("itemRoot");
		string strState =  SQLManager.GetInstance ().
			GetPutItemState_canGet (saveCanGetPutOpIndex, LevelInGame, sceneInGame);
		print (strState);
		// The saved string has one entry per slot: an item name or "null", for example "a,null,b"
		// for three slots.
		string[] savedSlots = strState.Split (',');

		for (int i = 0; i < itemRoot.childCount; i++) {
			// Saved entries are applied only when their count equals the slot count; a string that
			// doesn't fit restores nothing.
			if(savedSlots.Length == itemRoot.childCount && savedSlots[i] != "null"){
				itemRoot.GetChild (i).gameObject.SetActive (true);
				itemRoot.GetChild (i).Find (savedSlots [i]).gameObject.SetActive (true);
			}
		}

		string[] names = useItems.Split (',');
		itemCount = names.Length;
		// Only buttons "btn/1" to "btn/N" are found, with N the number of entries in useItems.
		switch (itemCount) {
		case 1:
			click_btn1 = transform.Find ("btn/1");
			NewEventInterface.AddOnEvent (click_btn1, Click);
			break;
		case 2:
			click_btn1 = transform.Find ("btn/1");
			NewEventInterface.AddOnEvent (click_btn1, Click);
			click_btn2 = transform.Find ("btn/2");
			NewEventInterface.AddOnEvent (click_btn2, Click);
			break;
		case 3:
			click_btn1 = transform.Find ("btn/1");
			NewEventInterface.AddOnEvent (click_btn1, Click);
			click_btn2 = transform.Find ("btn/2");
			NewEventInterface.AddOnEvent (click_btn2, Click);
			click_btn3 = transform.Find ("btn/3");
			NewEventInterface.AddOnEvent (click_btn3, Click);
			break;
		case 4:
			click_btn1 = transform.Find ("btn/1");
			NewEventInterface.AddOnEvent (click_btn1, Click);
			click_btn2 = transform.Find ("btn/2");
			NewEventInterface.AddOnEvent (click_btn2, Click);
			click_btn3 = transform.Find ("btn/3");
			NewEventInterface.AddOnEvent (click_btn3, Click);
			click_btn4 = transform.Find ("btn/4");
			NewEventInterface.AddOnEvent (click_btn4, Click);
			break;
		case 5:
			click_btn1 = transform.Find ("btn/1");
			NewEventInterface.AddOnEvent (click_btn1, Click);
			click_btn2 = transform.Find ("btn/2");
			NewEventInterface.AddOnEvent (click_btn2, Click);
			click_btn3 = transform.Find ("btn/3");
			NewEventInterface.AddOnEvent (click_btn3, Click);
			click_btn4 = transform.Find ("btn/4");
			NewEventInterface.AddOnEvent (click_btn4, Click);
			click_btn5 = transform.Find ("btn/5");
			NewEventInterface.AddOnEvent (click_btn5, Click);
			break;
		}
	}
	bool canUseItem(){
		Transform tr = PanelManager.GetInstance ().GetPanel (checkTrans1);
		if (getbool (tr, checkbool1)) {
			return false;
		}
		return true;
	}
	void Click(Transform tr){
		if (isOver) {
			return;
		}

		// Maps the clicked transform to a 1-based slot number; 0 means it is none of the hooked
		// buttons, and the click is ignored.
		int id = 0;
		if (tr == click_btn1) {
			id = 1;
		} else if (tr == click_btn2) {
			id = 2;
		} else if (tr == click_btn3) {
			id = 3;
		} else if (tr == click_btn4) {
			id = 4;
		} else if (tr == click_btn5) {
			id = 5;
		}

		if (id != 0) {
			useItem(id);
		}
	}


	/// <summary>
	/// Returns the first active child, which is the item shown in a slot, or null when none is
	/// active.
	/// </summary>
	Transform GetItemName(Transform tr){
		for (int i = 0; i < tr.childCount; i++) {
			if(tr.GetChild(i).gameObject.activeSelf){
				return  tr.GetChild(i);
			}
		}
		return null;
	}

	void useItem(int itemRootIndex){
		// Slots are looked up by name, so itemRoot children must be named "1", "2" and so on.
		Transform itemContainer = itemRoot.Find (itemRootIndex + string.Empty);

		//拿走道具
		if(itemContainer.gameObject.activeSelf){
			//获取道具名
			Transform item = GetItemName(itemContainer);
			if(item == null){
				print ("拾取道具为空！！！");
				return;
			}

			// Taking back needs no held item and skips GetCanOp. The item returns to the
			// inventory, then the item and its slot are both hidden so the slot reads as empty.
			gameSceneManager.instance.getItem(item,item.name);
			//关闭显示
			item.gameObject.SetActive(false);
			itemContainer.gameObject.SetActive (false);
			//检车是否完成
			checkIsOk();
			// The checkIsOk call above saves the slot as "null", so the removal persists.
			return;
		}


		//拿着道具去点按钮
		GameObject obj = gameSceneManager.instance.GetSelectOBJ ();
		// The held item must equal one of the comma-separated names in useItems.
		if (obj != null&& System.Array.IndexOf(useItems.Split (','), obj.name) != -1) {
			if (!GetCanOp()) {
				if (cantOPEvent != null) {
					cantOPEvent ();
				}
				return ;
			}
			audioManager.GetInstance ().PlaySoundEffect ("music/btnCommon");

			//打开道具容器
			Transform itemChild1 = itemRoot.Find (itemRootIndex + string.Empty);
			itemChild1.gameObject.SetActive (true);

			// The slot must contain a child named exactly like the held item. Any listed item fits
			// any slot, so the saved order can differ from useItems.
			Transform itemChild2 = itemRoot.Find (itemRootIndex + "/" +obj.name);
			itemChild2.gameObject.SetActive (true);

			if(animPut&&itemChild2.GetComponent<Image>()!=null)
			{
				itemChild2.GetComponent<Image>().DOFade(0,0);
				itemChild2.DOScale(0,0);
				itemChild2.DOScale(1,0.3f).SetEase(Ease.OutBack);
				itemChild2.GetComponent<Image>().DOFade(1,0.3f);
			}
			if (callUseItemMethod!=string.Empty) {
				CallObj.gameObject.SendMessage(callUseItemMethod,obj.name);
			}
		

			//检查是否已满足补全条件
			if(checkIsOk())
			{
				// With animPut, isOver is set at once and onOpen waits 0.5 s for the 0.3 s pop-in.
				if(animPut)
				{
					isOver = true;
					timerManager.GetInstance().addTimer(0.5f,over);
				}
				else
				{
					onOpen();
					isOver = true;
				}
				
			}
			
			//销毁道具
			if(!不销毁道具){
				// The held item leaves the inventory unless 不销毁道具 is set.
				gameSceneManager.instance.useItem(obj.name,true);
			}
			
		} else {
			//点其他地方
			if (clickEvent != null) {
				clickEvent ();
			}
		}
	}
	
	void over(int ID,object obj)
	{
		onOpen();
		isOver = true;
	}
	/// <summary>
	/// Builds the state slot by slot in child order: an inactive slot adds "null", and an active
	/// one adds its shown item's name. Every call saves the state, complete or not.
	/// </summary>
	bool checkIsOk() {
		string currentState = string.Empty;
		for (int i = 0; i < itemRoot.childCount; i++) {

			//没有的道具显示null
			if(!itemRoot.GetChild(i).gameObject.activeSelf){
				if(currentState == string.Empty){
					currentState = "null";
				}else{
					currentState += ",null";
				}

				continue;
			}

			//有道具显示道具名
			if(currentState == string.Empty){
				currentState =  GetItemName(itemRoot.GetChild(i)).name;
			}else{
				currentState += "," +  GetItemName(itemRoot.GetChild(i)).name;
			}
		}
		print (currentState + "------");
		setLevelInGame ();
		SQLManager.GetInstance ().ChangePutItemState_canGet (saveCanGetPutOpIndex, LevelInGame, sceneInGame, currentState);
		//判断是否已经满足补全条件
		if (currentState != useItems) {
			return false;
		}
		
		return true;
	}
}
