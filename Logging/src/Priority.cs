/*
 * Integer priority levels, from Low 1 to Urgent 4, for Log's priority argument.
 */
using System;

namespace Logging
{
    public struct Priority
    {
        public const Int32 Low = 1;
        public const Int32 Medium = 2;
        public const Int32 High = 3;
        public const Int32 Urgent = 4;
    }
}
