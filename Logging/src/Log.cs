/*
 * Builds an Enterprise Library LogEntry from a message, priority, severity, one category and an
 * event ID, and passes it to Logger.Write, which sends it on to the configured listeners. AddError
 * also attaches the exception text.
 */
using System;
using System.Diagnostics;
using Microsoft.Practices.EnterpriseLibrary.Logging;

namespace Logging
{
    public static class Log
    {
        public static void AddInformation(String message, Int32 priority, TraceEventType severity, String category, Int32 eventID)
        {
            LogEntry log = new LogEntry();
            log.Message = message;
            log.Priority = priority;
            log.Severity = severity;
            log.Categories.Add(category);            
            log.EventId = eventID;

            Logger.Write(log);
        }
        public static void AddError(String message, Int32 priority, TraceEventType severity, String category, Int32 eventID, Exception ex)
        {
            LogEntry log = new LogEntry();
            log.Message = message;
            log.Priority = priority;
            log.Severity = severity;
            log.Categories.Add(category);
            log.EventId = eventID;
            // A null ex throws here, so nothing is logged; ToString includes the stack trace.
            log.ExtendedProperties.Add("ErrorStack", ex.ToString());
            Logger.Write(log);
        }
    }
}
