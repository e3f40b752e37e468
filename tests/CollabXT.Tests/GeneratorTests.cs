/*
 * Runs the portal generator on the sample files through SamplePortal, then reads the result back
 * through the SharePoint object model: site fields, lists, items, sub-sites and web parts. The
 * other tests cover the error paths and GeneratorParams validation. Each test uses its own site
 * URL so that runs in the shared farm do not meet, except the test that reuses one on purpose.
 */
using System;
using System.IO;
using System.Linq;
using System.Web.UI.WebControls.WebParts;
using CollabXTWebParts;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebPartPages;
using PortalGenerator;
using Xunit;

namespace CollabXT.Tests
{
    public class GeneratorTests
    {
        /// <summary>
        /// Convert.ToString turns a missing value into "", which is why empty entries appear in the
        /// expected columns, as with the milestone rows of Aktivitaet.
        /// </summary>
        private static string[] Column(SPList list, string field)
        {
            return list.Items.Select(i => Convert.ToString(i[field])).ToArray();
        }

        [Fact]
        public void RunBuildsThePortalFromTheSamples()
        {
            // Run returns the same SamplePortal, so its progress values and log lines can be read
            // afterwards.
            SamplePortal run = new SamplePortal("portal").Run();
            SPWeb web = new SPSite(run.Parms.FullSiteURL).OpenWeb();
            string url = "http://localhost/portal";

            Assert.Equal(100, run.Progress.Last());
            Assert.Equal(url, web.Url);
            Assert.Equal("Projektportal portal", web.Title);
            // Each log line is [message, category]. The samples name an activity the definition
            // lacks, which must give only a warning, and the run must still reach 100.
            Assert.DoesNotContain(run.Lines, l => l[1] == "Error");
            Assert.Contains(new[] { "Aktivität Kickoff vorbereiten nicht gefunden!", "Warning" }, run.Lines);

            SPFieldChoice zustand = (SPFieldChoice)web.Fields["Bearbeitungszustand"];
            Assert.Equal("Nicht begonnen", zustand.DefaultValue);
            Assert.Equal(5, zustand.Choices.Count);

            // "Kein" comes last and is the decision point that products without one refer to, as
            // in "4;#Kein" below.
            Assert.Equal(new[] { "Projekt genehmigt", "Projekt definiert", "Projekt abgeschlossen", "Kein" }, Column(web.Lists["Entscheidungspunkte"], "Titel"));

            SPList ablauf = web.Lists["Ablaufentscheidungspunkte"];
            Assert.Equal(new[] { "Projektstart", "Projektdefinition", "Projektende" }, Column(ablauf, "Titel"));
            // Lookup values have the form "ID;#Title", and the IDs follow the order of
            // Entscheidungspunkte.
            Assert.Equal(new[] { "1;#Projekt genehmigt", "2;#Projekt definiert", "3;#Projekt abgeschlossen" }, Column(ablauf, "Entscheidungspunkt"));
            // Each successor is enclosed by ";#". The last step has none and is left with a bare
            // ";#".
            Assert.Equal(new[] { ";#Projektdefinition;#Projektende;#", ";#Projektende;#", ";#" }, Column(ablauf, "Nachfolger"));

            // One sub-site per product group, its templates in Produktbibliothek.
            Assert.Equal(new[] { "Planung und Steuerung", "Qualitätssicherung" }, web.Webs.Select(w => w.Title).ToArray());
            // The sub-site URL is the title without spaces and with ä written as ae, so
            // "Qualitätssicherung" becomes "Qualitaetssicherung".
            SPWeb qs = new SPSite(url + "/Qualitaetssicherung").OpenWeb();
            SPList bibliothek = qs.Lists["Produktbibliothek"];
            Assert.Equal(new[] { "QS-Handbuch.rtf", "Pruefprotokoll.rtf" }, Column(bibliothek, "Name"));
            Assert.Equal(new[] { "1;#Projekt genehmigt", "4;#Kein" }, Column(bibliothek, "Entscheidungspunkt"));
            Assert.Equal(new[] { "Nicht begonnen", "Nicht begonnen" }, Column(bibliothek, "Bearbeitungszustand"));
            // Single also checks that the description part is the only web part on the sub-site
            // page.
            ContentEditorWebPart beschreibung = (ContentEditorWebPart)qs.GetLimitedWebPartManager("default.aspx", PersonalizationScope.Shared).WebParts.Single();
            Assert.Equal("Produkte zur Sicherung der Qualität.", beschreibung.Content.InnerText);

            // The Projekthandbuch leads to Projektplan and QS-Handbuch.
            Assert.Equal(new[]
            {
                url + "/PlanungundSteuerung/Produktbibliothek/Forms/DispForm.aspx?ID=2, Projektplan",
                url + "/Qualitaetssicherung/Produktbibliothek/Forms/DispForm.aspx?ID=1, QS-Handbuch"
            }, Column(web.Lists["Hyperlinks"], "URL"));

            SPList aufgaben = web.Lists["Aufgaben"];
            Assert.Equal(new[] { "Projekthandbuch erstellen", "Projekt planen", "QS-Handbuch erstellen", "Kickoff vorbereiten", "Projektstatus berichten" }, Column(aufgaben, "Titel"));
            // Items[1] is "Projekt planen", the second row of the task titles above.
            SPListItem planen = aufgaben.Items[1];
            Assert.Equal(new DateTime(2027, 1, 18), planen["Anfangsdatum"]);
            Assert.Equal(new DateTime(2027, 1, 29), planen["Fälligkeitsdatum"]);
            Assert.Equal("Der Projektplan legt Termine und Aufgaben fest.", planen["Beschreibung"]);
            Assert.Equal(url + "/PlanungundSteuerung/Produktbibliothek/Forms/DispForm.aspx?ID=2, Projektplan", planen["Produkt"]);

            SPList plan = web.Lists["Projektplan"];
            // Rows 4 and 6 are the milestones. They have no Aktivitaet, which Column reads as "".
            Assert.Equal(new[] { "False", "False", "False", "False", "True", "False", "True" }, Column(plan, "Meilenstein"));
            Assert.Equal(new[] { "1;#Projekthandbuch erstellen", "2;#Projekt planen", "3;#QS-Handbuch erstellen", "4;#Kickoff vorbereiten", "", "5;#Projektstatus berichten", "" }, Column(plan, "Aktivitaet"));
            Assert.Equal(";#1;#2;#3;#", plan.Items[4]["Vorgaenger"]);
            // Vorgaenger holds Projektplan row IDs, not task IDs. The last milestone's 4 and 6
            // match the Kickoff vorbereiten and Projektstatus berichten rows, whose tasks are 4
            // and 5.
            Assert.Equal(";#4;#6;#", plan.Items[6]["Vorgaenger"]);

            WebPart[] parts = web.GetLimitedWebPartManager("default.aspx", PersonalizationScope.Shared).WebParts.ToArray();
            // Both the type and the order of the two parts on the main page are fixed.
            Assert.Equal(new[] { typeof(ProjektplanWebPart), typeof(ProjektOverviewWebPart) }, parts.Select(p => p.GetType()).ToArray());
            Assert.Equal(new[] { "Projektplan Überblick", "Projekt im Überblick" }, parts.Select(p => p.Title).ToArray());
        }

