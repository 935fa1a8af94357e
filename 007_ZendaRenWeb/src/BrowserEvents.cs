/*
 * Two sets of bit flags, each value a single bit, so several can be combined with bitwise OR and
 * tested with AND. BrowserNavConstants holds navigation options and NWMF holds flags that describe
 * a new-window request. In NWMF the bits between 0x100 and 0x10000 are not used.
 */
using System.Windows.Forms;

public enum BrowserNavConstants
{
    navOpenInNewWindow = 0x0001,
    navNoHistory = 0x0002,
    navNoReadFromCache = 0x0004,
    navNoWriteToCache = 0x0008,
    navAllowAutosearch = 0x0010,
    navBrowserBar = 0x0020,
    navHyperlink = 0x0040,
    navEnforceRestricted = 0x0080,
    navNewWindowsManaged = 0x0100,
    navUntrustedForDownload = 0x0200,
    navTrustedForActiveX = 0x0400,
    navOpenInNewTab = 0x0800,
    navOpenInBackgroundTab = 0x1000,
    navKeepWordWheelText = 0x2000,
    navVirtualTab = 0x4000,
    navBlockRedirectsXDomain = 0x8000,
    navOpenNewForegroundTab  = 0x10000
}

public enum NWMF
{
    NWMF_UNLOADING = 0x00000001,
    NWMF_USERINITED = 0x00000002,
    NWMF_FIRST = 0x00000004,
    NWMF_OVERRIDEKEY = 0x00000008,
    NWMF_SHOWHELP = 0x00000010,
    NWMF_HTMLDIALOG = 0x00000020,
    NWMF_FROMDIALOGCHILD = 0x00000040,
    NWMF_USERREQUESTED = 0x00000080,
    NWMF_USERALLOWED = 0x00000100,
    NWMF_FORCEWINDOW = 0x00010000,
    NWMF_FORCETAB = 0x00020000,
    NWMF_SUGGESTWINDOW = 0x00040000,
    NWMF_SUGGESTTAB = 0x00080000,
    NWMF_INACTIVETAB = 0x00100000
}
