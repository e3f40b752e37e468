namespace PortalGenerator
{
    /// <summary>
    /// An activity of the V-Modell XT definition; a plan task of the same name takes its
    /// description and the link to its product.
    /// </summary>
    class Aktivitaet
    {
        private string _name;
        private int _nummer;
        private string _sinnUndZweck;
        private Produkt _produkt;

        public string Name { get { return _name; } set { _name = value; } }
        public int Nummer { get { return _nummer; } set { _nummer = value; } }
        public string SinnUndZweck { get { return _sinnUndZweck; } set { _sinnUndZweck = value; } }
        /// <summary>
        /// Null when the ProduktRef names no product that was read.
        /// </summary>
        public Produkt Produkt { get { return _produkt; } set { _produkt = value; } }
    }
}
