// Stand-in for Enterprise Library Logging, which no package serves here: only the members that
// this project calls.
using System.Collections.Generic;
using System.Diagnostics;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    /// <summary>
    /// One log message with the categories it is routed by.
    /// </summary>
    public class LogEntry
    {
        public LogEntry()
        {
            Categories = new List<string>();
            ExtendedProperties = new Dictionary<string, object>();
            Severity = TraceEventType.Information;
        }

        public string Message { get; set; }
        public int Priority { get; set; }
        public TraceEventType Severity { get; set; }
        public ICollection<string> Categories { get; set; }
        public int EventId { get; set; }
        public IDictionary<string, object> ExtendedProperties { get; set; }
    }
}
