/// <summary>
/// 第6页的证据事件：成员名就是 GameManager.setEventIsOk 用的事件名（showXiongShou 读取）。
/// </summary>
public enum EventName_6page {
	p6_4_血液
}
