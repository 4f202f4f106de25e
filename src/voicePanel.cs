/*
 * Shows an animated volume panel with two sliders: mainVoice is tied to audioManager volume flag
 * true and effectVoice to flag false. Awake sets each slider from GetVolume, and every slider
 * change writes its value back through SetVolume with the same flag. Close scales the root out and
 * destroys the panel when the tween ends.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class voicePanel : MonoBehaviour
{
    Transform close_btn1;
    Transform root;

    Transform slider_mainVoice;
    Transform effect_voice;

    void Awake()
    {
        root = transform.Find("root");
        root.DOScale(new Vector3(1,1,1),0.4f).SetEase(Ease.OutBack);
        close_btn1 = transform.Find("root/close");
        slider_mainVoice = transform.Find("root/mainVoice");
        effect_voice = transform.Find("root/effectVoice");
        slider_mainVoice.gameObject.GetComponent<Slider>().value = audioManager.GetInstance().GetVolume(true);
        effect_voice.gameObject.GetComponent<Slider>().value = audioManager.GetInstance().GetVolume(false);
        // The handlers are named by string, so these names must match the public methods below.
        EventInterface.AddOnEvent(close_btn1.gameObject, gameObject, "onClick", "onClick");
        EventInterface.AddOnEvent(slider_mainVoice.gameObject, gameObject, "onSliderChang", "onSliderChang");
        EventInterface.AddOnEvent(effect_voice.gameObject, gameObject, "onSliderChang", "onSliderChang");
    }

    public void onClick(GameObject go)
    {
        Transform tr = go.transform;
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tr == close_btn1)
        {
            root.DOScale(new Vector3(0, 0, 0), 0.3f).SetEase(Ease.InBack).OnKill(() =>
            {
                Destroy(gameObject);
            }
            );

        }
    }

    public void onSliderChang(GameObject go)
    {
        Transform tr = go.transform;
        // Both sliders share one handler, which tells them apart by comparing the sender's
        // transform with the cached ones.
        if (tr == slider_mainVoice)
        {
            float volume =slider_mainVoice.gameObject.GetComponent<Slider>().value;
            audioManager.GetInstance().SetVolume(volume,true);
        }
        else if (tr == effect_voice)
        {
            float volume = effect_voice.gameObject.GetComponent<Slider>().value;
            audioManager.GetInstance().SetVolume(volume, false);
        }
    }
   
    // Update is called once per frame
    void Update()
    {

    }
}
