using System;

namespace Zentevik.GALNENIA.SpeechExec.Internal.ExceptionManagement
{
    public static class ExceptionManager
    {
        /// <summary>
        /// Type, message and stack trace of the exception and of its inner exceptions.
        /// </summary>
        public static string ExceptionString(Exception exception)
        {
            return exception.ToString();
        }

        /// <summary>
        /// Always published to the System.Diagnostics trace listeners, whatever the log levels.
        /// </summary>
        public static void Publish(Exception exception)
        {
            System.Diagnostics.Trace.TraceError(ExceptionString(exception));
        }
    }
}
