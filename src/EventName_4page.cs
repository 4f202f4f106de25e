/// <summary>
/// 第4页的证据事件：成员名就是 GameManager.setEventIsOk 用的事件名（showXiongShou 读取）。
/// </summary>
public enum EventName_4page {
	p4_5_血液,
	p4_6_指纹
}
