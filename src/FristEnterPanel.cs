/*
 * Shows a one-button panel that scales in on Awake. Its close button plays a sound, shrinks the
 * root to zero and destroys the panel once the tween ends.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class FristEnterPanel: MonoBehaviour {
    Transform shop_btn;
    Transform close_btn1;
    Transform root;
    Text message;
    public Text tipText;
    void Awake() {
        root = transform.Find("root");
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
        close_btn1 = transform.Find("root/close");
        
        EventInterface.AddOnEvent(close_btn1.gameObject, gameObject, "onClick", "onClick");
    }
    public void onClick(GameObject go) {
        Transform tf = go.transform;
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        root.DOScale(0f, 0.3f).SetEase(Ease.InBack).OnKill(() => { Destroy(gameObject); });
    }
    void Update () {
		
	}
}
