/*
 * Generates a fresh portal per test under its own site URL and sets list values to build the case.
 * It then renders a web part with Program.RenderPart against the portal's default page and checks
 * the HTML as text.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.UI.WebControls.WebParts;
using CollabXTWebParts;
using Microsoft.SharePoint;
using WebPartHost;
using Xunit;

namespace CollabXT.Tests
{
    /// <summary>
    /// Each part rendered on a portal generated from the samples, as the example host does it.
    /// </summary>
    public class WebPartTests
    {
        private static SPWeb Portal(string siteUrl)
        {
            SamplePortal run = new SamplePortal(siteUrl).Run();
            return new SPSite(run.Parms.FullSiteURL).OpenWeb();
        }

        /// <summary>
        /// RenderPart receives the portal's default.aspx URL together with the part.
        /// </summary>
        private static string Render(SPWeb web, WebPart part)
        {
            return Program.RenderPart(part, web.Url + "/default.aspx");
        }

        /// <summary>
        /// T is not constrained to WebPart, hence the Cast. Single fails if the page holds none or
        /// several parts of that type.
        /// </summary>
        private static WebPart OnPage<T>(SPWeb web)
        {
            return web.GetLimitedWebPartManager("default.aspx", PersonalizationScope.Shared).WebParts.OfType<T>().Cast<WebPart>().Single();
        }

        [Fact]
        public void ProjektplanShowsEachMilestoneOverItsPredecessorTasks()
        {
            SPWeb web = Portal("wp-plan");
            // Completing the first task should give it a green cell.
            web.Lists["Aufgaben"].Items[0]["Status"] = "Abgeschlossen";

            string html = Render(web, OnPage<ProjektplanWebPart>(web));

            // The expected date is formatted with ToLongDateString, like the output, so the check
            // holds under any culture.
            string task = "<td style=' width:10px; background-color:green;'>&nbsp;</td><td><a href='http://localhost/wp-plan/Lists/Aufgaben/DispForm.aspx?ID=1'>Projekthandbuch erstellen</a></td><td>"
                + new DateTime(2027, 1, 15).ToLongDateString() + "</td>";
            Assert.Contains(task, html);
            // Milestones appear in plan order, each as a heading over a table of its predecessor
            // tasks.
            Assert.StartsWith("<strong>Projekt definiert</strong><br><table", html);
            int second = html.IndexOf("<strong>Projekt abgeschlossen</strong>", StringComparison.Ordinal);
            Assert.True(html.IndexOf("QS-Handbuch erstellen", StringComparison.Ordinal) < second);
            // QS-Handbuch erstellen falls under the first milestone and Kickoff vorbereiten under
            // the second, as Vorgaenger in the plan lists them.
            Assert.True(html.IndexOf("Kickoff vorbereiten", StringComparison.Ordinal) > second);
            Assert.Contains("background-color:red;'>&nbsp;</td><td><a href='http://localhost/wp-plan/Lists/Aufgaben/DispForm.aspx?ID=5'>Projektstatus berichten</a>", html);
        }

        [Fact]
        public void ProjektplanShowsAMilestoneWithoutPredecessorsByNameOnly()
        {
            SPWeb web = Portal("wp-ohnevorgaenger");
            // Row 4 is the first milestone. Without predecessors it has no table, so the second
            // heading follows it directly.
            web.Lists["Projektplan"].Items[4]["Vorgaenger"] = null;

            string html = Render(web, OnPage<ProjektplanWebPart>(web));

            Assert.StartsWith("<strong>Projekt definiert</strong><br><strong>Projekt abgeschlossen</strong><br><table", html);
        }

        [Fact]
        public void ProjektplanPrintsTheExceptionForATaskWithoutDueDate()
        {
            SPWeb web = Portal("wp-ohnedatum");
            // The second task loses its due date, and rendering its row throws a
            // NullReferenceException.
            web.Lists["Aufgaben"].Items[1]["Fälligkeitsdatum"] = null;

            string html = Render(web, OnPage<ProjektplanWebPart>(web));

            // The exception text and stack trace are written into the row, and rendering stops
            // there, so the second milestone never appears.
            Assert.Contains("Projekt planen</a></td><td><strong>Object reference not set to an instance of an object", html);
            Assert.Contains("at CollabXTWebParts.ProjektplanWebPart.Render", html);
            Assert.DoesNotContain("Projekt abgeschlossen", html);
        }

        [Fact]
        public void OverviewCountsTheTasksByStatusIntoTheBar()
        {
            SPWeb web = Portal("wp-ueberblick");
            SPList aufgaben = web.Lists["Aufgaben"];
            aufgaben.Items[0]["Status"] = "Abgeschlossen";
            aufgaben.Items[1]["Status"] = "In Bearbeitung";
            aufgaben.Items[2]["Status"] = "Zurückgestellt";
            // The fifth task keeps no status of its own.
            aufgaben.Items[3]["Status"] = "Wartet auf jemand anderen";

            string html = Render(web, OnPage<ProjektOverviewWebPart>(web));

            // With five tasks, one done gives 20% and a 40px green segment, so each task takes
            // 40px of a 200px bar. Two in progress give 80px of orange from 40px, and two not
            // started give 80px of red from 120px. The four set statuses plus the unset one split
            // 1, 2, 2 across these groups.
            Assert.Contains("Aufgaben abgeschlossen: 20% ", html);
            Assert.Contains("background-color:green; z-index:1; width: 40px; position:absolute; left:0px;", html);
            Assert.Contains("background-color:orange; z-index:1; width: 80px; position:absolute; left:40px;", html);
            Assert.Contains("background-color:red; z-index:1; width: 80px; position:absolute; left:120px;", html);
            Assert.Contains("<td>Abgeschlossen</td><td style='background-color:green'>1</td>", html);
            Assert.Contains("<td>in Bearbeitung</td><td style='background-color:orange'>2</td>", html);
            Assert.Contains("<td>Nicht Begonnen</td><td style='background-color:red'>2</td>", html);
        }

        [Fact]
        public void EntscheidungspunkteListsTheProductsOfEachDecisionPoint()
        {
            SPWeb web = Portal("wp-ep");
            // Only the QS-Handbuch is marked finished, so it gets the green light and the
            // Projekthandbuch the red one.
            new SPSite(web.Url + "/Qualitaetssicherung").OpenWeb().Lists["Produktbibliothek"].Items[0]["Bearbeitungszustand"] = "Fertig gestellt";

            string html = Render(web, new EntscheidungspunkteWebPart());

            // Cuts the HTML before the second heading, so the checks below apply only to the
            // "Projekt genehmigt" section.
            string genehmigt = html.Substring(0, html.IndexOf("<strong>Projekt definiert</strong>", StringComparison.Ordinal));
            Assert.StartsWith("<strong>Projekt genehmigt</strong>", genehmigt);
            Assert.Contains("<td><img height='12' src='http://localhost/wp-ep/VMXTBilder/ampel_rot.jpg'></td><td><a href='http://localhost/wp-ep/PlanungundSteuerung/Produktbibliothek/Forms/DispForm.aspx?ID=1'>Projekthandbuch.rtf</a></td>", genehmigt);
            Assert.Contains("<td><img height='12' src='http://localhost/wp-ep/VMXTBilder/ampel_gruen.jpg'></td><td><a href='http://localhost/wp-ep/Qualitaetssicherung/Produktbibliothek/Forms/DispForm.aspx?ID=1'>QS-Handbuch.rtf</a></td>", genehmigt);
            Assert.DoesNotContain("Kein", html);
            // The Pruefprotokoll belongs to "Kein", which is left out.
            Assert.DoesNotContain("Pruefprotokoll", html);
        }

        [Fact]
        public void ChartWritesItsImageWithThreeBarSeries()
        {
            SPWeb web = Portal("wp-chart");
            // The chart is saved relative to the current directory, so the test moves into a new
            // temporary folder. Tests do not run in parallel, and the directory is restored in
            // finally because it is process-wide.
            string folder = Path.Combine(Path.GetTempPath(), "collabxt-chart-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string before = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(folder);
            try
            {
                string html = Render(web, new ZedGraphWebPart());

                // The image tag comes first in the output, and the group captures the file name
                // for opening the saved PNG.
                Match img = Regex.Match(html, "^<img src='\\./(zedgraph_\\w+\\.png)'");
                Assert.True(img.Success, html);
                using (Bitmap chart = new Bitmap(Path.Combine(folder, img.Groups[1].Value)))
                {
                    // Scans every pixel. The thresholds are loose so that shaded pixels of each
                    // bar colour still count.
                    Func<Func<Color, bool>, bool> any = wanted =>
                        Enumerable.Range(0, chart.Width).Any(x => Enumerable.Range(0, chart.Height).Any(y => wanted(chart.GetPixel(x, y))));
                    Assert.True(any(c => c.B > 200 && c.R < 60 && c.G < 60), "blue bars");
                    Assert.True(any(c => c.R > 200 && c.G < 60 && c.B < 60), "red bars");
                    Assert.True(any(c => c.G > 100 && c.R < 60 && c.B < 60), "green bars");
                }
            }
            finally
            {
                Directory.SetCurrentDirectory(before);
            }
        }
    }
}
