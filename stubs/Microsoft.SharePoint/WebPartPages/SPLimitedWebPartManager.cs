// Stand-in for SharePoint, the host that can't run here: a plain in-memory farm with the members
// that this project calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Web.UI.WebControls.WebParts;
using System.Xml;

namespace Microsoft.SharePoint.WebPartPages
{
    /// <summary>
    /// The web parts of one page: first those its site definition puts there, then those added.
    /// The page holds the parts themselves, so a part's changes stand once SaveChanges is called.
    /// </summary>
    public class SPLimitedWebPartManager
    {
        private readonly List<WebPart> _parts;

        internal SPLimitedWebPartManager(List<WebPart> parts)
        {
            _parts = parts;
        }

        public ReadOnlyCollection<WebPart> WebParts { get { return _parts.AsReadOnly(); } }

        public void AddWebPart(WebPart webPart, string zoneId, int zoneIndex)
        {
            if (webPart.ID == null)
            {
                webPart.ID = "g_" + Guid.NewGuid().ToString("N");
            }
            _parts.Add(webPart);
        }

        public void SaveChanges(WebPart webPart)
        {
            if (!_parts.Contains(webPart))
            {
                throw new ArgumentException("The web part is not on this page.");
            }
        }
    }

    /// <summary>
    /// Holds the HTML that it shows in its Content element.
    /// </summary>
    public class ContentEditorWebPart : WebPart
    {
        public XmlElement Content { get; set; }
    }
}
