// 广告播放的结果
public enum ADShowResult
{
    /// <summary>
    /// YunbuAD.onVideoResult parses the SDK's result text by these exact member names.
    /// </summary>
    Finished,
    Skipped,
    Failed
}
