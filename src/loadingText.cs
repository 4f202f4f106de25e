using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class loadingText : MonoBehaviour {
    Text tt;
	// Use this for initialization
	void Start () {
        tt = transform.GetComponent<Text>();
        over();
	}

    /// <summary>
    /// Types five dots over one second, then starts again from empty when the tween ends. The loop
    /// runs until the object goes away.
    /// </summary>
    void over() {
        // The tween is killed with the object too; nothing is left to type into then.
        if (tt == null) return;
        tt.text = string.Empty;
        tt.DOText(".....", 1).OnKill(over);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
