/*
 * On enable, shows the first child only when SQLManager returns 1 for checkinfo's three numbers.
 */
using UnityEngine;

public class showIcon : MonoBehaviour {

	public string checkinfo;
	void OnEnable()
	{
		if (checkinfo == string.Empty) {
			checkinfo="1,13,13";
		}
		// int.Parse below throws unless checkinfo holds at least three integers.
		string[] parts=checkinfo.Split(',');
		int overState=SQLManager.GetInstance ().GetOverGuiZi (	int.Parse(parts[0]),int.Parse(parts[1]),int.Parse(parts[2]));
		if (overState == 1) {
			transform.GetChild(0).gameObject.SetActive(true);
		} else {
			transform.GetChild(0).gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
