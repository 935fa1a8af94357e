using System.Windows.Forms;

namespace ObroVik.Projects.Common
{
    /// <summary>
    /// What a component tells the shared registration and error code about the application it runs in.
    /// </summary>
    public interface IApplicationContext
    {
        string ProductName { get; }
        string ModuleName { get; }
        string TypeName { get; }
        IWin32Window ParentWindowHandle { get; }
    }
}
