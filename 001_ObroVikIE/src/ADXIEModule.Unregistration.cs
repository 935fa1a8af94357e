/*
 * Removes an Internet Explorer add-in module's registration from the registry and the file system.
 * UnregisterIEModuleInternal uses the shared InternalInstance or creates a module from the type
 * and raises its unregister handler. It then picks per-user or machine registry roots, waits while
 * iexplore runs if alerts apply, and deletes the CLSID data and BHO entries. The command, Explorer
 * bar and toolbar entries go through three helpers, and the pass is repeated on the other registry
 * view when 64-bit support is reported. Those helpers find keys or values whose data equals the
 * module's type name and delete them, along with matching icon and script files in the install
 * folder. Nested helpers cover a window-handle wrapper, a timer-driven message window and holders
 * for shared static state.
 */
using System;
using System.Security;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.ComponentModel.Design;
using System.Resources;
using System.Threading;
using System.Reflection;
using System.IO;
using System.Security.Cryptography;
using Microsoft.CSharp;
using ObroVik.Projects.Common;

namespace ObroVik.IE
{
	#region ADXIEModule

	public partial class ADXIEModule : 
		System.ComponentModel.Component, 
		IRemoteModule2,
		IRemoteModule,
		IObjectWithSite, 
		ADXIEWebBrowserEvents_Event,
		IWin32Window,
		IBindStatusCallback,
		IHttpNegotiate3,
		IAuthenticateEx,
		IInternetProtocol,
		IInternetProtocolSink,
		IOleCommandTarget,
		IDocHostUIHandler,
		ObroVik.Projects.Common.IApplicationContext
	{
		/// <summary>
		/// Precondition: t must be a type assignable to ADXIEModule with a public parameterless
		/// constructor, because the code below dereferences the created module without a null
		/// check. Each registry root it opens is disposed in the outer finally, and so is the
		/// module whenever doInternalDispose is still true.
		/// </summary>
		public static void UnregisterIEModuleInternal(Type t)
		{
			bool cuMode = false;
			bool need64 = false;
			// Starts true, so an already existing InternalInstance is also disposed at the end; it
			// is cleared only for a module created outside a DTE process while need64 is true.
			bool doInternalDispose = true;
			string localPath = string.Empty;
			// The "B" format gives the GUID in braces, uppercased here, which is the form used as
			// the key name under CLSID, BHO, policy and elevation keys.
			string strType = t.GUID.ToString("B").ToUpper();
			ADXIEModule module = InternalInstance;

			#region init reg classes
			ObroVik.Projects.Common.OBDELIXRegistryKey hkcr = null;
			ObroVik.Projects.Common.OBDELIXRegistryKey hkcu = null;
			ObroVik.Projects.Common.OBDELIXRegistryKey hklm = null;
			#endregion
			try
			{
				#region check reg mode and 64bit
				bool toInitRegClasses = true;
				// The call returns need64 and may rewrite toInitRegClasses. True selects the
				// 32-bit root objects below and false selects the 64-bit ones.
				need64 = Utilities.CheckSystemWow64Support(ref toInitRegClasses);
				if (!Utilities.IsDTEProcess())
				{
					if (module == null)
					{
						module = Activator.CreateInstance(t) as ADXIEModule;
						doInternalDispose = !need64;
					}
				}
				else
				{
					if (module == null)
					{
						module = Activator.CreateInstance(t) as ADXIEModule;
					}
				}

				// The onUnregister handler is only raised if the checker does not already list the type
				// as unregistered. Its exceptions go to DoError so that unregistration still goes on.
				if (!(ADXIEModule.UnregistrationChecker.IsUnregistered(t.FullName)) && module.onUnregister != null)
				{
					try
					{
						module.onUnregister(module, EventArgs.Empty);
					}
					catch (Exception exc)
					{
						module.DoError(module, ADXIEExternalException.Wrap(exc));
					}
				}

				#region reg registry classes
				// Probes HKCU\Software\Classes\CLSID for the type's GUID. If the key is absent,
				// cuMode becomes true and the machine-wide roots and keys are used from then on.
				ObroVik.Projects.Common.OBDELIXRegistry current = ObroVik.Projects.Common.OBDELIXRegistry.CurrentUser.OpenKey(
					"Software\\Classes\\CLSID\\" + strType, true);
				try
				{
					if (current.CurrentKey == null)
					{
						cuMode = true;
					}
				}
				finally
				{
					if (current != null)
					{
						((IDisposable)current).Dispose();
					}
				}
				// With cuMode, hkcr is the ClassesRoot view and BHO keys are removed under hklm.
				// Without it, hkcr is HKCU\Software\Classes and only the per-user BHO key is
				// removed.
				if (cuMode)
				{
					if (toInitRegClasses)
					{
						hkcu = ObroVik.Projects.Common.OBDELIXRegistry.CurrentUser32;
						hkcr = ObroVik.Projects.Common.OBDELIXRegistry.ClassesRoot32;
						hklm = ObroVik.Projects.Common.OBDELIXRegistry.LocalMachine32;
					}
					else
					{
						hkcu = ObroVik.Projects.Common.OBDELIXRegistry.CurrentUser64;
						hkcr = ObroVik.Projects.Common.OBDELIXRegistry.ClassesRoot64;
						hklm = ObroVik.Projects.Common.OBDELIXRegistry.LocalMachine64;
					}
				}
				else
				{
					if (toInitRegClasses)
					{
						hkcu = ObroVik.Projects.Common.OBDELIXRegistry.CurrentUser32;
						hklm = ObroVik.Projects.Common.OBDELIXRegistry.LocalMachine32;
						hkcr = ObroVik.Projects.Common.OBDELIXRegistry.CurrentUser32.OpenSubKey("Software\\Classes", true);
					}
					else
					{
						hkcu = ObroVik.Projects.Common.OBDELIXRegistry.CurrentUser64;
						hklm = ObroVik.Projects.Common.OBDELIXRegistry.LocalMachine64;
						hkcr = ObroVik.Projects.Common.OBDELIXRegistry.CurrentUser64.OpenSubKey("Software\\Classes", true);
					}
				}
				#endregion
				#endregion

				#region check running browser
				// The browser check runs only when the CLSID key is found under the chosen classes
				// root; an unregistered type skips straight to deletion.
				bool clsidRegistered = false;
				ObroVik.Projects.Common.OBDELIXRegistryKey clsidKey = hkcr.OpenSubKey("CLSID\\" + strType, false);
				try
				{
					if (clsidKey != null)
					{
						clsidRegistered = true;
					}
				}
				finally
				{
					if (clsidKey != null)
					{
						((IDisposable)clsidKey).Dispose();
					}
				}
				if (clsidRegistered && module.DisplayAlerts && Utilities.IsLoaderLocked(module))
				{
					// Caption fallback order is ModuleName, then the assembly's product, then the
					// type's namespace, then the type name. For example, an empty ModuleName, an
					// empty product and namespace "MyAddin" give the caption "MyAddin".
					string moduleCaption = module.ModuleName;
					if (string.IsNullOrEmpty(moduleCaption))
					{
						try
						{
							object[] attributes = t.Assembly.GetCustomAttributes(false);
							if (attributes.Length > 0)
							{
								foreach (Attribute attr in attributes)
								{
									if (attr is AssemblyProductAttribute)
									{
										string product = (attr as AssemblyProductAttribute).Product;
										if (string.IsNullOrEmpty(product))
										{
											// The search stops at the first product attribute even
											// when its value is empty, and the namespace fallback
											// then applies.
											break;
										}
										moduleCaption = product;
										break;
									}
								}
							}
							if (string.IsNullOrEmpty(moduleCaption))
							{
								string typeNamespace = t.Namespace;
								if (!string.IsNullOrEmpty(typeNamespace))
								{
									moduleCaption = typeNamespace;
								}
								else
								{
									moduleCaption = t.Name;
								}
							}
						}
						catch (Exception)
						{
							// Any failure while reading attributes falls back to the bare type
							// name.
							moduleCaption = t.Name;
						}
					}
					bool browserClosed;
					// The loop repeats until no iexplore process is found, and it shows one
					// message per pass. If the onBeforeDisplayAlert handler sets Handled, the loop ends
					// without waiting further.
					do
					{
						browserClosed = true;
						Process[] browserProcesses = null;
						try
						{
							// A failing process lookup is swallowed; browserProcesses stays null
							// and the loop treats the browser as closed.
							browserProcesses = Process.GetProcessesByName("iexplore");
						}
						catch
						{
						}
						if (browserProcesses != null && browserProcesses.Length > 0)
						{
							browserClosed = false;
							bool handled = false;
							string text = "You have Internet Explorer running at the moment. Please close the application.";
							string caption = moduleCaption;
							if (module.onBeforeDisplayAlert != null)
							{
								try
								{
									ADXIEBeforeDisplayEventArgs args = new ADXIEBeforeDisplayEventArgs(text, caption, browserProcesses, false);
									module.onBeforeDisplayAlert(module, args);
									text = args.Text;
									caption = args.Caption;
									handled = args.Handled;
								}
								catch (Exception exc)
								{
									module.DoError(module, ADXIEExternalException.Wrap(exc));
								}
							}
							if (!handled)
							{
								// The modal box is the only pause between passes: once the user
								// presses OK, the process list is read again and the box returns
								// while iexplore still runs.
								MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							}
							else
							{
								browserClosed = true;
							}
						}
					}
					while (!browserClosed);
				}
				#endregion

				#region unreg classes
				bool swapped = false;
				do
				{
					// localPath starts as the folder of the assembly's CodeBase and is replaced
					// below by the folder of the InprocServer32 default value when that key
					// exists.
					Uri modulePath = new Uri(t.Assembly.CodeBase);
					localPath = Path.GetDirectoryName(modulePath.LocalPath);
					ObroVik.Projects.Common.OBDELIXRegistryKey key = hkcr.OpenSubKey("CLSID\\" + strType, true);
					try
					{
						if (key != null)
						{
							key.DeleteValue("ObjectType");
							ObroVik.Projects.Common.OBDELIXRegistryKey keyLocal = key.OpenSubKey("InprocServer32", false);
							try
							{
								if (keyLocal != null)
								{
									object v = string.Empty;
									keyLocal.GetValue(string.Empty, ref v);
									localPath = Path.GetDirectoryName((string)v);
								}
							}
							finally
							{
								if (keyLocal != null)
								{
									((IDisposable)keyLocal).Dispose();
								}
							}
							// OS version 6.1 or later, i.e. Windows 7 onward, is the only case in
							// which the fixed category subkey is removed from Implemented
							// Categories.
							if ((Environment.OSVersion.Version.Major > 6) ||
								(Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor >= 1)
								)
							{
								ObroVik.Projects.Common.OBDELIXRegistryKey cat = key.OpenSubKey("Implemented Categories", true);
								try
								{
									if (cat != null)
									{
										cat.DeleteSubKey("{59fb2056-d625-48d0-a944-1a85b5ab2640}", false);
									}
								}
								finally
								{
									if (cat != null)
									{
										((IDisposable)cat).Dispose();
									}
								}
							}
						}
					}
					finally
					{
						if (key != null)
						{
							((IDisposable)key).Dispose();
						}
					}

					// In cuMode the Extensions key is read under hklm, otherwise under hkcu; the
					// classes root is always hkcr and is used for the command GUID keys.
					UnregisterCommandItems(cuMode ? hklm : hkcu, hkcr, module, module.GetType().FullName, localPath, cuMode);
					UnregisterBarItems(hkcr, cuMode ? hklm : hkcu, hklm, hkcu, module.GetType().FullName, localPath, cuMode, module.AlwaysEnabled);
					UnregisterToolBarItems(hklm, hkcu, module.GetType().FullName, localPath, cuMode, module.AlwaysEnabled);
					if (cuMode)
					{
						ObroVik.Projects.Common.OBDELIXRegistryKey cat = hklm.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\Browser Helper Objects", true);
						try
						{
							if (cat != null)
							{
								cat.DeleteSubKey(strType, true);
							}
						}
						finally
						{
							if (cat != null)
							{
								((IDisposable)cat).Dispose();
							}
						}
						// Loader executables beside the module are deleted only in cuMode, and a
						// failed delete is ignored so the rest of unregistration still runs.
						if (File.Exists(Path.Combine(localPath, "adxloader.exe")))
						{
							try
							{
								File.Delete(Path.Combine(localPath, "adxloader.exe"));
							}
							catch
							{
							}
						}

						if (File.Exists(Path.Combine(localPath, "adxloader64.exe")))
						{
							try
							{
								File.Delete(Path.Combine(localPath, "adxloader64.exe"));
							}
							catch
							{
							}
						}
						// Removes the type's GUID subkey from the IE Low Rights ElevationPolicy
						// key under the machine root.
						ObroVik.Projects.Common.OBDELIXRegistryKey obdelixLoaderFlagsKey = hklm.OpenSubKey("SOFTWARE\\Microsoft\\Internet Explorer\\Low Rights\\ElevationPolicy", true);
						try
						{
							if (obdelixLoaderFlagsKey != null)
							{
								obdelixLoaderFlagsKey.DeleteSubKey(strType, false);
							}
						}
						finally
						{
							if (obdelixLoaderFlagsKey != null)
							{
								((IDisposable)obdelixLoaderFlagsKey).Dispose();
							}
						}

						// The policy value named by the GUID is removed only when the module
						// reports AlwaysEnabled, matching the condition the helpers use for their
						// own policy values.
						if (module.AlwaysEnabled)
						{
							ObroVik.Projects.Common.OBDELIXRegistryKey alwaysEnabled = hklm.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Policies\\Ext\\CLSID", true);
							try
							{
								if (alwaysEnabled != null)
								{
									alwaysEnabled.DeleteValue(strType);
								}
							}
							finally
							{
								if (alwaysEnabled != null)
								{
									((IDisposable)alwaysEnabled).Dispose();
								}
							}
						}
					}
					else
					{
						ObroVik.Projects.Common.OBDELIXRegistryKey cat = hkcu.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\Browser Helper Objects", true);
						try
						{
							if (cat != null)
							{
								cat.DeleteSubKey(strType, true);
							}
						}
						finally
						{
							if (cat != null)
							{
								((IDisposable)cat).Dispose();
							}
						}
					}
					// Pass trace: with need64 the first pass swaps all three roots to the other
					// platform and loops once more. The second pass takes the else branch, calls
					// UnregisterType and ends the loop. Without need64 the loop runs exactly once
					// and UnregisterType is not called.
					if (need64 && !swapped)
					{
						swapped = true;
						if (hkcr != null)
						{
							hkcr.SwapPlatform();
						}
						if (hklm != null)
						{
							hklm.SwapPlatform();
						}
						if (hkcu != null)
						{
							hkcu.SwapPlatform();
						}
					}
					else
					{
						swapped = false;
						if (need64)
						{
							// Runs after the swap, so the hive passed is the one hkcr was switched
							// to for the second pass.
							Utilities.Instance.UnregisterType(t, cuMode, hkcr.TargetRegistryHive, false, true);
						}
					}
				}
				while (swapped);
				#endregion
			}
			finally
			{
				if (module != null)
				{
					if (doInternalDispose)
					{
						module.Dispose();
					}
				}
				if (hkcr != null)
				{
					hkcr.Dispose();
				}
				if (hklm != null)
				{
					hklm.Dispose();
				}
				if (hkcu != null)
				{
					hkcu.Dispose();
				}
			}
		}

		/// <summary>
		/// Stops and deletes a Windows service named after the assembly's simple name. The handles
		/// are opened with full access masks and closed in the outer finally.
		/// </summary>
		private static void UnregisterService(Type t, string localPath)
		{
			IntPtr Service = IntPtr.Zero;
			IntPtr SCMHandle = IntPtr.Zero;

			try
			{
				SCMHandle = Win32.OpenSCManager(null, null, 0xF003Fu);
				if (SCMHandle != IntPtr.Zero)
				{
					Service = Win32.OpenService(SCMHandle, t.Assembly.GetName().Name, 0xF01FFu);

					if (Service != IntPtr.Zero)
					{
						bool stopped = false;
						Win32.SERVICE_STATUS_PROCESS ServiceStatus = new Win32.SERVICE_STATUS_PROCESS();

						try
						{
							// Control code 1 asks the service to stop. The loop then polls the
							// status for state 1, meaning stopped, up to 10 times at 300 ms, so it
							// waits about 3 seconds at most. A failed status query ends the wait
							// early.
							if (Win32.ControlService(Service, 1u, ref ServiceStatus))
							{
								int waitIterations = 0;
								uint bytesNeeded = 0;
								while (ServiceStatus.dwCurrentState != 1u && waitIterations < 10)
								{
									waitIterations++;
									System.Threading.Thread.Sleep(300);

									if (Win32.QueryServiceStatusEx(Service, 0u, ref ServiceStatus,
																   (uint)Marshal.SizeOf(typeof(Win32.SERVICE_STATUS_PROCESS)), ref bytesNeeded))
									{
										if (ServiceStatus.dwCurrentState == 1u)
										{
											stopped = true;
										}
									}
									else
									{
										break;
									}
								}
							}
							// If no stopped state was seen, the first adxloader process whose main
							// module path matches localPath\adxloader.exe is killed, and the
							// search ends there.
							if (!stopped)
							{
								Process prc;
								string strLoaderLocalPath = Path.Combine(localPath, "adxloader.exe");
								Process[] prcs = Process.GetProcessesByName("adxloader");
								if (prcs.Length > 0)
								{
									for (int i = 0; i < prcs.Length; i++)
									{
										prc = prcs[i];
										if (Globals.CompareOBDELIXStrings(strLoaderLocalPath, prc.MainModule.FileName))
										{
											prc.Kill();
											break;
										}
									}
								}
							}
						}
						finally
						{
							// DeleteService runs once the service handle is open, whether or not
							// the stop or the kill succeeded.
							Win32.DeleteService(Service);
						}
					}
				}
			}
			finally
			{
				if (Service != IntPtr.Zero)
				{
					Win32.CloseServiceHandle(Service);
				}
				if (SCMHandle != IntPtr.Zero)
				{
					Win32.CloseServiceHandle(SCMHandle);
				}
			}
		}

		/// <summary>
		/// Public fields start as empty strings, zero, false or null. Dispose only marks the object
		/// and suppresses finalization, and the finalizer calls Dispose.
		/// </summary>
		private class NewWindowCallbackData : IDisposable
		{
			private bool disposed = false;
			public string URL = string.Empty;
			public string RequestURL = string.Empty;
			public uint RequestID = 0;
			public bool NewWindow = false;
			public string TargetFrameName = string.Empty;
			public string Headers = string.Empty;
			public uint ThreadID = 0;
			public uint ProcessID = 0;
			public int TabID = 0;
			public byte[] PostData = null;
			public ADXIENavigateCallback_EventHandler CallbackFn = null;
			public NewWindowCallbackData()
			{
			}
			~NewWindowCallbackData()
			{
				this.Dispose();
			}
			public void Dispose()
			{
				if (!this.disposed)
				{
					this.disposed = true;
				}
				GC.SuppressFinalize(this);
			}
		}

		/// <summary>
		/// admin is not read in this method. The Extensions part is skipped when that key is
		/// missing under root, but file and CLSID cleanup still run.
		/// </summary>
		private static void UnregisterCommandItems(ObroVik.Projects.Common.OBDELIXRegistryKey root, ObroVik.Projects.Common.OBDELIXRegistryKey hkcr, ADXIEModule module, string moduleTypeName, string localPath, bool admin)
		{
			using (ObroVik.Projects.Common.OBDELIXRegistryKey ieExtensionsKey = root.OpenSubKey("SOFTWARE\\Microsoft\\Internet Explorer\\Extensions", true))
			{
				if (ieExtensionsKey != null)
				{
					#region unreg button handlers
					string extModuleId;
					object v = string.Empty;
					System.Collections.ArrayList buttons = new System.Collections.ArrayList();

					// Matching subkeys are collected first and deleted in a second loop after
					// every child key has been closed. A failed delete is ignored so the other
					// matches still go.
					string[] exts = ieExtensionsKey.GetSubKeyNames();
					for (int i = 0; i < exts.Length; i++)
					{
						using (ObroVik.Projects.Common.OBDELIXRegistryKey ext = ieExtensionsKey.OpenSubKey(exts[i], false))
						{
							if (ext != null)
							{
								// v is shared across iterations but read only when GetValue
								// reports success, so a stale value is never compared.
								if (ext.GetValue(string.Empty, ref v))
								{
									extModuleId = (string)v;
									if (Globals.CompareOBDELIXStrings(extModuleId, moduleTypeName))
									{
										buttons.Add(exts[i]);
									}
								}
							}
						}
					}
					for (int i = 0; i < buttons.Count; i++)
					{
						try
						{
							ieExtensionsKey.DeleteSubKey((string)buttons[i], true);
						}
						catch
						{
						}
					}
					#endregion
				}
			}
			if (!String.IsNullOrEmpty(localPath))
			{
				#region del icon files
				// The pattern takes files named after the type followed by any middle part, e.g.
				// MyAddin.Module.1.ico for type MyAddin.Module.
				string[] icoFiles = System.IO.Directory.GetFiles(localPath, moduleTypeName + ".*.ico");
				for (int i = 0; i < icoFiles.Length; i++)
				{
					try
					{
						File.Delete(icoFiles[i]);
					}
					catch { }
				}
				#endregion
			}
			if (!String.IsNullOrEmpty(localPath))
			{
				#region del js files
				string[] jsFiles = System.IO.Directory.GetFiles(localPath, moduleTypeName + ".*.js");
				for (int i = 0; i < jsFiles.Length; i++)
				{
					try
					{
						File.Delete(jsFiles[i]);
					}
					catch { }
				}
				#endregion
			}
			#region unreg IE CLSIDs
			ADXIECommandItem item;
			for (int i = 0; i < module.Commands.Count; i++)
			{
				item = module.Commands[i];
				// CreateSubKey makes sure CLSID exists before each command GUID is deleted. The
				// deletes are recursive, and a missing command key is skipped.
				using (ObroVik.Projects.Common.OBDELIXRegistryKey clsidKey = hkcr.CreateSubKey("CLSID"))
				{
					if (clsidKey != null)
					{
						clsidKey.DeleteSubKey(item.CommandGuid, true);
					}
				}
			}
			#endregion
		}
		/// <summary>
		/// root is not read in this method. The machine-wide Explorer Bars pass runs only when
		/// admin is true, while the current-user block after it runs in both cases.
		/// </summary>
		private static void UnregisterBarItems(ObroVik.Projects.Common.OBDELIXRegistryKey root, ObroVik.Projects.Common.OBDELIXRegistryKey buttonRoot,
			ObroVik.Projects.Common.OBDELIXRegistryKey hklm, ObroVik.Projects.Common.OBDELIXRegistryKey hkcu, string moduleTypeName, string localPath, bool admin, bool alwaysEnabled)
		{
			#region ExplorerBars unreg
			if (admin)
			{
				#region LOCAL_MACHINE BarExtensions
				System.Collections.ArrayList moduleBars = new System.Collections.ArrayList();
				using (ObroVik.Projects.Common.OBDELIXRegistryKey barsKey = hklm.OpenSubKey("Software\\Microsoft\\Internet Explorer\\Explorer Bars", true))
				{
					if (barsKey != null)
					{
						string extModuleId;
						object v = string.Empty;
						string[] barKeys = barsKey.GetSubKeyNames();
						for (int i = 0; i < barKeys.Length; i++)
						{
							using (ObroVik.Projects.Common.OBDELIXRegistryKey bar = barsKey.OpenSubKey(barKeys[i], false))
							{
								if (bar != null)
								{
									if (bar.GetValue(string.Empty, ref v))
									{
										extModuleId = (string)v;
										if (Globals.CompareOBDELIXStrings(extModuleId, moduleTypeName))
										{
											moduleBars.Add(barKeys[i]);
										}
									}
								}
							}
						}
						for (int i = 0; i < moduleBars.Count; i++)
						{
							try
							{
								barsKey.DeleteSubKey((string)moduleBars[i], true);
							}
							catch
							{
							}
						}
					}
				}
				// Policy values are named by the deleted bar keys, so only bars actually found in
				// this pass have their AlwaysEnabled policy values removed.
				if (moduleBars.Count > 0)
				{
					if (alwaysEnabled)
					{
						using (ObroVik.Projects.Common.OBDELIXRegistryKey lockedBarsKey = hklm.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Policies\\Ext\\CLSID", true))
						{
							if (lockedBarsKey != null)
							{
								for (int i = 0; i < moduleBars.Count; i++)
								{
									try
									{
										lockedBarsKey.DeleteValue((string)moduleBars[i]);
									}
									catch
									{
									}
								}
							}
						}
					}
				}
				#endregion
			}
			{
				#region CURRENT_USER BarExtensions
				bool browserRecache = false;
				using (ObroVik.Projects.Common.OBDELIXRegistryKey barsKey = hkcu.OpenSubKey("Software\\Microsoft\\Internet Explorer\\Explorer Bars", true))
				{
					if (barsKey != null)
					{
						string extModuleId;
						object v = string.Empty;
						System.Collections.ArrayList moduleBars = new System.Collections.ArrayList();
						string[] barKeys = barsKey.GetSubKeyNames();
						for (int i = 0; i < barKeys.Length; i++)
						{
							using (ObroVik.Projects.Common.OBDELIXRegistryKey bar = barsKey.OpenSubKey(barKeys[i], false))
							{
								if (bar != null)
								{
									if (bar.GetValue(string.Empty, ref v))
									{
										extModuleId = (string)v;
										if (Globals.CompareOBDELIXStrings(extModuleId, moduleTypeName))
										{
											moduleBars.Add(barKeys[i]);
										}
									}
								}
							}
						}
						for (int i = 0; i < moduleBars.Count; i++)
						{
							try
							{
								// The flag is set before the delete is attempted, so a failed
								// delete still triggers the cache cleanup below.
								browserRecache = true;
								barsKey.DeleteSubKey((string)moduleBars[i], true);
							}
							catch
							{
							}
						}
					}
				}
				// Deletes the Enum subkeys of two fixed category GUIDs in the discardable
				// component category cache. The 64-bit cache key is chosen when hkcu targets the
				// 64-bit hive.
				if (browserRecache)
				{
					if (hkcu.TargetRegistryHive == Projects.Common.OBDELIXTargetRegistryHive.trh64Bits)
					{
						using (ObroVik.Projects.Common.OBDELIXRegistryKey cachedKey = hkcu.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\Discardable\\PostSetup\\Component Categories64", true))
						{
							if (cachedKey != null)
							{
								using (ObroVik.Projects.Common.OBDELIXRegistryKey cacheKey = cachedKey.OpenSubKey("{00021493-0000-0000-C000-000000000046}", true))
								{
									if (cacheKey != null)
									{
										cacheKey.DeleteSubKey("Enum", false);
									}
								}
								using (ObroVik.Projects.Common.OBDELIXRegistryKey cacheKey = cachedKey.OpenSubKey("{00021494-0000-0000-C000-000000000046}", true))
								{
									if (cacheKey != null)
									{
										cacheKey.DeleteSubKey("Enum", false);
									}
								}
							}
						}
					}
					else
					{
						using (ObroVik.Projects.Common.OBDELIXRegistryKey cachedKey = hkcu.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\Discardable\\PostSetup\\Component Categories", true))
						{
							if (cachedKey != null)
							{
								using (ObroVik.Projects.Common.OBDELIXRegistryKey cacheKey = cachedKey.OpenSubKey("{00021493-0000-0000-C000-000000000046}", true))
								{
									if (cacheKey != null)
									{
										cacheKey.DeleteSubKey("Enum", false);
									}
								}
								using (ObroVik.Projects.Common.OBDELIXRegistryKey cacheKey = cachedKey.OpenSubKey("{00021494-0000-0000-C000-000000000046}", true))
								{
									if (cacheKey != null)
									{
										cacheKey.DeleteSubKey("Enum", false);
									}
								}
							}
						}
					}
				}
				#endregion
				#region CURRENT_USER button handlers
				// Same collect-then-delete scan as in UnregisterCommandItems, run against
				// buttonRoot, which the caller sets to the same root it gave that method.
				using (ObroVik.Projects.Common.OBDELIXRegistryKey ieExtensionsKey = buttonRoot.OpenSubKey("SOFTWARE\\Microsoft\\Internet Explorer\\Extensions", true))
				{
					if (ieExtensionsKey != null)
					{
						string extModuleId;
						object v = string.Empty;
						System.Collections.ArrayList buttons = new System.Collections.ArrayList();

						string[] exts = ieExtensionsKey.GetSubKeyNames();
						for (int i = 0; i < exts.Length; i++)
						{
							using (ObroVik.Projects.Common.OBDELIXRegistryKey ext = ieExtensionsKey.OpenSubKey(exts[i], false))
							{
								if (ext != null)
								{
									if (ext.GetValue(string.Empty, ref v))
									{
										extModuleId = (string)v;
										if (Globals.CompareOBDELIXStrings(extModuleId, moduleTypeName))
										{
											buttons.Add(exts[i]);
										}
									}
								}
							}
						}
						for (int i = 0; i < buttons.Count; i++)
						{
							try
							{
								ieExtensionsKey.DeleteSubKey((string)buttons[i], true);
							}
							catch
							{
							}
						}
					}
				}
				if (!String.IsNullOrEmpty(localPath))
				{
					#region del toolbar icon files
					string[] icoFiles = System.IO.Directory.GetFiles(localPath, moduleTypeName + ".*.ico");
					for (int i = 0; i < icoFiles.Length; i++)
					{
						try
						{
							File.Delete(icoFiles[i]);
						}
						catch { }
					}
					#endregion
				}
				#endregion
			}
			#endregion
		}

		/// <summary>
		/// Toolbar entries are values, not subkeys, under the Toolbar key. A value is deleted when
		/// its string data equals the module type name, and non-string data is skipped.
		/// </summary>
		private static void UnregisterToolBarItems(ObroVik.Projects.Common.OBDELIXRegistryKey hklm, ObroVik.Projects.Common.OBDELIXRegistryKey hkcu, string moduleTypeName, string localPath, bool admin, bool alwaysEnabled)
		{
			#region Toolbar Extensions
			if (admin)
			{
				#region LM Toolbar Extensions
				System.Collections.ArrayList bbs = new System.Collections.ArrayList();
				using (ObroVik.Projects.Common.OBDELIXRegistryKey ToolbarsKey = hklm.OpenSubKey("SOFTWARE\\Microsoft\\Internet Explorer\\Toolbar", true))
				{
					if (ToolbarsKey != null)
					{
						string extModuleId;
						object v = null;
						string[] namesBB = ToolbarsKey.GetValueNames();
						for (int i = 0; i < namesBB.Length; i++)
						{
							// v is reset each pass so a failed read cannot leave the previous
							// value for the string check.
							v = null;
							if (ToolbarsKey.GetValue(namesBB[i], ref v))
							{
								if (v is string)
								{
									extModuleId = (string)v;
									if (Globals.CompareOBDELIXStrings(extModuleId, moduleTypeName))
									{
										// Deleting while looping is possible because the value
										// names were copied into namesBB beforehand. In admin mode
										// the names are also kept so their AlwaysEnabled policy
										// values can be removed afterwards.
										ToolbarsKey.DeleteValue(namesBB[i]);
										bbs.Add(namesBB[i]);
									}
								}
							}
						}
					}
				}
				if (bbs.Count > 0)
				{
					if (alwaysEnabled)
					{
						using (ObroVik.Projects.Common.OBDELIXRegistryKey lockedBarsKey = hklm.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Policies\\Ext\\CLSID", true))
						{
							if (lockedBarsKey != null)
							{
								for (int i = 0; i < bbs.Count; i++)
								{
									try
									{
										lockedBarsKey.DeleteValue((string)bbs[i]);
									}
									catch
									{
									}
								}
							}
						}
					}
				}
				#endregion
			}
			else
			{
				#region CU Toolbar Extensions
				// The current-user branch deletes matching toolbar values only and removes no
				// policy values.
				using (ObroVik.Projects.Common.OBDELIXRegistryKey lmToolbarsKey = hkcu.OpenSubKey("SOFTWARE\\Microsoft\\Internet Explorer\\Toolbar", true))
				{
					if (lmToolbarsKey != null)
					{
						string extModuleId;
						object v = null;
						string[] namesBB = lmToolbarsKey.GetValueNames();
						for (int i = 0; i < namesBB.Length; i++)
						{
							v = null;
							if (lmToolbarsKey.GetValue(namesBB[i], ref v))
							{
								if (v is string)
								{
									extModuleId = (string)v;
									if (Globals.CompareOBDELIXStrings(extModuleId, moduleTypeName))
									{
										lmToolbarsKey.DeleteValue(namesBB[i]);
									}
								}
							}
						}
					}
				}
				#endregion
			}
			#endregion
		}
		/// <summary>
		/// For each ADXIECommandBar in the module's container, the tag wrapped in braces becomes
		/// the CLSID, e.g. tag abc gives {abc}. Its ProgId default value names a tree removed under
		/// the root, and then the CLSID tree is removed. Failures of either delete are ignored, and
		/// a module with no container returns at once.
		/// </summary>
		private static void UnregisterCommandBars(ADXIEModule module, string moduleTypeName, string localPath, bool admin)
		{
			ObroVik.Projects.Common.OBDELIXRegistry root = null;
			// admin selects the classes root; otherwise the per-user Software\Classes key is
			// opened writable.
			if (admin)
			{
				root = ObroVik.Projects.Common.OBDELIXRegistry.ClassesRoot;
			}
			else
			{
				root = ObroVik.Projects.Common.OBDELIXRegistry.CurrentUser.OpenKey("Software\\Classes", true);
			}

			string clsid;
			if (module.GetContainer() != null)
			{
				System.ComponentModel.IContainer bars = module.GetContainer();
				if (bars.Components.Count > 0)
				{
					System.ComponentModel.IComponent c;
					ADXIECommandBar cmdBar;
					for (int j = 0; j < bars.Components.Count; j++)
					{
						c = bars.Components[j];
						if (c is ADXIECommandBar)
						{
							cmdBar = c as ADXIECommandBar;
							clsid = "{" + cmdBar.CommandBarTag + "}";
							using (ObroVik.Projects.Common.OBDELIXRegistry tmpParent = ObroVik.Projects.Common.OBDELIXRegistry.OpenSubKey(root, "CLSID", true))
							{
								if (tmpParent.CurrentKey != null)
								{
									string hostProgId = string.Empty;

									using (ObroVik.Projects.Common.OBDELIXRegistry keyClsid = ObroVik.Projects.Common.OBDELIXRegistry.OpenSubKey(tmpParent, clsid + "\\ProgId", false))
									{
										if (keyClsid.CurrentKey != null)
										{
											hostProgId = (string)keyClsid.CurrentKey.GetValue(string.Empty, string.Empty);
											if (!string.IsNullOrEmpty(hostProgId))
											{
												try
												{
													root.CurrentKey.DeleteSubKeyTree(hostProgId);
												}
												catch
												{
												}
											}
										}
									}

									#region unreg ie-serverside clsid
									try
									{
										tmpParent.CurrentKey.DeleteSubKeyTree(clsid);
									}
									catch
									{
									}
									#endregion
								}
							}
						}
					}
				}

			}
			else
			{
				return;
			}
		}

		/// <summary>
		/// Shaped as a Win32 window enumeration callback. It records the first window of class
		/// "Shell DocObject View" whose parent is hwndTabWindow and returns false to stop
		/// enumeration, and true otherwise. Class names longer than the 256-character buffer are
		/// truncated before the comparison.
		/// </summary>
		private bool FindDocObjectViewCallback(nint hWndEnum, nint param)
		{
			StringBuilder className = new StringBuilder(256);
			Win32.GetClassName(hWndEnum, className, className.Capacity);
			if (Globals.CompareOBDELIXStrings(className.ToString(), "Shell DocObject View") && Win32.GetParent(hWndEnum) == hwndTabWindow)
			{
				hwndDocObjectView = hWndEnum;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Wraps a raw integer window handle as an IWin32Window. The initial value, false's hash
		/// code, is 0 and is always replaced by the constructor argument.
		/// </summary>
		private class MainWindow : System.Windows.Forms.IWin32Window
		{
			private int handle = false.GetHashCode();
			public MainWindow(int handle)
			{
				this.handle = handle;
			}
			public nint Handle
			{
				get
				{
					return new System.IntPtr(this.handle);
				}
			}
		}

		internal static nint focusWindow = IntPtr.Zero;
		/// <summary>
		/// UnregisterIEModuleInternal uses this instance when set instead of creating a new module.
		/// </summary>
		internal static ADXIEModule InternalInstance = null;

		#region internal Messaging
		internal partial class InternalMessaging : System.Windows.Forms.NativeWindow, IDisposable
		{
			private bool disposed = false;

			private ADXIEModule module;
			private MyTimer tmTicker;
			private int qtIterations = 0;
			private int prevTabIterations = 0;
			private int nextTabIterations = 0;
			private int activateTabIterations = 0;
			private int closeTabIterations = 0;
			private int qtMaxIterations = 100;

			/// <summary>
			/// Creates the native window from the caption. The 50 ms timer is created disabled, so
			/// nothing is sent until a caller enables it and, for the single-process path, sets its
			/// lpData1 and lpData2.
			/// </summary>
			public InternalMessaging(string caption, ADXIEModule module)
			{
				this.module = module;
				CreateParams cp = new System.Windows.Forms.CreateParams();
				cp.Caption = caption;
				this.CreateHandle(cp);

				this.tmTicker = new MyTimer();
				this.tmTicker.Interval = 50;
				this.tmTicker.Enabled = false;
				this.tmTicker.Elapsed += new System.Timers.ElapsedEventHandler(OnTimedEventTicker);
			}
			public void Dispose()
			{
				// When module is a transparent remoting proxy, the timer and window are left as
				// they are, yet finalization is still suppressed.
				if (!System.Runtime.Remoting.RemotingServices.IsTransparentProxy(this.module))
				{
					this.Dispose(true);
				}
				System.GC.SuppressFinalize(this);
			}
			private void Dispose(bool disposing)
			{
				if (!this.disposed)
				{
					this.disposed = true;
					if (tmTicker != null)
					{
						tmTicker.Enabled = false;
						tmTicker.Dispose();
					}
					if (!this.Handle.Equals(System.IntPtr.Zero))
					{
						this.DestroyHandle();
					}
				}
			}
			//Finalizer
			~InternalMessaging()
			{
				Dispose(false);
			}
			private void OnTimedEventTicker(Object source, System.Timers.ElapsedEventArgs e)
			{
				// The timer disables itself first, so each enable produces a single message. The
				// Elapsed handler of a System.Timers.Timer runs on a thread-pool thread unless a
				// synchronizing object is set.
				tmTicker.Enabled = false;
				if (this.module.IsMultiProcessMode())
				{
					// In multi-process mode the message is sent synchronously to the module's
					// parent window with the atom id and this window's handle. Otherwise it is
					// posted to the timer's lpData1 window with this handle and lpData2.
					Win32.SendMessage(this.module.hwndParent, 11786u, new IntPtr(this.module.atomId), this.Handle);
				}
				else
				{
					Win32.PostMessage(((MyTimer)source).lpData1, 11786u, this.Handle, ((MyTimer)source).lpData2);
				}
			}
		}
		#endregion
		#region MyTimer
		/// <summary>
		/// Carries the target window and extra message parameter that OnTimedEventTicker reads from
		/// the timer in single-process mode.
		/// </summary>
		private class MyTimer : System.Timers.Timer
		{
			public nint lpData1 = System.IntPtr.Zero;
			public nint lpData2 = System.IntPtr.Zero;
			public MyTimer() { }
		}
		#endregion

		public static SortedList CurrentInstance = new SortedList();

	}
	#endregion
}
