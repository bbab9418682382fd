using System;
using System.Diagnostics;

namespace BririTor.Common.AppLogger
{
    /// <summary>
    /// Writes the library's failures to the host's configured trace listeners.
    /// </summary>
    public static class BririTorLogger
    {
        private const string SourceName = "BririTor.Common";

        /// <summary>
        /// Sends the exception to every listener in Trace.Listeners at the given event type.
        /// </summary>
        public static void Log(Exception exception, TraceEventType eventType)
        {
            TraceEventCache eventCache = new TraceEventCache();
            foreach (TraceListener listener in Trace.Listeners)
            {
                listener.TraceEvent(eventCache, SourceName, eventType, 0, exception.ToString());
                if (Trace.AutoFlush)
                {
                    listener.Flush();
                }
            }
        }
    }
}
