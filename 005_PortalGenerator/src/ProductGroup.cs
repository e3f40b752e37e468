using System.Collections.Generic;

namespace PortalGenerator
{
    class ProductGroup
    {
        private string _title;
        private string _description;
        /// <summary>
        /// Adding two products under the same key throws; assigning through the indexer replaces
        /// the earlier entry.
        /// </summary>
        private Dictionary<string, Product> _products;

        public string Title { get { return _title; } set { _title = value; } }
        public string Description { get { return _description; } set { _description = value; } }
        public Dictionary<string, Product> Products { get { return _products; } set { _products = value; } }

        /// <summary>
        /// Products starts as an empty dictionary, so products can be added right after
        /// construction.
        /// </summary>
        public ProductGroup()
        {
            _products = new Dictionary<string, Product>();
        }
    }
}
