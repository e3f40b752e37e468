/*
 * Opens the wizard's MainForm on its own STA thread and works it as a user would. Controls are
 * found by name, and buttons by their text. The settings page is filled with the values from
 * SamplePortal.Params, then the tests check when Next is enabled, the valid marks next to each
 * field, and the colours of the generator's messages on the progress page.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using CristiPotlog.Controls;
using PortalGenerator;
using PortalGeneratorStandaloneUI.Forms;
using Xunit;

namespace CollabXT.Tests
{
    /// <summary>
    /// Drives MainForm under X (Xvfb) on an STA thread, as a user goes through the wizard.
    /// </summary>
    public class WizardTests
    {
        /// <summary>
        /// Windows Forms needs an STA thread. An exception thrown there would not fail the test, so
        /// it is kept and rethrown here with its original stack trace.
        /// </summary>
        private static void WithForm(Action<MainForm> body)
        {
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                MainForm form = new MainForm();
                try
                {
                    form.Show();
                    Application.DoEvents();
                    body(form);
                }
                catch (Exception e)
                {
                    error = e;
                }
                finally
                {
                    // A delegate built from the same form and method compares equal to the one the
                    // form subscribed, so this removes it from the static event. Otherwise a
                    // closed form would keep receiving later runs' messages.
                    Generator.LogMessageReceived -= (Generator.LogMessageReceivedHandler)Delegate.CreateDelegate(
                        typeof(Generator.LogMessageReceivedHandler), form, "UIListener_LogMessageReceived");
                    form.Close();
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        /// <summary>
        /// Searches all descendants. Single requires exactly one control with that name.
        /// </summary>
        private static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Depth-first search that returns the first button with that text, or null when none is
        /// found.
        /// </summary>
        private static Button Button(Control root, string text)
        {
            foreach (Control c in root.Controls)
            {
                if (c is Button && c.Text == text)
                    return (Button)c;
                Button found = Button(c, text);
                if (found != null)
                    return found;
            }
            return null;
        }

        private static bool Checked(Control root, string pictureBox)
        {
            // Only the top-left pixel is read. A green channel above 128 counts as the valid mark.
            return ((Bitmap)Find<PictureBox>(root, pictureBox).Image).GetPixel(0, 0).G > 128;
        }

        /// <summary>
        /// Welcome → Next → Projektdetails, filled with the samples.
        /// </summary>
        private static void FillSettings(MainForm form, string siteUrl)
        {
            Assert.True(Find<WizardPage>(form, "pageWelcome").Visible);
            Button(form, "Next >").PerformClick();
            // On the settings page, Next stays disabled until every value is valid.
            Assert.False(Button(form, "Next >").Enabled);

            ComboBox webApp = Find<ComboBox>(form, "m_comboBoxWebApp");
            // Choosing the web application fills the parent site list, in which "/" is the root
            // site.
            webApp.SelectedItem = "http://localhost";
            ComboBox parentSite = Find<ComboBox>(form, "m_comboBoxParentSite");
            Assert.Contains("/", parentSite.Items.Cast<string>());
            parentSite.SelectedItem = "/";

            GeneratorParams parms = SamplePortal.Params(siteUrl);
            Find<TextBox>(form, "m_textBoxProjectFile").Text = parms.VMXTFile;
            Find<TextBox>(form, "m_textBoxProjectPlan").Text = parms.VMXTProjektplanFile;
            Find<TextBox>(form, "m_textBoxProductTemplatesDir").Text = parms.TemplatesDirectory;
            // m_textBoxSiteName takes the URL segment, and m_textBoxPortalName takes the display
            // name.
            Find<TextBox>(form, "m_textBoxSiteName").Text = parms.SiteURL;
            Find<TextBox>(form, "m_textBoxPortalName").Text = parms.SiteName;
        }

        [Fact]
        public void SettingsEnableNextOnlyWhileAllAreValid()
        {
            WithForm(form =>
            {
                FillSettings(form, "wizard");
                Assert.True(Button(form, "Next >").Enabled);
                Assert.True(Checked(form, "pictureBoxParentSite"));
                Assert.True(Checked(form, "pictureBoxVorlagenDirectory"));

                // Emptying the site URL disables Next and clears only that field's mark.
                Find<TextBox>(form, "m_textBoxSiteName").Text = "";
                Assert.False(Button(form, "Next >").Enabled);
                Assert.False(Checked(form, "pictureBoxSitename"));
                Assert.True(Checked(form, "pictureBoxPortalname"));
            });
        }

        private static Color ColorOf(RichTextBox box, string line)
        {
            // Takes the first occurrence of the text and reads the colour of its selection.
            int start = box.Text.IndexOf(line, StringComparison.Ordinal);
            Assert.True(start >= 0, line);
            box.Select(start, line.Length);
            return box.SelectionColor;
        }

        [Fact]
        public void ProgressPageRunsTheGeneratorAndColoursItsLines()
        {
            WithForm(form =>
            {
                FillSettings(form, "wizardlauf");
                // The progress bar reads 100 as soon as the click returns, so the generator run
                // ends inside it.
                Button(form, "Next >").PerformClick();

                Assert.Equal(100, form.progressBar.Value);
                Assert.Equal(Color.Black, ColorOf(form.messagesBox, "Fertig!"));
                Assert.Equal(Color.DarkOrange, ColorOf(form.messagesBox, "Aktivität Kickoff vorbereiten nicht gefunden!"));

                // A second run into the same site fails, and its error shows red.
                Button(form, "< Back").PerformClick();
                // Only the display name changes. The URL stays the same, so the site already
                // exists and creation fails.
                Find<TextBox>(form, "m_textBoxPortalName").Text += " 2";
                Button(form, "Next >").PerformClick();
                Assert.Equal(Color.Red, ColorOf(form.messagesBox, "Fehler beim Anlegen der Hauptseite des Portals"));

                // Next on the progress page leads to the end of the wizard, where Finish is shown.
                Button(form, "Next >").PerformClick();
                Assert.True(Button(form, "Finish").Visible);
            });
        }
    }
}
