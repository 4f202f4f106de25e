using UnityEngine;

/// <summary>
/// 柜子特写的容器：和 returnOnly 一样，return 按钮回到上一个面板；完成后自动关闭（baseGuizi.aotoClose）也把 return 传给 Click。
/// </summary>
public class guiziContl : returnOnly {
}
