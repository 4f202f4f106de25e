/*
 * Either of two items is accepted, and both show the first child of itemRoot. Because checkIsOk
 * passes as soon as any child is active, a single valid put completes the puzzle. The item used
 * decides whether overShowOBJ1 or overShowOBJ2 goes into the inherited 完成后要打开的OBJ before onOpen
 * runs. Start restores no saved slots. When CallObj is missing, Start returns before filling
 * useList, so no held item can match.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class putItem_op_2C1:baseGuizi{

	public delegate void EventHandler();
	public event EventHandler clickEvent;
	public event EventHandler cantOPEvent;
	Transform click_btn;
	Transform itemRoot;
	[Tooltip("使用道具的名字")]
	public string useItem1;
	[Tooltip("使用道具的名字")]
	public string useItem2;
	ArrayList useList = new ArrayList();
	[Tooltip("使用的道具所包含的字符串")]
	public string callUseItemMethod;
	[Tooltip("使用道具后不销毁道具")]
	public bool 不销毁道具;
	[Tooltip("使用道具后不销毁道具")]
	public bool isOver;
	public bool animPut;
	public GameObject overShowOBJ1;
	public GameObject overShowOBJ2;
	void Start(){
		itemRoot = transform.Find ("itemRoot");
		click_btn = transform.Find ("click");
		
		NewEventInterface.AddOnEvent (click_btn, Click);
		GetOBJ ();
		if (CallObj == null) {
			Debug.LogWarning ("请添加场景");
			return;
		}
		// useList holds exactly the two configured names; an empty name is still added.
		useList.Add (useItem1);
		useList.Add (useItem2);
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
		if (tr == click_btn) {
			GameObject obj = gameSceneManager.instance.GetSelectOBJ ();
			if (obj != null&&useList.Contains(obj.name)) {
				if (!GetCanOp()) {
					if (cantOPEvent != null) {
						cantOPEvent ();
					}
					return ;
				}

				audioManager.GetInstance ().PlaySoundEffect ("music/btnCommon");
				//拿着道具去点按钮
					itemRoot.GetChild(0).gameObject.SetActive(true);
					if(animPut&&itemRoot.GetChild(0).GetComponent<Image>()!=null)
					{
						itemRoot.GetChild(0).GetComponent<Image>().DOFade(0,0);
						itemRoot.GetChild(0).DOScale(0,0);
						itemRoot.GetChild(0).DOScale(1,0.3f).SetEase(Ease.OutBack);
						itemRoot.GetChild(0).GetComponent<Image>().DOFade(1,0.3f);
						
					}
				if (callUseItemMethod!=string.Empty) {
					CallObj.gameObject.SendMessage(callUseItemMethod,obj.name);
				}
				if (CallObj == null&&CallObjName!=string.Empty){
					Debug.LogWarning("请添加场景");
					return;
				}
				SQLManager.GetInstance().ChangePutItemState(obj.name, LevelInGame, sceneInGame, true);
				// Any active child makes this true, so it passes right after the first put.
				if(checkIsOk())
				{
					// If both names are equal, useItem1's object is chosen.
					if(obj.name == useItem1)
					{
						完成后要打开的OBJ = overShowOBJ1;
					}
					else if(obj.name == useItem2)
					{
						完成后要打开的OBJ = overShowOBJ2;
					}
					
					if(animPut)
					{
						// isOver is set before the 0.5 s timer, so clicks during the pop-in are
						// ignored; over sets it again.
						isOver = true;
						timerManager.GetInstance().addTimer(0.5f,over);
					}
					else
					{
						onOpen();
						isOver = true;
					}
					
				}
				if(!不销毁道具){
					gameSceneManager.instance.useItem(obj.name,true);
				}
				
			} else {
				//点其他地方
				if (clickEvent != null) {
					clickEvent ();
				}
			}
		}
	}
	
	void over(int ID,object obj)
	{
		onOpen();
		isOver = true;
	}
	/// <summary>
	/// Returns true if at least one child is active, and false for an itemRoot with no children.
	/// </summary>
	bool checkIsOk() {
		for (int i = 0; i < itemRoot.childCount; i++) {
			if(itemRoot.GetChild(i).gameObject.activeSelf)
				return true;
		}
		return false;
	}
}
