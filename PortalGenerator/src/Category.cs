/*
 * String constants naming three message severities: information, warning and error.
 */
namespace PortalGenerator
{
    public struct Category
    {
        public const string Information = "Information";
        public const string Warning = "Warning";
        public const string Error = "Error";
    }
}
