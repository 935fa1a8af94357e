// Stands in for BrowserNavConstants of Internet Explorer's SHDocVw type library (Interop.SHDocVw),
// with only the members that this project calls.
namespace SHDocVw
{
    /// <summary>
    /// Flags for Navigate and Navigate2.
    /// </summary>
    public enum BrowserNavConstants
    {
        navOpenInNewTab = 0x0800
    }
}
