/*
 * Acts as a drop target for inventory items. A click while an item is selected checks its name
 * against the comma-separated useItems list. An accepted item makes the same-named child under
 * itemRoot visible, is recorded as put in SQLManager for this level and scene, and is then used
 * up. Fills either appear at once or arrive after a flying copy has moved to the click button.
 * Once every slot is filled, onOpen runs and isOver blocks later clicks. Clicks without an
 * acceptable item raise clickEvent and show noNothingToPutOBJ instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class putItem_op_xwj: baseGuizi
{
	/// <summary>
	/// click_btn and itemRoot are found by child name in Start, so this object needs children named
	/// click and itemRoot.
	/// </summary>
	Transform click_btn;
	Transform itemRoot;
	[Tooltip("使用道具的名字")]
	public string useItems;
	[Tooltip("使用的道具所包含的字符串")]
	public string callUseItemMethod;
	[Tooltip("使用道具后不销毁道具")]
	public bool 不销毁道具;
	[Tooltip("使用道具后不销毁道具")]
	public bool isOver;
	/// <summary>
	/// cantOPEvent fires when an acceptable item is offered but GetCanOp returns false; nothing is
	/// put in that case.
	/// </summary>
	public delegate void EventHandler();
	public event EventHandler cantOPEvent;
	//放完动画飞
	public bool putFlyAnim;
	//放完动画
	public bool animPut;
	//选中的时候触发
	public event EventHandler clickEvent;
	public GameObject noNothingToPutOBJ;
	private static Dictionary<string ,int > di;
	private static Dictionary<string ,int > dj;
	/// <summary>
	/// Built from useItems split on commas with no trimming, so a space after a comma becomes part
	/// of the next name and no longer matches an object name.
	/// </summary>
	ArrayList useList=new ArrayList();

	void Start()
	{
		GetOBJ ();
		itemRoot = transform.Find ("itemRoot");
		click_btn = transform.Find ("click");
		NewEventInterface.AddOnEvent(click_btn,Click,"onClick");
		string[] names = useItems.Split (',');
		for (int i = 0; i < names.Length; i++) {
			useList.Add (names [i]);
		}
		if (CallObj == null) {
			Debug.LogWarning ("请添加场景");
		}
	}

	bool canUseItem()
	{
		Transform checkPanel = PanelManager.GetInstance ().GetPanel (checkTrans1);
		if (getbool (checkPanel, checkbool1)) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Slot lookups use the selected object's name, so every accepted item needs a child with
	/// exactly that name under itemRoot.
	/// </summary>
	void Click(Transform tr)
	{
		if (isOver) {
			return;
		}
		if (tr == click_btn) {
			
			GameObject selectOBJ = gameSceneManager.instance.GetSelectOBJ ();
			if (selectOBJ != null && useList.Contains (selectOBJ.name)) {
				if (GetCanOp () == false) {
					if (cantOPEvent != null) {
						cantOPEvent.Invoke ();
					}
					return;
				}
				audioManager.GetInstance().PlaySoundEffect ("music/btnCommon");
				if (putFlyAnim) {
					Transform itemPlyEle = selectOBJ.transform.Find ("daoju");
					// The flying copy is cloned from the item's daoju child and reparented here
					// keeping its local values, then moved to the click button over 0.5 seconds
					// and destroyed when its tween is killed.
					Transform  ItemClone= Instantiate (itemPlyEle, itemPlyEle.position, itemPlyEle.rotation,uiManager.instance.transform);
					ItemClone.SetParent (transform, false);
					// The slot is revealed by op11 after the same 0.5 seconds as the flight, so it
					// appears as the copy lands.
					timerManager.GetInstance ().addTimer (0.5f, op11, itemRoot.Find (selectOBJ.name));
					ItemClone.DOLocalMove (click_btn.localPosition, 0.5f).OnKill(()=>{
						DestroyObject(ItemClone.gameObject);
					});
				} else {
					itemRoot.Find (selectOBJ.name).gameObject.SetActive (true);
					// The slot is first made transparent and scaled to zero at once, then scales
					// up with an overshoot and fades in over 0.3 seconds.
					if (animPut && itemRoot.Find (selectOBJ.name).GetComponent<Image> () != null) {
						itemRoot.Find (selectOBJ.name).GetComponent<Image> ().DOFade (0f, 0);
						itemRoot.Find (selectOBJ.name).DOScale (0, 0);
						itemRoot.Find (selectOBJ.name).DOScale (1f, 0.3f).SetEase (Ease.OutBack);
						itemRoot.Find (selectOBJ.name).GetComponent<Image> ().DOFade (1f, 0.3f);
					}
				}
				// Passes the item name to the method named in callUseItemMethod on CallObj.
				if(callUseItemMethod!=string.Empty)
				{
					CallObj.gameObject.SendMessage(callUseItemMethod,selectOBJ.name);
				}
				// Written before op11's timer fires, so the item just put already counts when op11
				// checks isPutOver.
				SQLManager.GetInstance ().ChangePutItemState (selectOBJ.name, LevelInGame, sceneInGame, true);
				// Only the non-flying path completes here, via the active state of the slots; the
				// flying path completes in op11 through the stored put states.
				if (!putFlyAnim && checkIsOk ()) {//放完动画后判断是否所有物品已经变成无
					if (animPut) {
						timerManager.GetInstance ().addTimer (0.5f, over);
					} else {
						onOpen ();
						isOver = true;
					}
				}
				// The item is consumed unless 不销毁道具 is set or its name is g1_chuizi.
				if(不销毁道具==false&&selectOBJ.name !="g1_chuizi"){
					gameSceneManager.instance.useItem(selectOBJ.name,true);
				}
			} else {
				//点击完作出的回应
				if (clickEvent != null) {
					clickEvent.Invoke ();
				}
				if (noNothingToPutOBJ != null) {
					noNothingToPutOBJ.gameObject.SetActive (true);
				}
			}

		}
		// Runs after every click, including accepted ones, and only logs a warning.
		if (CallObj == null && CallObjName != string.Empty) {
			Debug.LogWarning ("请添加场景");
			return;
		}
	}

	/// <summary>
	/// Timer callback that receives the slot to reveal as its object argument.
	/// </summary>
	void op11(int id,object tr1)
	{
		Transform tr = tr1 as Transform;
		tr.gameObject.SetActive (true);
		if (animPut && tr.GetComponent<Image> () != null) {
			// After the 0.3-second fade the slot is hidden again and, for the seven named glass
			// items, a PlayerPrefs flag is set and an event is marked done.
			tr.GetComponent<Image> ().DOFade (1f, 0.3f).OnKill(()=>{
				tr.gameObject.SetActive(false);	
				switch(tr.name){
				case "g1_bolipian_xueye_hailun":
					//血液-客厅地
					PlayerPrefs.SetInt("g1_blq_1",1);
					GameManager.GetInstance().setEventIsOk("p4_5_血液");
					GameManager.GetInstance().showUpdataSJ();
					break;
				case "g1_bolipian_xueye_luodeni":
					//血液-走廊
					PlayerPrefs.SetInt("g1_blq_2",1);
					GameManager.GetInstance().setEventIsOk("p1_7_血迹");
					GameManager.GetInstance().showUpdataSJ();
					break;
				case "g1_bolipian_xueye_xinuo":
					//血液-史诺家
					PlayerPrefs.SetInt("g1_blq_3",1);
					GameManager.GetInstance().setEventIsOk("p6_4_血液");
					GameManager.GetInstance().showUpdataSJ();
					break;
				case "g1_bolipian_zhiwen_faerman":
					//指纹-法尔曼家
					PlayerPrefs.SetInt("g1_blq_4",1);
					GameManager.GetInstance().setEventIsOk("p4_6_指纹");
					GameManager.GetInstance().showUpdataSJ();
					break;
				case "g1_bolipian_zhiwen_haidao":
					//指纹-自家
					PlayerPrefs.SetInt("g1_blq_5",1);
					GameManager.GetInstance().setEventIsOk("p1_5_指纹");
					GameManager.GetInstance().showUpdataSJ();
					break;
				case "g1_bolipian_zhiwen_wanda":
					//指纹-马姐家
					PlayerPrefs.SetInt("g1_blq_6",1);
					GameManager.GetInstance().setEventIsOk("p5_5_指纹");
					GameManager.GetInstance().showUpdataSJ();
					break;
				case "g1_bopian_shiwu":
					//线索-好房子家
					PlayerPrefs.SetInt("g1_blq_7",1);
					GameManager.GetInstance().setEventIsOk("p3_6_液体版");
					GameManager.GetInstance().showUpdataSJ();
					break;
				}});
		}
		// Runs right away, not after the fade, so completion can begin while the last fade is
		// still playing.
		if (isPutOver()) {
			if (animPut) {
				timerManager.GetInstance ().addTimer (0.3f, over);
			} else {
				onOpen ();
				isOver = true;
			}
		}
	}

	/// <summary>
	/// True only when all seven listed items are recorded as put for this level and scene, whatever
	/// useItems contains.
	/// </summary>
	bool isPutOver()
	{
		if (SQLManager.GetInstance ().GetPutItemState ("g1_bolipian_xueye_hailun", LevelInGame, sceneInGame) 
			&& SQLManager.GetInstance ().GetPutItemState ("g1_bolipian_xueye_luodeni", LevelInGame, sceneInGame) 
			&& SQLManager.GetInstance ().GetPutItemState ("g1_bolipian_xueye_xinuo", LevelInGame, sceneInGame) 
			&& SQLManager.GetInstance ().GetPutItemState ("g1_bolipian_zhiwen_faerman", LevelInGame, sceneInGame) 
			&& SQLManager.GetInstance ().GetPutItemState ("g1_bolipian_zhiwen_haidao", LevelInGame, sceneInGame) 
			&& SQLManager.GetInstance ().GetPutItemState ("g1_bolipian_zhiwen_wanda", LevelInGame, sceneInGame) 
			&& SQLManager.GetInstance ().GetPutItemState ("g1_bopian_shiwu", LevelInGame, sceneInGame)) 
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Timer callback used when animPut delays completion, so the last fill animation can finish
	/// before onOpen runs.
	/// </summary>
	void over(int ID,object obj)
	{
		onOpen ();
		isOver = true;
	}

	/// <summary>
	/// Returns true when itemRoot has no children, because the loop then never finds an inactive
	/// one.
	/// </summary>
	bool checkIsOk()
	{
		for (int i = 0; i < itemRoot.childCount; i++) {
			if (itemRoot.GetChild (i).gameObject.activeSelf == false) {
				return false;
			}
		}
		return true;
	}
}
