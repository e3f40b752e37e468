// Stand-in for SharePoint, the host that can't run here: a plain in-memory farm with the members
// that this project calls.
using System.Collections.Generic;

namespace Microsoft.SharePoint.Administration
{
    /// <summary>
    /// The farm's content service: one web application holding the one site collection.
    /// </summary>
    public class SPWebService
    {
        private static readonly SPWebService _contentService = new SPWebService();

        private SPWebService()
        {
            WebApplications = new List<SPWebApplication> { new SPWebApplication() };
        }

        public static SPWebService ContentService { get { return _contentService; } }

        public IEnumerable<SPWebApplication> WebApplications { get; private set; }
    }

    public class SPWebApplication
    {
        internal SPWebApplication()
        {
        }

        public IEnumerable<SPSite> Sites
        {
            get { return new[] { new SPSite(SPSite.RootWeb.Url) }; }
        }
    }
}
