/*
 * Integer event identifiers, numbered 1 to 6, passed as the eventID argument of Log's methods.
 */
using System;

namespace Logging
{
    public struct EventID
    {
        public const Int32 ServiceStart = 1;
        public const Int32 ServiceStop = 2;
        public const Int32 Blah = 3;
        public const Int32 ConfigurationUpdate = 4;
        public const Int32 AnotherBlah = 5;
        public const Int32 MyOperation = 6;
    }
}
