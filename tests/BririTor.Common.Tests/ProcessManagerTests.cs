using System.Collections.Generic;
using System.Diagnostics;
using BririTor.Common.Utility;
using Xunit;

namespace BririTor.Common.Tests
{
    public class ProcessManagerTests
    {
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
    }
}
