/*
 * Write-only contract through which callers report a numeric progress value.
 */
namespace PortalGenerator
{
    public interface IProgressIndicator
    {
        int Value { set; }
    }
}
