/*
 * Opens the first-pay panel under the UI root while firstPay is unset, then calls onOpen.
 */
using UnityEngine;

public class showFristPanel : baseGuizi {

	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt ("firstPay", 0) == 0) {
			PanelManager.GetInstance ().LoadOther ("Prefabs/public/FirstPayPanel", uiManager.instance.transform);
		}
		onOpen ();
	}
}
