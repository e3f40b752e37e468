// Stand-in for Enterprise Library Logging, which no package serves here: only the members that
// this project calls.
using System;
using System.Text.RegularExpressions;

namespace Microsoft.Practices.EnterpriseLibrary.Logging.Formatters
{
    public interface ILogFormatter
    {
        string Format(LogEntry log);
    }

    /// <summary>
    /// Fills a template: {message}, {category}, {severity}, {newline} and {keyvalue(Name)}, the
    /// extended property Name (empty when the entry has none).
    /// </summary>
    public class TextFormatter : ILogFormatter
    {
        private static readonly Regex Token = new Regex(@"\{(message|category|severity|newline|keyvalue\((?<key>[^)]*)\))\}");
        private readonly string _template;

        public TextFormatter(string template)
        {
            _template = template;
        }

        public string Format(LogEntry log)
        {
            return Token.Replace(_template, delegate(Match m)
            {
                switch (m.Groups[1].Value)
                {
                    case "message": return log.Message;
                    case "category": return String.Join(", ", log.Categories);
                    case "severity": return log.Severity.ToString();
                    case "newline": return Environment.NewLine;
                }
                object value;
                return log.ExtendedProperties.TryGetValue(m.Groups["key"].Value, out value) ? Convert.ToString(value) : "";
            });
        }
    }
}
