/*
 * Hides every item, then shows one picked by Random.Range, whose integer upper bound is exclusive;
 * with an empty array the index check skips activation.
 */
using UnityEngine;

public class randomShowTip : MonoBehaviour {
    public Transform []items;
	void Start () {
        for (int i = 0; i < items.Length; i++)
        {
            items[i].gameObject.SetActive(false);
        }
        int index = Random.Range(0,items.Length);
        if (index >= 0 && index < items.Length)
        {
            items[index].gameObject.SetActive(true);
        }

	}
	
	// Update is called once per frame
	void Update () {
	}
}
