using System;

namespace CyviVan
{
  internal class WindowHandle : System.Windows.Forms.IWin32Window
  {
    #region Private Variables =================================================
    private IntPtr handle;
    #endregion
    #region Constructors ======================================================
    public WindowHandle(IntPtr handle)
    {
      this.handle = handle;
    }

    public WindowHandle(int handle)
    {
      this.handle = new IntPtr(handle);
    }
    #endregion
    #region IWin32Window Members ==============================================
    public IntPtr Handle
    {
      get { return handle; }
    }
    #endregion
  }
}
