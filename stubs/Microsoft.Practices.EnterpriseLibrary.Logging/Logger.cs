// Stand-in for Enterprise Library Logging, which no package serves here: only the members that
// this project calls.
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    /// <summary>
    /// Hands each entry to the listeners that the running program's config file registers in its
    /// "loggingConfiguration" section. Without that section, entries go nowhere.
    /// </summary>
    public static class Logger
    {
        private static List<TraceListener> _listeners;

        public static void Write(LogEntry log)
        {
            lock (typeof(Logger))
            {
                if (_listeners == null)
                {
                    LoggingSettings settings = ConfigurationManager.GetSection("loggingConfiguration") as LoggingSettings;
                    _listeners = settings != null ? settings.CreateListeners() : new List<TraceListener>();
                }
                foreach (TraceListener listener in _listeners)
                {
                    foreach (string category in log.Categories)
                    {
                        listener.TraceData(new TraceEventCache(), category, log.Severity, log.EventId, log);
                    }
                }
            }
        }
    }
}
