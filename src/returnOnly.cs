/*
 * Wires a child named return so that it plays the button sound and calls PanelManager's lastPanel
 * with true and false.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class returnOnly : MonoBehaviour {
	private Transform return_btn;
	
	void Start () {
		return_btn = transform.Find("return");
	NewEventInterface.AddOnEvent(return_btn, Click, "onClick");
}

public void Click(Transform tr){
	if (tr == return_btn) {
            audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
            PanelManager.GetInstance().lastPanel(true, false);
        } 
}
}
