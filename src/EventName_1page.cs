/// <summary>
/// 第1页的证据事件：成员名就是 GameManager.setEventIsOk 用的事件名（showXiongShou 读取）。
/// </summary>
public enum EventName_1page {
	p1_5_指纹,
	p1_7_血迹
}
