/*
 * Builds a scrolling list of other games from MoreGameManager. Each icon key gets a clone of the
 * hidden item template, and tapping the icon or its goto button opens the matching URL. The
 * clone's Image child is renamed to its key so the click handlers can find the URL by name. The
 * close button shrinks the panel and destroys it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class moreGamePanel : MonoBehaviour {

	private Transform close_btn1;
	private Transform root;
	private Transform itemClone;
	private Transform Content;
	private Text TitleText;
	private string appl;
	void Awake()
	{   
		itemClone = transform.Find("root/item");
		root = transform.Find("root");
		Content = root.Find("Scroll View/Viewport/Content");
		root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
		close_btn1 = transform.Find("root/close");
		TitleText = transform.Find("root/biaoti").GetComponent<Text>();
		NewEventInterface.AddOnEvent(close_btn1, onClick, "onClick");
		TitleText.text = otherInfo.getInfo(12);
		initGameList();
	}

	void initGameList()
	{
		// Keys are used as array indices, and zero slots are skipped below. For example, keys
		// {1,2,3} give a length-5 array where only indices 1 to 3 produce items, so a key of 0 is
		// never shown.
		int[] iconIds = new int[MoreGameManager.GetInstance().iconInfo.Count+2];
		foreach(int id in MoreGameManager.GetInstance().iconInfo.Keys)
		{
            iconIds[id] = id;
		}

		for(int x=0;x<iconIds.Length;x++)
		{
			if(iconIds[x] ==0)
				continue;
			Transform item = Instantiate<Transform>(itemClone);
			item.Find("Image/goto/Text").GetComponent<Text>().text = otherInfo.getInfo(13);
			item.Find("Image").GetComponent<Image>().sprite = MoreGameManager.GetInstance().iconInfo[x];
			NewEventInterface.AddOnEvent(item.Find("Image"), Click, "ButtononClick");
			NewEventInterface.AddOnEvent(item.Find("Image/goto"), Click1, "ButtononClick");
			item.Find("Image").name = x+string.Empty;
			item.gameObject.SetActive(true);
			item.SetParent(Content,false);
		}
		// The content width is 620 units per URL entry, set after all items are added.
		Content.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(620 * MoreGameManager.GetInstance().urlList.Count, Content.gameObject.GetComponent<RectTransform>().sizeDelta.y);
	}

	public void onClick(Transform tr)
	{
		audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
		if(tr == close_btn1)
		root.DOScale(new Vector3(0, 0, 0), 0.4f).SetEase(Ease.InBack).OnKill(()=>{
			Destroy(gameObject);
		});
	}

	private void Click(Transform tr)
	{
		var url = MoreGameManager.GetInstance().urlList[tr.name];
        Application.OpenURL(url.Trim());
	}

	private void Click1(Transform tr)
	{
		// The goto button is a child of Image, so its parent's name holds the key.
		var url = MoreGameManager.GetInstance().urlList[tr.parent.name];
        Application.OpenURL(url.Trim());
	}

	// Update is called once per frame
	void Update () {
		
	}
}
