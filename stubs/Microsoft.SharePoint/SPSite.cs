// Stand-in for SharePoint, the host that can't run here: a plain in-memory farm with the members
// that this project calls. Its state lives in the process.
using System;
using System.Collections.Generic;
using System.Configuration;

namespace Microsoft.SharePoint
{
    /// <summary>
    /// A handle on the farm's one site collection, whose URL is the appSettings value
    /// "SharePoint.SiteCollectionUrl" of the running program (default http://localhost).
    /// </summary>
    public class SPSite : IDisposable
    {
        private static SPWeb _rootWeb;
        private readonly Uri _requested;

        internal static SPWeb RootWeb
        {
            get
            {
                lock (typeof(SPSite))
                {
                    if (_rootWeb == null)
                    {
                        string url = ConfigurationManager.AppSettings["SharePoint.SiteCollectionUrl"] ?? "http://localhost";
                        _rootWeb = new SPWeb(null, new Uri(url).GetLeftPart(UriPartial.Path).TrimEnd('/'), "", 1031);
                    }
                    return _rootWeb;
                }
            }
        }

        /// <summary>
        /// Opens the site collection that the URL lies in; an unknown URL throws.
        /// </summary>
        public SPSite(string requestUrl)
        {
            _requested = new Uri(requestUrl);
            string path = _requested.GetLeftPart(UriPartial.Path).TrimEnd('/') + "/";
            if (!path.StartsWith(RootWeb.Url + "/", StringComparison.OrdinalIgnoreCase))
            {
                throw new System.IO.FileNotFoundException("No site collection at " + requestUrl);
            }
        }

        public string Url { get { return RootWeb.Url; } }

        /// <summary>
        /// Releases the handle on the site collection; the farm keeps its webs.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Every web of the collection, the root first.
        /// </summary>
        public IEnumerable<SPWeb> AllWebs
        {
            get
            {
                List<SPWeb> webs = new List<SPWeb>();
                Collect(RootWeb, webs);
                return webs;
            }
        }

        private static void Collect(SPWeb web, List<SPWeb> webs)
        {
            webs.Add(web);
            foreach (SPWeb child in web.Webs)
            {
                Collect(child, webs);
            }
        }

        /// <summary>
        /// The deepest existing web that the URL given to the constructor names.
        /// </summary>
        public SPWeb OpenWeb()
        {
            SPWeb web = RootWeb;
            string rest = (_requested.AbsolutePath.TrimEnd('/') + "/").Substring(new Uri(RootWeb.Url + "/").AbsolutePath.Length);
            foreach (string name in rest.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                SPWeb child = web.Webs.Find(Uri.UnescapeDataString(name));
                if (child == null)
                {
                    break;
                }
                web = child;
            }
            return web;
        }

        /// <summary>
        /// The web with this server-relative URL; an unknown URL throws.
        /// </summary>
        public SPWeb OpenWeb(string serverRelativeUrl)
        {
            string wanted = "/" + serverRelativeUrl.Trim('/');
            foreach (SPWeb web in AllWebs)
            {
                if (string.Equals("/" + web.ServerRelativeUrl.Trim('/'), wanted, StringComparison.OrdinalIgnoreCase))
                {
                    return web;
                }
            }
            throw new System.IO.FileNotFoundException("No web at " + serverRelativeUrl);
        }
    }
}
