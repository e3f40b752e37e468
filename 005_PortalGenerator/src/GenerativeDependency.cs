using System.Collections.Generic;

namespace PortalGenerator
{
    /// <summary>
    /// FromProducts and ToProducts hold product names as strings, not Product references.
    /// </summary>
    class GenerativeDependency
    {
        private List<string> _fromProducts;
        private List<string> _toProducts;

        public List<string> FromProducts { get { return _fromProducts; } set { _fromProducts = value; } }
        public List<string> ToProducts { get { return _toProducts; } set { _toProducts = value; } }

        /// <summary>
        /// Both lists start empty, so a new dependency has no endpoints.
        /// </summary>
        public GenerativeDependency()
        {
            _fromProducts = new List<string>();
            _toProducts = new List<string>();
        }
    }
}
