using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using BririTor.Common.Utility;
using Xunit;

namespace BririTor.Common.Tests
{
    public class ProcessManagerTests
    {
        /// <summary>
        /// Records only TraceEvent calls, which is where BririTorLogger writes; Write and WriteLine
        /// are abstract in TraceListener, so they must be overridden.
        /// </summary>
        private class RecordingListener : TraceListener
        {
            public readonly List<TraceEventType> EventTypes = new List<TraceEventType>();
            public readonly List<string> Messages = new List<string>();

            public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message)
            {
                EventTypes.Add(eventType);
                Messages.Add(message);
            }

            public override void Write(string message)
            {
            }

            public override void WriteLine(string message)
            {
            }
        }

        [Fact]
        public void CreateProcessStartsAProgramThatExists()
        {
            string errorMessage;

            Assert.True(ProcessManager.CreateProcess("/bin/true", out errorMessage));
            Assert.Null(errorMessage);
        }

        [Fact]
        public void CreateProcessReportsAndLogsAProgramThatDoesNotExist()
        {
            var listener = new RecordingListener();
            // Trace.Listeners is shared by the whole process, so the listener is removed in
            // finally even when an assertion fails, leaving other tests unaffected.
            Trace.Listeners.Add(listener);
            try
            {
                string errorMessage;

                Assert.False(ProcessManager.CreateProcess("/no/such/program", out errorMessage));

                Assert.False(string.IsNullOrEmpty(errorMessage));
                Assert.Equal(TraceEventType.Error, Assert.Single(listener.EventTypes));
                Assert.Contains(errorMessage, listener.Messages[0]);
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }
        }

        [Fact]
        public void OpenWebSiteStartsTheBrowserWithAnHttpAddress()
        {
            // stubs/IExplore.exe stands in for the browser and appends each address to IEXPLORE_LOG.
            string testFolder = Path.GetDirectoryName(typeof(ProcessManagerTests).Assembly.Location);
            // This folder is five levels above the test assembly folder; putting it first in PATH
            // makes the stub browser found before any real one.
            string stubsFolder = Path.GetFullPath(Path.Combine(testFolder, "../../../../../stubs"));
            string log = Path.GetTempFileName();
            Environment.SetEnvironmentVariable("PATH", stubsFolder + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            Environment.SetEnvironmentVariable("IEXPLORE_LOG", log);

            ProcessManager.OpenWebSite("www.example.com");
            ProcessManager.OpenWebSite("http://www.example.com/feedback");
            ProcessManager.OpenWebSite("https://www.example.com/secure");

            string[] addresses = File.ReadAllLines(log);
            // The browser runs apart from the test, so the log is reread every 50 ms, up to 100
            // times (about five seconds), until three lines appear.
            for (int wait = 0; addresses.Length < 3 && wait < 100; wait++)
            {
                Thread.Sleep(50);
                addresses = File.ReadAllLines(log);
            }
            File.Delete(log);
            // Launches may finish in any order, so the lines are sorted ordinally; ':' sorts
            // before 's', which puts both http addresses before the https one.
            Assert.Equal(new[] { "http://www.example.com", "http://www.example.com/feedback", "https://www.example.com/secure" }, addresses.OrderBy(a => a, StringComparer.Ordinal));
        }
    }
}
