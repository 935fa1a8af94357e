using System;

namespace ObroVik.IE
{
	/// <summary>
	/// The browser contexts a context-menu item is shown in. mcAll (no flag) shows it in every context.
	/// mcImage, mcTable, mcDocument and mcHtml are the names the element tests use for the same flags.
	/// The design-time converter reads it as a byte.
	/// </summary>
	[Flags]
	public enum ADXIEMenuContexts : byte
	{
		mcNone = 0x00,
		mcAll = 0x00,
		mcDefault = 0x01,
		mcDocument = mcDefault,
		mcHtml = mcDefault,
		mcImages = 0x02,
		mcImage = mcImages,
		mcControls = 0x04,
		mcTables = 0x08,
		mcTable = mcTables,
		mcTextSelection = 0x10,
		mcAnchor = 0x20
	}

	/// <summary>
	/// The kinds of HTML object whose events an events component sinks. The two lowest bits are the
	/// document and the window; the others are element kinds. The design-time converter reads it as a long.
	/// </summary>
	[Flags]
	public enum ADXIEHTMLSupportedEvents : long
	{
		seDocument = 0x1L,
		seWindow = 0x2L,
		seAnchors = 0x4L,
		seArea = 0x8L,
		seBR = 0x10L,
		seBlock = 0x20L,
		seBody = 0x40L,
		seButton = 0x80L,
		seDiv = 0x100L,
		seEmbed = 0x200L,
		seFieldSet = 0x400L,
		seFont = 0x800L,
		seForm = 0x1000L,
		seFrame = 0x2000L,
		seFrameSet = 0x4000L,
		seHeader = 0x8000L,
		seHtml = 0x10000L,
		seIFrame = 0x20000L,
		seImage = 0x40000L,
		seInputButton = 0x80000L,
		seInputFile = 0x100000L,
		seInputImage = 0x200000L,
		seInputText = 0x400000L,
		seLI = 0x800000L,
		seLabel = 0x1000000L,
		seLink = 0x2000000L,
		seList = 0x4000000L,
		seMap = 0x8000000L,
		seMarquee = 0x10000000L,
		seObject = 0x20000000L,
		seOption = 0x40000000L,
		seOptionButton = 0x80000000L,
		sePara = 0x100000000L,
		seParam = 0x200000000L,
		sePhrase = 0x400000000L,
		seScript = 0x800000000L,
		seSelect = 0x1000000000L,
		seSpan = 0x2000000000L,
		seStyle = 0x4000000000L,
		seTable = 0x8000000000L,
		seTableCaption = 0x10000000000L,
		seTableCell = 0x20000000000L,
		seTableCol = 0x40000000000L,
		seTableRow = 0x80000000000L,
		seTableSection = 0x100000000000L,
		seTextArea = 0x200000000000L,
		seTitle = 0x400000000000L,
		seUList = 0x800000000000L,
		seUnknown = 0x0L,
	}

