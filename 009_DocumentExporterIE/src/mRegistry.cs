/*
 * Reads, writes and probes registry data under a chosen hive. Each method first maps the
 * RegistryHive enum onto the matching Registry root key with the same switch. Writing creates the
 * subkey when it cannot be opened for writing. Reading reports problems through a ref text
 * argument instead of throwing. KeyExists only tests whether a subkey opens.
 */
using System;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic;

namespace DocumentExporterIE
{
	[StandardModule]
	internal sealed class mRegistry
	{
		/// <summary>
		/// Returns true only after SetValue completes. Any exception, such as a denied write, is
		/// swallowed and yields false. A hive with no matching case leaves RegKey null, so nothing
		/// is written and false is returned.
		/// </summary>
		public static bool WriteToRegistry(RegistryHive ParentKeyHive, string SubKeyName, string ValueName, object Value)
		{
			bool WriteToRegistryRet = default;
			

			RegistryKey RegKey = null;

			try
			{

				switch (ParentKeyHive)
				{
					case RegistryHive.ClassesRoot:
						RegKey = Registry.ClassesRoot;
						break;
					case RegistryHive.CurrentConfig:
						RegKey = Registry.CurrentConfig;
						break;
					case RegistryHive.CurrentUser:
						RegKey = Registry.CurrentUser;
						break;
					case RegistryHive.DynData:
						RegKey = Registry.DynData;
						break;
					case RegistryHive.LocalMachine:
						RegKey = Registry.LocalMachine;
						break;
					case RegistryHive.PerformanceData:
						RegKey = Registry.PerformanceData;
						break;
					case RegistryHive.Users:
						RegKey = Registry.Users;
						break;
				}

				if (RegKey != null)
				{

					// OpenSubKey returns null when the subkey is missing, so CreateSubKey then
					// makes it, including any missing parent keys.
					RegistryKey RegSubKey = RegKey.OpenSubKey(SubKeyName, true);
					if (RegSubKey == null)
					{
						RegSubKey = RegKey.CreateSubKey(SubKeyName);
					}

					RegSubKey.SetValue(ValueName, RuntimeHelpers.GetObjectValue(Value));


					WriteToRegistryRet = true;
				}

			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				WriteToRegistryRet = false;
				ProjectData.ClearProjectError();
			}


			return WriteToRegistryRet;
		}

		/// <summary>
		/// Returns the value as text, or an empty string when the subkey or value is missing. On
		/// failure, ErrInfo receives the exception message. If nothing was read and no error was
		/// recorded, the finally block sets a fixed message, so a value that exists but holds an
		/// empty string reports it too. For example, an absent ValueName makes GetValue return
		/// null, Conversions.ToString turns that into "", and ErrInfo becomes the not-found text.
		/// </summary>
		public static string ReadFromRegistry(RegistryHive Hive, string Key, string ValueName, [Optional] [DefaultParameterValue("")] ref string ErrInfo)
		{

			RegistryKey RegKey = null;
			RegistryKey RegSubKey = null;
			string strTmpValue = "";



			switch (Hive)
			{
				case RegistryHive.ClassesRoot:
					RegKey = Registry.ClassesRoot;
					break;
				case RegistryHive.CurrentConfig:
					RegKey = Registry.CurrentConfig;
					break;
				case RegistryHive.CurrentUser:
					RegKey = Registry.CurrentUser;
					break;
				case RegistryHive.DynData:
					RegKey = Registry.DynData;
					break;
				case RegistryHive.LocalMachine:
					RegKey = Registry.LocalMachine;
					break;
				case RegistryHive.PerformanceData:
					RegKey = Registry.PerformanceData;
					break;
				case RegistryHive.Users:
					RegKey = Registry.Users;
					break;
			}



			// An unmatched hive leaves RegKey null, so the dereference throws here and the catch
			// puts that exception's message into ErrInfo.
			try
			{

				RegSubKey = RegKey.OpenSubKey(Key);
				if (RegSubKey != null)
				{
					strTmpValue = Conversions.ToString(RegSubKey.GetValue(ValueName));
				}


			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception Ex = ex;
				ErrInfo = Ex.Message;
				ProjectData.ClearProjectError();
			}
			finally
			{

				if (Operators.CompareString(ErrInfo, "", false) == 0 & Operators.CompareString(strTmpValue, "", false) == 0)
				{
					ErrInfo = "No value found for requested registry key";
				}

			}

			return strTmpValue;
		}

		/// <summary>
		/// Opens the subkey read-only and reports whether that succeeded; exceptions are not caught
		/// here and reach the caller.
		/// </summary>
		public static bool KeyExists(RegistryHive Hive, string Key)
		{

			RegistryKey RegKey = null;
			RegistryKey RegSubKey = null;


			switch (Hive)
			{
				case RegistryHive.ClassesRoot:
					RegKey = Registry.ClassesRoot;
					break;
				case RegistryHive.CurrentConfig:
					RegKey = Registry.CurrentConfig;
					break;
				case RegistryHive.CurrentUser:
					RegKey = Registry.CurrentUser;
					break;
				case RegistryHive.DynData:
					RegKey = Registry.DynData;
					break;
				case RegistryHive.LocalMachine:
					RegKey = Registry.LocalMachine;
					break;
				case RegistryHive.PerformanceData:
					RegKey = Registry.PerformanceData;
					break;
				case RegistryHive.Users:
					RegKey = Registry.Users;
					break;
			}


			RegSubKey = RegKey.OpenSubKey(Key);
			if (RegSubKey != null)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
	}
}
