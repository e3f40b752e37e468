using System.Collections.Generic;

namespace PortalGenerator
{
    /// <summary>
    /// Nachfolger holds names as strings, not gate objects, so they have to be resolved by name.
    /// </summary>
    class AblaufEntscheidungspunkt
    {
        private List<string> _successors;
        private string _decisionGate;
        private string _name;

        public List<string> Nachfolger { get { return _successors; } set { _successors = value; } }
        public string EntscheidungsPunkt { get { return _decisionGate; } set { _decisionGate = value; } }
        public string Name { get { return _name; } set { _name = value; } }

        /// <summary>
        /// Nachfolger starts empty, never null, unless a caller assigns null through the setter.
        /// </summary>
        public AblaufEntscheidungspunkt()
        {
            _successors = new List<string>();
        }
    }
}
