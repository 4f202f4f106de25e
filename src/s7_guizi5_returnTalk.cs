using UnityEngine;

public class s7_guizi5_returnTalk : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Leaving this view turns scene7's btn_10 back on, if that scene object exists.
	/// </summary>
	void OnDisable()
	{
		GameObject scene = gameSceneManager.instance.FindGlobalOBJ ("scene7");
		if (scene) {
			scene.transform.Find ("btn_10").gameObject.SetActive (true);
		}
	}
}
