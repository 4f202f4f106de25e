/*
 * Pops up a dialog that grows in from zero scale and shows the title and message passed to
 * showMessage. Its ok button shrinks the dialog away and then destroys it. The button is wired by
 * method name, so onClick must stay public and keep that name.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class messageShow : MonoBehaviour {

	private Transform close_btn1;
	private Transform root;
	private Text Tatilmessage;
	private Text messageText;
	public Text tipText;
	
	void Awake()
	{      
		root = transform.Find("root");
		root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
		close_btn1 = transform.Find("root/ok");
		Tatilmessage = transform.Find("root/message1").GetComponent<Text>();
		messageText = transform.Find("root/message").GetComponent<Text>();
		EventInterface.AddOnEvent(close_btn1.gameObject, this.gameObject, "onClick", "onClick");
	}

	public void showMessage(string tatil,string message)
	{
		Tatilmessage.text = tatil;
		messageText.text = message;
	}

	public void onClick(GameObject go)
	{
		Transform tr = go.transform;
		audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
		// Destroy waits for the tween's kill callback, which runs when the shrink finishes.
		root.DOScale(new Vector3(0, 0, 0), 0.3f).SetEase(Ease.InBack).OnKill(()=>{
		Destroy(gameObject);
		});
	}
	// Update is called once per frame
	void Update () {
		
	}

}