	/// <summary>
	/// The element kinds under the mouse that a context-menu item is shown for, beside ADXIEMenuContexts;
	/// ecNone means any element. The design-time converter reads it as a long.
	/// </summary>
	[Flags]
	public enum ADXIEExtendedMenuContexts : long
	{
		ecNone = 0x0L,
		ecAnchor = 0x1L,
		ecArea = 0x2L,
		ecBR = 0x4L,
		ecBlock = 0x8L,
		ecBody = 0x10L,
		ecButton = 0x20L,
		ecDiv = 0x40L,
		ecEmbed = 0x80L,
		ecFieldSet = 0x100L,
		ecFont = 0x200L,
		ecForm = 0x400L,
		ecFrame = 0x800L,
		ecFrameSet = 0x1000L,
		ecHeader = 0x2000L,
		ecHtml = 0x4000L,
		ecIFrame = 0x8000L,
		ecImage = 0x10000L,
		ecInputButton = 0x20000L,
		ecInputFile = 0x40000L,
		ecInputImage = 0x80000L,
		ecInputText = 0x100000L,
		ecLI = 0x200000L,
		ecLabel = 0x400000L,
		ecLink = 0x800000L,
		ecList = 0x1000000L,
		ecMap = 0x2000000L,
		ecMarquee = 0x4000000L,
		ecObject = 0x8000000L,
		ecOption = 0x10000000L,
		ecOptionButton = 0x20000000L,
		ecPara = 0x40000000L,
		ecParam = 0x80000000L,
		ecPhrase = 0x100000000L,
		ecScript = 0x200000000L,
		ecSelect = 0x400000000L,
		ecSpan = 0x800000000L,
		ecStyle = 0x1000000000L,
		ecTable = 0x2000000000L,
		ecTableCaption = 0x4000000000L,
		ecTableCell = 0x8000000000L,
		ecTableCol = 0x10000000000L,
		ecTableRow = 0x20000000000L,
		ecTableSection = 0x40000000000L,
		ecTextArea = 0x80000000000L,
		ecTitle = 0x100000000000L,
		ecUList = 0x200000000000L,
	}

	public enum ADXIECommandStyle
	{
		csButton = 0,
		csToggleButton = 1,
		csDropDown = 2,
		csWholeDropDown = 3
	}

	public enum ADXIEToolBarPosition
	{
		tbpDefault = 0,
		tbpTop = 1
	}

	/// <summary>
	/// The browser menu a command also appears in.
	/// </summary>
	public enum ADXIECommandMenuType
	{
		OBDELIXMenuNone = 0,
		OBDELIXMenuTools = 1,
		OBDELIXMenuHelp = 2
	}

	public enum ADXIESaveSizeMode
	{
		Default = 0,
		Always = 1,
		Never = 2
	}

	public enum ADXIEDockPosition
	{
		Vertical = 0,
		Horizontal = 1
	}

	/// <summary>
	/// The built-in menus of the browser's menu bar.
	/// </summary>
	public enum ADXIEBuiltInMenus
	{
		bmFile = 0,
		bmEdit = 1,
		bmView = 2,
		bmTools = 3,
		bmHelp = 4
	}

	/// <summary>
	/// The services the module hands out through IRemoteModule2.GetService.
	/// </summary>
	public enum tagADXIEServices
	{
		adxiesService_AdvancedBarsManager = 4096
	}

	/// <summary>
	/// The ready state of the browser and its document.
	/// </summary>
	public enum tagREADYSTATE
	{
		READYSTATE_UNINITIALIZED = 0,
		READYSTATE_LOADING = 1,
		READYSTATE_LOADED = 2,
		READYSTATE_INTERACTIVE = 3,
		READYSTATE_COMPLETE = 4
	}

	/// <summary>
	/// The user-interface level of Windows Installer for the ClickTwice install and uninstall.
	/// </summary>
	[Flags]
	public enum ADXIEMsiInstallUILevel : uint
	{
		MsiInstallUILevelNoChange = 0,
		MsiInstallUILevelDefault = 1,
		MsiInstallUILevelNone = 2,
		MsiInstallUILevelBasic = 3,
		MsiInstallUILevelReduced = 4,
		MsiInstallUILevelFull = 5,
		MsiInstallUILevelHideCancel = 0x20,
		MsiInstallUILevelProgressOnly = 0x40,
		MsiInstallUILevelEndDialog = 0x80,
		MsiInstallUILevelSourceResOnly = 0x100
	}

	/// <summary>
	/// The cookie flags of the WinINet cookie calls; EvaluateP3P makes the call check a P3P header.
	/// </summary>
	[Flags]
	public enum ADXIECookieType : uint
	{
		Default = 0x0,
		ThirdParty = 0x10,
		EvaluateP3P = 0x40,
		ApplyP3P = 0x80,
		HttpOnly = 0x2000
	}

