/*
 * Shows an animated update prompt. Awake scales the root in and writes the current and newest
 * version from WX_ZFB_PayManager into the message, and showMessage can overwrite that message
 * together with the title. Either button scales the root out and destroys the panel when that
 * tween ends, and the ok button also opens the update URL.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class upDataPanel : MonoBehaviour {

	Transform close_btn1;
	Transform updata_btn;
	Transform root;

	Text Tatilmessage;
	Text messageText;
    public Text tipText;
	
	void Awake()
	{
		root = transform.Find ("root");
		root.DOScale(new Vector3(1,1,1),0.4f).SetEase(Ease.OutBack);
		close_btn1 = transform.Find ("root/no");
		updata_btn = transform.Find ("root/ok");
		Tatilmessage = transform.Find ("root/message1").GetComponent<Text> ();
		messageText = transform.Find ("root/message").GetComponent<Text> ();
		NewEventInterface.AddOnEvent(close_btn1, onClick, "onClick");
		NewEventInterface.AddOnEvent(updata_btn, onClick, "onClick");
		messageText.text = "当前版本："+WX_ZFB_PayManager.GetInstance ().Version+"-->最新版本："+WX_ZFB_PayManager.GetInstance ().NewVersion;
		
		
	}

	public void showMessage(string tatil,string message)
	{
		Tatilmessage.text = tatil;
		messageText.text = message;
	}
	public void onClick(Transform tr)
	{
		audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
		
		// Destroy runs from OnKill, so the panel stays until the scale-out finishes, while the URL
		// below opens at once.
		root.DOScale(new Vector3(0,0,0),0.3f).SetEase(Ease.InBack).OnKill(()=>
		                                                                 {
			Destroy(gameObject);
		}
		);
		if(tr==updata_btn)
		{
			print(WX_ZFB_PayManager.GetInstance().updataURL);
			Application.OpenURL(WX_ZFB_PayManager.GetInstance().updataURL.Trim());
		}
		
	}
	// Update is called once per frame
	void Update () {
	
	}
}
