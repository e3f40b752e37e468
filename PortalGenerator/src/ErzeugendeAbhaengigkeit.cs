using System.Collections.Generic;

namespace PortalGenerator
{
    /// <summary>
    /// VonProdukte and ZuProdukte hold product ids as strings, not Produkt references.
    /// </summary>
    class ErzeugendeAbhaengigkeit
    {
        private List<string> _fromProducts;
        private List<string> _toProducts;

        public List<string> VonProdukte { get { return _fromProducts; } set { _fromProducts = value; } }
        public List<string> ZuProdukte { get { return _toProducts; } set { _toProducts = value; } }

        /// <summary>
        /// Both lists start empty, so a new dependency has no endpoints.
        /// </summary>
        public ErzeugendeAbhaengigkeit()
        {
            _fromProducts = new List<string>();
            _toProducts = new List<string>();
        }
    }
}
