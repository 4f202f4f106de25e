/*
 * Puts held items into slots. Start restores the slots saved for this level and scene. Clicking
 * the "click" child while the selected object's name is in the comma-separated useItems list shows
 * the matching child of "itemRoot", saves that put through SQLManager, and calls the inherited
 * onOpen once every itemRoot child is active; isOver then blocks further clicks. With putFlyAnim,
 * a copy of the item's "daoju" child flies to the button, and showing the slot and checking for
 * completion wait 0.5 s until op11 runs.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class putItem_op:baseGuizi{

	public delegate void EventHandler();
	public event EventHandler clickEvent;
	public event EventHandler cantOPEvent;
	Transform click_btn;
	Transform itemRoot;
	[Tooltip("使用道具的名字")]
	public string useItems;
	/// <summary>
	/// Filled once in Start from useItems. Click accepts an item only when its name equals one
	/// entry exactly.
	/// </summary>
	ArrayList useList = new ArrayList();
	[Tooltip("使用的道具所包含的字符串")]
	public string callUseItemMethod;
	[Tooltip("使用道具后不销毁道具")]
	public bool 不销毁道具;
	[Tooltip("使用道具后不销毁道具")]
	public bool isOver;
	public bool putFlyAnim;
	public bool animPut;
	public GameObject noNothingToPutOBJ;
	void Start(){
		GetOBJ ();
		itemRoot = transform.Find ("itemRoot");
		click_btn = transform.Find ("click");

		NewEventInterface.AddOnEvent (click_btn, Click);
		// Example: useItems "a,b" gives entries "a" and "b". An empty entry is still added to
		// useList but is skipped for the saved-state lookup. Each non-empty name must match a
		// child of itemRoot.
		string[] names = useItems.Split (',');
		for (int i = 0; i < names.Length; i++) {
			useList.Add (names [i]);
			if(names[i]!=string.Empty&&SQLManager.GetInstance().
				GetPutItemState(names[i],LevelInGame,sceneInGame)){
				itemRoot.Find (names [i]).gameObject.SetActive (true);
			}
		}
		if (CallObj == null){
			Debug.LogWarning("请添加场景");
			return;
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
		if (tr == click_btn) {
			GameObject obj = gameSceneManager.instance.GetSelectOBJ ();
			if (obj != null&&useList.Contains(obj.name)) {
				// A listed item that fails the inherited GetCanOp check raises cantOPEvent and
				// changes nothing.
				if (!GetCanOp()) {
					if (cantOPEvent != null) {
						cantOPEvent ();
					}
					return ;
				}

				audioManager.GetInstance ().PlaySoundEffect ("music/btnCommon");

				if(putFlyAnim)
				{
					Transform daoju = obj.transform.Find("daoju");
					// The clone starts under the UI manager's transform at the item's position. It
					// is then reparented here with worldPositionStays false, so its local position
					// carries over before it tweens to the button's local position.
					Transform ItemClone = Instantiate(daoju,daoju.position,daoju.rotation,(uiManager.instance.transform));
					ItemClone.SetParent(transform,false);
					// The slot appears in op11 after 0.5 s, matching the 0.5 s flight. The clone
					// is destroyed when its tween is killed.
					timerManager.GetInstance().addTimer(0.5f,op11,itemRoot.Find(obj.name));
					ItemClone.DOLocalMove(click_btn.localPosition,0.5f).OnKill(()=>{
						DestroyObject(ItemClone.gameObject);
					});
					
					
				}
				else
				{
					itemRoot.Find(obj.name).gameObject.SetActive(true);
					if(animPut&&itemRoot.Find(obj.name).GetComponent<Image>()!=null)
					{
						// Zero-duration tweens snap the image transparent and to zero scale before
						// the 0.3 s pop-in.
						itemRoot.Find(obj.name).GetComponent<Image>().DOFade(0,0);
						itemRoot.Find(obj.name).DOScale(0,0);
						itemRoot.Find(obj.name).DOScale(1,0.3f).SetEase(Ease.OutBack);
						itemRoot.Find(obj.name).GetComponent<Image>().DOFade(1,0.3f);
						
					}
				}
				
				
				if (callUseItemMethod!=string.Empty) {
					CallObj.gameObject.SendMessage(callUseItemMethod,obj.name);
				}
				
				
				// The put is saved before the completion check, so a partial set of slots is
				// restored on the next Start.
				SQLManager.GetInstance().ChangePutItemState(obj.name, LevelInGame, sceneInGame, true);
				// In fly mode the completion check is left to op11.
				if(!putFlyAnim){
					if(checkIsOk())
					{
						if(animPut)
						{
							// The 0.5 s delay lets the 0.3 s pop-in finish before over calls
							// onOpen.
							timerManager.GetInstance().addTimer(0.5f,over);
						}
						else
						{
							onOpen();
							isOver = true;
						}
						
					}
				}
				
				// The item leaves the inventory unless 不销毁道具 is set; the name "g1_chuizi" is
				// always kept.
				if(!不销毁道具&& obj.name!= "g1_chuizi"){
					gameSceneManager.instance.useItem(obj.name,true);
				}

			
			} else {
				//点其他地方
				if (clickEvent != null) {
					clickEvent ();
				}
				if (noNothingToPutOBJ != null) {
					noNothingToPutOBJ.gameObject.SetActive(true);
				}
					
				}
		}

		if (CallObj == null&&CallObjName!=string.Empty){
			Debug.LogWarning("请添加场景");
			return;
		}
	}
	
	/// <summary>
	/// Timer callback for fly mode; tr1 is the itemRoot slot passed to addTimer in Click.
	/// </summary>
	void op11(int id,object tr1){

		(tr1 as Transform).gameObject.SetActive(true);
		if(animPut&&(tr1 as Transform).GetComponent<Image>()!=null)
		{
			(tr1 as Transform).GetComponent<Image>().DOFade(0,0);
			(tr1 as Transform).DOScale(0,0);
			(tr1 as Transform).DOScale(1,0.3f).SetEase(Ease.OutBack);
			(tr1 as Transform).GetComponent<Image>().DOFade(1,0.3f);
			
		}
		if(checkIsOk())
		{
			if(animPut)
			{
				timerManager.GetInstance().addTimer(0.3f,over);
			}
			else
			{
				onOpen();
				isOver = true;
			}
			
		}
	}
	void over(int ID,object obj)
	{
		onOpen();
		isOver = true;
	}
	/// <summary>
	/// Complete only when every child of itemRoot is active; an itemRoot with no children counts as
	/// complete.
	/// </summary>
	bool checkIsOk() {
		for (int i = 0; i < itemRoot.childCount; i++) {
			if(!itemRoot.GetChild(i).gameObject.activeSelf)
			return false;
		}
		return true;
	}
}
