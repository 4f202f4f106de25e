using UnityEngine;
using UnityEngine.UI;
public class showInfoText : MonoBehaviour {

	public int infoID;
	// Use this for initialization
	void Start () {
		// These two object names override the inspector infoID with fixed text IDs 38 and 39.
		if (this.transform.name == "Text_证物") {
			infoID=38;
		}else if(this.transform.name=="Text_线索"){
			infoID=39;
		}
		GetComponent<Text>().text=otherInfo.getInfo(infoID);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
