/*
 * Summarizes the current site's "Aufgaben" list as a three-colour progress bar and a legend table.
 * Render runs one status query per known status value through FindAufgabeByStatus. It groups the
 * counts into green (Abgeschlossen), orange (Zurückgestellt, In Bearbeitung) and red (Nicht
 * begonnen, Wartet auf jemand anderen), and derives each group's share of their sum. Items with
 * any other status fall into none of the counts, so they do not affect the percentages.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.WebPartPages;

namespace CollabXTWebParts
{
    public class ProjektOverviewWebPart : WebPart
    {
        private static readonly string _gruenColor = "green";
        private static readonly string _orangeColor = "orange";
        private static readonly string _rotColor = "red"; 

        protected override void Render(HtmlTextWriter writer) 
        {
            SPWeb web = SPControl.GetContextWeb(Context);
            SPList aufgabenList = web.Lists["Aufgaben"];

            // -----------------  Status der Aufgaben ermitteln

            int notStartAufgabenCount = FindAufgabeByStatus(aufgabenList, "Nicht begonnen").Count;
            int waitingAufgabenCount = FindAufgabeByStatus(aufgabenList, "Zurückgestellt").Count;
            int inArbeitAufgabenCount = FindAufgabeByStatus(aufgabenList, "In Bearbeitung").Count;
            int finishedAufgabenCount = FindAufgabeByStatus(aufgabenList, "Abgeschlossen").Count;
            int waitingOthersAufgabenCount = FindAufgabeByStatus(aufgabenList, "Wartet auf jemand anderen").Count;
            
           
            int grueneAnzahl = finishedAufgabenCount;
            int orangeAnzahl = waitingAufgabenCount +inArbeitAufgabenCount;
            int roteAnzahl = waitingOthersAufgabenCount + notStartAufgabenCount; 

            // gesamt counts only the five queried statuses; when it is zero all three shares are
            // set to 0 instead of dividing, and the bar renders empty with "0%".
            int gesamt = grueneAnzahl + orangeAnzahl + roteAnzahl;

            double gruenPercent = gesamt > 0 ? (double)grueneAnzahl / gesamt : 0;
            double orangePercent = gesamt > 0 ? (double)orangeAnzahl / gesamt : 0;
            double rotPercent = gesamt > 0 ? (double)roteAnzahl / gesamt : 0;
           
            // ------------ Darstellung 

            writer.Write("<p>");

            // Überschrift
            writer.Write("<strong>Aufgaben (Aktivit&auml;ten)</strong>");

            // Graphischer, dreifarbiger Balken mit Zahl der Aufgaben je Farbe
            writer.Write("<div style='border-style:solid; border-width:1; position:relative; width:200px; height: 20px;'>");

            // The label lies above the coloured strips (z-index 3 against 1) and shows only the
            // green share, truncated: 2 finished of 3 gives 0.666… and prints 66%.
            writer.Write("<div style='z-index: 3; width:100%; height:20px; position:absolute; top:0px; left:0px; text-align: center;'>Aufgaben abgeschlossen: " + (int)(gruenPercent*100) +"% </div>");
            // The strips sit side by side inside the 200px box: with 3 green, 1 orange and 1 red,
            // green is 120px at left 0, orange 40px at left 120, and red 40px at left 160.
            // Truncating to int can leave the strips a pixel or two short of the full width, for
            // example three equal thirds give 66px each.
            writer.Write("<div style='background-color:" + _gruenColor + "; z-index:1; width: " + (int)(200 * gruenPercent) + "px; position:absolute; left:0px; top:0px;height:20px;'></div>");
            writer.Write("<div style='background-color:" + _orangeColor + "; z-index:1; width: " + (int)(200 * orangePercent) + "px; position:absolute; left:" + (int)(200 * gruenPercent) + "px; top:0px;height:20px;'></div>");
            writer.Write("<div style='background-color:" + _rotColor + "; z-index:1; width: " + (int)(200 * rotPercent) + "px; position:absolute; left:" + (int)(200 * (gruenPercent + orangePercent)) + "px; top:0px;height:20px;'></div>");
            writer.Write("</div>");

            // Legende
            writer.Write("<br/>");
            writer.Write("Legende:");
            writer.Write("<table style='border-style:solid; border-width:1; width:200px'>");

            writer.Write("<tr>");
            // The legend shows the absolute count of each colour group, not its percentage.
            writer.Write("<td>Abgeschlossen</td><td style='background-color:" + _gruenColor + "'>" + grueneAnzahl + "</td>");            
            writer.Write("</tr>");

            writer.Write("<tr>");
            writer.Write("<td>in Bearbeitung</td><td style='background-color:" + _orangeColor + "'>" + orangeAnzahl + "</td>");
            writer.Write("</tr>");

            writer.Write("<tr>");
            writer.Write("<td>Nicht Begonnen</td><td style='background-color:" + _rotColor + "'>" + roteAnzahl + "</td>");            
            writer.Write("</tr>");

            writer.Write("</table>");

            writer.Write("</p>");
        }

        /// <summary>
        ///  Gibt die Aufgaben bestimmten Status zurück.
        /// </summary>
        private SPListItemCollection FindAufgabeByStatus(SPList aufgabenList, string status)
        {
            SPQuery query = new SPQuery();
            // The status text goes into a Choice equality condition, so only exact matches come
            // back; Render uses nothing but the collection's Count.
            query.Query = "<Where><Eq><FieldRef Name='Status'/><Value Type='Choice'>" + status + "</Value></Eq></Where>";
            SPListItemCollection items = aufgabenList.GetItems(query);
            return items;
        }
    }
}
