/// <summary>
/// 第3页的证据事件：成员名就是 GameManager.setEventIsOk 用的事件名（showXiongShou 读取）。
/// </summary>
public enum EventName_3page {
	p3_6_液体版
}