	/// <summary>
	/// The result of setting a cookie (the WinINet cookie states); Failed when the cookie was not set.
	/// </summary>
	public enum ADXIECookieState
	{
		Failed = 0,
		Accepted = 1,
		Prompt = 2,
		Leashed = 3,
		Downgraded = 4,
		Rejected = 5
	}

	/// <summary>
	/// The options of the protected-mode save-file dialog (the OPENFILENAME flags).
	/// </summary>
	[Flags]
	public enum ADXIEOpenFileNameFlags
	{
		OverwritePrompt = 0x2,
		HideReadOnly = 0x4,
		NoChangeDir = 0x8,
		NoValidate = 0x100,
		PathMustExist = 0x800,
		FileMustExist = 0x1000,
		CreatePrompt = 0x2000,
		NoReadOnlyReturn = 0x8000,
		Explorer = 0x80000
	}

	/// <summary>
	/// The NWMF flags that come with NewWindow3.
	/// </summary>
	[Flags]
	public enum ADXIENWMF : uint
	{
		NWMF_UNLOADING = 0x1,
		NWMF_USERINITED = 0x2,
		NWMF_FIRST = 0x4,
		NWMF_OVERRIDEKEY = 0x8,
		NWMF_SHOWHELP = 0x10,
		NWMF_HTMLDIALOG = 0x20,
		NWMF_FROMDIALOGCHILD = 0x40,
		NWMF_USERREQUESTED = 0x80,
		NWMF_USERALLOWED = 0x100,
		NWMF_FORCEWINDOW = 0x10000,
		NWMF_FORCETAB = 0x20000,
		NWMF_SUGGESTWINDOW = 0x40000,
		NWMF_SUGGESTTAB = 0x80000,
		NWMF_INACTIVETAB = 0x100000
	}

	public enum MenuItemTypes
	{
		mitCommand = 0,
		mitSeparator = 1
	}

	public enum MenuMode
	{
		mmMainMenu = 0,
		mmContextMenu = 1
	}

	/// <summary>
	/// The itemState bits of an owner-drawn menu item.
	/// </summary>
	[Flags]
	public enum MenuItemState
	{
		ODS_SELECTED = 0x1,
		ODS_GRAYED = 0x2,
		ODS_DISABLED = 0x4,
		ODS_CHECKED = 0x8,
		ODS_FOCUS = 0x10,
		ODS_DEFAULT = 0x20,
		ODS_HOTLIGHT = 0x40,
		ODS_INACTIVE = 0x80
	}

	/// <summary>
	/// The visual-style states of the popup-menu parts that the menu drawing uses.
	/// </summary>
	public enum POPUPITEMSTATES
	{
		MPI_NORMAL = 1,
		MPI_HOT = 2,
		MPI_DISABLED = 3,
		MPI_DISABLEDHOT = 4
	}

	public enum POPUPCHECKSTATES
	{
		MC_CHECKMARKNORMAL = 1,
		MC_CHECKMARKDISABLED = 2,
		MC_BULLETNORMAL = 3,
		MC_BULLETDISABLED = 4
	}

	public enum POPUPCHECKBACKGROUNDSTATES
	{
		MCB_DISABLED = 1,
		MCB_NORMAL = 2,
		MCB_BITMAP = 3
	}

	/// <summary>
	/// The security of the page the browser shows, as its SetSecureLockIcon event reports it.
	/// </summary>
	public enum ADXIESecureLockIconConstants
	{
		secureLockIconUnsecure = 0,
		secureLockIconMixed = 1,
		secureLockIconSecureUnknownBits = 2,
		secureLockIconSecure40Bit = 3,
		secureLockIconSecure56Bit = 4,
		secureLockIconSecureFortezza = 5,
		secureLockIconSecure128Bit = 6
	}

	/// <summary>
	/// The state of the browser window, as its WindowStateChanged event reports it.
	/// </summary>
	[Flags]
	public enum ADXIEWindowState : uint
	{
		OLECMDIDF_WINDOWSTATE_USERVISIBLE = 0x1,
		OLECMDIDF_WINDOWSTATE_ENABLED = 0x2
	}
}
