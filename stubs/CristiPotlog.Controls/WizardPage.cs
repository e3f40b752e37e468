// Stand-in for the CristiPotlog wizard control, which no package serves here: a small working
// wizard with the members that this project calls.
using System.Drawing;
using System.Windows.Forms;

namespace CristiPotlog.Controls
{
    public enum WizardPageStyle
    {
        /// <summary>A header with title, description and the wizard's HeaderImage.</summary>
        Standard,
        /// <summary>Title and description beside the wizard's WelcomeImage.</summary>
        Welcome,
        /// <summary>Like Welcome, for the last page.</summary>
        Finish
    }

    public class WizardPage : Panel
    {
        private const int HeaderHeight = 64;
        private const int WelcomeImageWidth = 164;

        public WizardPage()
        {
            BackColor = Color.White;
            Visible = false;
        }

        public string Title { get; set; }
        public string Description { get; set; }
        public WizardPageStyle Style { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Wizard wizard = Parent as Wizard;
            Graphics g = e.Graphics;
            if (Style == WizardPageStyle.Standard)
            {
                g.DrawLine(SystemPens.ControlDark, 0, HeaderHeight, Width, HeaderHeight);
                if (wizard != null && wizard.HeaderImage != null)
                {
                    g.DrawImage(wizard.HeaderImage, Width - 56, 8, 48, 48);
                }
                using (Font bold = new Font(Font, FontStyle.Bold))
                {
                    g.DrawString(Title, bold, Brushes.Black, 12, 10);
                }
                g.DrawString(Description, Font, Brushes.Black, new RectangleF(24, 30, Width - 90, HeaderHeight - 30));
            }
            else
            {
                if (wizard != null && wizard.WelcomeImage != null)
                {
                    g.DrawImage(wizard.WelcomeImage, 0, 0, WelcomeImageWidth, Height);
                }
                using (Font big = new Font(Font.FontFamily, 12, FontStyle.Bold))
                {
                    g.DrawString(Title, big, Brushes.Black, new RectangleF(WelcomeImageWidth + 12, 12, Width - WelcomeImageWidth - 24, 60));
                }
                g.DrawString(Description, Font, Brushes.Black, new RectangleF(WelcomeImageWidth + 12, 80, Width - WelcomeImageWidth - 24, Height - 92));
            }
        }
    }
}
