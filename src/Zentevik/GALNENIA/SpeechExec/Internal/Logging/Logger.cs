using System;
using Zentevik.GALNENIA.SpeechExec.Internal.ExceptionManagement;
using Zentevik.GALNENIA.SpeechExec.Internal.SELogging;

namespace Zentevik.GALNENIA.SpeechExec.Internal.Logging
{
    public static class Logger
    {
        /// <summary>
        /// The module logger over the log4net logger of that name, in this assembly's repository.
        /// </summary>
        public static ILog GetLogger(string name)
        {
            return new SELogImpl(log4net.LogManager.GetLogger(typeof(Logger).Assembly, name).Logger);
        }

        /// <summary>
        /// The old logger: writes to the System.Diagnostics trace listeners, whatever log4net's levels.
        /// </summary>
        public static void LogError(string message)
        {
            System.Diagnostics.Trace.TraceError(message);
        }

        public static void LogError(Exception exception)
        {
            LogError(ExceptionManager.ExceptionString(exception));
        }
    }
}
