/*
 * On enable, shows 1000 plus the saved deadTimer count and reveals the home button after four
 * seconds; clicking it sets level 122 and loads the loading scene.
 */
using UnityEngine;
using UnityEngine.UI;
public class showTip_over : MonoBehaviour {
	private Transform gotohome;
	void OnEnable(){
		gotohome=this.transform.Find("gotohome");
		NewEventInterface.AddOnEvent(gotohome,click,"onClick");
		int deadTimer = PlayerPrefs.GetInt("deadTimer",0);
		transform.Find ("Text").GetComponent<Text>().text=(1000+deadTimer)+string.Empty;
		timerManager.GetInstance ().addTimer (4f,delegate(int id,object obj) {
			gotohome.gameObject.SetActive(true);		
		});
	}
	void click(Transform tr)
	{
		GameManager.cur_level = 122;
		Application.LoadLevelAsync ("loading");
	}
}
