using System;
using System.Runtime.InteropServices;
using System.Text;

namespace ObroVik.IE {

  /// <summary>
  /// Wraps the protected-mode exports of ieframe.dll. Each call looks up its export on demand, so a
  /// missing export fails only the method that needs it.
  /// </summary>
  [ComVisible(false)]
  public class ADXIEProtectedModeAPI : IDisposable {
    #region dlls api
    private delegate int DllIEIsProtectedModeProcess([MarshalAs(UnmanagedType.Bool)] ref bool pbResult);
    private delegate int DllIEIsProtectedModeURL([MarshalAs(UnmanagedType.LPWStr)] string pszUrl);
    private delegate int DllIELaunchURL([MarshalAs(UnmanagedType.LPWStr)] string pszUrl, 
      ref Win32.PROCESS_INFORMATION pProcInfo,
      ref IELAUNCHURLINFO lpInfo);

    private delegate int DllIEGetWriteableFolderPath(ref Guid clsidFolderID, ref IntPtr lppwstrPath);
    private delegate int DllIEGetWriteableHKCU(ref IntPtr phKey);
    private delegate int DllIERefreshElevationPolicy();

    private delegate int DllIEShowSaveFileDialog(IntPtr hwnd, 
      [MarshalAs(UnmanagedType.LPWStr)] string lpwstrInitialFileName,
      [MarshalAs(UnmanagedType.LPWStr)] string lpwstrInitialDir,
      [MarshalAs(UnmanagedType.LPWStr)] string lpwstrFilter, 
      [MarshalAs(UnmanagedType.LPWStr)] string lpwstrDefExt,      
      uint dwFilterIndex,
      uint dwFlags,      
      ref IntPtr lppwstrDestinationFilePath,
      ref int phState);

    private delegate int DllIESaveFile(int hState, [MarshalAs(UnmanagedType.LPWStr)] string lpwstrSourceFile);
    private delegate int DllIECancelSaveFile(int hState);
    private delegate int DllIEGetProtectedModeCookie([MarshalAs(UnmanagedType.LPWStr)] string lpszURL,
      [MarshalAs(UnmanagedType.LPWStr)] string lpszCookieName, IntPtr pszCookieData, ref uint pcchCookieData, uint dwFlags);
    private delegate int DllIESetProtectedModeCookie([MarshalAs(UnmanagedType.LPWStr)] string lpszURL,
      [MarshalAs(UnmanagedType.LPWStr)] string lpszCookieName, [MarshalAs(UnmanagedType.LPWStr)] string pszCookieData, uint dwFlags);
    #endregion dlls api

    private enum IELAUNCHOPTION_FLAGS {
      IELAUNCHOPTION_SCRIPTDEBUG = 0x0001
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    private struct IELAUNCHURLINFO {
      public UInt32 cbSize;
      public UInt32 dwCreationFlags;
      public UInt32 dwLaunchOptionFlags;
    }

    private bool disposed;
    private static ADXIEProtectedModeAPI currentInstance = null;
    private IntPtr hInstance = IntPtr.Zero;
    private readonly Guid FOLDERID_InternetCache = new Guid("{352481E8-33BE-4251-BA85-6007CAEDCF9D}");

    public ADXIEProtectedModeAPI() {
      // If the load fails, hInstance stays zero. Every method then skips the native call and
      // returns its default (false, empty string or 0) instead of throwing.
      hInstance = Win32.LoadLibrary("ieframe.dll");
    }
    ~ADXIEProtectedModeAPI() {
      Dispose(false);
    }
    #region IDisposable Members

