/*
 * Redeems a code typed into the input field against a web service and rewards 30 gold once.
 * onClick checks that the input is not empty, that the PlayerPrefs key useCode is not yet 1 and
 * that no request is in flight. It then shows the waiting overlay and starts the UploadConfig
 * coroutine. The coroutine sends the URL-escaped code, clears isSend and the overlay, and maps any
 * reply's state to a message. State 1 stores useCode, adds the gold and hides the menu's redeem
 * button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class jihuomaPanel : MonoBehaviour
{
    Transform close_btn1;
    Transform root;
    Transform okBtn;
    InputField codeInput;
    /// <summary>
    /// True while a request is running, which blocks repeat submissions from quick double clicks;
    /// it is reset when the reply or error arrives.
    /// </summary>
    bool isSend;

    void Awake()
    {
        root = transform.Find("root");
        root.localScale = Vector2.zero;
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
        close_btn1 = transform.Find("root/close");
        okBtn = transform.Find("root/ok");
        codeInput = transform.Find("root/InputField").GetComponent<InputField>();
        NewEventInterface.AddOnEvent(close_btn1, onClick, "onClick");
        NewEventInterface.AddOnEvent(okBtn, onClick, "onClick");
    }

    public void onClick(Transform tr)
    {
        if (tr == okBtn)
        {
            if (codeInput.text == string.Empty)
            {
                GameManager.GetInstance().showMessage("错误", "兑换码不能为空！");
            } else
            {
                if (PlayerPrefs.GetInt("useCode", 0) == 1)
                {
                    GameManager.GetInstance().showMessage("错误", "您已经兑换过了！");
                    return;
                }
                // This guard comes after the useCode check, so a player who has already redeemed
                // sees that message even while a request is running.
                if (isSend)
                {
                    return;
                }
                GameManager.GetInstance().showWaiting(30);
                StartCoroutine(UploadConfig(codeInput.text));
                // Setting the flag after StartCoroutine is safe, because the coroutine yields on
                // the request before it touches isSend.
                isSend = true;
            }
            
        }
        else if (tr == close_btn1)
        {
            close();
        }
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
    }
    private void close()
    {
        root.DOScale(new Vector3(0f, 0f, 0f), 0.3f).SetEase(Ease.InBack).OnKill(() => { Destroy(gameObject); });
    }

    /// <summary>
    /// 检查兑换码。
    /// </summary>
    IEnumerator UploadConfig(string code)
    {
        WWW www = new WWW("http://redeem.example/usecodess.php?usecode=" + WWW.EscapeURL(code));
        yield return www;
        // On a network or HTTP error only the flag and the overlay are reset; the panel stays open
        // so the player can try again.
        if (!string.IsNullOrEmpty(www.error))
        {
            print(www.error);
            isSend = false;
            GameManager.GetInstance().closeWaiting();
        }
        else
        {
            print(www.text);
            cofigInfo pInfo = cofigInfo.CreateFromJSON(www.text);
            print(pInfo.state);
            print(pInfo.comment);
            isSend = false;
            GameManager.GetInstance().closeWaiting();
            // States 1001 to 1004 are failures and 1 is success. Any other state shows no message,
            // but the panel still closes below.
            switch (pInfo.state)
            {
                case 1001:
                    GameManager.GetInstance().showMessage("错误", "兑换码格式错误！");
                    break;
                case 1002:
                    GameManager.GetInstance().showMessage("错误", "服务器错误，请联系客服！");
                    break;
                case 1003:
                    GameManager.GetInstance().showMessage("错误", "兑换码不存在！");
                    break;
                case 1004:
                    GameManager.GetInstance().showMessage("错误", "兑换码已使用过！");
                    break;
                case 1:
                    PlayerPrefs.SetInt("useCode", 1);
                    audioManager.GetInstance().PlaySoundEffect("music/GetGold");
                    GameManager.GetInstance().showMessage("成功", "兑换成功！金币+30");
                    GameManager.GetInstance().setGoldCount(30);
                    // Checked for null because no uiManager instance may exist at this point.
                    if (uiManager.instance != null)
                    {
                        uiManager.instance.jihuoma_btn.gameObject.SetActive(false);
                    }
                    break;
            }
           
            close();
        }
    }

    void Update() { }
}
