/*
 * Checks that entries written through Log reach subscribers of UIListener.LogMessageReceived as
 * message text with the category's name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Logging;
using Xunit;

namespace CollabXT.Tests
{
    public class LoggingTests
    {
        /// <summary>
        /// Subscribes a collector to the static event, runs the logging call, and unsubscribes in
        /// finally. If the handler stayed attached, it would gather log lines from every later
        /// test.
        /// </summary>
        private static List<string[]> Capture(Action log)
        {
            List<string[]> lines = new List<string[]>();
            UIListener.LogMessageReceivedHandler handler = (message, category) => lines.Add(new[] { message, category });
            UIListener.LogMessageReceived += handler;
            try
            {
                log();
            }
            finally
            {
                UIListener.LogMessageReceived -= handler;
            }
            return lines;
        }

        [Fact]
        public void InformationReachesTheSubscriberWithItsCategory()
        {
            List<string[]> lines = Capture(() => Log.AddInformation("Achtung", Priority.Medium, TraceEventType.Warning, Category.Warning, EventID.MyOperation));

            Assert.Equal(new[] { new[] { "Achtung", "Warning" } }, lines);
        }

        [Fact]
        public void ErrorEntryCarriesTheExceptionText()
        {
            // An error entry puts the exception's type and message after its own text, as the
            // assertions below check.
            List<string[]> lines = Capture(() => Log.AddError("Fehler", Priority.High, TraceEventType.Error, Category.Error, EventID.MyOperation, new InvalidOperationException("kaputt")));

            Assert.Single(lines);
            Assert.StartsWith("Fehler", lines[0][0]);
            Assert.Contains("System.InvalidOperationException: kaputt", lines[0][0]);
            Assert.Equal("Error", lines[0][1]);
        }
    }
}
