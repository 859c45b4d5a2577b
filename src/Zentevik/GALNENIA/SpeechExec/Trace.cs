/*
 * Sends this assembly's diagnostic messages to a logger looked up by the assembly's own name, and
 * checks the matching level flag before each call. The static constructor fetches that logger and
 * builds a banner naming the entry assembly, its version and the OS. The first info, error or
 * debug entry written here emits that banner once, guarded by StartupTimeLogFlag. Error calls fall
 * back to the static Logger.LogError when the module logger is missing or error logging is off;
 * other calls are then dropped.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Security.Permissions;
using Zentevik.GALNENIA.SpeechExec.Internal.Logging;
using Zentevik.GALNENIA.SpeechExec.Internal.SELogging;

namespace Zentevik.GALNENIA.SpeechExec
{
    internal class Trace
    {
        /// <summary>
        /// Null only if Logger.GetLogger returns null, so each method that uses it checks for null
        /// first.
        /// </summary>
        private static ILog ModuleLogger = null;
        /// <summary>
        /// Keeps its initial value when there is no entry assembly or when building the banner
        /// throws.
        /// </summary>
        private static string m_sStartupInfo = "";

        static Trace()
        {
            // get logger
            Assembly lAssembly = typeof(Trace).Assembly;
            AssemblyName lAssemblyName = lAssembly.GetName();
            ModuleLogger = Logger.GetLogger(lAssemblyName.Name);

            // Any exception while reading entry assembly or OS details is swallowed, so it cannot
            // fail the type initializer; the logger is already set by this point.
            try
            {
                // retrieve assembly of the entry point
                Assembly entryAssembly = Assembly.GetEntryAssembly();
                // GetEntryAssembly can return null, for example when the process was started from
                // unmanaged code.
                if (entryAssembly != null)
                {
                    // retrieve the name of the entry assembly
                    AssemblyName entryAssemblyName = entryAssembly.GetName();
                    m_sStartupInfo = "\n*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-\nEntry assembly: "
                        + entryAssemblyName.Name + "\nFile version  : "
                        + entryAssemblyName.Version.ToString() + "\nOS            : "
                        + System.Environment.OSVersion.ToString()
                        + "\n*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-\n";
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// log informational message
        /// </summary>
        /// <param name="message">message string</param>
        internal static void Log(string message)
        {
            if ((ModuleLogger != null) && ModuleLogger.IsInfoEnabled)
            {
                innerLogStartupInfo();
                innerLogInfo(message);
            }
        }

        // log startup info only once
        private static void innerLogStartupInfo()
        {
            // Checking and then setting this flag is what limits the banner to the first logging
            // call; later calls return here.
            if (StartupTimeLogFlag.AssemblyInfoHasBeenLogged)
            {
                return;
            }

            // Set before writing, so the banner counts as logged even when ModuleLogger is null.
            StartupTimeLogFlag.AssemblyInfoHasBeenLogged = true;
            if (ModuleLogger != null)
            {
                // Written through Fatal, whatever the level of the entry that triggered it.
                ModuleLogger.Fatal(m_sStartupInfo);
            }
        }

        private static void innerLogInfo(string message)
        {
            if (ModuleLogger != null)
            {
                ModuleLogger.Info(message);
            }
        }

        /// <summary>
        /// Checks the usage-log flag rather than info, and unlike Log never writes the startup
        /// banner.
        /// </summary>
        internal static void LogUsage(string message)
        {
            if ((ModuleLogger != null) && ModuleLogger.IsUsageLogEnabled)
            {
                ModuleLogger.UsageLog(message);
            }
        }

        /// <summary>
        /// True only when a logger exists and info logging is on; the debug and error levels are
        /// not considered.
        /// </summary>
        internal static bool IsLogEnabled()
        {
            if ((ModuleLogger == null) || !ModuleLogger.IsInfoEnabled)
            {
                return false;
            }

            return true;
        }

        internal static void LogWarning(string message)
        {
            if ((ModuleLogger != null) && ModuleLogger.IsWarnEnabled)
            {
                ModuleLogger.Warn(message);
            }
        }

        /// <summary>
        /// Writes the message and the formatted exception as two error entries; the fallback
        /// receives only the message, not the exception.
        /// </summary>
        internal static void LogError(string message,Exception exception)
        {
            if ((ModuleLogger != null) && ModuleLogger.IsErrorEnabled)
            {
                innerLogStartupInfo();
                ModuleLogger.Error(message);
                ModuleLogger.Error(Zentevik.GALNENIA.SpeechExec.Internal.ExceptionManagement.ExceptionManager.ExceptionString(exception));
            }
            else  // log with old logger
            {
                Zentevik.GALNENIA.SpeechExec.Internal.Logging.Logger.LogError(message);
            }
        }

        internal static void LogError(string message)
        {
            if ((ModuleLogger != null) && ModuleLogger.IsErrorEnabled)
            {
                innerLogStartupInfo();
                ModuleLogger.Error(message);
            }
            else  // log with old logger
            {
                Zentevik.GALNENIA.SpeechExec.Internal.Logging.Logger.LogError(message);
            }
        }

        internal static bool IsLogErrorEnabled()
        {
            if ((ModuleLogger == null) || !ModuleLogger.IsErrorEnabled)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// When the module logger cannot take it, the exception object itself goes to the fallback
        /// Logger.LogError overload.
        /// </summary>
        internal static void LogError(Exception ex)
        {
            if ((ModuleLogger != null) && ModuleLogger.IsErrorEnabled)
            {
                innerLogStartupInfo();
                ModuleLogger.Error(Zentevik.GALNENIA.SpeechExec.Internal.ExceptionManagement.ExceptionManager.ExceptionString(ex));
            }
            else  // log with old logger
            {
                Zentevik.GALNENIA.SpeechExec.Internal.Logging.Logger.LogError(ex);
            }
        }

        internal static void LogEnter(string ClassName, string functionName, string argumentFormat,
                                      params object[] args)
        {
            if ((ModuleLogger != null) && ModuleLogger.IsDebugEnabled)
            {
                innerLogStartupInfo();
                // A format string that does not match args makes String.Format throw; the entry is
                // then dropped silently instead of raising from a trace call.
                try
                {
                    // For example, class "MenuX", function "Open", format "{0}" and args 3 give
                    // "MenuX.Open(3)".
                    ModuleLogger.Debug(ClassName + "." + functionName + "(" + String.Format(argumentFormat, args) + ")");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// MenuX's constructor uses this, producing "MenuX.MenuX()"; there is no String.Format
        /// call, so braces in names are written unchanged.
        /// </summary>
        internal static void LogEnter(string ClassName ,string functionName)
        {
            if ((ModuleLogger != null) && ModuleLogger.IsDebugEnabled)
            {
                innerLogStartupInfo();
                ModuleLogger.Debug(ClassName + '.' + functionName + "()");
            }
        }

        /// <summary>
        /// Formats exactly like LogEnter, so entry and return lines look alike; a return value
        /// shows up only if it is passed in args.
        /// </summary>
        internal static void LogReturn(string ClassName, string functionName, string argumentFormat,
                                      params object[] args)
        {
            if ((ModuleLogger != null) && ModuleLogger.IsDebugEnabled)
            {
                innerLogStartupInfo();
                try
                {
                    ModuleLogger.Debug(ClassName + "." + functionName + "(" + String.Format(argumentFormat, args) + ")");
                }
                catch
                {
                }
            }
        }

        internal static void LogDebug(string format, params object[] args)
        {
            if ((ModuleLogger != null) && ModuleLogger.IsDebugEnabled)
            {
                innerLogStartupInfo();
                // With no args the text is logged raw, so braces in it are not parsed; with args,
                // a mismatched format throws here because there is no catch.
                if (args.Length > 0)
                {
                    ModuleLogger.Debug(String.Format(format, args));
                }
                else
                {
                    ModuleLogger.Debug(format);
                }
            }
        }

        internal static void LogDebug(Exception ex)
        {
            if ((ModuleLogger != null) && ModuleLogger.IsDebugEnabled)
            {
                innerLogStartupInfo();
                ModuleLogger.Debug(Zentevik.GALNENIA.SpeechExec.Internal.ExceptionManagement.ExceptionManager.ExceptionString(ex));
            }
        }

        /// <summary>
        /// Skips ModuleLogger and its level checks entirely.
        /// </summary>
        internal static void PublishException(Exception exception)
        {
            Zentevik.GALNENIA.SpeechExec.Internal.ExceptionManagement.ExceptionManager.Publish(exception);
        }
    }
}//end of namespace
