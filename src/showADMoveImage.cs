/*
 * Once a second, shows the Button child when the ad manager reports an ad ready and hides it
 * otherwise; while cur_level is 0 the button is left as it is.
 */
using UnityEngine;

public class showADMoveImage : MonoBehaviour {
    float tick;
    void Start() {
        tick = 0;
    }

    void Update() {
        tick += Time.deltaTime;
        if (tick >= 1) {
            check();
            // Resetting to 0 drops any time over the second.
            tick = 0;
        }
    }

    void check() {
        if (GameManager.cur_level == 0) { return; }
        if (GetInstance<ADManager>.Instance().AdIsReady()) {
            transform.Find("Button").gameObject.SetActive(true);
        } else {
            transform.Find("Button").gameObject.SetActive(false);
        }
    }
}
