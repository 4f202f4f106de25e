/*
 * Ties a room panel to the save: on Awake it registers itself under "scene" plus its number and
 * shows or hides its btn_ hotspots by the stored canOpen records, and on each enable it makes its
 * number the current scene. GetOver and GetOverEvent give parameterless bool queries over the
 * room's completion marks and its configured event names.
 */
using UnityEngine;

/// <summary>
/// 主场景（房间）面板。GetOverN 读本房间索引 N 的完成标记，GetOverEventN 读 overEvents[N-1] 的事件。
/// </summary>
public class scenePanel_common : MonoBehaviour {

	[Tooltip("本房间的场景编号")]
	public int Cur_scene;
	[Tooltip("GetOverEvent1..5 对应的事件名（GameManager.setEventIsOk）")]
	public string[] overEvents;

	void Awake () {
		// 注册为 "scene"+编号，其他面板用 FindGlobalOBJ 找到本房间
		gameSceneManager.instance.registerGlobalOBJ("scene"+Cur_scene, gameObject);
		// 房间每次进入都会重新建出，按存档恢复 btn_ 热点
		foreach(string name in SQLManager.GetInstance().GetCanOpenNames(Cur_scene, GameManager.cur_level, true)){
			// Each saved name must match a direct child named btn_ plus that name, or Find returns
			// null and the SetActive call throws.
			changeOpenGuizi(name);
		}
		foreach(string name in SQLManager.GetInstance().GetCanOpenNames(Cur_scene, GameManager.cur_level, false)){
			changeDontOpenGuizi(name);
		}
	}

	void OnEnable () {
		// 显示中的房间就是当前场景，柜子的 sceneInGame 默认取这个值
		GameManager.cur_scene = Cur_scene;
	}

	bool GetOver(int index){
		// A mark counts as done at 1 or more; an index never saved reads 0, so false.
		return SQLManager.GetInstance().GetOverGuiZi(GameManager.cur_level, Cur_scene, index) >= 1;
	}
	bool GetOverEvent(int index){
		// Index 1 reads overEvents[0]; an array shorter than the index throws
		// IndexOutOfRangeException.
		return GameManager.GetInstance().GetEventIsOk(overEvents[index-1]);
	}

	public bool GetOver1(){ return GetOver(1); }
	public bool GetOver2(){ return GetOver(2); }
	public bool GetOver3(){ return GetOver(3); }
	public bool GetOver4(){ return GetOver(4); }
	public bool GetOver5(){ return GetOver(5); }
	public bool GetOver6(){ return GetOver(6); }
	public bool GetOver10(){ return GetOver(10); }
	public bool GetOver11(){ return GetOver(11); }
	public bool GetOver12(){ return GetOver(12); }
	public bool GetOver13(){ return GetOver(13); }
	public bool GetOver14(){ return GetOver(14); }
	public bool GetOver15(){ return GetOver(15); }
	public bool GetOver16(){ return GetOver(16); }
	public bool GetOver17(){ return GetOver(17); }
	public bool GetOver18(){ return GetOver(18); }
	public bool GetOver19(){ return GetOver(19); }
	public bool GetOver20(){ return GetOver(20); }
	public bool GetOver21(){ return GetOver(21); }
	public bool GetOverEvent1(){ return GetOverEvent(1); }
	public bool GetOverEvent2(){ return GetOverEvent(2); }
	public bool GetOverEvent3(){ return GetOverEvent(3); }
	public bool GetOverEvent4(){ return GetOverEvent(4); }
	public bool GetOverEvent5(){ return GetOverEvent(5); }

	// baseGuizi 的 CallOverChange_flase_value_index 用 SendMessage 调到这里
	void ChangeValueToFlase(int index){
		// Writing 0 makes the matching GetOverN return false again.
		SQLManager.GetInstance().SaveOverGuiZi(GameManager.cur_level, Cur_scene, index, 0);
	}

	public void changeOpenGuizi(string name){
		transform.Find("btn_"+name).gameObject.SetActive(true);
	}
	public void changeDontOpenGuizi(string name){
		transform.Find("btn_"+name).gameObject.SetActive(false);
	}
}
