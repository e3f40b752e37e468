/*
 * Lists decision points from the current site's "Entscheidungspunkte" list. Under each one it
 * shows a table of products from every direct subsite's "Produktbibliothek" whose
 * Entscheidungspunkt field equals that point. GetEntscheidungspunkte supplies the headings. For
 * each heading, Render calls CollectProdukte, which runs one CAML query per subsite and returns
 * finished table-cell HTML with a traffic-light image for the item's Bearbeitungszustand. All
 * markup is written straight to the writer, and no child controls are built.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.WebPartPages;

namespace CollabXTWebParts
{
    public class EntscheidungspunkteWebPart : WebPart
    {
        protected override void Render(HtmlTextWriter writer)
        {
            List<string> entscheidungsPunkti = GetEntscheidungspunkte();
            foreach (string ep in entscheidungsPunkti)
            {
                // Each decision point becomes a bold heading followed by its own table; when no
                // product matches, the table holds only the header row.
                writer.Write("<strong>" + HttpUtility.HtmlEncode(ep) + "</strong>");
                writer.Write("<br>");
                writer.Write("<table border='0'>");
            
                writer.Write("<tr><th>Status</th><th>Aufgabe</th></tr>");
                List<string> produkte = CollectProdukte(ep);
                foreach (string prod in produkte)
                { 
                    writer.Write("<tr>");
                    // prod is already cell markup with its parts encoded in CollectProdukte, so it
                    // is written as is.
                    writer.Write(prod);
                    writer.Write("</tr>");
                }
                writer.Write("</table>");
                writer.Write("<br>");
            }
        }

        // Create any child controls you want to add to this web part.
        protected override void CreateChildControls()
        {
           
        }

        private List<string> CollectProdukte(string entscheidungsPunkt)
        {
            List<string> produkte = new List<string>();

            SPWeb currentWeb = SPControl.GetContextWeb(Context);

            SPQuery query = new SPQuery();
            // SecurityElement.Escape turns XML special characters in the point's title into
            // entities so the CAML stays well-formed; Eq returns only items whose field equals the
            // whole title.
            query.Query = "<Where><Eq><FieldRef Name='Entscheidungspunkt'/><Value Type='Text'>" + SecurityElement.Escape(entscheidungsPunkt) + "</Value></Eq></Where>";

            // The same query object is reused for each direct subsite, and sites below those are
            // not searched. Each subsite taken from Webs is disposed at the end of its iteration,
            // while currentWeb comes from the request context and is left open.
            foreach (SPWeb web in currentWeb.Webs)
            {
                SPList produktList = web.Lists["Produktbibliothek"];
                SPListItemCollection produktItems = produktList.GetItems(query);
                foreach (SPListItem item in produktItems)
                {
                    int id = (int)item["ID"];
                    string name = (string)item["Name"];
                    string html = String.Format("<a href='{0}/{1}/Forms/DispForm.aspx?ID={2}'>{3}</a>", HttpUtility.HtmlAttributeEncode(web.Url), HttpUtility.HtmlAttributeEncode(produktList.RootFolder.ToString()), id, HttpUtility.HtmlEncode(name));
                    string status = (string)item["Bearbeitungszustand"];
                    string ampelImg = "ampel_rot.jpg";

                    // The two waiting states map to red, in-progress and submitted to orange,
                    // finished to green; any other value, including a null status, falls to the
                    // default and gets red.
                    switch (status)
                    {
                            case "Nicht Begonnen":
                        case "Wartet auf jemand anderen":
                                ampelImg = "ampel_rot.jpg";
                          break;

                        case "In Bearbeitung":
                        case "Vorgelegt":
                            ampelImg = "ampel_orange.jpg";
                            break;

                        case "Fertig gestellt":
                            ampelImg = "ampel_gruen.jpg";
                            break;
                        default :
                                ampelImg = "ampel_rot.jpg";
                            break;
                    }

                    // Images always load from the VMXTBilder folder of the current site, not from
                    // the subsite that holds the item.
                    string ampelHtml = "<img height='12' src='" + HttpUtility.HtmlAttributeEncode(currentWeb.Url) + "/VMXTBilder/"+ ampelImg + "'>";

                    produkte.Add("<td>" + ampelHtml + "</td><td>" + html + "</td>");
                }
                web.Dispose();
            }
            return produkte;
        }


        private List<string> GetEntscheidungspunkte()
        {
            List<string> epunkti = new List<string>();


            SPWeb web = SPControl.GetContextWeb(Context);
            SPList epList = web.Lists["Entscheidungspunkte"];
            foreach (SPListItem item in epList.Items)
            {
                string epunkt = (string)item["Titel"];
                // Items titled exactly "Kein" get no heading; the rest keep the order of the
                // list's item collection.
                if (epunkt != "Kein")
                    epunkti.Add(epunkt);
            }

            return epunkti;
        }
    }
}
