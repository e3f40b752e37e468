/*
 * A caller sets the write-only integer Value to report progress.
 */
using System;

namespace Logging
{
    public interface IProgressIndicator 
    {
        Int32 Value { set; }
    }
}
