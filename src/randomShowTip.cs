using UnityEngine;

public class randomShowTip : MonoBehaviour {
    public Transform []items;
	void Start () {
        for (int i = 0; i < items.Length; i++)
        {
            items[i].gameObject.SetActive(false);
        }
        int data = Random.Range(0,items.Length);
        if (data >= 0 && data < items.Length)
        {
            items[data].gameObject.SetActive(true);
        }

	}
	
	// Update is called once per frame
	void Update () {
	}
}
