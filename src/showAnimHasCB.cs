using UnityEngine;

/// <summary>
/// 展示动画，如果有则播放动画，播放完后回调onOpen。
/// 
/// 添加脚本，然后配置。
/// 
/// 依赖animCB。
/// </summary>
public class showAnimHasCB : baseGuizi
{
    public string path;
    public string showUIPath;
    // Use this for initialization
    void Start()
    {
        // An empty path set in the inspector falls back to the default UI root.
        if (showUIPath == string.Empty)
        {
            showUIPath = "Canvas_ui/Root";
        }
        GameObject effect = (GameObject)PanelManager.GetInstance()
            .LoadOther(path, GameObject.Find(showUIPath).transform);
        // onOpen is called only when the loaded effect carries an animCB. Without one, this script
        // never opens.
        if (effect.GetComponent<animCB>() != null)
        {
            effect.GetComponent<animCB>().cb = () => { onOpen(); };
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
