/// <summary>
/// timerManager 里的一个计时器
/// </summary>
public class Timer
{
    public delegate void TimerCallback(int id, object obj);

    public int id;
    // 剩余时间和间隔用double累计，避免帧时间的浮点误差多等一帧
    public double time;
    /// <summary>
    /// Zero makes a one-shot timer; timerManager adds a positive interval back onto the remaining
    /// time.
    /// </summary>
    public double interval;
    public TimerCallback cb;
    public object userData;
}
