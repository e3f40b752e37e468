using PortalGeneratorStandaloneUI.Controls;

namespace PortalGeneratorStandaloneUI.Forms
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.wizard1 = new CristiPotlog.Controls.Wizard();
            this.pageSettings = new CristiPotlog.Controls.WizardPage();
            this.m_comboBoxWebApp = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBoxParentSite = new System.Windows.Forms.PictureBox();
            this.pictureBoxSitename = new System.Windows.Forms.PictureBox();
            this.pictureBoxPortalname = new System.Windows.Forms.PictureBox();
            this.pictureBoxVorlagenDirectory = new System.Windows.Forms.PictureBox();
            this.pictureBoxProjectplan = new System.Windows.Forms.PictureBox();
            this.pictureBoxProjectFile = new System.Windows.Forms.PictureBox();
            this.m_buttonBrowseProductTemplateDir = new System.Windows.Forms.Button();
            this.m_textBoxProductTemplatesDir = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.m_textBoxPortalName = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.m_textBoxSiteName = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.m_comboBoxParentSite = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.m_buttonBrowseProjectPlan = new System.Windows.Forms.Button();
            this.m_buttonBrowseProjectFile = new System.Windows.Forms.Button();
            this.m_textBoxProjectPlan = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.m_textBoxProjectFile = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.pageWelcome = new CristiPotlog.Controls.WizardPage();
            this.pageFinished = new CristiPotlog.Controls.WizardPage();
            this.pageProgress = new CristiPotlog.Controls.WizardPage();
            this.messagesBox = new System.Windows.Forms.RichTextBox();
            this.progressBar = new PortalGeneratorStandaloneUI.Controls.ProgressIndicator();
            this.wizard1.SuspendLayout();
            this.pageSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxParentSite)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSitename)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPortalname)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxVorlagenDirectory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxProjectplan)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxProjectFile)).BeginInit();
            this.pageProgress.SuspendLayout();
            this.SuspendLayout();
            // 
            // wizard1
            // 
            this.wizard1.Controls.Add(this.pageSettings);
            this.wizard1.Controls.Add(this.pageProgress);
            this.wizard1.Controls.Add(this.pageFinished);
            this.wizard1.Controls.Add(this.pageWelcome);
            this.wizard1.HeaderImage = PortalGeneratorStandaloneUI.Properties.Resources.collab_logo_square;
            this.wizard1.Location = new System.Drawing.Point(0, 0);
            this.wizard1.Name = "wizard1";
            this.wizard1.Pages.AddRange(new CristiPotlog.Controls.WizardPage[] {
            this.pageWelcome,
            this.pageSettings,
            this.pageProgress,
            this.pageFinished});
            this.wizard1.Size = new System.Drawing.Size(478, 345);
            this.wizard1.TabIndex = 0;
            this.wizard1.WelcomeImage = PortalGeneratorStandaloneUI.Properties.Resources.collab_logo_welcome;
            this.wizard1.AfterSwitchPages += new CristiPotlog.Controls.Wizard.AfterSwitchPagesEventHandler(this.wizard_AfterSwitchPages);
            // 
            // pageSettings
            // 
            this.pageSettings.Controls.Add(this.m_comboBoxWebApp);
            this.pageSettings.Controls.Add(this.label1);
            this.pageSettings.Controls.Add(this.pictureBoxParentSite);
            this.pageSettings.Controls.Add(this.pictureBoxSitename);
            this.pageSettings.Controls.Add(this.pictureBoxPortalname);
            this.pageSettings.Controls.Add(this.pictureBoxVorlagenDirectory);
            this.pageSettings.Controls.Add(this.pictureBoxProjectplan);
            this.pageSettings.Controls.Add(this.pictureBoxProjectFile);
            this.pageSettings.Controls.Add(this.m_buttonBrowseProductTemplateDir);
            this.pageSettings.Controls.Add(this.m_textBoxProductTemplatesDir);
            this.pageSettings.Controls.Add(this.label6);
            this.pageSettings.Controls.Add(this.m_textBoxPortalName);
            this.pageSettings.Controls.Add(this.label5);
            this.pageSettings.Controls.Add(this.m_textBoxSiteName);
            this.pageSettings.Controls.Add(this.label4);
            this.pageSettings.Controls.Add(this.m_comboBoxParentSite);
            this.pageSettings.Controls.Add(this.label3);
            this.pageSettings.Controls.Add(this.m_buttonBrowseProjectPlan);
            this.pageSettings.Controls.Add(this.m_buttonBrowseProjectFile);
            this.pageSettings.Controls.Add(this.m_textBoxProjectPlan);
            this.pageSettings.Controls.Add(this.label2);
            this.pageSettings.Controls.Add(this.m_textBoxProjectFile);
            this.pageSettings.Controls.Add(this.label7);
            this.pageSettings.Description = "Bitte geben Sie hier die Daten ihres Projekts ein.";
            this.pageSettings.Location = new System.Drawing.Point(0, 0);
            this.pageSettings.Name = "pageSettings";
            this.pageSettings.Size = new System.Drawing.Size(478, 297);
            this.pageSettings.TabIndex = 0;
            this.pageSettings.Title = "Projektdetails";
            // 
            // m_comboBoxWebApp
            // 
            this.m_comboBoxWebApp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxWebApp.FormattingEnabled = true;
            this.m_comboBoxWebApp.Location = new System.Drawing.Point(139, 184);
            this.m_comboBoxWebApp.Name = "m_comboBoxWebApp";
            this.m_comboBoxWebApp.Size = new System.Drawing.Size(208, 21);
            this.m_comboBoxWebApp.TabIndex = 10;
            this.m_comboBoxWebApp.SelectedIndexChanged += new System.EventHandler(this.WebAppChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 187);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(86, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Webanwendung";
            // 
            // pictureBoxParentSite
            // 
            this.pictureBoxParentSite.Image = global::PortalGeneratorStandaloneUI.Properties.Resources._24_em_cross;
            this.pictureBoxParentSite.Location = new System.Drawing.Point(451, 207);
            this.pictureBoxParentSite.Name = "pictureBoxParentSite";
            this.pictureBoxParentSite.Size = new System.Drawing.Size(24, 24);
            this.pictureBoxParentSite.TabIndex = 35;
            this.pictureBoxParentSite.TabStop = false;
            // 
            // pictureBoxSitename
            // 
            this.pictureBoxSitename.Image = global::PortalGeneratorStandaloneUI.Properties.Resources._24_em_cross;
            this.pictureBoxSitename.Location = new System.Drawing.Point(451, 233);
            this.pictureBoxSitename.Name = "pictureBoxSitename";
            this.pictureBoxSitename.Size = new System.Drawing.Size(24, 24);
            this.pictureBoxSitename.TabIndex = 34;
            this.pictureBoxSitename.TabStop = false;
            // 
            // pictureBoxPortalname
            // 
            this.pictureBoxPortalname.Image = global::PortalGeneratorStandaloneUI.Properties.Resources._24_em_cross;
            this.pictureBoxPortalname.Location = new System.Drawing.Point(451, 259);
            this.pictureBoxPortalname.Name = "pictureBoxPortalname";
            this.pictureBoxPortalname.Size = new System.Drawing.Size(24, 24);
            this.pictureBoxPortalname.TabIndex = 33;
            this.pictureBoxPortalname.TabStop = false;
            // 
            // pictureBoxVorlagenDirectory
            // 
            this.pictureBoxVorlagenDirectory.Image = global::PortalGeneratorStandaloneUI.Properties.Resources._24_em_cross;
            this.pictureBoxVorlagenDirectory.Location = new System.Drawing.Point(451, 128);
            this.pictureBoxVorlagenDirectory.Name = "pictureBoxVorlagenDirectory";
            this.pictureBoxVorlagenDirectory.Size = new System.Drawing.Size(24, 24);
            this.pictureBoxVorlagenDirectory.TabIndex = 32;
            this.pictureBoxVorlagenDirectory.TabStop = false;
            // 
            // pictureBoxProjectplan
            // 
            this.pictureBoxProjectplan.Image = global::PortalGeneratorStandaloneUI.Properties.Resources._24_em_cross;
            this.pictureBoxProjectplan.Location = new System.Drawing.Point(451, 99);
            this.pictureBoxProjectplan.Name = "pictureBoxProjectplan";
            this.pictureBoxProjectplan.Size = new System.Drawing.Size(24, 24);
            this.pictureBoxProjectplan.TabIndex = 31;
            this.pictureBoxProjectplan.TabStop = false;
            // 
            // pictureBoxProjectFile
            // 
            this.pictureBoxProjectFile.Image = global::PortalGeneratorStandaloneUI.Properties.Resources._24_em_cross;
            this.pictureBoxProjectFile.Location = new System.Drawing.Point(451, 70);
            this.pictureBoxProjectFile.Name = "pictureBoxProjectFile";
            this.pictureBoxProjectFile.Size = new System.Drawing.Size(24, 24);
            this.pictureBoxProjectFile.TabIndex = 30;
            this.pictureBoxProjectFile.TabStop = false;
            // 
            // m_buttonBrowseProductTemplateDir
            // 
            this.m_buttonBrowseProductTemplateDir.Location = new System.Drawing.Point(353, 128);
            this.m_buttonBrowseProductTemplateDir.Name = "m_buttonBrowseProductTemplateDir";
            this.m_buttonBrowseProductTemplateDir.Size = new System.Drawing.Size(92, 23);
            this.m_buttonBrowseProductTemplateDir.TabIndex = 8;
            this.m_buttonBrowseProductTemplateDir.Text = "Durchsuchen...";
            this.m_buttonBrowseProductTemplateDir.UseVisualStyleBackColor = true;
            this.m_buttonBrowseProductTemplateDir.Click += new System.EventHandler(this.m_buttonBrowseProductTemplateDir_Click);
            // 
            // m_textBoxProductTemplatesDir
            // 
            this.m_textBoxProductTemplatesDir.Location = new System.Drawing.Point(139, 132);
            this.m_textBoxProductTemplatesDir.Name = "m_textBoxProductTemplatesDir";
            this.m_textBoxProductTemplatesDir.Size = new System.Drawing.Size(208, 20);
            this.m_textBoxProductTemplatesDir.TabIndex = 7;
            this.m_textBoxProductTemplatesDir.TextChanged += new System.EventHandler(this.UserSettingsChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(10, 135);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(102, 13);
            this.label6.TabIndex = 6;
            this.label6.Text = "Vorlagenverzeichnis";
            // 
            // m_textBoxPortalName
            // 
            this.m_textBoxPortalName.Location = new System.Drawing.Point(139, 263);
            this.m_textBoxPortalName.Name = "m_textBoxPortalName";
            this.m_textBoxPortalName.Size = new System.Drawing.Size(208, 20);
            this.m_textBoxPortalName.TabIndex = 16;
            this.m_textBoxPortalName.TextChanged += new System.EventHandler(this.UserSettingsChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(10, 266);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(60, 13);
            this.label5.TabIndex = 15;
            this.label5.Text = "Portalname";
            // 
            // m_textBoxSiteName
            // 
            this.m_textBoxSiteName.Location = new System.Drawing.Point(139, 237);
            this.m_textBoxSiteName.Name = "m_textBoxSiteName";
            this.m_textBoxSiteName.Size = new System.Drawing.Size(208, 20);
            this.m_textBoxSiteName.TabIndex = 14;
            this.m_textBoxSiteName.TextChanged += new System.EventHandler(this.UserSettingsChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(10, 240);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(63, 13);
            this.label4.TabIndex = 13;
            this.label4.Text = "Seitenname";
            // 
            // m_comboBoxParentSite
            // 
            this.m_comboBoxParentSite.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxParentSite.FormattingEnabled = true;
            this.m_comboBoxParentSite.Location = new System.Drawing.Point(139, 210);
            this.m_comboBoxParentSite.Name = "m_comboBoxParentSite";
            this.m_comboBoxParentSite.Size = new System.Drawing.Size(208, 21);
            this.m_comboBoxParentSite.TabIndex = 12;
            this.m_comboBoxParentSite.SelectedIndexChanged += new System.EventHandler(this.UserSettingsChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 213);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(105, 13);
            this.label3.TabIndex = 11;
            this.label3.Text = "Übergeordnete Seite";
            // 
            // m_buttonBrowseProjectPlan
            // 
            this.m_buttonBrowseProjectPlan.Location = new System.Drawing.Point(353, 99);
            this.m_buttonBrowseProjectPlan.Name = "m_buttonBrowseProjectPlan";
            this.m_buttonBrowseProjectPlan.Size = new System.Drawing.Size(92, 23);
            this.m_buttonBrowseProjectPlan.TabIndex = 5;
            this.m_buttonBrowseProjectPlan.Text = "Durchsuchen...";
            this.m_buttonBrowseProjectPlan.UseVisualStyleBackColor = true;
            this.m_buttonBrowseProjectPlan.Click += new System.EventHandler(this.m_buttonBrowseProjectPlan_Click);
            // 
            // m_buttonBrowseProjectFile
            // 
            this.m_buttonBrowseProjectFile.Location = new System.Drawing.Point(353, 70);
            this.m_buttonBrowseProjectFile.Name = "m_buttonBrowseProjectFile";
            this.m_buttonBrowseProjectFile.Size = new System.Drawing.Size(92, 23);
            this.m_buttonBrowseProjectFile.TabIndex = 2;
            this.m_buttonBrowseProjectFile.Text = "Durchsuchen...";
            this.m_buttonBrowseProjectFile.UseVisualStyleBackColor = true;
            this.m_buttonBrowseProjectFile.Click += new System.EventHandler(this.m_buttonBrowseProjectFile_Click);
            // 
            // m_textBoxProjectPlan
            // 
            this.m_textBoxProjectPlan.Location = new System.Drawing.Point(139, 103);
            this.m_textBoxProjectPlan.Name = "m_textBoxProjectPlan";
            this.m_textBoxProjectPlan.Size = new System.Drawing.Size(208, 20);
            this.m_textBoxProjectPlan.TabIndex = 4;
            this.m_textBoxProjectPlan.TextChanged += new System.EventHandler(this.UserSettingsChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 106);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(90, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Projektplan (CSV)";
            // 
            // m_textBoxProjectFile
            // 
            this.m_textBoxProjectFile.Location = new System.Drawing.Point(139, 74);
            this.m_textBoxProjectFile.Name = "m_textBoxProjectFile";
            this.m_textBoxProjectFile.Size = new System.Drawing.Size(208, 20);
            this.m_textBoxProjectFile.TabIndex = 1;
            this.m_textBoxProjectFile.TextChanged += new System.EventHandler(this.UserSettingsChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(10, 77);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(94, 13);
            this.label7.TabIndex = 0;
            this.label7.Text = "Projektdatei (XML)";
            // 
            // pageWelcome
            // 
            this.pageWelcome.Description = "Dieser Assistent wird Sie durch die nötigen Schritte zur Erstellung eines V-Model" +
    "l XT Projektportals leiten.";
            this.pageWelcome.Location = new System.Drawing.Point(0, 0);
            this.pageWelcome.Name = "pageWelcome";
            this.pageWelcome.Size = new System.Drawing.Size(478, 297);
            this.pageWelcome.Style = CristiPotlog.Controls.WizardPageStyle.Welcome;
            this.pageWelcome.TabIndex = 10;
            this.pageWelcome.Title = "Willkommen zum CollabXT SharePoint Portal Generator";
            // 
            // pageFinished
            // 
            this.pageFinished.Description = "Die Erstellung des Projektportals wurde abgeschlossen. Die neue Seite befindet si" +
    "ch hier: http://portal.example";
            this.pageFinished.Location = new System.Drawing.Point(0, 0);
            this.pageFinished.Name = "pageFinished";
            this.pageFinished.Size = new System.Drawing.Size(478, 297);
            this.pageFinished.Style = CristiPotlog.Controls.WizardPageStyle.Finish;
            this.pageFinished.TabIndex = 13;
            this.pageFinished.Title = "Fertig";
            // 
            // pageProgress
            // 
            this.pageProgress.Controls.Add(this.messagesBox);
            this.pageProgress.Controls.Add(this.progressBar);
            this.pageProgress.Description = "Das Projektportal wird erstellt. Bitte haben Sie einen Moment Geduld.";
            this.pageProgress.Location = new System.Drawing.Point(0, 0);
            this.pageProgress.Name = "pageProgress";
            this.pageProgress.Size = new System.Drawing.Size(478, 297);
            this.pageProgress.TabIndex = 12;
            this.pageProgress.Title = "Fortschritt";
            // 
            // messagesBox
            // 
            this.messagesBox.Location = new System.Drawing.Point(12, 101);
            this.messagesBox.Name = "messagesBox";
            this.messagesBox.ReadOnly = true;
            this.messagesBox.Size = new System.Drawing.Size(454, 184);
            this.messagesBox.TabIndex = 1;
            this.messagesBox.Text = "";
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(12, 72);
            this.progressBar.Minimum = 1;
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(454, 23);
            this.progressBar.TabIndex = 0;
            this.progressBar.Value = 1;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(478, 345);
            this.Controls.Add(this.wizard1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.Text = "CollabXT Portal Generator";
            this.wizard1.ResumeLayout(false);
            this.pageSettings.ResumeLayout(false);
            this.pageSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxParentSite)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSitename)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPortalname)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxVorlagenDirectory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxProjectplan)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxProjectFile)).EndInit();
            this.pageProgress.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private CristiPotlog.Controls.Wizard wizard1;
        private CristiPotlog.Controls.WizardPage pageWelcome;
        private CristiPotlog.Controls.WizardPage pageSettings;
        private System.Windows.Forms.Button m_buttonBrowseProductTemplateDir;
        private System.Windows.Forms.TextBox m_textBoxProductTemplatesDir;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox m_textBoxPortalName;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox m_textBoxSiteName;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox m_comboBoxParentSite;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button m_buttonBrowseProjectPlan;
        private System.Windows.Forms.Button m_buttonBrowseProjectFile;
        private System.Windows.Forms.TextBox m_textBoxProjectPlan;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox m_textBoxProjectFile;
        private System.Windows.Forms.Label label7;
        private CristiPotlog.Controls.WizardPage pageFinished;
        private CristiPotlog.Controls.WizardPage pageProgress;
        public System.Windows.Forms.RichTextBox messagesBox;
        public PortalGeneratorStandaloneUI.Controls.ProgressIndicator progressBar;
        private System.Windows.Forms.PictureBox pictureBoxParentSite;
        private System.Windows.Forms.PictureBox pictureBoxSitename;
        private System.Windows.Forms.PictureBox pictureBoxPortalname;
        private System.Windows.Forms.PictureBox pictureBoxVorlagenDirectory;
        private System.Windows.Forms.PictureBox pictureBoxProjectplan;
        private System.Windows.Forms.PictureBox pictureBoxProjectFile;
        private System.Windows.Forms.ComboBox m_comboBoxWebApp;
        private System.Windows.Forms.Label label1;
    }
}
