// Stands in for InternetExplorer of Internet Explorer's SHDocVw type library (Interop.SHDocVw),
// with only the members that this project calls.
namespace SHDocVw
{
    /// <summary>
    /// An Internet Explorer window, as ShellWindows lists it.
    /// </summary>
    public interface InternetExplorer : IWebBrowser2
    {
        /// <summary>
        /// Full path of the program that shows the window.
        /// </summary>
        string FullName { get; }
    }
}
