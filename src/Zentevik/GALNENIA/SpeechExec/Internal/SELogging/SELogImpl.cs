using System;
using log4net.Core;

namespace Zentevik.GALNENIA.SpeechExec.Internal.SELogging
{
    /// <summary>
    /// log4net's LogImpl with usage entries at the level USAGE, between INFO and WARN, so that a
    /// logger's configured level switches usage like the other levels.
    /// </summary>
    internal class SELogImpl : LogImpl, ILog
    {
        public static readonly Level Usage = new Level(50000, "USAGE");

        private static readonly Type ThisDeclaringType = typeof(SELogImpl);

        public SELogImpl(ILogger logger) : base(logger)
        {
        }

        public bool IsUsageLogEnabled
        {
            get { return Logger.IsEnabledFor(Usage); }
        }

        public void UsageLog(object message)
        {
            Logger.Log(ThisDeclaringType, Usage, message, null);
        }
    }
}
