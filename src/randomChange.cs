using UnityEngine;

public class randomChange : MonoBehaviour {
	public Transform[] allRandom;
	public string randomName;
	// Use this for initialization
	void Start () {
		for (int i = 0; i < allRandom.Length; i++) {
			allRandom[i].gameObject.SetActive(false);
		}
		// The PlayerPrefs value under randomName picks which variant stays visible; it must be a
		// valid index into allRandom, with 0 as the default.
		allRandom[PlayerPrefs.GetInt(randomName,0)].gameObject.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
