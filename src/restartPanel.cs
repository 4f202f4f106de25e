/*
 * Restart confirmation dialog. Cancel or close plays a sound, shrinks and destroys the panel, and
 * shows the home panel. Yes wipes all saved data through reData.clearAllData and loads level 1,
 * without closing the panel in this code.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class restartPanel : MonoBehaviour {
	Transform close_btn;
	private Transform root;
	private Transform cancel_btn;
	private Transform YES_btn;
	Text te1;
	Text te2;

	// Use this for initialization
	void Start () {
		close_btn = transform.Find("root/close");
		cancel_btn = transform.Find("root/quxiao");
		YES_btn = transform.Find("root/yes");
		root = transform.Find("root");
		te1 = root.Find("Text").GetComponent<Text>();
		te2 = root.Find("Text1").GetComponent<Text>();
		root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
		NewEventInterface.AddOnEvent(cancel_btn, Click, "onClick");
		NewEventInterface.AddOnEvent(close_btn, Click, "onClick");
		NewEventInterface.AddOnEvent(YES_btn, Click, "onClick");
		// Shares entries 9 to 11 with reData and differs only in its first label, entry 8.
		te1.text = otherInfo.getInfo(8);
		te2.text = otherInfo.getInfo(9);
		YES_btn.Find("Text").GetComponent<Text>().text = otherInfo.getInfo(10);
		cancel_btn.Find("Text").GetComponent<Text>().text = otherInfo.getInfo(11);
	}

	void Click(Transform tr){
		if(tr == cancel_btn||tr == close_btn){
		audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
		root.DOScale(new Vector3(0, 0, 0), 0.4f).SetEase(Ease.InBack).OnKill(() =>
		{
		Destroy(gameObject);
		});
		// Called right away, while the shrink tween is still running.
		homePanel.instance.show();
		}else if(tr == YES_btn){
			reData.clearAllData();
			GameManager.GetInstance().loadLevel(1);
		}
	}
}
