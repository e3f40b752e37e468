/*
 * Runs a four-page wizard that collects the settings for a SharePoint project portal, checks them
 * as they are typed, and then starts the generator. The constructor creates the shared
 * GeneratorParams and subscribes to Generator log events, which are appended in colour to the
 * message box. Entering the settings page fills the web-application combo with site collection
 * URLs from the farm, and choosing one fills the parent-site combo with that collection's webs.
 * Edits to the text boxes or the parent-site selection call UserSettingsChanged, which copies
 * every field into _parms, swaps the check or cross icons and enables Next only when
 * _parms.IsValid. Entering the progress page runs Generator.Run on the UI thread, then re-enables
 * Next.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PortalGeneratorStandaloneUI.Controls;
using System.Runtime.InteropServices;
using PortalGenerator;


using CristiPotlog.Controls;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint;
using System.Reflection;

namespace PortalGeneratorStandaloneUI.Forms
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Win32 SendMessage, used only by ScrollTextBoxEnd to send a scroll message to the rich
        /// text box window.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, UInt32 Msg,
                                          IntPtr wParam, IntPtr lParam);
        /// <summary>
        /// Parameter object that UserSettingsChanged fills and that is passed to Generator.Run; its
        /// Is...Valid properties drive the icons and the Next button.
        /// </summary>
        private GeneratorParams _parms;
        /// <summary>
        /// Monospaced font, so padding each message to 50 characters keeps lines the same width.
        /// </summary>
        private readonly Font _messageFont = new Font("Courier New", 8);

        public MainForm()
        {
            // Created before InitializeComponent so it exists before any handler that reads it is
            // wired up.
            _parms = new GeneratorParams();

            InitializeComponent();

            // Register UI listener
            Generator.LogMessageReceived += new Generator.LogMessageReceivedHandler(UIListener_LogMessageReceived);

            // Set form title 
            this.Text = "CollabXT Portal Generator " + Assembly.GetExecutingAssembly().GetName().Version.ToString(); 
        }

        /// <summary>
        /// Keeps the newest log line visible by scrolling the box to its bottom after each append.
        /// </summary>
        private void ScrollTextBoxEnd(RichTextBox tb)
        {
            // WM_VSCROLL with wParam SB_BOTTOM scrolls to the end; lParam is zero because no
            // separate scroll-bar control is involved.
            const int WM_VSCROLL = 277;
            const int SB_BOTTOM = 7;
            IntPtr ptrWparam = new IntPtr(SB_BOTTOM);
            IntPtr ptrLparam = IntPtr.Zero;
            SendMessage(tb.Handle, WM_VSCROLL, ptrWparam, ptrLparam);
        }

        /// <summary>
        /// Category is matched by substring, so a category containing the error string is red even
        /// if it also contains the warning string; anything else stays black.
        /// </summary>
        private void UIListener_LogMessageReceived(string message, string category)
        {
            // Message color
            Color color = Color.Black;

            // Set message color
            if (category.Contains(Category.Error))
                color = Color.Red;

            else if (category.Contains(Category.Warning))
                color = Color.DarkOrange;

            // Align message
            while (message.Length < 50)
            {
                // Pads short messages: a 12-character message gets 38 spaces to reach 50, while
                // messages of 50 or more characters are left unchanged.
                message += " ";
            }

            // Print to UI
            messagesBox.SelectionFont = _messageFont;
            // Setting the selection font and colour before SelectedText makes the inserted text
            // take that style.
            messagesBox.SelectionColor = color;
            messagesBox.SelectedText = message + "\n";

            // Scroll to end
            ScrollTextBoxEnd(messagesBox);

            // Process message queue
            Application.DoEvents();
        }

        /// <summary>
        /// Runs after every page switch; only the settings and progress pages need any action.
        /// </summary>
        private void wizard_AfterSwitchPages(object sender, Wizard.AfterSwitchPagesEventArgs e)
        {
            // get new page 
            WizardPage page = wizard1.Pages[e.NewIndex];

            // Page Settings
            if (page == pageSettings)
            {
                // Prevent user from continuing until the settings are valid
                wizard1.NextEnabled = false;


                // Populate web apps 
                foreach (SPWebApplication webApp in SPWebService.ContentService.WebApplications)
                {
                    // Each SPSite from the collection is disposed once its URL has been read.
                    foreach (SPSite site in webApp.Sites)
                    {
                        // The settings page can be entered more than once, so this check keeps
                        // URLs from being added twice.
                        if (!m_comboBoxWebApp.Items.Contains(site.Url))
                            m_comboBoxWebApp.Items.Add(site.Url);
                        site.Dispose();
                    }
                }
            }
            // Page Progress 
            else if (page == pageProgress)
            {
                // Prevent user from jumping ahead
                wizard1.NextEnabled = false;

                // Execute
                Generator.Run(_parms, progressBar);

                // Allow continue
                wizard1.NextEnabled = true;
            }
        }

        /// <summary>
        /// Recomputes all parameters from the controls on every change rather than only the one
        /// that fired, so validity always reflects the whole form.
        /// </summary>
        private void UserSettingsChanged(object sender, EventArgs e)
        {
            try
            {
                // Opens the chosen site collection and the selected server-relative web; an empty
                // or invalid selection throws and falls into the catch below.
                SPSite s = new SPSite(m_comboBoxWebApp.Text);

                SPWeb ws = s.OpenWeb(m_comboBoxParentSite.Text);

                // Stores the web's absolute URL, combining the collection URL with the relative
                // path chosen in the combo.
                _parms.ParentSiteURL = ws.Url; 
                ws.Dispose();
                s.Dispose();

                                   // Update validness indicator
                if (_parms.IsParentSiteURLValid)
                    pictureBoxParentSite.Image = Properties.Resources._24_em_check;
                else
                    pictureBoxParentSite.Image = Properties.Resources._24_em_cross;
            }
            catch (Exception)
            {

                // An empty URL marks the parent site as unset, so its validity check and IsValid
                // fail.
                _parms.ParentSiteURL = "";
                pictureBoxParentSite.Image = Properties.Resources._24_em_cross;
            }
          

            // Sitename
            _parms.SiteURL = m_textBoxSiteName.Text;

            // Update validness indicator
            if (_parms.IsSiteURLValid)
                pictureBoxSitename.Image = Properties.Resources._24_em_check;
            else
                pictureBoxSitename.Image = Properties.Resources._24_em_cross;


            // Portalname
            _parms.SiteName = m_textBoxPortalName.Text;

            // Update validness indicator
            if (_parms.IsSiteNameValid)
                pictureBoxPortalname.Image = Properties.Resources._24_em_check;
            else
                pictureBoxPortalname.Image = Properties.Resources._24_em_cross;


            // Projektdatei
            _parms.VMXTFile= m_textBoxProjectFile.Text;

            // Update validness indicator
            if (_parms.IsVMXTFileValid)
                pictureBoxProjectFile.Image = Properties.Resources._24_em_check;
            else
                pictureBoxProjectFile.Image = Properties.Resources._24_em_cross;


            // Projektplan
            _parms.VMXTProjektplanFile = m_textBoxProjectPlan.Text;

            // Update validness indicator
            if (_parms.IsVMXTProjectPlanFileValid)
                pictureBoxProjectplan.Image = Properties.Resources._24_em_check;
            else
                pictureBoxProjectplan.Image = Properties.Resources._24_em_cross;


                 // Vorlagenverzeichnis
            _parms.TemplatesDirectory = m_textBoxProductTemplatesDir.Text;

            // Update validness indicator
            if (_parms.IsTemplatesDirectoryValid)
                pictureBoxVorlagenDirectory.Image = Properties.Resources._24_em_check; 
            else
                pictureBoxVorlagenDirectory.Image = Properties.Resources._24_em_cross;


            // Wizard navigation
            wizard1.NextEnabled = _parms.IsValid;
            
        }

        private void m_buttonBrowseProjectFile_Click(object sender, EventArgs e)
        {
            // Open FileDialog
            FileDialog fd = new OpenFileDialog();
            // FilterIndex is 1-based, so index 1 preselects the XML filter; setting the text box
            // afterwards raises TextChanged and revalidates.
            fd.Filter = "XML Dateien (*.xml)|*.xml|Alle Dateien (*.*)|*.*";
            fd.FilterIndex = 1;

            // Check result
            if (fd.ShowDialog() == DialogResult.OK)
            {
                // Set file name in UI
                m_textBoxProjectFile.Text = fd.FileName;
            }
        }

        private void m_buttonBrowseProjectPlan_Click(object sender, EventArgs e)
        {
            // Open FileDialog
            FileDialog fd = new OpenFileDialog();
            // Same pattern for the CSV project plan; the chosen path reaches _parms through the
            // text box's TextChanged handler.
            fd.Filter = "Comma Separated Values (*.csv)|*.csv|Alle Dateien (*.*)|*.*";
            fd.FilterIndex = 1;

            // Check result
            if (fd.ShowDialog() == DialogResult.OK)
            {
                // Set file name in UI
                m_textBoxProjectPlan.Text = fd.FileName;
            }
        }

        /// <summary>
        /// The selected folder is written to the text box, whose TextChanged handler revalidates
        /// the form.
        /// </summary>
        private void m_buttonBrowseProductTemplateDir_Click(object sender, EventArgs e)
        {
            // Open FolderBrowserDialog
            FolderBrowserDialog fbd = new FolderBrowserDialog(); 
         
            // Check result
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                // Set directory string in UI
                m_textBoxProductTemplatesDir.Text = fbd.SelectedPath;
            }
        }

        /// <summary>
        /// Rebuilds the parent-site list for the chosen site collection; it does not update _parms
        /// itself, which happens once a parent site is selected.
        /// </summary>
        private void WebAppChanged(object sender, EventArgs e)
        {

            // Populate parent sites.
            m_comboBoxParentSite.Items.Clear();

            SPSite s = new SPSite(m_comboBoxWebApp.Text);

            foreach (SPWeb w in s.AllWebs)
            {
                m_comboBoxParentSite.Items.Add(w.ServerRelativeUrl);
                // Each SPWeb returned by AllWebs is disposed right after its relative URL is read.
                w.Dispose();
            }
            s.Dispose();
        }
    }
}
