using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls.WebParts;
using CollabXTWebParts;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.WebPartPages;
using PortalGenerator;

namespace WebPartHost
{
    /// <summary>
    /// Does SharePoint's part for the web parts, and no more: generates a portal into the
    /// SharePoint stand-in, adds the Entscheidungspunkte and chart parts to its default.aspx as a
    /// site owner would, and writes the parts of that page into one HTML page.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 4)
            {
                Console.Error.WriteLine("WebPartHost <V-Modell XT file> <plan CSV> <templates folder> <output folder>");
                return 2;
            }
            GeneratorParams parms = new GeneratorParams();
            parms.ParentSiteURL = SPWebService.ContentService.WebApplications.First().Sites.First().Url;
            parms.SiteURL = "portal";
            parms.SiteName = "Projektportal";
            parms.VMXTFile = Path.GetFullPath(args[0]);
            parms.VMXTProjektplanFile = Path.GetFullPath(args[1]);
            parms.TemplatesDirectory = Path.GetFullPath(args[2]);
            Generator.LogMessageReceived += (message, category) => Console.WriteLine(category + ": " + message);
            Generator.Run(parms, null);

            SPWeb web = new SPSite(parms.FullSiteURL).OpenWeb();
            SPLimitedWebPartManager manager = web.GetLimitedWebPartManager("default.aspx", PersonalizationScope.Shared);
            EntscheidungspunkteWebPart entscheidungspunkte = new EntscheidungspunkteWebPart();
            entscheidungspunkte.Title = "Entscheidungspunkte";
            manager.AddWebPart(entscheidungspunkte, "Left", 4);
            ZedGraphWebPart chart = new ZedGraphWebPart();
            chart.Title = "Diagramm";
            manager.AddWebPart(chart, "Right", 4);

            // The chart writes its image under "./": the output folder.
            Directory.CreateDirectory(args[3]);
            Directory.SetCurrentDirectory(args[3]);
            StringBuilder page = new StringBuilder();
            page.Append("<!DOCTYPE html>\n<html><head><meta charset='utf-8'><title>" + HttpUtility.HtmlEncode(web.Title) + "</title></head><body>\n");
            page.Append("<h1>" + HttpUtility.HtmlEncode(web.Title) + "</h1>\n");
            foreach (WebPart part in manager.WebParts)
            {
                page.Append("<div class='webpart'><h2>" + HttpUtility.HtmlEncode(part.Title) + "</h2>\n");
                page.Append(RenderPart(part, parms.FullSiteURL + "/default.aspx"));
                page.Append("\n</div>\n");
            }
            page.Append("</body></html>\n");
            File.WriteAllText("default.html", page.ToString());
            Console.WriteLine("Written: " + Path.GetFullPath("default.html"));
            return 0;
        }

        /// <summary>
        /// Renders a part as in a request for pageUrl: it first creates its child controls. Mono's
        /// System.Web can't draw a WebPart's own frame (WebPart.Direction throws), so for a part
        /// that leaves its rendering to the base class, its child controls are rendered.
        /// </summary>
        public static string RenderPart(WebPart part, string pageUrl)
        {
            StringWriter text = new StringWriter();
            HttpContext.Current = new HttpContext(new HttpRequest("default.aspx", pageUrl, ""), new HttpResponse(text));
            typeof(Control).GetMethod("EnsureChildControls", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(part, null);
            HtmlTextWriter writer = new HtmlTextWriter(text);
            MethodInfo render = part.GetType().GetMethod("Render", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(HtmlTextWriter) }, null);
            if (render.DeclaringType.Assembly == typeof(WebPart).Assembly)
            {
                foreach (Control child in part.Controls)
                {
                    child.RenderControl(writer);
                }
            }
            else
            {
                part.RenderControl(writer);
            }
            return text.ToString();
        }
    }
}
