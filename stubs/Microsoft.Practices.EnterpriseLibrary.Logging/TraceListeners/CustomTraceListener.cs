// Stand-in for Enterprise Library Logging, which no package serves here: only the members that
// this project calls.
using System.Diagnostics;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;

namespace Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners
{
    /// <summary>
    /// Base of a listener that a config file registers by its type name; Logger sets Formatter.
    /// </summary>
    public abstract class CustomTraceListener : TraceListener
    {
        public ILogFormatter Formatter { get; set; }
    }
}
