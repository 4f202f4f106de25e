/*
 * Shows a no-network popup that scales in and fills its four labels from otherInfo entries 14 to
 * 17. Its one button quits the application.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class noNetPanel : MonoBehaviour {
    private Transform root;
    private Transform closeGame_btn;
	void Awake () {
        root = transform.Find("root");
        closeGame_btn = root.Find("leaveGame");
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
		NewEventInterface.AddOnEvent(closeGame_btn, Click, "onClick");
		root.Find("taitl").GetComponent<Text>().text = otherInfo.getInfo(14);
		root.Find("miaoshu").GetComponent<Text>().text = otherInfo.getInfo(15);
		root.Find("121").GetComponent<Text>().text = otherInfo.getInfo(16);
		root.Find("leaveGame/Text").GetComponent<Text>().text = otherInfo.getInfo(17);

	}

    void Click(Transform tr) {
        // Quit is ignored when running in the Unity editor.
        Application.Quit();
    }

	void Update () {
	
	}
}
