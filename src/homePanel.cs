/*
 * Drives the home screen. Start looks up most buttons under root by path, routes every button to
 * Click, and sets button visibility from GameManager flags and store state. It also opens a
 * first-entry or first-pay panel, shows the gold count and starts the main music after a
 * one-second delay. Click compares the clicked transform with each button field in turn and either
 * opens a prefab panel under this object or calls into GameManager. cofigInfo is the JSON shape
 * that UploadConfig parses to set the static isOpen flag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
/// <summary>
/// Filled by JsonUtility, which matches the public field names state and comment to JSON keys; a
/// key absent from the text leaves its field at 0.
/// </summary>
public class cofigInfo
{
	public int state;
	public int comment;
	public static cofigInfo CreateFromJSON(string jsonString)
	{
		return JsonUtility.FromJson<cofigInfo>(jsonString);
	}
}
public class homePanel : MonoBehaviour {
	/// <summary>
	/// Assigned in Start, so it stays null until this component has started.
	/// </summary>
	public static homePanel instance=null;
	/// <summary>
	/// start_btn, removeAd_btn, reBuy_btn, MoreGame_btn, dianZan_btn, root and exit_btn are not
	/// looked up in Start and must already be assigned when it runs, because Start dereferences
	/// them.
	/// </summary>
	public Transform start_btn,removeAd_btn,reBuy_btn,MoreGame_btn,dianZan_btn,root,voice_btn
					,about_btn,shop_Btn,jieshao_btn,addGold_btn,DS_btn,reData_btn,feaceBook_btn,wb_btn,shareBtn,jihuoma_btn,exit_btn;
	public Text text1,text2,goldText;
	/// <summary>
	/// UploadConfig sets this true only when the server reports state and comment both equal to 1,
	/// and sets it false on a request error; any other reply leaves it unchanged.
	/// </summary>
	public static bool isOpen=false;

	void Start()
	{
		instance=this;
		// Creates the SQL GameObject now if it does not exist yet, rather than on first use.
		ad_SQL.GetInstance ();
		PanelManager.GetInstance ();
		voice_btn=this.transform.Find ("root/voice_btn");
		shop_Btn=this.transform.Find("root/Store_btn");
		jieshao_btn=this.transform.Find("root/about_btn");
		addGold_btn=this.transform.Find("root/Gold/add");
		goldText=this.transform.Find("root/Gold/Text").GetComponent<Text>();
		about_btn=this.transform.Find("root/about_btn");
		DS_btn=this.transform.Find("root/sport_btn");
		reData_btn=this.transform.Find("root/reData_btn");
		feaceBook_btn=this.transform.Find ("root/feaceBook_btn");
		shareBtn=this.transform.Find ("root/share_btn");
		wb_btn=this.transform.Find ("root/wb_btn");
		jihuoma_btn=this.transform.Find("root/jihuoma_btn");
		// The label text comes from entry 24 of the localized info table.
		DS_btn.Find ("Text").GetComponent<Text> ().text = otherInfo.getInfo (24);
		// Each registration names Click as the handler, and Click tells the buttons apart by
		// comparing the clicked transform with these fields.
		EventInterface.AddOnEvent(reData_btn.gameObject,gameObject,"Click","onClick");
		EventInterface.AddOnEvent(start_btn.gameObject,gameObject,"Click","onClick");
		EventInterface.AddOnEvent(removeAd_btn.gameObject,gameObject,"Click","onClick");
		EventInterface.AddOnEvent(reBuy_btn.gameObject,gameObject,"Click","onClick");
		EventInterface.AddOnEvent(MoreGame_btn.gameObject,gameObject,"Click","onClick");
		EventInterface.AddOnEvent(dianZan_btn.gameObject,gameObject,"Click","onClick");
		EventInterface.AddOnEvent(voice_btn.gameObject,gameObject,"Click","onClick");
		EventInterface.AddOnEvent(shop_Btn.gameObject,gameObject,"Click","onClick");
		EventInterface.AddOnEvent(jieshao_btn.gameObject,gameObject,"Click","onClick");
		EventInterface.AddOnEvent(addGold_btn.gameObject,gameObject,"Click","onClick");
		EventInterface.AddOnEvent(about_btn.gameObject,gameObject,"Click","onClick");
		EventInterface.AddOnEvent(DS_btn.gameObject,gameObject,"Click","onClick");
		EventInterface.AddOnEvent(feaceBook_btn.gameObject,gameObject,"Click","onClick");
		EventInterface.AddOnEvent(wb_btn.gameObject,gameObject,"Click","onClick");
		EventInterface.AddOnEvent(shareBtn.gameObject,gameObject,"Click","onClick");
		EventInterface.AddOnEvent(jihuoma_btn.gameObject,gameObject,"Click","onClick");
		EventInterface.AddOnEvent(exit_btn.gameObject,gameObject,"Click","onClick");
		if (GameManager.has_home_exit_btn) {
			exit_btn.gameObject.SetActive(true);
		}else{
			exit_btn.gameObject.SetActive(false);
		}
		if (GameManager.has_ADS) {
			removeAd_btn.gameObject.SetActive(true);
		}else{
			removeAd_btn.gameObject.SetActive(false);
		}
		//新增一个进入页面次数
		if (PlayerPrefs.GetInt ("showFristEnterPanel", 0) == 0) {
			PanelManager.GetInstance ().LoadOther ("Prefabs/public/FristEnterPanel", transform);
			PlayerPrefs.SetInt ("showFristEnterPanel", 1);
		} else if (PlayerPrefs.GetInt ("firstPay", 0) == 0) {
			PanelManager.GetInstance ().LoadOther ("Prefabs/public/FirstPayPanel", transform);
		}
		// If the store finished initializing before this screen started, its buttons are shown
		// now; storeIsInitOk is public, so it can also be called once the store becomes ready.
		if (GameManager.storeInitOk == true) {
			storeIsInitOk ();
		}
		// Only non-Chinese systems replace text1 with English; Chinese systems keep the text
		// already set on the object.
		switch (Application.systemLanguage.ToString ()) {
			case "ChineseSimplified":
			case "Chinese":
			case "ChineseTraditional":
				break;
			default:
				text1.text = "Restore purchase";
				break;
		}
		StartCoroutine (playMainMusic ());
		upDataGold ();
	}
	
	/// <summary>
	/// Public so that other code can refresh the label after the gold count changes.
	/// </summary>
	public void upDataGold()
	{
		goldText.text=GameManager.GetInstance().getGoldCount()+string.Empty;
	}
	
	void initInventory()
	{
		string itemInfo=GameInfoDataManager.GetInstance().GetAllDontDestoryInventory();
		print (itemInfo);
		string[] itemNames=itemInfo.Split(',');
		for(int i=0;i<itemNames.Length;i++)
		{
			if(itemNames[i]!=string.Empty)
			{
				uiManager.instance.initAddItem(itemNames[i]);
			}
		}
	}

	/// <summary>
	/// Waits one second after Start before asking the audio manager to play the main track.
	/// </summary>
	IEnumerator playMainMusic()
	{
		yield return new WaitForSeconds (1.0f);
		audioManager.GetInstance ().PlayMainMuisc ("music/mainMusic");
	}

	/// <summary>
	/// show and hied toggle only root, leaving this object and any child panels loaded under it
	/// active.
	/// </summary>
	public void show()
	{
		root.gameObject.SetActive (true);
	}

	public void hied()
	{
		root.gameObject.SetActive (false);
	}

	/// <summary>
	/// When called from Start this runs after the has_ADS check, so a ready store shows the
	/// remove-ad button even when has_ADS is false; the restore button appears on every platform
	/// except Android.
	/// </summary>
	public void storeIsInitOk()
	{
		removeAd_btn.gameObject.SetActive (true);
		if (Application.platform != RuntimePlatform.Android) {
			reBuy_btn.gameObject.SetActive (true);
		}
	}

	IEnumerator UploadConfig() {
		yield return new WaitForSeconds (0.1f);
		WWW www = new WWW ("http://config.example/getgameinfo.php?gameid=" + GameManager.GameID);

		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			print (www.error);
			isOpen=false;
		}
		else
		{
			print (www.text);
			cofigInfo info = cofigInfo.CreateFromJSON (www.text);
			print(info.state);
			print(info.comment);
			if (info.state == 1 && info.comment == 1) {
				isOpen = true;	
			}
		}
	}

	void callbc(bool isOk)
	{
		if (isOk) {
			PanelManager.GetInstance().LoadOther("Prefabs/public/moreGamePanel",transform);
		}
	}
	void OnDestroy()
	{
		
	}

	/// <summary>
	/// The button sound plays before the comparisons, so every click makes it, including clicks on
	/// transforms that match no field.
	/// </summary>
	public void Click(GameObject go)
	{
		audioManager.GetInstance ().PlaySoundEffect ("music/btnCommon");
		Transform tr=go.transform;
		if (tr == start_btn) {
			// When GetIsPassOver returns 1, a restart prompt opens instead of level 1 being loaded
			// directly.
			if(GameManager.GetInstance().GetIsPassOver()==1)
			{
				PanelManager.GetInstance().LoadOther("Prefabs/public/reStartGame",transform);
			}else{
				GameManager.GetInstance().loadLevel(1);
			}

		} else if (tr == removeAd_btn) {
			GameManager.GetInstance ().showStore ();
		} else if (tr == MoreGame_btn) {
			GameManager.GetInstance ().moGame ();
		} else if (tr == dianZan_btn) {
			GameManager.GetInstance ().goToPJ ();
		} else if (tr == reBuy_btn) {
			// Restores earlier purchases through the shared payManager rather than through the
			// GameManager instance.
			GameManager.payManager.Restore ();
		} else if (tr == voice_btn) {
			PanelManager.GetInstance().LoadOther("Prefabs/public/voicePanel",transform);
		} else if (tr == about_btn) {
			PanelManager.GetInstance().LoadOther("Prefabs/public/aboutPanel",transform);
		} else if (tr == shop_Btn ||tr == addGold_btn) {
			PanelManager.GetInstance().LoadOther("Prefabs/public/shopPanel",transform);
		} else if (tr == jieshao_btn) {
			PlayerPrefs.DeleteAll ();
		} else if (tr == DS_btn) {
			PanelManager.GetInstance().LoadOther("Prefabs/public/DSPanel",transform);	
		} else if (tr == reData_btn) {
			PanelManager.GetInstance().LoadOther("Prefabs/public/reData",transform);
		} else if (tr == feaceBook_btn) {
			Application.OpenURL("https://www.facebook.com/examplestudio/");
		} else if (tr == wb_btn) {
			GameManager.GetInstance().goToWB();
		} else if (tr == shareBtn) {
			PanelManager.GetInstance().LoadOther("Prefabs/public/sharePanel",transform);
		} else if (tr == jihuoma_btn) {
			PanelManager.GetInstance().LoadOther("Prefabs/public/jihuomaPanel",transform);
		}else if(tr==exit_btn){
			GetInstance<YunbuPay>.Instance().exit();
		}
	}
}
