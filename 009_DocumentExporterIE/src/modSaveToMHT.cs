/*
 * Stores settings as text values under one fixed key in the current user's hive via mRegistry, and
 * builds paths for the program folder and the installation folder. SaveToFile drives a late-bound
 * save dialog against a late-bound browser object. Only when the page has finished loading and a
 * file name was chosen does it pass the name, format and title to SavePage. DisplayLicenseInfo
 * launches the processor executable found in the application base directory, or asks the user to
 * reinstall.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using ObroVik.IE;
using SHDocVw;
using mshtml;
using Microsoft.Win32;


namespace DocumentExporterIE
{
	[StandardModule]
	internal sealed partial class modSaveToMHT
	{

		/// <summary>
		/// Format codes passed through SaveToFile to SavePage.
		/// </summary>
		public enum typExportToFile
		{
			wdFormatDocument = 0,
			wdFormatPDF = 17,
			wdFormatXPS = 18,
			wdFormatRTF = 6,
			wdFormatDocumentDefault = 16,
			wdFormatOpenDocumentText = 23
		}
		private const string DOCUMENTPROCESSOR = "DocumentExporterIE.exe";

		public static string App_Path()
		{
			return AppDomain.CurrentDomain.BaseDirectory;
		}

		/// <summary>
		/// The bool from WriteToRegistry is not returned, so the caller cannot tell whether the
		/// write succeeded.
		/// </summary>
		public static void WriteSettings(string strFieldName, string strValue)
		{
			mRegistry.WriteToRegistry(RegistryHive.CurrentUser, "Software\\PeldeNor\\DEIE", strFieldName, strValue);
			
		}
		/// <summary>
		/// Returns the value as a string boxed in object; ErrInfo is discarded, so a missing value
		/// simply comes back as an empty string.
		/// </summary>
		public static object ReadSettings(string strRegField)
		{
			RegistryHive Hive = RegistryHive.CurrentUser;
			string Key = "Software\\PeldeNor\\DEIE";
			string ValueName = strRegField;
			string ErrInfo;
			object ReadSettingsRet;
			ErrInfo = "";
			ReadSettingsRet = mRegistry.ReadFromRegistry(Hive, Key, ValueName, ref ErrInfo);
			return ReadSettingsRet;
		}

		public static string GetFriendlyCommandParameterString(string strParameter)
		{
			string GetFriendlyCommandParameterStringRet = default;
			string GetFriendlyCommandParameterString;

			// Start 1 and count -1 replace every space, e.g. "My File.pdf" becomes
			// "My[WS]File.pdf".
			GetFriendlyCommandParameterString = Strings.Replace(strParameter, " ", "[WS]", 1, -1, CompareMethod.Binary);

			GetFriendlyCommandParameterStringRet = GetFriendlyCommandParameterString;

			return GetFriendlyCommandParameterStringRet;
		}

		public static string GetInstallationFolderPath()
		{

			string GetInstallationFolderPathRet = default;

			string GetInstallationFolderPath =fncClearEndSlash(Microsoft.VisualBasic.FileIO.SpecialDirectories.ProgramFiles) + "\\PeldeNor\\Document Exporter for Internet Explorer";

			GetInstallationFolderPathRet = GetInstallationFolderPath;

			return GetInstallationFolderPathRet;
		}

		/// <summary>
		/// Does nothing unless the browser's ReadyState equals READYSTATE_COMPLETE. Errors go to
		/// the global error handler with the Err description, number and line, plus this method's
		/// name.
		/// </summary>
		public static void SaveToFile(object SaveFileDialog1, string strFilter, typExportToFile intFileFormat, object IEApp, string Title, bool AddToExistingPDF = false)
		{

			Information.Err().Clear();

            try
            {



                if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(IEApp, null, "ReadyState", new object[] { }, null, null, null), tagREADYSTATE.READYSTATE_COMPLETE, false))
                {


                    string saveFileName = "";

                    object objSaveFileDialog = SaveFileDialog1;
                    NewLateBinding.LateSet(objSaveFileDialog, null, "Filter", new object[] { strFilter }, null, null);
                    NewLateBinding.LateSet(objSaveFileDialog, null, "FilterIndex", new object[] { 0 }, null, null);
                    // FileName is reset to "" so that an empty result after ShowDialog means no
                    // file was chosen; the dialog's return value itself is not checked.
                    NewLateBinding.LateSet(objSaveFileDialog, null, "FileName", new object[] { "" }, null, null);

                    // The overwrite prompt is only set for a new file; when AddToExistingPDF is
                    // true the property keeps whatever value the dialog already had.
                    if (!AddToExistingPDF)
                        NewLateBinding.LateSet(objSaveFileDialog, null, "OverwritePrompt", new object[] { true }, null, null);

                    NewLateBinding.LateCall(objSaveFileDialog, null, "ShowDialog", new object[] { }, null, null, null, true);
                    saveFileName = Conversions.ToString(NewLateBinding.LateGet(objSaveFileDialog, null, "FileName", new object[] { }, null, null, null));
                    objSaveFileDialog = null;


                    if (Operators.CompareString(saveFileName, "", false) != 0)
                    {

                        SavePage(IEApp, saveFileName, intFileFormat, Title, AddToExistingPDF);

                    }


                }

            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);

                mErrorHandling.subGlobalErrorHandler(Information.Err().Description, Information.Err().Number, Information.Erl(), "SaveToFile");

                ProjectData.ClearProjectError();

            }

        }

		public static void DisplayLicenseInfo()
		{

			//determine path of installed file
			string strExeFilePath = fncClearEndSlash(App_Path()) + "\\" + DOCUMENTPROCESSOR;

			// If the executable is found, it is started with the "license" argument and the method
			// returns; otherwise a message box asks for reinstallation.
			if (Microsoft.VisualBasic.FileIO.FileSystem.FileExists(strExeFilePath))
			{

				Process.Start(strExeFilePath, "license");
				return;

			}

			Interaction.MsgBox("Please re-install 'Document Exporter for Internet Explorer' again!" + "\r\n\r\nError: File 'DocumentExporterIE.exe' not found in '" + App_Path(), MsgBoxStyle.OkOnly);

		}
	}
}
