using System;
using System.Windows.Forms;
using ObroVik.Projects.Common;

namespace ObroVik.IE
{
  /// <summary>
  /// Shows an error to the user: a message box over the application's window, titled with its
  /// product name, with the buttons, icon and default button the caller asks for.
  /// </summary>
  internal static class OBDELIXExceptionManager
  {
    public enum UserErrorDefaultButton
    {
      Default,
      Button1,
      Button2,
      Button3
    }

    public static DialogResult ShowDialog(IApplicationContext context, object sender, Exception e,
      MessageBoxButtons buttons, MessageBoxIcon icon, UserErrorDefaultButton defaultButton)
    {
      string caption = context != null ? context.ProductName : String.Empty;
      if (String.IsNullOrEmpty(caption))
        caption = "Error";
      string text = e.Message;
      if (e.InnerException != null)
        text += Environment.NewLine + e.InnerException.Message;
      if (sender != null)
        text += Environment.NewLine + Environment.NewLine + "Source: " + sender.GetType().FullName;

      MessageBoxDefaultButton button = MessageBoxDefaultButton.Button1;
      if (defaultButton == UserErrorDefaultButton.Button2)
        button = MessageBoxDefaultButton.Button2;
      else if (defaultButton == UserErrorDefaultButton.Button3)
        button = MessageBoxDefaultButton.Button3;

      IWin32Window owner = context != null ? context.ParentWindowHandle : null;
      return MessageBox.Show(owner, text, caption, buttons, icon, button);
    }
  }
}
