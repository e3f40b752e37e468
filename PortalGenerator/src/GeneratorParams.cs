using System;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.SharePoint;

namespace PortalGenerator
{
    /// <summary>
    /// What the wizard asks of the user for one run of the Generator, and whether each value is
    /// usable for it.
    /// </summary>
    public class GeneratorParams
    {
        private string _parentSiteURL;
        private string _siteURL;
        private string _siteName;
        private string _vmxtFile;
        private string _vmxtProjektplanFile;
        private string _templatesDirectory;
        private string _vmxtBilderDirectory;
        private string _vmxtFormsDirectory;

        /// <summary>
        /// Absolute URL of the existing web under which the portal is made.
        /// </summary>
        public string ParentSiteURL { get { return _parentSiteURL; } set { _parentSiteURL = value; } }
        /// <summary>
        /// The portal's URL name below ParentSiteURL.
        /// </summary>
        public string SiteURL { get { return _siteURL; } set { _siteURL = value; } }
        /// <summary>
        /// The portal's title.
        /// </summary>
        public string SiteName { get { return _siteName; } set { _siteName = value; } }
        public string VMXTFile { get { return _vmxtFile; } set { _vmxtFile = value; } }
        public string VMXTProjektplanFile { get { return _vmxtProjektplanFile; } set { _vmxtProjektplanFile = value; } }
        /// <summary>
        /// Holds the product templates as "group title\product name.rtf".
        /// </summary>
        public string TemplatesDirectory { get { return _templatesDirectory; } set { _templatesDirectory = value; } }
        public string VMXTBilderDirectory { get { return _vmxtBilderDirectory; } set { _vmxtBilderDirectory = value; } }
        public string VMXTFormsDirectory { get { return _vmxtFormsDirectory; } set { _vmxtFormsDirectory = value; } }

        /// <summary>
        /// The portal site that the Generator makes.
        /// </summary>
        public string FullSiteURL { get { return _parentSiteURL + "/" + _siteURL; } }

        /// <summary>
        /// The portal's sites are German.
        /// </summary>
        public uint LocaleID { get { return 1031; } }

        /// <summary>
        /// The URL must name an existing web itself, not a page or a web below it.
        /// </summary>
        public bool IsParentSiteURLValid
        {
            get
            {
                try
                {
                    using (SPSite site = new SPSite(_parentSiteURL))
                    using (SPWeb web = site.OpenWeb())
                        return web.Url.Equals(_parentSiteURL.TrimEnd('/'), StringComparison.OrdinalIgnoreCase);
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// The URL name becomes one segment of the portal's URL: letters, digits, "-" and "_" only.
        /// </summary>
        public bool IsSiteURLValid
        {
            get { return _siteURL != null && Regex.IsMatch(_siteURL, "^[A-Za-z0-9_-]+$"); }
        }

        public bool IsSiteNameValid
        {
            get { return _siteName != null && _siteName.Trim().Length > 0; }
        }

        public bool IsVMXTFileValid
        {
            get { return File.Exists(_vmxtFile); }
        }

        public bool IsVMXTProjectPlanFileValid
        {
            get { return File.Exists(_vmxtProjektplanFile); }
        }

        public bool IsTemplatesDirectoryValid
        {
            get { return Directory.Exists(_templatesDirectory); }
        }

        public bool IsValid
        {
            get
            {
                return IsParentSiteURLValid && IsSiteURLValid && IsSiteNameValid && IsVMXTFileValid
                    && IsVMXTProjectPlanFileValid && IsTemplatesDirectoryValid;
            }
        }
    }
}
