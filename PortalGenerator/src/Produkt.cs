/*
 * Mutable data holder describing one product, in which every property simply reads or writes its
 * own backing field without any validation.
 */
namespace PortalGenerator
{
    class Produkt
    {
        private string _group;
        private bool _hasProductTemplate;
        private string _decisionPoint;
        private string _spInternalUrl;
        private string _title;

        /// <summary>
        /// Name is backed by the _title field, so both terms refer to the same stored value.
        /// </summary>
        public string Name { get { return _title; } set { _title = value; } }
        public string Gruppe { get { return _group; } set { _group = value; } }
        public bool HasProduktvorlage { get { return _hasProductTemplate; } set { _hasProductTemplate = value; } }
        public string EntscheidungsPunkt { get { return _decisionPoint; } set { _decisionPoint = value; } }
        public string SPInternalUrl { get { return _spInternalUrl; } set { _spInternalUrl = value; } }
    }
}
