/*
 * Plays ads through the current Android activity: every readiness check asks its adIsReady, and
 * both video kinds call its playVideo with this object's name and a tag, "reward" for rewarded and
 * "inter" for normal. The result comes back as text to onVideoResult for the base class.
 */
using UnityEngine;

/// <summary>
/// 云步广告：通过安卓端的广告SDK播放视频，结果由 onVideoResult 回调（Finished / Skipped / Failed）
/// </summary>
public class YunbuAD : ADBase {
    string sdkClase = "com.unity3d.player.UnityPlayer";
    string sdkActivity = "currentActivity";

    AndroidJavaObject getActivity() {
        AndroidJavaClass jc = new AndroidJavaClass(sdkClase);
        return jc.GetStatic<AndroidJavaObject>(sdkActivity);
    }

    public override bool AdIsReady() {
        return getActivity().Call<bool>("adIsReady");
    }

    public override bool Inter_AdIsReady() {
        return AdIsReady();
    }

    public override bool VideoIsReady() {
        return AdIsReady();
    }

    public override void PlayRewardedVideo() {
        PlayNorVideo("reward");
    }

    public override void PlayNorVideo() {
        PlayNorVideo("inter");
    }

    /// <summary>
    /// 播放视频，tag 为事件名（"noaction"、"UPDATA_EVENT"...）
    /// </summary>
    public void PlayNorVideo(string tag) {
        getActivity().Call("playVideo", gameObject.name, tag);
    }

    //播放结果回调
    public void onVideoResult(string result) {
        // Text other than an exact member name makes Enum.Parse throw.
        BaseShowResult((ADShowResult)System.Enum.Parse(typeof(ADShowResult), result));
    }
}
