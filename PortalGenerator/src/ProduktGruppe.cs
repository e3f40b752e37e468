using System.Collections.Generic;

namespace PortalGenerator
{
    class ProduktGruppe
    {
        private string _title;
        private string _description;
        /// <summary>
        /// Adding two products under the same key throws; assigning through the indexer replaces
        /// the earlier entry.
        /// </summary>
        private Dictionary<string, Produkt> _products;

        public string Titel { get { return _title; } set { _title = value; } }
        public string Beschreibung { get { return _description; } set { _description = value; } }
        public Dictionary<string, Produkt> Produkte { get { return _products; } set { _products = value; } }

        /// <summary>
        /// Produkte starts as an empty dictionary, so products can be added right after
        /// construction.
        /// </summary>
        public ProduktGruppe()
        {
            _products = new Dictionary<string, Produkt>();
        }
    }
}
