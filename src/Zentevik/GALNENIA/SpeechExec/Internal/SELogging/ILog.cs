namespace Zentevik.GALNENIA.SpeechExec.Internal.SELogging
{
    /// <summary>
    /// The module logger: log4net's ILog plus usage logging.
    /// </summary>
    public interface ILog : log4net.ILog
    {
        bool IsUsageLogEnabled { get; }

        void UsageLog(object message);
    }
}
