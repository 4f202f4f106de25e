using UnityEngine;

/// <summary>
/// 柜子特写的容器：return 按钮回到上一个面板，完成后自动关闭（baseGuizi.aotoClose）也走这里。
/// </summary>
public class guiziContl : MonoBehaviour {
	private Transform return_btn;

	void Start () {
		return_btn = transform.Find("return");
		NewEventInterface.AddOnEvent(return_btn, Click, "onClick");
	}

	public void Click(Transform tr){
		audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
		PanelManager.GetInstance().lastPanel(true, false);
	}
}
