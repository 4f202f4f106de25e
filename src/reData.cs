/*
 * Confirmation dialog for wiping saved progress. The yes button runs clearAllData, and every
 * button then shrinks and destroys the panel. clearAllData is static, so other panels call it
 * directly. It deletes the listed PlayerPrefs keys, calls DeleAll on the SQL manager and removes
 * GameManager's events.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class reData : MonoBehaviour {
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
		te1.text = otherInfo.getInfo(36);
		te2.text = otherInfo.getInfo(9);
		YES_btn.Find("Text").GetComponent<Text>().text = otherInfo.getInfo(10);
		cancel_btn.Find("Text").GetComponent<Text>().text = otherInfo.getInfo(11);
	}

    void Click(Transform tr) {
    	if(tr == YES_btn){
			clearAllData();
		}
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        // Sound and closing run for every button, after the data is cleared when yes was pressed.
        root.DOScale(new Vector3(0, 0, 0), 0.4f).SetEase(Ease.InBack).OnKill(() =>
        {
        Destroy(gameObject);
        });
    }

	public static void clearAllData(){
		clearUnityData();
		for(int i=0;i<GameManager.Max_level;i++){
			SQLManager.GetInstance().DeleAll();
		}
	}

	public static void clearUnityData(){
		PlayerPrefs.DeleteKey("deadTimer");
		PlayerPrefs.DeleteKey("s16Position");
		PlayerPrefs.DeleteKey("s5Position");
		PlayerPrefs.DeleteKey("s6Position");
		PlayerPrefs.DeleteKey("g1_showDJS");
		PlayerPrefs.DeleteKey("IsPassOver");
		PlayerPrefs.DeleteKey("IsPassOver_7");
		PlayerPrefs.DeleteKey("rundom_numb");
		PlayerPrefs.DeleteKey("rundom_numb_1");
		for(int i=0;i<GameManager.Max_level;i++){
			// Keys are one-based, so loop index 0 clears curScene_1 and curSceneTX_1.
			PlayerPrefs.DeleteKey("curScene_"+(i+1));
			PlayerPrefs.DeleteKey("curSceneTX_"+(i+1));
			// Level 7 (i equals 6) keeps its levelUnlock key, and every other level loses it.
			if(i!=6)
				PlayerPrefs.DeleteKey("levelUnlock"+(i+1));
			// For level 1 with two help pages this removes PageOpOver1_1 and PageOpOver1_2. The
			// page count comes from setHelpMaxPage.
			for(int j=0;j<GameManager.GetInstance().setHelpMaxPage(i+1);j++){
				PlayerPrefs.DeleteKey("PageOpOver"+(i+1)+"_"+(j+1));
			}
		}
		PlayerPrefs.DeleteKey("curLevel");
		PlayerPrefs.DeleteKey("curPassLevel");
		// Removes g1_blq_1 through g1_blq_7.
		for(int x=1;x<8;x++){
			PlayerPrefs.DeleteKey("g1_blq_"+x);
		}
		GameManager.GetInstance().deleAllEvent();
	}
}
