// Stand-in for the CristiPotlog wizard control, which no package serves here: a small working
// wizard with the members that this project calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CristiPotlog.Controls
{
    /// <summary>
    /// Shows one of its Pages at a time above a bar of Back, Next, Cancel and, on the last page,
    /// Finish buttons. It starts on the first page; Cancel and Finish close the form.
    /// </summary>
    public class Wizard : Control
    {
        public class AfterSwitchPagesEventArgs : EventArgs
        {
            public AfterSwitchPagesEventArgs(int newIndex)
            {
                NewIndex = newIndex;
            }

            /// <summary>The index of the page now shown.</summary>
            public int NewIndex { get; private set; }
        }

        public delegate void AfterSwitchPagesEventHandler(object sender, AfterSwitchPagesEventArgs e);

        public event AfterSwitchPagesEventHandler AfterSwitchPages;

        private readonly Button _back = new Button();
        private readonly Button _next = new Button();
        private readonly Button _finish = new Button();
        private readonly Button _cancel = new Button();
        private int _selectedIndex = -1;

        public Wizard()
        {
            Pages = new List<WizardPage>();
            Panel bar = new Panel();
            bar.Dock = DockStyle.Bottom;
            bar.Height = 48;
            AddButton(bar, _back, "< Back", 150, delegate { SwitchTo(_selectedIndex - 1); });
            AddButton(bar, _next, "Next >", 228, delegate { SwitchTo(_selectedIndex + 1); });
            AddButton(bar, _finish, "Finish", 228, delegate { FindForm().Close(); });
            AddButton(bar, _cancel, "Cancel", 318, delegate { FindForm().Close(); });
            Controls.Add(bar);
        }

        private static void AddButton(Panel bar, Button button, string text, int left, EventHandler click)
        {
            button.Text = text;
            button.Size = new Size(75, 23);
            button.Location = new Point(left, 12);
            button.Click += click;
            bar.Controls.Add(button);
        }

        public List<WizardPage> Pages { get; private set; }
        /// <summary>Shown at the right of a standard page's header.</summary>
        public Image HeaderImage { get; set; }
        /// <summary>Shown at the left of a welcome or finish page.</summary>
        public Image WelcomeImage { get; set; }

        public bool NextEnabled
        {
            get { return _next.Enabled; }
            set { _next.Enabled = value; }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (_selectedIndex < 0 && Pages.Count > 0)
            {
                SwitchTo(0);
            }
        }

        /// <summary>
        /// Shows the page, sets the buttons for it (Next enabled) and then raises AfterSwitchPages,
        /// whose handlers may disable Next again.
        /// </summary>
        private void SwitchTo(int index)
        {
            _selectedIndex = index;
            for (int i = 0; i < Pages.Count; i++)
            {
                Pages[i].Visible = i == index;
            }
            bool last = index == Pages.Count - 1;
            _back.Enabled = index > 0;
            _next.Visible = !last;
            _next.Enabled = true;
            _finish.Visible = last;
            if (AfterSwitchPages != null)
            {
                AfterSwitchPages(this, new AfterSwitchPagesEventArgs(index));
            }
        }
    }
}
