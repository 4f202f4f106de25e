/*
 * Handles three items with no slot display. Using any of useItem1, useItem2 or useItem3 on the
 * "click" child records the put in GameInfoDataManager, keyed by the Cur_scene of CallObj's
 * scenePanel_common. It then copies that item's own Overed_* strings, object to open and path into
 * the inherited fields and calls onOpen at once. A click with nothing held, or with another item,
 * raises clickEvent instead.
 */
using UnityEngine;
using DG.Tweening;

public class putItem_op_3:baseGuizi{
	
	public delegate void EventHandler();
	public event EventHandler clickEvent;
	public event EventHandler cantOPEvent;
	Transform click_btn;
	public string Overed_Dont_Open_guizi1;
	public string Overed_Open_guizi1;
	public string Overed_Dont_Open_guizi2;
	public string Overed_Open_guizi2;
	public string Overed_Dont_Open_guizi3;
	public string Overed_Open_guizi3;
	public GameObject CloseOpenOBJ1;
	public GameObject CloseOpenOBJ2;
	public GameObject CloseOpenOBJ3;
	public string GuiziPath1;
	public string GuiziPath2;
	public string GuiziPath3;
	[Tooltip("使用道具的名字")]
	public string useItem1;
	[Tooltip("使用道具的名字")]
	public string useItem2;
	[Tooltip("使用道具的名字")]
	public string useItem3;
	[Tooltip("使用的道具所包含的字符串")]
	public string callUseItemMethod;
	[Tooltip("使用道具后不销毁道具")]
	public bool 不销毁道具;
	[Tooltip("使用道具后不销毁道具")]
	public bool isOver;
	void Start(){
		click_btn = transform.Find ("click");
		NewEventInterface.AddOnEvent (click_btn, Click);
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
			if (obj != null) {
				// Names are compared exactly; a held item matching none of the three falls through
				// to clickEvent below.
				if(useItem1 == obj.name||useItem2 == obj.name||useItem3 == obj.name){
					if (!GetCanOp()) {
						if (cantOPEvent != null) {
							cantOPEvent ();
						}
						return ;
					}
					audioManager.GetInstance ().PlaySoundEffect ("music/btnCommon");
					if (callUseItemMethod!=string.Empty) {
						CallObj.gameObject.SendMessage(callUseItemMethod,obj.name);
					}

					// CallObj must carry a scenePanel_common, because its Cur_scene keys the saved
					// state.
					GameInfoDataManager.GetInstance().ChangePutItemState(obj.name, 
					                                                     CallObj.GetComponent<scenePanel_common> ().Cur_scene,
					                                                     true);

					// If two configured names are equal, the first match wins. These inherited
					// fields are assigned before onOpen is called below.
					if(obj.name == useItem1){
						Overed_Dont_Open_guizi = Overed_Dont_Open_guizi1;
						Overed_Open_guizi = Overed_Open_guizi1;
						完成后要打开的OBJ = CloseOpenOBJ1;
						guiziPath = GuiziPath1;
					}else if(obj.name == useItem2){
						Overed_Dont_Open_guizi = Overed_Dont_Open_guizi2;
						Overed_Open_guizi = Overed_Open_guizi2;
						完成后要打开的OBJ = CloseOpenOBJ2;
						guiziPath = GuiziPath2;
					}else if(obj.name == useItem3){
						Overed_Dont_Open_guizi = Overed_Dont_Open_guizi3;
						Overed_Open_guizi = Overed_Open_guizi3;
						完成后要打开的OBJ = CloseOpenOBJ3;
						guiziPath = GuiziPath3;
					}

					if(!不销毁道具){
						gameSceneManager.instance.useItem(obj.name,true);
					}
					// Completion is immediate, and the return skips the clickEvent below.
					onOpen();
					isOver = true;
					return;

				}
			} 

			//点其他地方
			if (clickEvent != null) {
				// Reached when nothing is held, or when the held item is none of the three.
				clickEvent ();
			}
			
		}
	}
	
	void over(int ID,object obj)
	{
		onOpen();
		isOver = true;
	}

}
