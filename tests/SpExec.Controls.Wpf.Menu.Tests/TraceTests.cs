/*
 * Exercises the logging calls on Trace. Everything the logging assembly's log4net repository
 * writes is sent to one in-memory appender, and System.Diagnostics trace output is captured in a
 * per-test string writer. The appender and the startup flag are static and shared by every test,
 * so each step calls Configure to set a level and drop earlier events before acting. Recorded
 * renders events as "LEVEL message" so they can be compared exactly.
 */
using System;
using System.IO;
using System.Linq;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Repository.Hierarchy;
using Xunit;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Internal.SELogging;

namespace SpExec.Controls.Wpf.Menu.Tests
{
    public class TraceTests : IDisposable
    {
        private static readonly Hierarchy Repository =
            (Hierarchy)LogManager.GetRepository(typeof(Zentevik.GALNENIA.SpeechExec.Internal.Logging.Logger).Assembly);
        private static readonly MemoryAppender Appender = new MemoryAppender();
        private readonly StringWriter m_Listened = new StringWriter();
        private readonly System.Diagnostics.TextWriterTraceListener m_Listener;

        static TraceTests()
        {
            // Done once in the static constructor, because adding the appender per instance would
            // record every event more than once.
            Repository.Root.AddAppender(Appender);
            // log4net's Hierarchy treats an unconfigured repository as disabled and drops events,
            // so the flag must be set by hand when no configurator runs.
            Repository.Configured = true;
        }

        public TraceTests()
        {
            m_Listener = new System.Diagnostics.TextWriterTraceListener(m_Listened);
            // The listener collection is global; Dispose removes this instance's listener so later
            // tests do not write into a writer nobody reads.
            System.Diagnostics.Trace.Listeners.Add(m_Listener);
        }

        public void Dispose()
        {
            System.Diagnostics.Trace.Listeners.Remove(m_Listener);
        }

        // Sets the level of this module's logger and clears what was recorded; the startup header
        // counts as written unless a test resets the flag.
        private static void Configure(Level level)
        {
            ((Logger)Repository.GetLogger(typeof(TraceTests).Assembly.GetName().Name)).Level = level;
            StartupTimeLogFlag.AssemblyInfoHasBeenLogged = true;
            Appender.Clear();
        }

        private static string[] Recorded()
        {
            return Appender.GetEvents().Select(e => e.Level.Name + " " + e.RenderedMessage).ToArray();
        }

        private string Listened()
        {
            // The listener may buffer, so it is flushed before the text is read.
            m_Listener.Flush();
            return m_Listened.ToString();
        }

        [Fact]
        public void LogWritesTheStartupHeaderOnceOnlyWhenInfoIsOn()
        {
            Configure(Level.Warn);
            StartupTimeLogFlag.AssemblyInfoHasBeenLogged = false;
            // At Warn the Info call is filtered out before any header is written, so the flag
            // stays false.
            Trace.Log("hidden");
            Assert.Empty(Recorded());
            Assert.False(StartupTimeLogFlag.AssemblyInfoHasBeenLogged);

            Configure(Level.Info);
            StartupTimeLogFlag.AssemblyInfoHasBeenLogged = false;
            Trace.Log("first");
            Trace.Log("second");
            LoggingEvent[] events = Appender.GetEvents();
            // One header event logged at Fatal plus the two messages; the second call does not
            // repeat the header.
            Assert.Equal(3, events.Length);
            Assert.Equal(Level.Fatal, events[0].Level);
            Assert.Equal(new[] { "INFO first", "INFO second" }, Recorded().Skip(1));
        }

        [Fact]
        public void LogUsageFollowsTheConfiguredLevel()
        {
            Configure(Level.Info);
            Trace.LogUsage("used");
            // Usage messages carry a level named USAGE that is shown at Info and suppressed at
            // Warn.
            Assert.Equal(new[] { "USAGE used" }, Recorded());

            Configure(Level.Warn);
            Trace.LogUsage("unused");
            Trace.LogWarning("warned");
            Assert.Equal(new[] { "WARN warned" }, Recorded());
        }

        [Fact]
        public void LogErrorWritesTheExceptionTextOrFallsBackToTheTraceListeners()
        {
            Exception exception = new InvalidOperationException("outer", new ArgumentException("inner"));

            Configure(Level.Error);
            Trace.LogError("failed", exception);
            string[] recorded = Recorded();
            // The message and the exception arrive as two separate ERROR events. The second holds
            // the exception text, including the inner exception.
            Assert.Equal(2, recorded.Length);
            Assert.Equal("ERROR failed", recorded[0]);
            Assert.StartsWith("ERROR System.InvalidOperationException: outer", recorded[1]);
            Assert.Contains("System.ArgumentException: inner", recorded[1]);

            // At Fatal, errors are off, so the message goes to the System.Diagnostics listeners
            // instead.
            Configure(Level.Fatal);
            Trace.LogError("fell back", exception);
            Assert.Empty(Recorded());
            Assert.Contains("fell back", Listened());
        }

        [Fact]
        public void DebugTracingFormatsCallsAtDebug()
        {
            Configure(Level.Debug);
            // With no format, the call renders as empty parentheses: "MenuX.MenuX()".
            Trace.LogEnter("MenuX", "MenuX");
            Trace.LogEnter("Menu", "Open", "{0}, {1}", 1, "two");
            // A format naming a missing argument makes LogEnter record nothing, whereas LogDebug
            // throws on the same mistake.
            Trace.LogEnter("Menu", "Open", "{1}", 1);
            Trace.LogReturn("Menu", "Open", "{0}", true);
            // With no arguments the text is not formatted, so the braces stay literal.
            Trace.LogDebug("{no arguments}");
            Trace.LogDebug("count {0}", 3);
            Assert.Equal(new[] { "DEBUG MenuX.MenuX()", "DEBUG Menu.Open(1, two)", "DEBUG Menu.Open(True)",
                                 "DEBUG {no arguments}", "DEBUG count 3" }, Recorded());
            Assert.Throws<FormatException>(() => Trace.LogDebug("{1}", 1));

            Configure(Level.Info);
            Trace.LogEnter("MenuX", "MenuX");
            Assert.Empty(Recorded());
        }

        [Fact]
        public void LevelQueriesFollowTheConfiguredLevel()
        {
            Configure(Level.Info);
            Assert.True(Trace.IsLogEnabled());
            Assert.True(Trace.IsLogErrorEnabled());

            Configure(Level.Error);
            // IsLogEnabled follows the Info threshold and IsLogErrorEnabled follows the Error
            // threshold.
            Assert.False(Trace.IsLogEnabled());
            Assert.True(Trace.IsLogErrorEnabled());

            Configure(Level.Off);
            Assert.False(Trace.IsLogErrorEnabled());
        }

        [Fact]
        public void PublishExceptionReachesTheTraceListenersWithLoggingOff()
        {
            Configure(Level.Off);
            // Published exceptions ignore the level and still reach the trace listeners.
            Trace.PublishException(new InvalidOperationException("published"));
            Assert.Empty(Recorded());
            Assert.Contains("System.InvalidOperationException: published", Listened());
        }
    }
}