        [Fact]
        public void UnreadablePlanLogsAnErrorAndCreatesNoSite()
        {
            SamplePortal run = new SamplePortal("ohneplan");
            // The plan file is changed before Run and points to a file that does not exist.
            run.Parms.VMXTProjektplanFile = Path.Combine(SamplePortal.Samples, "fehlt.csv");
            run.Run();

            Assert.Equal("Error", run.Lines.Last()[1]);
            Assert.StartsWith("Fehler beim Einlesen der V-Modell XT Definition", run.Lines.Last()[0]);
            // The definition is read before any site is created, so progress never reaches 10. The
            // portal URL still opens only to the parent web.
            Assert.DoesNotContain(10, run.Progress);
            Assert.Equal("http://localhost", new SPSite(run.Parms.FullSiteURL).OpenWeb().Url);
        }

        [Fact]
        public void ExistingSiteLogsAnErrorAndBuildsNothingMore()
        {
            // The first run creates the site. The second, with the same URL, must fail when
            // creating the main page.
            new SamplePortal("zweimal").Run();
            SamplePortal second = new SamplePortal("zweimal").Run();

            Assert.Equal("Error", second.Lines.Last()[1]);
            Assert.StartsWith("Fehler beim Anlegen der Hauptseite des Portals", second.Lines.Last()[0]);
            // Progress stops at 10, the step at which the main site is created, and nothing later
            // is reported.
            Assert.Equal(10, second.Progress.Last());
        }

        [Fact]
        public void ParamsJudgeEachValue()
        {
            // The sample values are valid, and FullSiteURL joins the parent URL and the site URL
            // with "/".
            GeneratorParams parms = SamplePortal.Params("regeln");
            Assert.True(parms.IsValid);
            Assert.Equal("http://localhost/regeln", parms.FullSiteURL);

            parms.ParentSiteURL = "http://localhost/nichtda";
            Assert.False(parms.IsParentSiteURLValid);
            // A parent on another host is rejected as well as a path that does not exist, and
            // either one makes IsValid false.
            parms.ParentSiteURL = "http://anderswo";
            Assert.False(parms.IsParentSiteURLValid);
            Assert.False(parms.IsValid);

            // The rejected site URLs: empty, one with a space, one with a slash, and one with a
            // non-ASCII letter.
            foreach (string bad in new[] { "", "mein portal", "a/b", "Prüfung" })
            {
                parms.SiteURL = bad;
                Assert.False(parms.IsSiteURLValid, bad);
            }
            parms.SiteName = " ";
            Assert.False(parms.IsSiteNameValid);
            // A directory is rejected where a file is expected, and at 193 a file where a
            // directory is expected.
            parms.VMXTFile = SamplePortal.Samples;
            Assert.False(parms.IsVMXTFileValid);
            parms.VMXTProjektplanFile = Path.Combine(SamplePortal.Samples, "fehlt.csv");
            Assert.False(parms.IsVMXTProjectPlanFileValid);
            parms.TemplatesDirectory = parms.VMXTProjektplanFile;
            Assert.False(parms.IsTemplatesDirectoryValid);
        }
    }
}
