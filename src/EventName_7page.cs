/// <summary>
/// 第7页的证据事件：成员名就是 GameManager.setEventIsOk 用的事件名（showXiongShou 读取）。
/// </summary>
public enum EventName_7page {
	// 代码里没有设置本页的事件
}
