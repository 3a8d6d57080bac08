/// <summary>
/// 日志状态
/// </summary>
public enum T70L_LogStatus
{
    /// <summary>
    /// QUEUE is 0, so a default or new entry reads as queued.
    /// </summary>
    QUEUE,      //加载队列中
    START,      //已开始
    COMPLETE,   //完成
    ERROR       //错误中
}
