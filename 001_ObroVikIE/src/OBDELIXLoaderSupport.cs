/*
 * Serves as the managed side of a native loader's registration. RegistrationService and
 * RegistrationService_2 fill in defaults and call RegistrationService_3. That method optionally
 * opens an existing log file and routes failed assembly resolution to this assembly. It then loads
 * the target assembly by identity and registers or unregisters it through Utilities.Instance,
 * repeating for the 64-bit hive when supported. The class also implements IApplicationContext,
 * taking the product name from the loaded assembly once one is loaded.
 */
using System;
using System.IO;
using System.Text;
using System.Reflection;
using System.Runtime.InteropServices;
using ObroVik.Projects.Common;

namespace ObroVik.IE
{
  [System.ComponentModel.ToolboxItem(false)]
  public class OBDELIXLoaderSupport : System.ComponentModel.Component, IApplicationContext
  {
    /// <summary>
    /// RegistrationService_3 returns only these two codes: S_OK on success and ERROR_FILE_NOT_FOUND
    /// (2) after any exception.
    /// </summary>
    private const int S_OK = 0;
    private const int ERROR_FILE_NOT_FOUND = 0x2;

    private Assembly assembly = null;
    string logFileName = "adxloader.log";
    FileStream logFile = null;
    /// <summary>
    /// Holds the most recently constructed instance.
    /// </summary>
    static OBDELIXLoaderSupport loaderSupportInst = null;

    public OBDELIXLoaderSupport()
    {
      loaderSupportInst = this;
    }

    #region IApplicationContext members
    /// <summary>
    /// Uses the loaded target assembly if there is one, otherwise this class's assembly. The search
    /// stops at the first AssemblyProductAttribute, and an empty string is returned if it is
    /// missing or its value is empty.
    /// </summary>
    string IApplicationContext.ProductName
    {
      get
      {
        string productName = String.Empty;
        object[] attributes = null;
        if (assembly != null)
          attributes = assembly.GetCustomAttributes(true);
        else
          attributes = this.GetType().Assembly.GetCustomAttributes(true);
        if (attributes.Length > 0)
        {
          foreach (System.Attribute att in attributes)
          {
            if (att is System.Reflection.AssemblyProductAttribute)
            {
              string str = ((System.Reflection.AssemblyProductAttribute)att).Product;
              if (!String.IsNullOrEmpty(str))
                productName = str;
              break;
            }
          }
        }
        return productName;
      }
    }
    string IApplicationContext.ModuleName
    {
      get
      {
        return String.Empty;
      }
    }
    string IApplicationContext.TypeName
    {
      get
      {
        return this.GetType().FullName;
      }
    }
    System.Windows.Forms.IWin32Window IApplicationContext.ParentWindowHandle
    {
      get
      {
        return null;
      }
    }
    #endregion // IApplicationContext members