    public void Dispose() {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    #endregion IDisposable Members

    private void Dispose(bool disposing) {
      // FreeLibrary runs only on an explicit Dispose. The flag makes repeated Dispose calls do
      // nothing after the first.
      if (disposing && !disposed) {
        disposed = true;
        if (hInstance != IntPtr.Zero)
          Win32.FreeLibrary(hInstance);
      }
    }

    #region Public members
    public static ADXIEProtectedModeAPI Current {
      get {
        // Created lazily on first access and reused afterwards, so all callers share one loaded
        // library handle.
        if (currentInstance == null) {
          currentInstance = new ADXIEProtectedModeAPI();
        }
        return currentInstance;
      }
    }

    /// <summary>
    /// Determines whether Protected Mode is enabled for this process.
    /// <para>Returns <true> if Protected Mode is enabled, otherwise <false>.</false></para>
    /// </summary>
    /// <returns>true or false</returns>
    public bool IsProtectedModeOn() {
      bool result = false;
      IntPtr pfn = IntPtr.Zero;

      if (hInstance != IntPtr.Zero) {
        // A missing export surfaces as a Win32Exception carrying the last error code.
        pfn = Win32.GetProcAddress(hInstance, "IEIsProtectedModeProcess");
        if (pfn == IntPtr.Zero) {
          throw new System.ComponentModel.Win32Exception(Win32.GetLastError());
        }
        DllIEIsProtectedModeProcess d = (DllIEIsProtectedModeProcess)Marshal.GetDelegateForFunctionPointer(pfn, typeof(DllIEIsProtectedModeProcess));
        uint returnValue = (uint)d.Invoke(ref result);

        // Any failing HRESULT overrides whatever the native call wrote into result.
        if (returnValue != (uint)HRESULT.S_OK) {
          // Access denied is taken to mean the process is running restricted, so it counts as
          // protected mode on. Every other failure counts as off.
          if (returnValue != 0x80070005u) {
            result = false;
          } else {
            result = true; // E_ACCESSDENIED
          }
        }        
      }

      return result;
    }

    /// <summary>
    /// Returns the path of the writable folder for the Internet Explorer cache. 
    /// FOLDERID_InternetCache is the folder ID that can be used to get the path of the Internet Explorer Cache.
    /// </summary>
    /// <returns>A string ehich is the path of the writable FOLDERID_InternetCache.</returns>
    public string GetWriteableFolderPath() {
      IntPtr hMem = IntPtr.Zero;
      Guid clsid = FOLDERID_InternetCache;
      string path = string.Empty;
      IntPtr pfn = IntPtr.Zero;

      if (hInstance != IntPtr.Zero) {
        pfn = Win32.GetProcAddress(hInstance, "IEGetWriteableFolderPath");
        if (pfn == IntPtr.Zero) {
          throw new System.ComponentModel.Win32Exception(Win32.GetLastError());
        }
        DllIEGetWriteableFolderPath d = (DllIEGetWriteableFolderPath)Marshal.GetDelegateForFunctionPointer(pfn, typeof(DllIEGetWriteableFolderPath));
        // On success the callee allocates the returned string. It is copied into a managed string
        // and then released with FreeCoTaskMem.
        int rhs = d.Invoke(ref clsid, ref hMem);
        if (rhs != (int) HRESULT.S_OK) {
          throw new System.ComponentModel.Win32Exception(rhs);
        }        
        if (hMem != IntPtr.Zero) {
          path = Marshal.PtrToStringAuto(hMem);
          Marshal.FreeCoTaskMem(hMem);
        }
      }
      return path;
    }

    /// <summary>
    /// Returns the root key "HKCU\Software\AppDataLow" for low-rights apps.
    /// </summary>
    /// <returns>A string with the path of the writable registry key relative to HKCU.</returns>
    public string GetWriteableHKCU() {
      // Fixed path relative to HKCU, returned without calling into the library, so it works even
      // when ieframe.dll did not load.
      return @"Software\AppDataLow";
    }

    /// <summary>
    /// Determines whether the specified URL is to be loaded in Protected Mode. 
    /// </summary>
    /// <param name="pszUrl">A pointer to a string value that contains the URL to examine.</param>
    /// <returns>true or false</returns>
    public bool IsProtectedModeURL(string pszUrl) {
      bool result = false;
      IntPtr pfn = IntPtr.Zero;

      if (hInstance != IntPtr.Zero) {
        pfn = Win32.GetProcAddress(hInstance, "IEIsProtectedModeURL");
        if (pfn == IntPtr.Zero) {
          throw new System.ComponentModel.Win32Exception(Win32.GetLastError());
        }
        DllIEIsProtectedModeURL d = (DllIEIsProtectedModeURL)Marshal.GetDelegateForFunctionPointer(pfn, typeof(DllIEIsProtectedModeURL));
        int num = d.Invoke(pszUrl);
        // Only an invalid-argument result throws. S_OK (0) means the URL opens in protected mode,
        // and any other code, including success codes such as 1, yields false.
        if (num == unchecked((int)0x80070057)) { // E_INVALIDARG
          throw new System.ComponentModel.Win32Exception(num);
        }
        result = num == 0;
      }

      return result;
    }

    /// <summary>
    /// Launches a Low Rights Internet Explorer process.
    /// </summary>
    /// <param name="pszUrl">A pointer to a string value that contains the URL of the Internet Explorer window to open.</param>
    public void LaunchURL(string pszUrl) {
      IntPtr pfn = IntPtr.Zero;

      if (hInstance != IntPtr.Zero) {
        pfn = Win32.GetProcAddress(hInstance, "IELaunchURL");
        if (pfn == IntPtr.Zero) {
          throw new System.ComponentModel.Win32Exception(Win32.GetLastError());
        }
        DllIELaunchURL d = (DllIELaunchURL)Marshal.GetDelegateForFunctionPointer(pfn, typeof(DllIELaunchURL));

        Win32.PROCESS_INFORMATION pi = new Win32.PROCESS_INFORMATION();
        IELAUNCHURLINFO info = new IELAUNCHURLINFO();
        // The callee checks cbSize against the layout. With three UInt32 fields and Pack = 4 this
        // is 12 bytes, so adding a field changes it.
        info.cbSize = (uint)Marshal.SizeOf(typeof(IELAUNCHURLINFO));
        // Zero creation flags and zero launch-option flags, so script debugging stays off.
        info.dwCreationFlags = 0;

        try {
          int num = d.Invoke(pszUrl, ref pi, ref info);
          if (num != (int)HRESULT.S_OK) {
            throw new System.ComponentModel.Win32Exception(num);
          }
        } finally {
          if (pi.hProcess != IntPtr.Zero) {
            // Gives the new browser up to 2000 ms to reach an idle input state before its handle
            // is dropped. Closing the handle does not end the process.
            Win32.WaitForInputIdle(pi.hProcess, 2000);
            Win32.CloseHandle(pi.hProcess);
          }
          if (pi.hThread != IntPtr.Zero) {
            Win32.CloseHandle(pi.hThread);
          }
        }
      }
    }

    /// <summary>
    /// Informs Internet Explorer that the low-rights elevation policy has changed. 
    /// </summary>
    public void RefreshElevationPolicy() {
      IntPtr pfn = IntPtr.Zero;

      if (hInstance != IntPtr.Zero) {
        pfn = Win32.GetProcAddress(hInstance, "IERefreshElevationPolicy");
        if (pfn == IntPtr.Zero) {
          throw new System.ComponentModel.Win32Exception(Win32.GetLastError());
        }
        DllIERefreshElevationPolicy d = (DllIERefreshElevationPolicy)Marshal.GetDelegateForFunctionPointer(pfn, typeof(DllIERefreshElevationPolicy));
        int num = d.Invoke();
        if (num != (int)HRESULT.S_OK) {
          throw new System.ComponentModel.Win32Exception(num);
        }
      }
    }
    
    /// <summary>
    /// Displays a Low Rights version of the Save File dialog box which enables users to specify the name of a file to save and the directory in which to save it. 
    /// </summary>
    /// <param name="parent">A handle to the application that owns the dialog box.</param>
    /// <param name="lpwstrInitialFileName">A pointer to an initial file name, or NULL if no initial file name is needed.</param>
    /// <param name="lpwstrInitialDir">A pointer to a string value containing the initial directory to display when the Save File dialog box is displayed, or NULL if the initial directory is not required.</param>
    /// <param name="lpwstrFilter">A pointer to a string value containing the file type filter of the dialog box.</param>
    /// <param name="lpwstrDefExt">A pointer to a string specifying the default file dialog box extension, or NULL if the default file dialog box extension is not required.</param>
    /// <param name="filterIndex">A specifies the index of the currently selected filter in the File Types control.</param>
    /// <param name="flags">A specifies one or more flags that can be used to modify the behavior of the low rights Save File dialog box.</param>
    /// <param name="state">A pointer to an integer value keeping "black box" SaveFile handle .</param>
    /// <returns>The destination file path chosen by the user.</returns>
    public string ShowSaveFileDialog(IntPtr parent, string lpwstrInitialFileName, string lpwstrInitialDir, string lpwstrFilter, 
      string lpwstrDefExt, int filterIndex, ADXIEOpenFileNameFlags flags, ref int state) {
      string strFile = string.Empty;
      IntPtr pDestFile = IntPtr.Zero;
      IntPtr pfn = IntPtr.Zero;

      if (hInstance != IntPtr.Zero) {
        // This argument is checked only when the library is loaded. Without it the method returns
        // an empty string whatever parent is.
        if (parent == IntPtr.Zero) {
          throw new System.ArgumentException("The value can not be null.", "parent");
        }

        pfn = Win32.GetProcAddress(hInstance, "IEShowSaveFileDialog");
        if (pfn == IntPtr.Zero) {
          throw new System.ComponentModel.Win32Exception(Win32.GetLastError());
        }
        DllIEShowSaveFileDialog d = (DllIEShowSaveFileDialog)Marshal.GetDelegateForFunctionPointer(pfn, typeof(DllIEShowSaveFileDialog));
        // The negative-to-uint casts keep the bit pattern. state receives the handle that must
        // later go to SaveFile or CancelSaveFile to finish the operation.
        int num = d.Invoke(parent, lpwstrInitialFileName, lpwstrInitialDir, lpwstrFilter, lpwstrDefExt, 
          (uint)filterIndex, (uint)flags, ref pDestFile, ref state);
        if (num != (int)HRESULT.S_OK) {
          throw new System.ComponentModel.Win32Exception(num);
        }

        // An empty string comes back both when the library is missing and when the dialog returned
        // no path.
        if (pDestFile != IntPtr.Zero) {
          strFile = Marshal.PtrToStringAuto(pDestFile);          
        }        
      }
      return strFile;
    }

    /// <summary>
    /// Completes the delayed Save As operation. Specifically, it closes the destination file and makes the file name appear in the FileDownload dialog box. 
    /// It also properly sets the MoTW alternate-stream data in the destination file. 
    /// </summary>
    /// <param name="state">The integer containing the hState value retrieved in the ShowSaveFileDialog.</param>
    /// <param name="sourceFile">An optional pointer to an alternate source file, or NULL if the dialog box temporary file is to be used.</param>
    public void SaveFile(int state, string sourceFile) {
      IntPtr pfn = IntPtr.Zero;

      if (hInstance != IntPtr.Zero) {
        pfn = Win32.GetProcAddress(hInstance, "IESaveFile");
        if (pfn == IntPtr.Zero) {
          throw new System.ComponentModel.Win32Exception(Win32.GetLastError());
        }
        DllIESaveFile d = (DllIESaveFile)Marshal.GetDelegateForFunctionPointer(pfn, typeof(DllIESaveFile));
        // state must be the value from ShowSaveFileDialog. A null sourceFile makes the dialog's
        // own temporary file the source.
        int num = d.Invoke(state, sourceFile);

        if (num != (int)HRESULT.S_OK) {
          throw new System.ComponentModel.Win32Exception(num);
        }
      }
    }

    /// <summary>
    /// Cancels a waiting Save As operation.
    /// </summary>
    /// <param name="state">The integer containing the hState value retrieved in the ShowSaveFileDialog.</param>
    public void CancelSaveFile(int state) {
      IntPtr pfn = IntPtr.Zero;

      if (hInstance != IntPtr.Zero) {
        pfn = Win32.GetProcAddress(hInstance, "IECancelSaveFile");
        if (pfn == IntPtr.Zero) {
          throw new System.ComponentModel.Win32Exception(Win32.GetLastError());
        }
        DllIECancelSaveFile d = (DllIECancelSaveFile)Marshal.GetDelegateForFunctionPointer(pfn, typeof(DllIECancelSaveFile));
        int num = d.Invoke(state);

        if (num != (int)HRESULT.S_OK) {
          throw new System.ComponentModel.Win32Exception(num);
        }
      }
    }

    /// <summary>
    /// Gets the value of a low rights browser cookie.
    /// </summary>
    /// <param name="url">A pointer to a string value that contains the URL of the cookie.</param>
    /// <param name="cookieName">A pointer to a string value that specifies the cookie's name.</param>
    /// <param name="flags">A ADXIECookieType value.</param>
    /// <returns>A string value that contains the data associated with the cookie.</returns>
    public string GetCookie(string url, string cookieName, ADXIECookieType flags) {
      IntPtr data = IntPtr.Zero;
      IntPtr pfn = IntPtr.Zero;

      if (hInstance != IntPtr.Zero) {
        pfn = Win32.GetProcAddress(hInstance, "IEGetProtectedModeCookie");
        if (pfn == IntPtr.Zero) {
          throw new System.ComponentModel.Win32Exception(Win32.GetLastError());
        }
        DllIEGetProtectedModeCookie d = (DllIEGetProtectedModeCookie)Marshal.GetDelegateForFunctionPointer(pfn, typeof(DllIEGetProtectedModeCookie));
        if (d != null) {
          uint pc = 0;
          // The first call passes no buffer and only asks for the required size in pc. Its HRESULT
          // is ignored, and a pc of 0 means there is nothing to read.
          d.Invoke(url, cookieName, IntPtr.Zero, ref pc, (uint)flags);
          if (pc > 0) {
            try {
              // The reported size counts UTF-16 characters, so it is doubled. Two extra bytes leave
              // room for a UTF-16 terminator, which PtrToStringUni relies on.
              data = Marshal.AllocHGlobal((int)pc * 2 + 2);
              // The second call reuses the same url, name and flags so the size still matches. If
              // it fails, the buffer is freed and an empty string is returned.
              if (d.Invoke(url, cookieName, data, ref pc, (uint)flags) == (int) HRESULT.S_OK) {
                return Marshal.PtrToStringUni(data);
              }
            } finally {
              if (data != IntPtr.Zero) {
                Marshal.FreeHGlobal(data);
              }
            }
          }
        }
      }
      return string.Empty;
    }

    /// <summary>
    /// Gets the value of a low rights browser cookie.
    /// </summary>
    /// <param name="url">A pointer to a string value that contains the URL of the cookie.</param>
    /// <param name="cookieName">A pointer to a string value that specifies the cookie's name.</param>
    /// <returns>A string value that contains the data associated with the cookie.</returns>
    public string GetCookie(string url, string cookieName) {
      // Default cookie type is used when the caller gives no flags.
      return GetCookie(url, cookieName, ADXIECookieType.Default);
    }

    private string DateTimeToSystemTimeString(DateTime expirationDate) {
      Win32.SYSTEMTIME pst = new Win32.SYSTEMTIME();
        
      pst.wYear = (UInt16)expirationDate.Year;
      pst.wMonth = (UInt16)expirationDate.Month;
      // DayOfWeek counts from Sunday = 0, the same numbering SYSTEMTIME uses, so the cast needs no
      // adjustment.
      pst.wDayOfWeek = (UInt16)expirationDate.DayOfWeek;
      pst.wDay = (UInt16)expirationDate.Day;
      pst.wHour = (UInt16)expirationDate.Hour;
      pst.wMinute = (UInt16)expirationDate.Minute;
      pst.wSecond = (UInt16)expirationDate.Second;
      // The fields are copied as they stand, with no time-zone conversion. The caller decides
      // whether expirationDate is local or UTC.
      pst.wMilliseconds = (UInt16)expirationDate.Millisecond;

      StringBuilder InetDate = new StringBuilder(256);
      // Produces the HTTP date format used in the expires attribute. If the conversion fails, an
      // empty string is returned and the cookie is written with an empty expires value.
      if (Win32.InternetTimeFromSystemTime(ref pst, 0, InetDate, (uint)InetDate.Capacity)) { 
        return InetDate.ToString();
      }
      return string.Empty;
    }

    /// <summary>
    /// Sets the value of a low rights browser cookie.
    /// </summary>
    /// <param name="url">A pointer to a string value that contains the URL of the cookie.</param>
    /// <param name="cookieName">A pointer to a string value that specifies the cookie's name.</param>
    /// <param name="cookieValue">A pointer to a string that specifies the cookie's value.</param>
    /// <param name="domain">A pointer to a string that specifies the cookie's domain.</param>
    /// <param name="expirationDate">A DateTime that specifies the cookie's expiration date.</param>
    /// <returns>The result code returned by the native call, or 0 if the library is not loaded.</returns>
    public int SetCookie(string url, string cookieName, string cookieValue, string domain, DateTime expirationDate, ADXIECookieType flags) {
      IntPtr pfn = IntPtr.Zero;

      if (hInstance != IntPtr.Zero) {
        pfn = Win32.GetProcAddress(hInstance, "IESetProtectedModeCookie");
        if (pfn == IntPtr.Zero) {
          throw new System.ComponentModel.Win32Exception(Win32.GetLastError());
        }
        DllIESetProtectedModeCookie d = (DllIESetProtectedModeCookie)Marshal.GetDelegateForFunctionPointer(pfn, typeof(DllIESetProtectedModeCookie));
        if (d != null) {
          string cookieData;
          // The domain attribute is added only when a domain is given. Example: name "a", value
          // "b" and no domain give "a=b; expires=<date>; path=/".
          if (String.IsNullOrEmpty(domain))
            cookieData = string.Format("{0}={1}; expires={2}; path=/", cookieName, cookieValue, DateTimeToSystemTimeString(expirationDate));
          else
            cookieData = string.Format("{0}={1}; expires={2}; path=/; domain={3}", cookieName, cookieValue, DateTimeToSystemTimeString(expirationDate), domain);
          // The name argument is null because the name is already the first part of cookieData.
          // The HRESULT is returned, not thrown, so the caller must check it.
          return d.Invoke(url, null, cookieData, (uint)flags);          
        }
      }
      // Also returned when the library is not loaded, which looks the same as a success code.
      return 0;
    }

    /// <summary>
    /// Sets the value of a low rights browser cookie.
    /// </summary>
    /// <param name="url">A pointer to a string value that contains the URL of the cookie.</param>
    /// <param name="cookieName">A pointer to a string value that specifies the cookie's name.</param>
    /// <param name="cookieValue">A pointer to a string that specifies the cookie's value.</param>
    /// <param name="domain">A pointer to a string that specifies the cookie's domain.</param>
    /// <param name="expirationDate">A DateTime that specifies the cookie's expiration date.</param>
    /// <returns>The result code returned by the native call, or 0 if the library is not loaded.</returns>
    public int SetCookie(string url, string cookieName, string cookieValue, string domain, DateTime expirationDate) {
      // Default cookie type is used when the caller gives no flags.
      return SetCookie(url, cookieName, cookieValue, domain, expirationDate, ADXIECookieType.Default);
    }
    #endregion Public members
  }
}
