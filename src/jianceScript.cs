using UnityEngine;

public class jianceScript : MonoBehaviour {
	public int time;
	private float curtime=0;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		curtime+=Time.deltaTime;
		// Once per time seconds the buy prompt shows again until GetOverGuiZi(1,3,3) reaches at
		// least 1; the counter then restarts at 0.
		if (curtime >= time&&SQLManager.GetInstance().GetOverGuiZi(1,3,3)<1) {
			GameManager.GetInstance().showBuyTip();
			curtime=0;
		}
		
	}
}
