// Stand-in for Enterprise Library Logging, which no package serves here: only the members that
// this project calls.
using System;
using System.Diagnostics;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    /// <summary>
    /// Marks the start and the end of the named operation on System.Diagnostics.Trace; it does not
    /// go through Logger, so the configured listeners see nothing of it.
    /// </summary>
    public class Tracer : IDisposable
    {
        private readonly string _operation;
        private readonly Stopwatch _watch = Stopwatch.StartNew();

        public Tracer(string operation)
        {
            _operation = operation;
            Trace.WriteLine("Start Trace: " + operation);
        }

        public void Dispose()
        {
            Trace.WriteLine("End Trace: " + _operation + " (" + _watch.ElapsedMilliseconds + " ms)");
        }
    }
}
