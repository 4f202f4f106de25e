/*
 * Shows a rating-request popup: on start it grows its "bg" child to full scale, hooks its three
 * buttons to Click and fills four text fields in the device language. The refuse and close buttons
 * only remove the popup, while the rate button removes it and then asks GameManager to go to
 * rating.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PJPanel : MonoBehaviour {
    //UI
    Transform jujue_btn;
    Transform pj_btn;
    Transform close_btn;
    /// <summary>
    /// tex1 and tex2 hold the two message lines and btnText1 and btnText2 the refuse and rate
    /// captions; all four must be assigned in the inspector, since changeText writes to each
    /// without a null check.
    /// </summary>
    public Text tex1;
    public Text tex2;
    public Text btnText1;
    public Text btnText2;

	// Use this for initialization
    void Start() {
        jujue_btn = transform.Find("bg/jujue");
        pj_btn = transform.Find("bg/goto");
        close_btn = transform.Find("bg/close");
        // DOScale tweens towards 1,1,1 over half a second, so the panel visibly grows in only if
        // the prefab starts at a smaller scale.
        transform.Find("bg").transform.DOScale(new Vector3(1, 1, 1), 0.5f);
        // Each button is registered with EventInterface naming this object and the string Click,
        // which matches the handler below; that one handler serves all three buttons and tells
        // them apart by transform.
        EventInterface.AddOnEvent(pj_btn.gameObject, this.gameObject, "Click", "onClick");//点击回调函数
        EventInterface.AddOnEvent(close_btn.gameObject, this.gameObject, "Click", "onClick");//点击回调函数
        EventInterface.AddOnEvent(jujue_btn.gameObject, this.gameObject, "Click", "onClick");//点击回调函数
        changeText();
    }

    //事件函数
    public void Click(GameObject go) {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        // Refuse and close both just destroy the popup; nothing else is done for either.
        if (go.transform == close_btn || go.transform == jujue_btn) {
            Destroy(this.gameObject);
        } else {
            if (go.transform == pj_btn) {
                // Destroy is deferred until the end of the frame, so goToPJ on the next line still
                // runs after it.
                Destroy(this.gameObject);
                GameManager.GetInstance().goToPJ();
            }
        }
    }

    void changeText() {
         // The language enum's name is matched as a string; Chinese and ChineseSimplified get the
         // same text, and any language not listed falls to default, which repeats the English
         // strings.
         switch (Application.systemLanguage.ToString())
        {
            case "ChineseSimplified":
                this.tex1.text = "感谢您下载我们的游戏\n\n诚恳的邀请给个评价";
                this.tex2.text = "已评价请忽略";
                this.btnText1.text = "拒绝";
                this.btnText2.text = "评价";
            break;
            case "Korean":
                 this.tex1.text = "우리의 게임을 다운로드 해 주셔서 감사합니다\n\n성실한 초대 평가할";
                this.tex2.text = "무시이 평가되었다";
                 this.btnText1.text = "거부";
                this.btnText2.text = "평가";
                break;
             case "Chinese":
                 this.tex1.text = "感谢您下载我们的游戏\n\n诚恳的邀请给个评价";
                this.tex2.text = "已评价请忽略";
                this.btnText1.text = "拒绝";
                this.btnText2.text = "评价";
                break;
             case "English":
                 this.tex1.text = "Thank you for downloading our game\n\nSincere invitation to an evaluation";
                this.tex2.text = "Has been rated please ignore";
                 this.btnText1.text = "Refuse";
                this.btnText2.text = "Evaluation";
                break;
             case "French":
                 this.tex1.text = "Merci de télécharger nos jeux\n\nUne invitation sincère à évaluer";
                this.tex2.text = "Il a été évalué Ignorer";
                 this.btnText1.text = "refuser";
                this.btnText2.text = "évaluer";
                break;
             case "German":
                 this.tex1.text = "Vielen Dank für das Herunterladen unserer Spiele\n\nEine aufrichtige Einladung zu bewerten";
                this.tex2.text = "Es wurde Ignorieren bewertet";
                 this.btnText1.text = "abschlagen";
                this.btnText2.text = "bewerten";
                break;
             case "Japanese":
                 this.tex1.text = "私たちのゲームをダウンロードしていただき、ありがとうございます\n\n評価する誠実な招待状";
                this.tex2.text = "無視することが評価されました";
                 this.btnText1.text = "断ります";
                this.btnText2.text = "評価します";
                break;
             case "Russian":
                 this.tex1.text = "Благодарим Вас за загрузку наших игр\n\nИскреннее приглашение оценить";
                this.tex2.text = "Это было оценено Игнорируйте";
                 this.btnText1.text = "отказываться";
                this.btnText2.text = "оценивать";
                break;
             case "ChineseTraditional":
                 this.tex1.text = "感謝您下載我們的遊戲\n\n誠懇的邀請給個評價";
                this.tex2.text = "已評價請忽略";
                 this.btnText1.text = "拒絕";
                this.btnText2.text = "評價";
                break;
        default:
                this.tex1.text = "Thank you for downloading our game\n\nSincere invitation to an evaluation";
                this.tex2.text = "Has been rated please ignore";
                this.btnText1.text = "Refuse";
                this.btnText2.text = "Evaluation";
                break;
        }
    }
}
