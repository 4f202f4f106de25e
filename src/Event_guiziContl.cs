using UnityEngine;

/// <summary>
/// 事件特写的容器（在特写的上两层）：和柜子容器一样，return 按钮回到上一个面板，完成后自动关闭也走这里。
/// </summary>
public class Event_guiziContl : guiziContl {
}
