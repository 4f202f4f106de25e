/*
 * Runs one close-up panel. Awake fills in the level and scene indices, finds the object the panel
 * reports to (CallObj), and hooks up the return button, the background click and the pass button
 * through NewEventInterface. GetCanOp decides whether the panel may be used, either from saved
 * completion values in SQLManager or from flags on live scene panels. When the task is done,
 * onOpen or open_ runs OtherCheck, which applies every configured side effect in a fixed order.
 * Every closing path writes false for saveOpenInfoKey through ChangeOPState.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Almost every string field is optional: OtherCheck and the check methods skip a step when its
/// string is empty, and many strings are comma- or pipe-separated lists that int.Parse reads.
/// </summary>
public class baseGuizi : MonoBehaviour {
	private static Dictionary<string, int> bb;

	/// <summary>
	/// 0 leaves the help page unchanged; any other value goes to helpPanel.changeCurPage in
	/// OtherCheck.
	/// </summary>
	[Header("被激活后将攻略页码定位到多少页上")]
	public int OverChangeHelpPage;

	/// <summary>
	/// When true, setLevelInGame does not fill sceneInGame from GameManager, so it keeps its
	/// Inspector value, even 0.
	/// </summary>
	public bool isItemPanelShow;
	[Tooltip("保存柜子打开与否的关键词")]
	public string GuiziName;
	/// <summary>
	/// GetOBJ resolves this name. With customPath it is a GameObject.Find path; otherwise it is a
	/// PanelManager panel name.
	/// </summary>
	public  string CallObjName;
	/// <summary>
	/// Sent to CallObj with SendMessage at the end of OtherCheck.
	/// </summary>
	public string CallOverMethod;
	/// <summary>
	/// Read as level,scene,index. For example, "2,3,5" saves (2,3,5) as 1, and if object "scene3"
	/// exists and the current level is 2, it sends "Over5" to it.
	/// </summary>
	[Tooltip("游戏id=当前游戏ID，当前场景，需要检查的值索引")]
	public string CallOverMethodString;
	/// <summary>
	/// When nonzero, this int is sent to CallObj as the argument of "ChangeValueToFlase".
	/// </summary>
	public int CallOverChange_flase_value_index;

	public bool customPath;

	/// <summary>
	/// Cached by GetOBJ. Update and OtherCheck both retry the lookup while it is still null.
	/// </summary>
	protected GameObject CallObj;

	[Tooltip("该操作完成后是否隐藏这个Gameobject")]
	public bool 完成后是否隐藏自己;
	[Tooltip("该操作完成后需要显示的GameObject")]
	public GameObject 完成后要打开的OBJ;
	[Tooltip("该操作完成后需要显示的GameObject")]
	public GameObject 完成后要打开的OBJ2;
	[Tooltip("该操作完成后需要显示的GameObject")]
	public GameObject 完成后要打开的OBJ3;
	[Tooltip("该操作完成后需要显示的GameObject")]
	public GameObject 完成后要关闭的OBJ;
	[Tooltip("该操作完成后需要显示的GameObject")]
	public GameObject 完成后要关闭的OBJ2;
	/// <summary>
	/// OnDisable deactivates each entry and, for entries with a baseGuizi, writes false for their
	/// saveOpenInfoKey under this panel's level and scene.
	/// </summary>
	public GameObject[] 关闭后页会关闭的物体列表;

	/// <summary>
	/// Read by another baseGuizi's OtherCheck when it opens this object: an empty openVoice plays
	/// "music/guizi", otherwise "music/"+openVoice.
	/// </summary>
	public bool playAudio;
	public string openVoice;

	/// <summary>
	/// When false, GetCanOp returns true without checking anything.
	/// </summary>
	public  bool isCheck;
	/// <summary>
	/// Chooses GetSaveData (saved values) over GetSceneData (live panel flags) in GetCanOp.
	/// </summary>
	public bool readSaveData;
	[Tooltip("游戏id=当前游戏ID，当前场景，需要检查的值索引")]
	public string checkString1;
	[Tooltip("游戏id=当前游戏ID，当前场景，需要检查的值索引")]
	public string checkString2;
	[Tooltip("游戏id=当前游戏ID，当前场景，需要检查的值索引")]
	public string checkString3;
	[Tooltip("游戏id=当前游戏ID，当前场景，需要检查的值索引")]
	public string checkString4;
	/// <summary>
	/// Panel names looked up through PanelManager. Each is paired with the flag name of the same
	/// number, which getbool reads.
	/// </summary>
	public  string checkTrans1;
	public  string checkTrans2;
	public  string checkTrans3;
	public  string checkTrans4;
	public  string checkbool1;
	public  string checkbool2;
	public  string checkbool3;
	public  string checkbool4;

	/// <summary>
	/// Given to the player through getItem, with GetItemDontDestory passed along.
	/// </summary>
	public string overGetItemName;
	/// <summary>
	/// A comma-separated list. OtherCheck passes each name to useItem.
	/// </summary>
	public  string overDesotryItemName;
	public bool GetItemDontDestory;
	/// <summary>
	/// Child path under CallObj that OtherCheck activates. Over_close_guiziPath is deactivated in
	/// the same way.
	/// </summary>
	public  string guiziPath;
	public string Over_close_guiziPath;

	[Tooltip("保存操作步骤的打开与否的关键字")]
	public  string saveOpenInfoKey;
	public bool DefaultValue;
	/// <summary>
	/// A single name applied to CallObj's scenePanel_common and saved under this panel's scene and
	/// level.
	/// </summary>
	public  string Overed_Dont_Open_guizi;
	public string Overed_Open_guizi;
	[Tooltip("要关闭其他level没有初试过的对象，格式：柜子index～所在sceneIndex～所在levelIndex|")]
	public  string Overed_Dont_Open_guizi_string;
	[Tooltip("要关闭其他level没有初试过的对象，格式：柜子index～所在sceneIndex～所在levelIndex|")]
	public  string Overed_Open_guizi_string;
	public string  需要隐藏的遮挡物;

	/// <summary>
	/// When set, OtherCheck schedules aotoClose after over_Aoto_time seconds. A time of 0 becomes
	/// 0.3.
	/// </summary>
	public bool over_Aoto_close;
	public float over_Aoto_time;

	/// <summary>
	/// When true, clicking the panel root closes it with a tween, and another panel opening this
	/// one plays the scale-in animation. closeBtnClose only triggers that animation.
	/// </summary>
	public bool isCanClose;
	public bool closeBtnClose;

	/// <summary>
	/// 0 means fill from GameManager in setLevelInGame. Any nonzero Inspector value is kept.
	/// </summary>
	public  int sceneInGame;
	public int LevelInGame;
	[Tooltip("改变 其他场景下的值：level+scene+index")]
	public  string overChangeValue_inOtherScene;



	/// <summary>
	/// Children named "return" and "pass", found once in Awake. Either may be absent.
	/// </summary>
	private Transform closeBtn;
	private  Transform passButton;

	[Tooltip("改变 其他特写下的子物体：存储key,scene,level|存储key,scene,level|..scene和level相同不用填")]
	public  string OverOpenOtherGUiziChild;
	[Tooltip("改变 其他特写下的子物体：存储key,scene,level|存储key,scene,level|..scene和level相同不用填")]
	public  string OverCloseOtherGUiziChild;

	/// <summary>
	/// Suffix of the PlayerPrefs key "xiaoGamePass"+xiaoGameIdKey. A stored 1 means the skip was
	/// already bought, so the pass button opens directly.
	/// </summary>
	public string xiaoGameIdKey;
	/// <summary>
	/// Seconds counted in Update while xiaoyouxiJiShi is set. It resets to 0 each time it passes
	/// 240.
	/// </summary>
	private float xiaoyouxiTime;
	private bool xiaoyouxiJiShi;

	/// <summary>
	/// Raised in OtherCheck after auto-close is scheduled and before the panel hides itself.
	/// </summary>
	public event EventHandler OverEvent;  

	public delegate void EventHandler();
	/// <summary>
	/// setLevelInGame runs first so every handler wired below writes state under filled-in level
	/// and scene indices.
	/// </summary>
	void Awake () {
		setLevelInGame();

		GetOBJ();

		closeBtn = transform.Find("return");
		passButton = transform.Find("pass");
		if(closeBtn){
			NewEventInterface.AddOnEvent(closeBtn,returnBtnClose,"onClick");
		}

		if(isCanClose){
			// The root and its "bg" child both route to Click_base, which acts only when the
			// passed transform is this root.
			NewEventInterface.AddOnEvent(transform, Click_base, "onClick");
			Transform bg = transform.Find("bg");
			if(bg){
				NewEventInterface.AddOnEvent(bg, Click_base, "onClick");
			}
		}
	
	}

	/// <summary>
	/// The pass button's visibility and label are re-evaluated each time the panel is shown.
	/// </summary>
	public void OnEnable(){
		initXiaoYouxiByOnEnable();

	}
	/// <summary>
	/// Hides the pass button until the store is ready and GetCanOp allows use. Otherwise it shows
	/// the button and sets its label: info text 30 plus the price of product "4" while unpaid, text
	/// 30 alone once paid. Only the unpaid case starts the 240-second timer.
	/// </summary>
	public void initXiaoYouxiByOnEnable(){
		if(passButton){
			if(!GameManager.storeInitOk){
				passButton.gameObject.SetActive(false);
				return;
			}
			if(!GetCanOp()){
				passButton.gameObject.SetActive(false);
				return;
			}
			passButton.gameObject.SetActive(true);
			NewEventInterface.AddOnEvent(passButton, passButton_click, "onClick");
			if(PlayerPrefs.GetInt( "xiaoGamePass"+xiaoGameIdKey)==0){
				xiaoyouxiJiShi = true;
				passButton.Find("Text").GetComponent<Text>().text = otherInfo.getInfo(30)+GameManager.payManager.GetPrice("4");
			}else{
				passButton.Find("Text").GetComponent<Text>().text = otherInfo.getInfo(30);

			}
		}
	}
	/// <summary>
	/// Runs whenever this panel is deactivated, including through its own close paths and
	/// OtherCheck's self-hide, so linked objects close with it.
	/// </summary>
	void OnDisable(){
		if(关闭后页会关闭的物体列表.Length>0){
			for(int i=0;i<关闭后页会关闭的物体列表.Length;i++){
				if(关闭后页会关闭的物体列表[i] != null){
					string saveOpenInfoKey2 = "";
					if(关闭后页会关闭的物体列表[i].GetComponent<baseGuizi>() != null){
						saveOpenInfoKey2 = 关闭后页会关闭的物体列表[i].GetComponent<baseGuizi>().saveOpenInfoKey;
					}
					// Objects without a baseGuizi or with an empty key are only deactivated, and
					// no state is written.
					if(saveOpenInfoKey2 != ""){
						SQLManager.GetInstance().ChangeOPState(saveOpenInfoKey2, LevelInGame, sceneInGame, false);
					}
					关闭后页会关闭的物体列表[i].gameObject.SetActive(false);
				}
			}
		}
	}
	/// <summary>
	/// Sets only visibility from GetCanOp. Unlike initXiaoYouxiByOnEnable, it does not check the
	/// store or touch the label.
	/// </summary>
	public  void showPassBtn(){
		if(passButton == null){
			return;
		}
		if(GetCanOp()){
			passButton.gameObject.SetActive(true);
		}else{
			passButton.gameObject.SetActive(false);
		}
	}



	/// <summary>
	/// A paid skip opens directly. Otherwise it needs a nonempty key and GetCanOp (tip 22
	/// otherwise), stores the key and this transform in GameManager's static fields, shows the
	/// waiting view and starts buying product "4". This method does not handle the purchase result.
	/// </summary>
	void passButton_click(Transform tr){

		if(PlayerPrefs.GetInt( "xiaoGamePass"+xiaoGameIdKey)==1){
			onOpen();
		}else{
			if(xiaoGameIdKey == string.Empty){
				return;
			}
			if(!GetCanOp()){
				GameManager.GetInstance().showTip(22);
				return;
			}
			GameManager.xiaoGame = xiaoGameIdKey;
			GameManager.xiaoGameTR = transform;
			GameManager.GetInstance().showWaiting(30);
			GameManager.payManager.Buyproduct("4");

		}

	}
	/// <summary>
	/// Closes at once with no tween, then records the closed state.
	/// </summary>
	void returnBtnClose(Transform tr){
		audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
		this.gameObject.SetActive(false);
		SQLManager.GetInstance().ChangeOPState(saveOpenInfoKey, LevelInGame, sceneInGame, false);
	}
	public void setLevelInGame(){
		if(LevelInGame == 0){
			LevelInGame = GameManager.cur_level;
		}
		if(!isItemPanelShow){
			if(sceneInGame == 0){
				sceneInGame = GameManager.cur_scene;
			}
		}
	}

	/// <summary>
	/// Scales to 0 over 0.3 s with InBack while the root Image fades over 0.25 s. OnKill runs when
	/// the tween completes or is killed, so deactivation and the false write happen either way. The
	/// root needs an Image component.
	/// </summary>
	void Click_base(Transform tr){
		if(tr == transform){
			transform.DOScale(0,0.3f)
				.SetEase(Ease.InBack)
				.OnKill(()=>
					{
						this.gameObject.SetActive(false);
						SQLManager.GetInstance().ChangeOPState(saveOpenInfoKey, LevelInGame, sceneInGame, false);
					});
			transform.GetComponent<Image>().DOFade(0,0.25f);
		}
	}

	/// <summary>
	/// An empty CallObjName leaves CallObj untouched. A failed lookup only prints, and Update keeps
	/// retrying every frame.
	/// </summary>
	public void GetOBJ(){

		if(CallObjName != "")
		{
			if(customPath){
				CallObj = GameObject.Find(CallObjName);
			}else{
				Transform panel = PanelManager.GetInstance().GetPanel(CallObjName);
				if(panel != null){
					CallObj = panel.gameObject;
				}
			}

			if (CallObj == null)
				print("没有找到需要调用的物体");
		}

		// Only logs. The check methods do not use CallObj.
		if (isCheck && CallObjName == "")
			print ("请添加需要校验的物体--" + transform.name);

	}
	/// <summary>
	/// Retries the CallObj lookup every frame while it is missing.
	/// </summary>
	void Update(){

		if(CallObjName!="" && CallObj == null){
			GetOBJ();
		}
		if(xiaoyouxiJiShi){
			xiaoyouxiTime +=Time.deltaTime;
			// After 240 s unpaid, it shows a message whose callback calls passButton_click, then
			// counts again from 0.
			if(xiaoyouxiTime >240){
				xiaoyouxiTime = 0;

				GameManager.GetInstance().showMessageHaveCB(
					"提示",
					"被困住了？花一元跳过吧",
					"一元跳过",
					()=>{
						passButton_click(this.transform);
					});
			}
		}
	}

	/// <summary>
	/// Checked in this order: isCheck off passes, then GameManager.GetAllTips(1) passes, then the
	/// saved or scene check decides.
	/// </summary>
	public bool GetCanOp(){

		if(!isCheck){
			return true;
		}

		if(GameManager.GetInstance().GetAllTips(1)){
			return true;
		}

		if(readSaveData){
			return GetSaveData();
		}

		return GetSceneData();
	}

	/// <summary>
	/// Each of the four check strings yields a saved value. For example, "4,7" reads
	/// (cur_level,4,7) and "1,4,7" reads (1,4,7). An empty string yields 1, so it passes. The
	/// method returns true only if all four pass.
	/// </summary>
	private bool GetSaveData(){
		bool pass1, pass2, pass3, pass4;

		int value1;
		if(checkString1 != ""){
			string[] tempStrings = checkString1.Split(',');
			int level ;
			int scene;
			int index;
			// Any split length other than 2 is read as three parts, level first.
			if(tempStrings.Length == 2){
				level = GameManager.cur_level;
				scene = int.Parse(tempStrings[0]);
				index = int.Parse(tempStrings[1]);
			}else{
				level = int.Parse(tempStrings[0]);
				scene = int.Parse(tempStrings[1]);
				index = int.Parse(tempStrings[2]);
			}

			value1 = SQLManager.GetInstance().GetOverGuiZi(level,scene,index);
		}else{
			value1 = 1;
			print("没有校验参数！！");
		}

		int value2;
		if(checkString2 != ""){
			string[] tempStrings = checkString2.Split(',');
			int level ;
			int scene;
			int index;
			if(tempStrings.Length == 2){
				level = GameManager.cur_level;
				scene = int.Parse(tempStrings[0]);
				index = int.Parse(tempStrings[1]);
			}else{
				level = int.Parse(tempStrings[0]);
				scene = int.Parse(tempStrings[1]);
				index = int.Parse(tempStrings[2]);
			}
			value2 = SQLManager.GetInstance().GetOverGuiZi(level,scene,index);
		}else{
			value2 = 1;
		}

		int value3;
		if(checkString3 != ""){
			string[] tempStrings = checkString3.Split(',');
			int level ;
			int scene;
			int index;
			if(tempStrings.Length == 2){
				level = GameManager.cur_level;
				scene = int.Parse(tempStrings[0]);
				index = int.Parse(tempStrings[1]);
			}else{
				level = int.Parse(tempStrings[0]);
				scene = int.Parse(tempStrings[1]);
				index = int.Parse(tempStrings[2]);
			}
			value3 = SQLManager.GetInstance().GetOverGuiZi(level,scene,index);
		}else{
			value3 = 1;
			print("没有校验参数！！");
		}

		int value4;
		if(checkString4 != ""){
			string[] tempStrings = checkString4.Split(',');
			int level ;
			int scene;
			int index;
			if(tempStrings.Length == 2){
				level = GameManager.cur_level;
				scene = int.Parse(tempStrings[0]);
				index = int.Parse(tempStrings[1]);
			}else{
				level = int.Parse(tempStrings[0]);
				scene = int.Parse(tempStrings[1]);
				index = int.Parse(tempStrings[2]);
			}
			value4 = SQLManager.GetInstance().GetOverGuiZi(level,scene,index);
		}else{
			value4 = 1;
			print("没有校验参数！！");
		}

		// Any value of 1 or more counts as done.
		if(value1 < 1){
			pass1 = false;
		}else{
			pass1 = true;
		}

		if(value2 < 1){
			pass2 = false;
		}else{
			pass2 = true;
		}

		if(value3 < 1){
			pass3 = false;
		}else{
			pass3 = true;
		}

		if(value4 < 1){
			pass4 = false;
		}else{
			pass4 = true;
		}

		if(pass1 && pass2 && pass3 && pass4){
			return true;
		}else{
			return false;
		}
	}
	/// <summary>
	/// Each named panel must report its flag as true. An empty panel name passes. The method
	/// returns true only if all four pass.
	/// </summary>
	private bool GetSceneData(){

		bool pass1, pass2, pass3, pass4;
		if(checkTrans1!=""){
			Transform tr1 = PanelManager.GetInstance().GetPanel(checkTrans1);
			pass1 = getbool(tr1, checkbool1);
		}else{
			pass1 = true;
		}
		if(checkTrans2!=""){
			Transform tr2 = PanelManager.GetInstance().GetPanel(checkTrans2);
			pass2 = getbool(tr2, checkbool2);
		}else{
			pass2 = true;
		}
		if(checkTrans3!=""){
			Transform tr3 = PanelManager.GetInstance().GetPanel(checkTrans3);
			pass3 = getbool(tr3, checkbool3);
		}else{
			pass3 = true;
		}
		if(checkTrans4!=""){
			Transform tr4 = PanelManager.GetInstance().GetPanel(checkTrans4);
			pass4 = getbool(tr4, checkbool4);
		}else{
			pass4 = true;
		}
		if(pass1 && pass2 && pass3 && pass4){
			return true;
		}else{
			return false;
		}
	}
	/// <summary>
	/// A null transform returns false. The flag name picks a getter on scenePanel_common, and any
	/// name not among the cases returns false.
	/// </summary>
	public bool getbool(Transform tr, string value){
		if(tr==null){
			print("未赋值！或还没有打开相应scene");
			return false;
		}
		switch(value){
		case "isOver1":
			return tr.GetComponent<scenePanel_common>().GetOver1();
		case "isOver2":
			return tr.GetComponent<scenePanel_common>().GetOver2();
		case "isOver3":
			return tr.GetComponent<scenePanel_common>().GetOver3();
		case "isOver4":
			return tr.GetComponent<scenePanel_common>().GetOver4();
		case "isOver5":
			return tr.GetComponent<scenePanel_common>().GetOver5();
		case "isOver6":
			return tr.GetComponent<scenePanel_common>().GetOver6();
		case "isOver10":
			return tr.GetComponent<scenePanel_common>().GetOver10();
		case "isOver11":
			return tr.GetComponent<scenePanel_common>().GetOver11();
		case "isOver12":
			return tr.GetComponent<scenePanel_common>().GetOver12();
		case "isOver13":
			return tr.GetComponent<scenePanel_common>().GetOver13();
		case "isOver14":
			return tr.GetComponent<scenePanel_common>().GetOver14();
		case "isOver15":
			return tr.GetComponent<scenePanel_common>().GetOver15();
		case "isOver16":
			return tr.GetComponent<scenePanel_common>().GetOver16();
		case "isOver17":
			return tr.GetComponent<scenePanel_common>().GetOver17();
		case "isOver18":
			return tr.GetComponent<scenePanel_common>().GetOver18();
		case "isOver19":
			return tr.GetComponent<scenePanel_common>().GetOver19();
		case "isOver20":
			return tr.GetComponent<scenePanel_common>().GetOver20();
		case "isOver21":
			return tr.GetComponent<scenePanel_common>().GetOver21();
		case "eventOver1":
			return tr.GetComponent<scenePanel_common>().GetOverEvent1();
		case "eventOver2":
			return tr.GetComponent<scenePanel_common>().GetOverEvent2();
		case "eventOver3":
			return tr.GetComponent<scenePanel_common>().GetOverEvent3();
		case "eventOver4":
			return tr.GetComponent<scenePanel_common>().GetOverEvent4();
		case "eventOver5":
			return tr.GetComponent<scenePanel_common>().GetOverEvent5();
				
		}
		return false;
	}

	/// <summary>
	/// Shares the (int, object) shape of timer callbacks such as aotoClose. It ignores both
	/// arguments.
	/// </summary>
	void open_(int id, object obj){
		OtherCheck();
	}
	public  void onOpen(){
		OtherCheck();
	}
	/// <summary>
	/// Applies all completion effects in order: help page, saved values, follow-up panels opened
	/// and others closed, CallObj messages and child paths, items, openable-name changes,
	/// auto-close, OverEvent, self-hide, CallObj open-state changes, then other panels' open keys.
	/// Every state write uses this panel's LevelInGame and sceneInGame unless the string gives its
	/// own.
	/// </summary>
	public void OtherCheck(){


		if(OverChangeHelpPage != 0){
			helpPanel.changeCurPage(OverChangeHelpPage);
		}

		if(overChangeValue_inOtherScene != ""){
			string[] parts = overChangeValue_inOtherScene.Split(',');
			SQLManager.GetInstance().SaveOverGuiZi(int.Parse(parts[0]),int.Parse(parts[1]),int.Parse(parts[2]), 1);
		}
		// The follow-up is activated before its animation starts. When it is closable, it snaps to
		// scale 0 and alpha 0, then tweens to alpha 0.6 over 0.4 s and scale 1 over 0.5 s with
		// OutBack. Its GuiziName and saveOpenInfoKey are written true.
		if(完成后要打开的OBJ != null){
			完成后要打开的OBJ.gameObject.SetActive(true);
			string guiziName = "";
			string saveOpenInfoKey2 = "";
			if(完成后要打开的OBJ.GetComponent<baseGuizi>() != null){
				if(完成后要打开的OBJ.GetComponent<baseGuizi>().isCanClose || 完成后要打开的OBJ.GetComponent<baseGuizi>().closeBtnClose){
					完成后要打开的OBJ.transform.DOScale(0,0);
					完成后要打开的OBJ.GetComponent<Image>().DOFade(0,0);
					完成后要打开的OBJ.GetComponent<Image>().DOFade(0.6f,0.4f);
					完成后要打开的OBJ.transform.DOScale(1,0.5f)
						.SetEase(Ease.OutBack);
				}
				guiziName = 完成后要打开的OBJ.GetComponent<baseGuizi>().GuiziName;
				saveOpenInfoKey2 = 完成后要打开的OBJ.GetComponent<baseGuizi>().saveOpenInfoKey;
				if(完成后要打开的OBJ.GetComponent<baseGuizi>().playAudio){
					if(完成后要打开的OBJ.GetComponent<baseGuizi>().openVoice == ""){
						audioManager.GetInstance().PlaySoundEffect("music/guizi");
					}else{
						audioManager.GetInstance().PlaySoundEffect("music/"+ 完成后要打开的OBJ.GetComponent<baseGuizi>().openVoice);
					}
				}
			}
			if(guiziName != ""){
				SQLManager.GetInstance().ChangeGuiZiState(guiziName, LevelInGame, sceneInGame, true);
			}
			if(saveOpenInfoKey2 != ""){
				SQLManager.GetInstance().ChangeOPState(saveOpenInfoKey2, LevelInGame, sceneInGame, true);
			}
		}
		if(完成后要打开的OBJ2 != null){
			完成后要打开的OBJ2.gameObject.SetActive(true);
			string guiziName = "";
			string saveOpenInfoKey2 = "";
			if(完成后要打开的OBJ2.GetComponent<baseGuizi>() != null){
				if(完成后要打开的OBJ2.GetComponent<baseGuizi>().isCanClose ||  完成后要打开的OBJ2.GetComponent<baseGuizi>().closeBtnClose){
					完成后要打开的OBJ2.transform.DOScale(0,0);
					完成后要打开的OBJ2.GetComponent<Image>().DOFade(0,0);
					完成后要打开的OBJ2.GetComponent<Image>().DOFade(0.6f,0.4f);
					完成后要打开的OBJ2.transform.DOScale(1,0.5f)
						.SetEase(Ease.OutBack);
				}
				guiziName = 完成后要打开的OBJ2.GetComponent<baseGuizi>().GuiziName;
				saveOpenInfoKey2 =完成后要打开的OBJ2.GetComponent<baseGuizi>().saveOpenInfoKey;
				if(完成后要打开的OBJ2.GetComponent<baseGuizi>().playAudio){
					if(完成后要打开的OBJ2.GetComponent<baseGuizi>().openVoice == ""){
						audioManager.GetInstance().PlaySoundEffect("music/guizi");
					}else{
						audioManager.GetInstance().PlaySoundEffect("music/"+ 完成后要打开的OBJ2.GetComponent<baseGuizi>().openVoice);
					}
				}
			}
			if(guiziName != ""){
				SQLManager.GetInstance().ChangeGuiZiState(guiziName, LevelInGame, sceneInGame, true);
			}
			if(saveOpenInfoKey2 != ""){
				SQLManager.GetInstance().ChangeOPState(saveOpenInfoKey2, LevelInGame, sceneInGame, true);
			}
		}
		if(完成后要打开的OBJ3 != null){
			完成后要打开的OBJ3.gameObject.SetActive(true);
			string guiziName = "";
			string saveOpenInfoKey2 = "";
			if(完成后要打开的OBJ3.GetComponent<baseGuizi>() != null){
				if(完成后要打开的OBJ3.GetComponent<baseGuizi>().isCanClose || 完成后要打开的OBJ3.GetComponent<baseGuizi>().closeBtnClose){
					完成后要打开的OBJ3.transform.DOScale(0,0);
					完成后要打开的OBJ3.GetComponent<Image>().DOFade(0,0);
					完成后要打开的OBJ3.GetComponent<Image>().DOFade(0.6f,0.4f);
					完成后要打开的OBJ3.transform.DOScale(1,0.5f)
						.SetEase(Ease.OutBack);
				}
				guiziName = 完成后要打开的OBJ3.GetComponent<baseGuizi>().GuiziName;
				saveOpenInfoKey2 =完成后要打开的OBJ3.GetComponent<baseGuizi>().saveOpenInfoKey;
				if(完成后要打开的OBJ3.GetComponent<baseGuizi>().playAudio){
					if(完成后要打开的OBJ3.GetComponent<baseGuizi>().openVoice == ""){
						audioManager.GetInstance().PlaySoundEffect("music/guizi");
					}else{
						audioManager.GetInstance().PlaySoundEffect("music/"+ 完成后要打开的OBJ3.GetComponent<baseGuizi>().openVoice);
					}
				}
			}
			if(guiziName != ""){
				SQLManager.GetInstance().ChangeGuiZiState(guiziName, LevelInGame, sceneInGame, true);
			}
			if(saveOpenInfoKey2 != ""){
				SQLManager.GetInstance().ChangeOPState(saveOpenInfoKey2, LevelInGame, sceneInGame, true);
			}
		}
		// The state is written false before deactivation. Deactivating it runs that object's own
		// OnDisable, which closes its linked list too.
		if(完成后要关闭的OBJ != null){
			string saveOpenInfoKey2 = "";
			if(完成后要关闭的OBJ.GetComponent<baseGuizi>() != null){
				saveOpenInfoKey2 = 完成后要关闭的OBJ.GetComponent<baseGuizi>().saveOpenInfoKey;
			}
			if(saveOpenInfoKey2 != ""){
				SQLManager.GetInstance().ChangeOPState(saveOpenInfoKey2, LevelInGame, sceneInGame, false);
			}
			完成后要关闭的OBJ.gameObject.SetActive(false);
		}
		if(完成后要关闭的OBJ2 != null){
			string saveOpenInfoKey2 = "";
			if(完成后要关闭的OBJ2.GetComponent<baseGuizi>() != null){
				saveOpenInfoKey2 = 完成后要关闭的OBJ2.GetComponent<baseGuizi>().saveOpenInfoKey;
			}
			if(saveOpenInfoKey2 != ""){
				SQLManager.GetInstance().ChangeOPState(saveOpenInfoKey2, LevelInGame, sceneInGame, false);
			}
			完成后要关闭的OBJ2.gameObject.SetActive(false);
		}
		// A last lookup attempt so the SendMessage steps below can reach CallObj.
		if(CallObjName != "" && CallObj == null){
			GetOBJ();
		}
		if(CallOverMethodString != "")
		{
			string[] parts = CallOverMethodString.Split(',');
			SQLManager.GetInstance().SaveOverGuiZi(int.Parse(parts[0]),int.Parse(parts[1]),int.Parse(parts[2]),1);

			// The scene object is messaged only when the string's level matches the current level.
			// Other levels only get the saved value.
			GameObject scene = gameSceneManager.instance.FindGlobalOBJ("scene"+int.Parse(parts[1]));
			if(scene != null && int.Parse(parts[0])==GameManager.GetInstance().GetCurLevel()){
				scene.SendMessage("Over"+int.Parse(parts[2]));
			}
		}


		if (CallObj != null)
		{
			if(CallOverMethod != "")
				CallObj.SendMessage(CallOverMethod);
			if(CallOverChange_flase_value_index != 0)
				CallObj.SendMessage("ChangeValueToFlase",CallOverChange_flase_value_index);
			// These paths are looked up on CallObj, so both steps are skipped while CallObj is
			// null.
			if(guiziPath != ""){
				Transform guizi = CallObj.transform.Find(guiziPath);
				if(guizi!=null){
					guizi.gameObject.SetActive(true);
					if(GuiziName != null){
						SQLManager.GetInstance().ChangeGuiZiState(GuiziName, LevelInGame, sceneInGame, true);
					}
				}else{
					print("请添加柜子物体--"+guiziPath);
				}
			}
			if(Over_close_guiziPath != ""){
				Transform guizi = CallObj.transform.Find(Over_close_guiziPath);
				if(guizi!=null){
					guizi.gameObject.SetActive(false);
					if(GuiziName != null){
						SQLManager.GetInstance().ChangeGuiZiState(GuiziName, LevelInGame, sceneInGame, false);
					}
				}else{
					print("请添加柜子物体--"+Over_close_guiziPath);
				}
			}
		}
		if(overGetItemName != ""){
			gameSceneManager.instance.getItem(null, overGetItemName, GetItemDontDestory, 1);
		}
		if(overDesotryItemName != ""){
			// Split on commas, so "a,b" uses items a and b.
			string[] itemNames = overDesotryItemName.Split(',');
			for(int i=0;i<itemNames.Length;i++){
				gameSceneManager.instance.useItem(itemNames[i], true);
			}
		}
		if(Overed_Dont_Open_guizi_string != ""){
			// Each listed name is saved as not openable, and when its scene is loaded in the
			// current level, its "btn_" button is hidden at once.
			string[] entries = Overed_Dont_Open_guizi_string.Split('|');
			for(int i = 0; i<entries.Length;i++){
				string[] parts = entries[i].Split('~');
				int sceneIndex_ = int.Parse(parts[1]);
				int levelIndex_ = int.Parse(parts[2]);
				string guiziName = parts[0];

				SQLManager.GetInstance().addDontCanOpenName(guiziName,sceneIndex_,levelIndex_);
				GameObject scene = gameSceneManager.instance.FindGlobalOBJ("scene"+sceneIndex_);
				if(scene != null && levelIndex_==GameManager.GetInstance().GetCurLevel()){
					scene.transform.Find("btn_"+guiziName).gameObject.SetActive(false);
				}
			}
		}
		if(Overed_Open_guizi_string != ""){
			// Mirror of the list above: the name is saved as openable, and its "btn_" button is
			// shown.
			string[] entries = Overed_Open_guizi_string.Split('|');
			for(int i = 0; i<entries.Length;i++){
				string[] parts = entries[i].Split('~');
				int sceneIndex_ = int.Parse(parts[1]);
				int levelIndex_ = int.Parse(parts[2]);
				string guiziName = parts[0];

				SQLManager.GetInstance().addCanOpenName(guiziName,sceneIndex_,levelIndex_);
				GameObject scene = gameSceneManager.instance.FindGlobalOBJ("scene"+sceneIndex_);
				if(scene != null && levelIndex_==GameManager.GetInstance().GetCurLevel()){
					scene.transform.Find("btn_"+guiziName).gameObject.SetActive(true);
				}
			}
		}

		// The timer receives this transform, which aotoClose later reads back as its obj.
		if(over_Aoto_close){
			if(over_Aoto_time == 0){
				over_Aoto_time = 0.3f;
			}
			timerManager.GetInstance().addTimer(over_Aoto_time, aotoClose, this.transform);
		}

		if(OverEvent != null)
			OverEvent();

		// Hides the panel after OverEvent has been raised. Deactivation also triggers OnDisable
		// for its linked list.
		if(完成后是否隐藏自己){
			this.gameObject.SetActive(false);
			if(saveOpenInfoKey != ""){
				SQLManager.GetInstance().ChangeOPState(saveOpenInfoKey, LevelInGame, sceneInGame, false);
			}
		}

		if(Overed_Open_guizi != ""){
			// Requires CallObj to be a scenePanel_common. Otherwise nothing is changed or saved.
			if(CallObj != null && CallObj.GetComponent<scenePanel_common>()!=null){
				CallObj.GetComponent<scenePanel_common>().changeOpenGuizi(Overed_Open_guizi);
				SQLManager.GetInstance().addCanOpenName(Overed_Open_guizi,sceneInGame,LevelInGame);
			}else{
				print("Overed_Open_guizi---CallObj 为空 或 调用的物体不是主场景！！");
			}
		}
		if(Overed_Dont_Open_guizi != ""){
			if(CallObj != null && CallObj.GetComponent<scenePanel_common>()!=null){
				CallObj.GetComponent<scenePanel_common>().changeDontOpenGuizi(Overed_Dont_Open_guizi);
				SQLManager.GetInstance().addDontCanOpenName(Overed_Dont_Open_guizi,sceneInGame,LevelInGame);
			}else{
				print("Overed_Dont_Open_guizi---CallObj 为空 或 调用的物体不是主场景！！");
			}
		}

		// Writes true for each listed open key. The loop below writes false in the same way.
		if(OverOpenOtherGUiziChild != ""){
			string[] entries = OverOpenOtherGUiziChild.Split('|');
			for(int i = 0; i< entries.Length; i++){
				string[] parts = entries[i].Split(',');
				int temp_level = LevelInGame;
				int temp_scene = sceneInGame;
				if(parts.Length == 2){
					temp_scene = int.Parse(parts[1]);
				}else if(parts.Length == 3){
					temp_scene = int.Parse(parts[1]);
					temp_level = int.Parse(parts[2]);
				}
				SQLManager.GetInstance().ChangeOPState(parts[0], temp_level, temp_scene, true);
			}

		}
		if(OverCloseOtherGUiziChild != ""){
			string[] entries = OverCloseOtherGUiziChild.Split('|');
			for(int i = 0; i< entries.Length; i++){
				string[] parts = entries[i].Split(',');
				int temp_level = LevelInGame;
				int temp_scene = sceneInGame;
				if(parts.Length == 2){
					temp_scene = int.Parse(parts[1]);
				}else if(parts.Length == 3){
					temp_scene = int.Parse(parts[1]);
					temp_level = int.Parse(parts[2]);
				}
				SQLManager.GetInstance().ChangeOPState(parts[0], temp_level, temp_scene, false);
			}
		}
	}
	/// <summary>
	/// Passes the whole overDesotryItemName string to useItem as one name, without splitting on
	/// commas.
	/// </summary>
	void addItem(int id, object obj){
		gameSceneManager.instance.useItem(overDesotryItemName, true);
	}
	/// <summary>
	/// obj is the transform given to addTimer. The method clicks the "return" child of the parent
	/// guiziContl, or otherwise of the grandparent's Event_guiziContl, but only while that
	/// controller's object is active. With neither controller, nothing happens.
	/// </summary>
	public void aotoClose(int id, object obj){
		if(obj == null){
			return;
		}
		Transform tr = obj as Transform;
		guiziContl controller = tr.parent.GetComponent<guiziContl>();
		if(controller!=null){
			if(tr.parent.gameObject.activeSelf == false){
				return;
			}
			Transform returnBtn = tr.parent.Find("return");
			controller.Click(returnBtn);
		}else{
			Event_guiziContl eventController = tr.parent.parent.GetComponent<Event_guiziContl>();
			if(eventController != null){
				if(tr.parent.parent.gameObject.activeSelf == false){
					return;
				}
				Transform returnBtn = tr.parent.parent.Find("return");
				eventController.Click(returnBtn);
			}
		}


	}

}
