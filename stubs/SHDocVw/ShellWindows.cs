// Stands in for ShellWindows of Internet Explorer's SHDocVw type library (Interop.SHDocVw): the
// collection of the Internet Explorer windows that are open.
using System.Collections;
using System.Collections.Generic;

namespace SHDocVw
{
    /// <summary>
    /// Enumerates the open Internet Explorer windows, each an InternetExplorer. Only the Windows
    /// shell knows them and it is not here, so no window is ever found.
    /// </summary>
    public class ShellWindows : IEnumerable
    {
        private readonly List<InternetExplorer> windows = new List<InternetExplorer>();

        public IEnumerator GetEnumerator()
        {
            return windows.GetEnumerator();
        }
    }
}
