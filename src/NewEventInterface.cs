/*
 * Registers a callback, called with the clicked object's transform, for a mouse click on an object
 * or for its Button. One component per object holds one callback per event name, and both
 * OnMouseUp and the Button listener go through call, which does nothing when that name has no
 * callback.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 给物体加点击回调。"onClick"：点到物体就回调；"ButtononClick"：通过物体上的Button回调（interactable为false时不回调）。
/// 同一物体同一事件只保留最后加的回调，所以OnEnable里重复添加也只回调一次。
/// </summary>
public class NewEventInterface : MonoBehaviour
{
    public delegate void callBC(Transform tr);

    public const string onClick = "onClick";

    private Dictionary<string, callBC> callbacks = new Dictionary<string, callBC>();

    public static void AddOnEvent(Transform target, callBC cb, string eventName = "onClick")
    {
        NewEventInterface ev = target.GetComponent<NewEventInterface>();
        if (ev == null)
        {
            ev = target.gameObject.AddComponent(typeof(NewEventInterface)) as NewEventInterface;
        }
        if (eventName == "ButtononClick")
        {
            // 按钮的监听可能被别处清掉（uiManager.deleImage），所以每次先去掉再挂上，只挂一个
            Button button = target.GetComponent<Button>();
            button.onClick.RemoveListener(ev.onButton);
            button.onClick.AddListener(ev.onButton);
        }
        // Replaces any earlier callback for this event name, so only the newest one runs.
        ev.callbacks[eventName] = cb;
    }

    void onButton()
    {
        call("ButtononClick");
    }

    void OnMouseUp()
    {
        call("onClick");
    }

    void call(string eventName)
    {
        callBC cb;
        if (callbacks.TryGetValue(eventName, out cb))
        {
            cb(transform);
        }
    }
}
