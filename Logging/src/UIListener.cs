using System.Diagnostics;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners;

namespace Logging
{
	/// <summary>
	/// A listener that passes each message to the subscribers of LogMessageReceived
	/// </summary>
	[ConfigurationElementType(typeof(CustomTraceListenerData))]
	public class UIListener : CustomTraceListener
	{
		/// <summary>
		/// Handler that receives the output and the category of its entry
		/// </summary>
		public delegate void LogMessageReceivedHandler(string message, string category);

		/// <summary>
		/// Static, so every UIListener instance shares one subscriber list and any subscriber
		/// receives output from all of them.
		/// </summary>
		private static event LogMessageReceivedHandler logMessageReceived = null;
		private string category = Category.Information;
		public static event LogMessageReceivedHandler LogMessageReceived
		{
			add
			{
				// Adding under a lock keeps two concurrent subscriptions from overwriting each
				// other's combined delegate.
				lock (typeof (UIListener)) 
				{ 
					logMessageReceived += value;
				}
			}
			remove
			{
				// Removal takes the same lock as add, so it cannot interleave with a subscription.
				lock (typeof (UIListener)) 
				{ 
					logMessageReceived -= value;
				}
			}
		}

		/// <summary>
		/// Formats a LogEntry when a formatter is set, otherwise writes the data as text.
		/// </summary>
		/// <param name="eventCache"></param>
		/// <param name="source"></param>
		/// <param name="eventType"></param>
		/// <param name="id"></param>
		/// <param name="data"></param>
		public override void TraceData(System.Diagnostics.TraceEventCache eventCache, string source, System.Diagnostics.TraceEventType eventType, int id, object data)
		{
			// The formatter is applied only to LogEntry data; any other object is written through
			// ToString.
			category = source;
			if ( data is LogEntry && this.Formatter != null )
				this.WriteLine( this.Formatter.Format( data as LogEntry) );
			else
				this.WriteLine( data.ToString());
		}

		/// <summary>
		/// Passes the message to the subscribers.
		/// </summary>
		/// <param name="message"></param>
		public override void Write(string message)
		{
			// With no subscribers, the message is dropped. Write and WriteLine both pass the text
			// on unchanged, with no newline added. The handler is read once, so an unsubscription
			// on another thread cannot null it between the check and the call.
			LogMessageReceivedHandler handler = logMessageReceived;
			if ( handler != null )
				handler( message, category );
		}

		/// <summary>
		/// Passes the message to the subscribers.
		/// </summary>
		/// <param name="message"></param>
		public override void WriteLine(string message)
		{
			LogMessageReceivedHandler handler = logMessageReceived;
			if ( handler != null )
				handler( message, category );
		}
	}
}
