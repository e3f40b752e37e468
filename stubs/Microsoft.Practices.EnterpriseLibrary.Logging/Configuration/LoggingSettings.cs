// Stand-in for Enterprise Library Logging, which no package serves here: only the members that
// this project calls.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Xml;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;
using Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners;

namespace Microsoft.Practices.EnterpriseLibrary.Logging.Configuration
{
    /// <summary>
    /// The "loggingConfiguration" section:
    /// &lt;listeners&gt;&lt;add name="" type="listener type" formatter="formatter name"/&gt;&lt;/listeners&gt;
    /// &lt;formatters&gt;&lt;add name="" type="formatter type" template=""/&gt;&lt;/formatters&gt;
    /// </summary>
    public class LoggingSettings : IConfigurationSectionHandler
    {
        private readonly List<CustomTraceListenerData> _listeners = new List<CustomTraceListenerData>();
        private readonly Dictionary<string, XmlElement> _formatters = new Dictionary<string, XmlElement>();

        /// <summary>
        /// Unlike Enterprise Library, whose LoggingSettings is a configuration section class, this
        /// stub is a section handler that reads only the listeners and formatters lists; the
        /// section's category sources are ignored, so nothing here sends a category to chosen
        /// listeners.
        /// </summary>
        public object Create(object parent, object configContext, XmlNode section)
        {
            LoggingSettings settings = new LoggingSettings();
            foreach (XmlElement add in section.SelectNodes("listeners/add"))
            {
                settings._listeners.Add(new CustomTraceListenerData(add.GetAttribute("name"), add.GetAttribute("type"), add.GetAttribute("formatter")));
            }
            foreach (XmlElement add in section.SelectNodes("formatters/add"))
            {
                settings._formatters.Add(add.GetAttribute("name"), add);
            }
            return settings;
        }

        public List<TraceListener> CreateListeners()
        {
            List<TraceListener> ret = new List<TraceListener>();
            foreach (CustomTraceListenerData data in _listeners)
            {
                TraceListener listener = (TraceListener)Activator.CreateInstance(Type.GetType(data.TypeName, true));
                listener.Name = data.Name;
                XmlElement formatter;
                if (listener is CustomTraceListener && _formatters.TryGetValue(data.Formatter, out formatter))
                {
                    ((CustomTraceListener)listener).Formatter = (ILogFormatter)Activator.CreateInstance(
                        Type.GetType(formatter.GetAttribute("type"), true), formatter.GetAttribute("template"));
                }
                ret.Add(listener);
            }
            return ret;
        }
    }

    /// <summary>
    /// What the config file says of one custom listener.
    /// </summary>
    public class CustomTraceListenerData
    {
        public CustomTraceListenerData(string name, string typeName, string formatter)
        {
            Name = name;
            TypeName = typeName;
            Formatter = formatter;
        }

        public string Name { get; private set; }
        public string TypeName { get; private set; }
        public string Formatter { get; private set; }
    }
}
