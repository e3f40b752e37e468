/*
 * Gives derived web parts shared nested types: a Milestone holding a name, a number and
 * predecessor names, and string constants for green, orange and red.
 */
using System.Collections.Generic;
using System.Web.UI.WebControls.WebParts;

namespace CollabXTWebParts
{
    public class CollabXTWebPartBase : WebPart
    {
        protected class Milestone
        {
            public Milestone()
            {
                // Starts as an empty list, so callers can add predecessors without first checking
                // for null.
                _predecessors = new List<string>();
            }
            public string _name;
            public List<string> _predecessors;
            public int _number;
        }
        protected struct Colors
        {
            public const string Green = "green";
            public const string Orange = "orange";
            public const string Red = "red";
        }
    }
}
