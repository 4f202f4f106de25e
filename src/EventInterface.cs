/*
 * Forwards a click on an object, a click of its Button or a change of its Slider to a named method
 * on a receiver, by SendMessage, with the clicked object as the argument. AddOnEvent stores the
 * receiver and method per event name, and the listeners look them up only when the event fires.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 事件发生时给receiver发送消息method，参数是target物体。
/// "onClick"：点到物体；"ButtononClick"：物体上的Button；"onSliderChang"：物体上的Slider值改变。
/// 同一物体同一事件只保留最后加的那个，重复添加也只发送一次。
/// </summary>
public class EventInterface : MonoBehaviour
{
    private Dictionary<string, GameObject> receivers = new Dictionary<string, GameObject>();
    private Dictionary<string, string> methods = new Dictionary<string, string>();

    public static void AddOnEvent(GameObject target, GameObject receiver, string method, string eventName)
    {
        EventInterface ev = target.GetComponent<EventInterface>();
        if (ev == null)
        {
            ev = target.AddComponent(typeof(EventInterface)) as EventInterface;
        }
        // The Button or Slider listener is hooked only the first time an event name is added, so
        // later adds just change where the message goes.
        if (!ev.receivers.ContainsKey(eventName))
        {
            if (eventName == "ButtononClick")
            {
                target.GetComponent<Button>().onClick.AddListener(() => ev.send("ButtononClick"));
            }
            else if (eventName == "onSliderChang")
            {
                target.GetComponent<Slider>().onValueChanged.AddListener(v => ev.send("onSliderChang"));
            }
        }
        ev.receivers[eventName] = receiver;
        ev.methods[eventName] = method;
    }

    void OnMouseUp()
    {
        send("onClick");
    }

    void send(string eventName)
    {
        if (receivers.ContainsKey(eventName))
        {
            receivers[eventName].SendMessage(methods[eventName], gameObject);
        }
    }
}
