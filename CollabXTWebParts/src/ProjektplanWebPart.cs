/*
 * Renders the current site's project plan as a list of milestones, each followed by a table of its
 * predecessor tasks with a status colour, a link and a due date. GetMeilensteine reads the
 * "Projektplan" list, keeps the rows flagged as milestones, and resolves each predecessor number
 * through FindVorgaengerByNummer to that row's Aktivitaet value. Render splits each Aktivitaet
 * value at ";#" and fetches the task whose ID is the leading part via FindAufgabeByNummer. The
 * trailing part becomes the link text. The whole render runs inside one try block.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.WebPartPages;

namespace CollabXTWebParts
{
    public class ProjektplanWebPart : WebPart
    {
        /// <summary>
        /// Holds one milestone: its title, the Aktivitaet values of its resolved predecessors in
        /// the order they were listed, and its Nummer.
        /// </summary>
        private class Meilenstein
        {
            public Meilenstein()
            {
                // The list is created empty here, so a milestone without predecessors still has a
                // list whose Count is zero.
                _vorgaenger = new List<string>();
            }

            public string _name;
            public List<string> _vorgaenger;
            public int _nummer;
        }

        private static readonly string _gruenColor = "green";
        private static readonly string _orangeColor = "orange";
        private static readonly string _rotColor = "red";

        protected override void Render(HtmlTextWriter writer)
        {
            try
            {
                SPWeb web = SPControl.GetContextWeb(Context);

                List<Meilenstein> meilensteine = GetMeilensteine();

                string[] lookupSeperator = new string[] { ";#" };

                SPList aufgabenList = web.Lists["Aufgaben"];

                foreach (Meilenstein meilenstein in meilensteine)
                {
                    // Meilenstein zeichnen
                    writer.Write("<strong>" + HttpUtility.HtmlEncode(meilenstein._name) + "</strong>");
                    writer.Write("<br>");
                    // A milestone with no resolved predecessors prints only its name, without a
                    // table.
                    if (meilenstein._vorgaenger.Count > 0)
                    {
                        writer.Write("<table style='border:0px; table-layout:fixed; width:100%; empty-cells:show' >");
                        foreach (string vorNummer in meilenstein._vorgaenger)
                        {
                            // Aktivitaet is read as "id;#text": for "7;#Entwurf", lookupValue[0]
                            // is "7" and is used as the Aufgaben item ID, and lookupValue[1] is
                            // "Entwurf" and is shown as the link text.
                            string[] lookupValue = vorNummer.Split(lookupSeperator, StringSplitOptions.RemoveEmptyEntries);
                            SPListItem item = FindAufgabeByNummer(aufgabenList, int.Parse(lookupValue[0]));
                            writer.Write("<tr>");

                            writer.Write("<td style='width:30px'>&nbsp;</td>");

                            string color = _rotColor;

                            // Same colour grouping as the overview web part: Abgeschlossen is
                            // green, In Bearbeitung and Zurückgestellt are orange, and the waiting
                            // states plus any unknown or null status are red.
                            switch ((string)item["Status"])
                            { 
                                case "Nicht begonnen":
                                case "Wartet auf jemand anderen":
                                     color = _rotColor;
                                    break;
                                case "Abgeschlossen":
                                     color = _gruenColor;
                                    break;
                                case "In Bearbeitung":
                                case "Zurückgestellt":
                                     color = _orangeColor; 
                                    break;
                                default: color = _rotColor;
                                    break;
                            }
                            
                            writer.Write("<td style=' width:10px; background-color:" + color + ";'>&nbsp;</td>");

                            writer.Write("<td>");
                            writer.Write("<a href='" + HttpUtility.HtmlAttributeEncode(web.Url) + "/Lists/Aufgaben/DispForm.aspx?ID=" + HttpUtility.HtmlAttributeEncode(lookupValue[0]) + "'>" + HttpUtility.HtmlEncode(lookupValue[1]) + "</a>");
                            writer.Write("</td>");

                            writer.Write("<td>");
                            // The due date is cast straight to DateTime and printed in the long
                            // date format of the current thread culture.
                            DateTime dt = (DateTime)item["Fälligkeitsdatum"];
                            writer.Write(dt.ToLongDateString());
                            writer.Write("</td>");

                            writer.Write("</tr>");
                        }
                        writer.Write("</table>");
                    }
                }
            }
            catch (Exception e)
            { 
                // An exception stops the rest of the output; markup already written stays,
                // followed by the encoded message and stack trace.
                writer.Write("<strong>" + HttpUtility.HtmlEncode(e.Message) + "<br/>" + HttpUtility.HtmlEncode(e.StackTrace) + "</strong>");
            }
        }

        private List<Meilenstein> GetMeilensteine()
        {
            List<Meilenstein> meilensteine = new List<Meilenstein>();

            SPWeb web = SPControl.GetContextWeb(Context);

            string[] lookupSeperator = new string[] { ";#" };

            SPList projektplanList = web.Lists["Projektplan"];

            foreach (SPListItem item in projektplanList.Items)
            {
                // The casts below require Meilenstein and Nummer to be filled on every row that
                // reaches them. Vorgaenger is a ";#"-separated list of numbers, or empty.
                bool isMeilenstein = (bool)item["Meilenstein"];
                if (isMeilenstein == true)
                {
                    Meilenstein ms = new Meilenstein();
                    ms._name = (string)item["Titel"];
                    ms._nummer = (int)item["Nummer"];
                    // A null Vorgaenger becomes an empty string, so Split yields no entries and
                    // the milestone gets no predecessors; "3;#5" splits into "3" and "5".
                    string vorgaengeraufgaben = (string)item["Vorgaenger"] ?? "";
                    string[] vorNummern = vorgaengeraufgaben.Split(lookupSeperator, StringSplitOptions.RemoveEmptyEntries);

                    foreach (string vorNummer in vorNummern)
                    {
                        string vorgaengerAufgabe = FindVorgaengerByNummer(projektplanList, int.Parse(vorNummer));
                        // Numbers that match no row, match several rows, or hit a row without
                        // Aktivitaet come back as "" and are dropped here.
                        if (vorgaengerAufgabe.Length > 0)
                        { 
                            ms._vorgaenger.Add(vorgaengerAufgabe);
                        }
                    }
                    meilensteine.Add(ms);
                }
            }

            return meilensteine;
        }


        private SPListItem FindAufgabeByNummer(SPList aufgabenList, int nummer)
        {
            if (aufgabenList == null)
                throw new ArgumentNullException("aufgabenList");

            SPListItem item = null;
            SPQuery query = new SPQuery();
            query.Query = "<Where><Eq><FieldRef Name='ID'/><Value Type='Counter'>" + nummer + "</Value></Eq></Where>";
            SPListItemCollection items = aufgabenList.GetItems(query);

            // Only a unique match is returned; zero or several hits give null.
            if (items.Count == 1)
            {
                item = items[0];
            }

            return item;
        }

        private string FindVorgaengerByNummer(SPList projektplanList, int nummer)
        {
            if (projektplanList == null)
                throw new ArgumentNullException("projektplanList");

            string titel = "";
            SPQuery query = new SPQuery();
            // Matches on the plan's own Nummer field, not on the item ID, so predecessor numbers
            // refer to Nummer values.
            query.Query = "<Where><Eq><FieldRef Name='Nummer'/><Value Type='Integer'>" + nummer + "</Value></Eq></Where>";
            SPListItemCollection items = projektplanList.GetItems(query);

            if (items.Count == 1 && items[0]["Aktivitaet"] != null)
            {
                titel = items[0]["Aktivitaet"] as string;
            }

            return titel;
        }
    }
}
