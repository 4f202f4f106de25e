/*
 * Base for ad sources: each readiness check returns false and each play method does nothing unless
 * overridden, and BaseShowResult forwards an outcome to the shared ADManager.
 */
using UnityEngine;
using UnityEngine.Events;

public class ADBase : MonoBehaviour
{

    public void Start()
    {
    }

    public virtual bool AdIsReady()
    {
        return false;
    }

    public virtual bool Inter_AdIsReady()
    {
        return false;
    }
    public virtual bool VideoIsReady()
    {
        return false;
    }
    public virtual void PlayRewardedVideo()
    {
    }
    public virtual void PlayNorVideo()
    {
    }

    public void BaseShowResult(ADShowResult result)
    {
        GetInstance<ADManager>.Instance().HandleShowResult(result);
    }

}