    /// <summary>
    /// Writes nothing when no log file is open, and swallows every write error so logging never
    /// breaks registration. The time is padded with spaces to two digits and the spaces become
    /// zeros, so 9:05:03 is written as 09:05:03. The lock on this serialises concurrent writers.
    /// </summary>
    void WriteToLog(string text)
    {
      lock (this)
      {
        try
        {
          if (logFile != null)
          {
            string res = String.Format("{0,2:d}:{1,2:d}:{2,2:d}",
              DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            res = res.Replace(' ', '0');
            // The file stream's OS handle value follows the time on each line.
            res = res + " " + logFile.Handle.ToInt32().ToString("d") + " ";
            byte[] buffer = System.Text.Encoding.UTF8.GetBytes(res + text + Environment.NewLine);

            logFile.Write(buffer, 0, buffer.Length);
          }
        }
        catch { }
      }
    }

    /// <summary>
    /// assemblyIdentity is marshalled as a wide-character string; this overload assumes
    /// administrator registration.
    /// </summary>
    public int RegistrationService(
      bool register,
      [MarshalAs(UnmanagedType.LPWStr)]string assemblyIdentity,
      bool generateLogFile)
    {
      return RegistrationService_2(register, assemblyIdentity, generateLogFile, true);
    }

    public int RegistrationService_2(
      bool register,
      [MarshalAs(UnmanagedType.LPWStr)]string assemblyIdentity,
      bool generateLogFile,
      bool adminRegistration)
    {
      return RegistrationService_3(register, assemblyIdentity, generateLogFile, adminRegistration, null);
    }

    public int RegistrationService_3(
      bool register,
      [MarshalAs(UnmanagedType.LPWStr)]string assemblyIdentity,
      bool generateLogFile,
      bool adminRegistration,
      [MarshalAs(UnmanagedType.LPWStr)]string logFilePath)
    {
      AppDomain domain = null;
      // Stays at ERROR_FILE_NOT_FOUND unless every step succeeds.
      int ret = ERROR_FILE_NOT_FOUND;
      try
      {
        // Logging is enabled only if the log file already exists: it is opened for appending and
        // shared for read and write, but never created here.
        if (generateLogFile)
        {
          if (!String.IsNullOrEmpty(logFilePath))
          {
            if (File.Exists(logFilePath))
            {
              logFile = new FileStream(logFilePath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
              logFile.Seek(0, SeekOrigin.End);
            }
          }
          else
          {
            // The log folder is read from the loader manifest in the domain's base directory; if
            // it is empty, a fixed subfolder of the user's Personal folder is used.
            string logDir = Utilities.GetLoaderLogPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "adxloader.dll.manifest"));
            string logPath;
            if (String.IsNullOrEmpty(logDir))
              logPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"Add-in Express\" + logFileName);
            else
              logPath = System.IO.Path.Combine(logDir, logFileName);
            if (File.Exists(logPath))
            {
              logFile = new FileStream(logPath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
              logFile.Seek(0, SeekOrigin.End);
            }
          }
        }
        WriteToLog("Connecting to the application domain of the Add-in Express loader.");
        domain = AppDomain.CurrentDomain;
        // While loading and registering, any assembly the runtime fails to resolve in this domain
        // is answered with this class's assembly.
        domain.AssemblyResolve += new ResolveEventHandler(AssemblyResolveEventHandler);
        WriteToLog("Success.");

        WriteToLog("Loading the '" + assemblyIdentity + "' assembly.");
        // Storing the result in the field also makes ProductName use this assembly from now on.
        assembly = domain.Load(assemblyIdentity);
        WriteToLog("Success.");

        // The first pass targets the 32-bit hive. If CheckSystemWow64Support returns true, one
        // more pass targets the 64-bit hive, and tryAgain is then cleared so the loop ends. Log
        // lines are written only on the first pass.
        bool tryAgain = false;
        bool isSystemWow64 = true;
        OBDELIXTargetRegistryHive targetForRegistry = OBDELIXTargetRegistryHive.trh32Bits;
        do
        {
          if (register)
          {
            if (!tryAgain)
            {
              if (adminRegistration)
                WriteToLog("Registering the '" + assemblyIdentity + "' assembly (administrator).");
              else
                WriteToLog("Registering the '" + assemblyIdentity + "' assembly (user).");
            }

            Utilities.Instance.RegisterAssembly(assembly, true, adminRegistration, targetForRegistry, true);

            if (!tryAgain)
              WriteToLog("The ' " + assemblyIdentity + "' assembly has been registered successfully.");
          }
          else
          {
            if (!tryAgain)
            {
              if (adminRegistration)
                WriteToLog("Unregistering the '" + assemblyIdentity + "' assembly (administrator).");
              else
                WriteToLog("Unregistering the '" + assemblyIdentity + "' assembly (user).");
            }

            Utilities.Instance.UnregisterAssembly(assembly, adminRegistration, targetForRegistry, true, true);

            if (!tryAgain)
              WriteToLog("The ' " + assemblyIdentity + "' assembly has been unregistered successfully.");
          }

          if (!tryAgain)
          {
            if (Utilities.CheckSystemWow64Support(ref isSystemWow64))
            {
              tryAgain = true;
              targetForRegistry = OBDELIXTargetRegistryHive.trh64Bits;
            }
          }
          else
            tryAgain = false;

        } while (tryAgain);

        ret = S_OK;
      }
      catch (System.Exception e)
      {
        // The exception is only logged, leaving ret at ERROR_FILE_NOT_FOUND.
        WriteToLog("Error: " + e.Message);
        if (e.InnerException != null)
        {
          WriteToLog("       Inner Exception: " + e.InnerException.Message);
        }
      }
      finally
      {
        // Runs on success and failure alike: it logs the result code, removes the resolve handler
        // and closes the log file.
        if (register)
          WriteToLog("The managed registration process is complete with HRESULT = " + ret.ToString() + ".");
        else
          WriteToLog("The managed unregistration process is complete with HRESULT = " + ret.ToString() + ".");

        if (domain != null)
          domain.AssemblyResolve -= new ResolveEventHandler(AssemblyResolveEventHandler);
        if (logFile != null)
          logFile.Close();
      }

      return ret;
    }

    private void DoError(object sender, System.Exception e)
    {
      // Shows the exception in an OK-only error dialog, passing this component as the application
      // context.
      OBDELIXExceptionManager.ShowDialog(this, sender, e, System.Windows.Forms.MessageBoxButtons.OK,
        System.Windows.Forms.MessageBoxIcon.Error,
        OBDELIXExceptionManager.UserErrorDefaultButton.Default);
    }
    
    /// <summary>
    /// Ignores the requested name and returns the assembly that contains this class.
    /// </summary>
    public static Assembly AssemblyResolveEventHandler(object sender, ResolveEventArgs args)
    {
      return typeof(OBDELIXLoaderSupport).Assembly;
    }
  }
}
