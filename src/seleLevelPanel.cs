using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 选关面板：第 i 个按钮是第 i+1 关，第一关总是开着，其他关按 GameManager.GetLevelState。
/// </summary>
public class seleLevelPanel : MonoBehaviour {
	public static seleLevelPanel instance;
	public Button[] levels;

	void Awake () {
		instance = this;
		Unlock();
	}

	public void Unlock(){
		for(int i=0;i<levels.Length;i++){
			levels[i].interactable = i==0 || GameManager.GetLevelState(i+1)==1;
		}
	}
}
