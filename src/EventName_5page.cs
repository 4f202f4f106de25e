/// <summary>
/// 第5页的证据事件：成员名就是 GameManager.setEventIsOk 用的事件名（showXiongShou 读取）。
/// </summary>
public enum EventName_5page {
	p5_5_指纹
}
