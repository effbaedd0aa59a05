namespace TorsaRen.Framework.Log
{
    /// <summary>
    /// Log级别
    /// </summary>
    public enum LogLevel : int
    {
        /// <summary>
        /// 不输出任何错误信息
        /// </summary>
        Off,
        /// <summary>
        /// 致命的错误信息，类似Application.ThreadExecption的消息
        /// </summary>
        Fatal,
        /// <summary>
        /// 一般错误信息，类似exception消息
        /// </summary>
        Error,
        /// <summary>
        /// 警告信息
        /// </summary>
        Warn,
        /// <summary>
        /// 一般提示信息
        /// </summary>
        Info,
        /// <summary>
        /// 所有的日志信息
        /// </summary>
        All
    }
}
