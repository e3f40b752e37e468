using System.Windows.Forms;
using PortalGenerator;

namespace PortalGeneratorStandaloneUI.Controls
{
    /// <summary>
    /// A progress bar that the Generator moves through IProgressIndicator.Value.
    /// </summary>
    public class ProgressIndicator : ProgressBar, IProgressIndicator
    {
    }
}
