/*
 * Offers a one-time first purchase. The panel starts at zero scale and tweens to full size, and
 * both buttons go to onClick. Every click starts the closing tween. The ok button then buys
 * product "2" through GameManager if the PlayerPrefs key firstPay is still 0, or otherwise shows a
 * message that it was already bought.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class FirstPayPanel : MonoBehaviour {
    Transform close_btn1;
    Transform root;
    Transform okBtn;
    void Awake() {
        root = transform.Find("root");
        root.localScale = Vector2.zero;
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
        close_btn1 = transform.Find("root/close");
        okBtn = transform.Find("root/ok");
        NewEventInterface.AddOnEvent(close_btn1, onClick, "onClick");
        NewEventInterface.AddOnEvent(okBtn, onClick, "onClick");
    }

    public void onClick(Transform tr) {
        close();
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tr == okBtn) {
            // This panel only reads firstPay; it never sets the key itself.
            if(PlayerPrefs.GetInt("firstPay", 0) == 0) {
                GameManager.GetInstance().BuyProduct("2");
            }
            else
            {
                GameManager.GetInstance().showMessage("提示", "你已经买过一次了");
            }
        }
    }
    private void close() {
        root.DOScale(new Vector3(0f, 0f, 0f), 0.3f).SetEase(Ease.InBack).OnKill(() => { Destroy(gameObject); });
    }
    void Update () {
		
	}
}
