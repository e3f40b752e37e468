// Stand-in for SharePoint, the host that can't run here: a plain in-memory farm with the members
// that this project calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Web.UI.WebControls.WebParts;
using System.Xml;
using Microsoft.SharePoint.WebPartPages;

namespace Microsoft.SharePoint
{
    public class SPWeb : IDisposable
    {
        private readonly SPWeb _parent;
        private readonly Dictionary<string, List<WebPart>> _pages = new Dictionary<string, List<WebPart>>(StringComparer.OrdinalIgnoreCase);

        internal SPWeb(SPWeb parent, string url, string title, uint language)
        {
            _parent = parent;
            Url = url;
            Title = title;
            Language = language;
            Webs = new SPWebCollection(this);
            Lists = new SPListCollection(this);
            Fields = new SPFieldCollection(this, null);
            ListTemplates = new SPListTemplateCollection();
            Navigation = new SPNavigation();
        }

        public string Url { get; private set; }
        public string Title { get; set; }
        internal uint Language { get; private set; }
        internal string Name { get { return Url.Substring(Url.LastIndexOf('/') + 1); } }
        public string ServerRelativeUrl { get { string path = new Uri(Url).AbsolutePath; return path.Length > 1 ? path.TrimEnd('/') : path; } }
        public SPWebCollection Webs { get; private set; }
        public SPListCollection Lists { get; private set; }
        /// <summary>The site columns of this web.</summary>
        public SPFieldCollection Fields { get; private set; }
        public SPListTemplateCollection ListTemplates { get; private set; }
        public SPNavigation Navigation { get; private set; }

        /// <summary>
        /// Releases the handle on the web; the in-memory web itself stays in the farm.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// The site columns of this web and of its parents.
        /// </summary>
        public SPFieldCollection AvailableFields
        {
            get
            {
                SPFieldCollection all = new SPFieldCollection(this, null);
                for (SPWeb web = this; web != null; web = web._parent)
                {
                    foreach (SPField field in web.Fields)
                    {
                        all.Append(field);
                    }
                }
                return all;
            }
        }

        /// <summary>
        /// The stand-in keeps every change at once; Update has nothing left to store.
        /// </summary>
        public void Update()
        {
        }

        public void Delete()
        {
            if (Webs.Count > 0)
            {
                throw new InvalidOperationException("The web " + Url + " still has sub-sites.");
            }
            _parent.Webs.Remove(this);
        }

        /// <summary>
        /// The scope argument is ignored, so shared and per-user views of a page get the same parts
        /// here, unlike SharePoint; only pages that Provision created can be opened.
        /// </summary>
        public SPLimitedWebPartManager GetLimitedWebPartManager(string pageUrl, PersonalizationScope scope)
        {
            List<WebPart> parts;
            if (!_pages.TryGetValue(pageUrl, out parts))
            {
                throw new FileNotFoundException("No page " + pageUrl + " in " + Url);
            }
            return new SPLimitedWebPartManager(parts);
        }

        /// <summary>
        /// Fills a new web from its site definition: SiteTemplates\NAME.xml beside the running
        /// program, configuration CONFIG of the template name "NAME#CONFIG".
        /// </summary>
        internal void Provision(string webTemplate)
        {
            string[] parts = webTemplate.Split('#');
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SiteTemplates"), parts[0] + ".xml"));
            XmlElement config = (XmlElement)doc.SelectSingleNode("/SiteDefinition/Configuration[@ID='" + parts[1] + "']");
            if (config == null)
            {
                throw new ArgumentException("Unknown site definition " + webTemplate);
            }
            foreach (XmlElement listNode in config.SelectNodes("List"))
            {
                SPListTemplateType type = (SPListTemplateType)Enum.Parse(typeof(SPListTemplateType), listNode.GetAttribute("Type"));
                SPList list = Lists[Lists.Add(listNode.GetAttribute("Title"), listNode.GetAttribute("Description"), type)];
                foreach (XmlElement fieldNode in listNode.SelectNodes("Field"))
                {
                    SPField field = list.Fields[list.Fields.Add(fieldNode.GetAttribute("Name"),
                        (SPFieldType)Enum.Parse(typeof(SPFieldType), fieldNode.GetAttribute("Type")), false)];
                    if (fieldNode.HasAttribute("DisplayName"))
                    {
                        field.Title = fieldNode.GetAttribute("DisplayName");
                    }
                    if (fieldNode.HasAttribute("Default"))
                    {
                        field.DefaultValue = fieldNode.GetAttribute("Default");
                    }
                    foreach (XmlElement choice in fieldNode.SelectNodes("Choice"))
                    {
                        ((SPFieldMultiChoice)field).Choices.Add(choice.InnerText);
                    }
                }
            }
            foreach (XmlElement pageNode in config.SelectNodes("Page"))
            {
                List<WebPart> webParts = new List<WebPart>();
                _pages.Add(pageNode.GetAttribute("Url"), webParts);
                foreach (XmlElement partNode in pageNode.SelectNodes("WebPart"))
                {
                    new SPLimitedWebPartManager(webParts).AddWebPart((WebPart)Activator.CreateInstance(Type.GetType(partNode.GetAttribute("Type"), true)), partNode.GetAttribute("Zone"), webParts.Count);
                }
            }
        }
    }

    public class SPWebCollection : IEnumerable<SPWeb>
    {
        private readonly SPWeb _owner;
        private readonly List<SPWeb> _webs = new List<SPWeb>();

        internal SPWebCollection(SPWeb owner)
        {
            _owner = owner;
        }

        public int Count { get { return _webs.Count; } }

        /// <summary>
        /// Makes a child web from the site definition that webTemplate names ("NAME#CONFIG");
        /// an existing URL throws.
        /// </summary>
        public SPWeb Add(string strWebUrl, string strTitle, string strDescription, uint nLCID, string strWebTemplate,
                         bool useUniquePermissions, bool bConvertIfThere)
        {
            if (string.IsNullOrEmpty(strWebUrl) || strWebUrl.IndexOfAny(new[] { '/', '\\', '?', '#', '%', '&', ':', '*', '"', '<', '>', '|' }) >= 0)
            {
                throw new ArgumentException("Invalid web URL: " + strWebUrl);
            }
            if (Find(strWebUrl) != null)
            {
                throw new ArgumentException("A web exists already at " + _owner.Url + "/" + strWebUrl);
            }
            // strDescription, useUniquePermissions and bConvertIfThere are ignored here;
            // SharePoint stores the description, gives the new web its own permissions when asked,
            // and can turn an existing folder at that URL into the web.
            SPWeb web = new SPWeb(_owner, _owner.Url + "/" + strWebUrl, strTitle, nLCID);
            web.Provision(strWebTemplate);
            _webs.Add(web);
            return web;
        }

        internal SPWeb Find(string name)
        {
            return _webs.Find(w => string.Equals(w.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        internal void Remove(SPWeb web)
        {
            _webs.Remove(web);
        }

        public IEnumerator<SPWeb> GetEnumerator()
        {
            // A copy, so that a web can be deleted while its siblings are enumerated.
            return new List<SPWeb>(_webs).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class SPNavigation
    {
        /// <summary>
        /// A plain flag in this stub that changes nothing; in SharePoint, setting it makes the web
        /// use its parent's top navigation bar.
        /// </summary>
        public bool UseShared { get; set; }
    }
}
