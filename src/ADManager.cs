/*
 * Routes ad requests to the sources in adList, where the first source reporting ready wins, so
 * list order sets priority. A rewarded video keeps its callback until the source reports back
 * through HandleShowResult, interstitials go through a tip panel with timer retries, and Update
 * plays an ad after 30 seconds without a left click.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using System.Collections.Generic;
using System;

public class ADManager : MonoBehaviour
{

    public delegate void ShowOverCallback();
    /// <summary>
    /// Set by PlayRewardedVideo, run or cleared by HandleShowResult.
    /// </summary>
    public ShowOverCallback showOverCallback;

    public void initADTime() {
        lastShowAdTime = 0;
        curTime = 0;
    }

    public List<ADBase> adList = new List<ADBase>();
    private int loopShowInnerTimerID;

    void Start()
    {
        // YunbuAD is the only source registered, fetched as a persistent singleton.
        adList.Add(GetInstance<YunbuAD>.Instance());
        

    }

    public bool AdIsReady()
    {
        //尝试播激励视频
        for (int i = 0; i < adList.Count; i++)
        {
            if (adList[i].VideoIsReady()) {
                return true;
            }
        }
        return false;
    }
    public bool Inter_AdIsReady()
    {
        for (int i = 0; i < adList.Count; i++)
        {
            if (adList[i].Inter_AdIsReady())
            {
                return true;
            }
        }
        return false;
    }

    public void PlayRewardedVideo(ADManager.ShowOverCallback cb)
    {

        // Kept only while a rewarded video plays, so no other ad's Finished result runs it.
        this.showOverCallback = cb;

        //尝试播激励视频
        for (int i = 0; i < adList.Count; i++)
        {
            // Checks each source's AdIsReady, not VideoIsReady, so this can disagree with
            // ADManager.AdIsReady.
            if (adList[i].AdIsReady())
            {
                isADShowing = true;
                adList[i].PlayRewardedVideo();
                return;
            }
        }
        // With no source ready the callback is dropped and a not-ready message shown.
        this.showOverCallback = null;
        GameManager.GetInstance().showMessage("提示", "广告没有准备好，请稍后再试");
    }


    public void PlayNorVideo()
    {

        //尝试播普通视频
        for (int i = 0; i < adList.Count; i++)
        {
            if (adList[i].AdIsReady())
            {
                isADShowing = true;
                adList[i].PlayNorVideo();
                // Reset only when a source starts; if none is ready nothing plays.
                lastShowAdTime = 0;
                break;
                
            }
        }

    }

    /// <summary>
    /// Every result clears the showing flag and the callback. Only Finished runs the callback, once.
    /// </summary>
    public void HandleShowResult(ADShowResult result)
    {
        isADShowing = false;
        lastShowAdTime = 0;

        switch (result)
        {
            case ADShowResult.Finished:
                
                if (showOverCallback != null) {
                    showOverCallback();
                    showOverCallback = null;
                }

                Debug.Log("The ad was successfully shown.");
                break;
            case ADShowResult.Skipped:
                showOverCallback = null;
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ADShowResult.Failed:
                showOverCallback = null;
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    public bool noAds() {
        // A missing key reads as 0, so ads stay enabled until a nonzero value is stored.
        int status = PlayerPrefs.GetInt("ads", 0);
        if (status == 0)
        {
            return false;
        }
        else {
            return true;
        }
    }

    public void showInter()
    {
        if (noAds())
        {
            return;
        }
        if (NowShowADPanel.instance != null)
        {
            return;
        }

        if (AdIsReady())
        {
            // Any retry timer left from an earlier not-ready call is cancelled first.
            if (this.loopShowInnerTimerID != 0)
            {
                timerManager.GetInstance().cancelTimer(this.loopShowInnerTimerID);
                this.loopShowInnerTimerID = 0;
            }

            showTip(delegate {
                    // Rechecked inside the callback because the scene or readiness may change
                    // before the panel invokes it.
                    if (gameSceneManager.instance != null && AdIsReady())
                    {
                        this.PlayNorVideo();
                    }
            });
        }
        else
        {
            // The stored timer id lets a later ready call cancel this retry; 0 means none pending.
            this.loopShowInnerTimerID = timerManager.GetInstance().addTimer(1, 1, (int id, System.Object obj) =>
            {
                showInter();
            });
        }
    }

    private void showTip(System.Action cb) {
        GameObject panel = PanelManager.GetInstance().LoadOther("Prefabs/public/NowShowADPanel", GameObject.Find("Canvas_ui/Root").transform) as GameObject;
        panel.GetComponent<NowShowADPanel>().showTip(cb);
    }

    private void noOpShowAD_by_30sends() {
        if (gameSceneManager.instance == null)
        {
            return;
        }
        // Calls YunbuAD directly with a noaction tag, skipping the readiness scan and not setting
        // isADShowing.
        GetInstance<YunbuAD>.Instance().PlayNorVideo("noaction");
    }

    public float lastShowAdTime = 0;
    public float curTime = 0;
    public float jishiji;
    bool isADShowing = false;
    private void Update()
    {
        curTime += Time.deltaTime;

        lastShowAdTime += Time.deltaTime;

        // Example: at 29.9 idle seconds a 0.2 second frame makes curTime 30.1, the ad starts and
        // curTime restarts at 0.
        if (curTime >= 30 && isADShowing == false)
        {
            print("30秒没有操作，开始播放广告");
            curTime = 0;
            noOpShowAD_by_30sends();
        }
        if (Input.GetMouseButtonDown(0))
        {
            // A left click restarts the idle count.
            curTime = 0;

        }
    }
}
