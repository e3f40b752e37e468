/*
 * Starts the wizard on an STA thread: turns on visual styles and GDI text rendering for controls,
 * then runs MainForm's message loop until that form closes.
 */
using System;
using System.Windows.Forms;
using PortalGeneratorStandaloneUI.Forms;

namespace PortalGeneratorStandaloneUI
{
    static class Program
    {
        /// <summary>
        /// The wizard's entry point.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
