using UnityEngine;

/// <summary>
/// 展示动画，如果有则播放动画。
/// 然后调用onOpen()
/// 
/// 临时脚本。
/// </summary>
public class showAnimHas1 : baseGuizi
{
    public string path;
    public string showUIPath;
    // Use this for initialization
    void OnEnable()
    {
        base.OnEnable();
        // An empty path set in the inspector falls back to the default UI root.
        if (showUIPath == string.Empty)
        {
            showUIPath = "Canvas_ui/Root";
        }
        GameObject effect = (GameObject)PanelManager.GetInstance()
            .LoadOther(path, GameObject.Find(showUIPath).transform);

        // Called straight after loading, without waiting for the effect to finish.
        onOpen();
        
    }

    // Update is called once per frame
    void Update()
    {

    }
}
