using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace DocumentExporterIE
{
	internal sealed partial class modSaveToMHT
	{
		/// <summary>
		/// Saves the page the browser shows as a web archive (MHT) in the temporary folder and hands
		/// it to the document processor beside the add-in, which converts it to intFileFormat:
		/// "save &lt;mht&gt; &lt;format&gt; &lt;file&gt; &lt;add to existing PDF&gt; &lt;title&gt;" into
		/// strFileName, or "email &lt;mht&gt; &lt;format&gt; &lt;title&gt;" when strFileName is empty. Spaces
		/// in the values are sent as [WS]. Paper size and orientation are in the settings (ReadSettings).
		/// </summary>
		public static void SavePage(object IEApp, string strFileName, typExportToFile intFileFormat, string Title, bool AddToExistingPDF)
		{
			string strExeFilePath = fncClearEndSlash(App_Path()) + "\\" + DOCUMENTPROCESSOR;
			if (!Microsoft.VisualBasic.FileIO.FileSystem.FileExists(strExeFilePath))
			{
				Interaction.MsgBox("Please re-install 'Document Exporter for Internet Explorer' again!" + "\r\n\r\nError: File 'DocumentExporterIE.exe' not found in '" + App_Path(), MsgBoxStyle.OkOnly);
				return;
			}

			object objDocument = NewLateBinding.LateGet(IEApp, null, "Document", new object[] { }, null, null, null);
			object objRoot = NewLateBinding.LateGet(objDocument, null, "documentElement", new object[] { }, null, null, null);
			string strHtml = Conversions.ToString(NewLateBinding.LateGet(objRoot, null, "outerHTML", new object[] { }, null, null, null));
			string strUrl = Conversions.ToString(NewLateBinding.LateGet(IEApp, null, "LocationURL", new object[] { }, null, null, null));

			string strMhtFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".mht");
			string strBoundary = "----=_NextPart_DocumentExporterIE";
			File.WriteAllText(strMhtFile,
				"MIME-Version: 1.0\r\n" +
				"Content-Type: multipart/related; boundary=\"" + strBoundary + "\"; type=\"text/html\"\r\n\r\n" +
				"--" + strBoundary + "\r\n" +
				"Content-Type: text/html; charset=\"utf-8\"\r\n" +
				"Content-Transfer-Encoding: 8bit\r\n" +
				"Content-Location: " + strUrl + "\r\n\r\n" +
				strHtml + "\r\n" +
				"--" + strBoundary + "--\r\n", new UTF8Encoding(false));

			string strArguments;
			if (Operators.CompareString(strFileName, "", false) == 0)
			{
				strArguments = "email " + GetFriendlyCommandParameterString(strMhtFile) + " " + ((int)intFileFormat).ToString() + " " + GetFriendlyCommandParameterString(Title);
			}
			else
			{
				strArguments = "save " + GetFriendlyCommandParameterString(strMhtFile) + " " + ((int)intFileFormat).ToString() + " " + GetFriendlyCommandParameterString(strFileName) + " " + Conversions.ToString(AddToExistingPDF) + " " + GetFriendlyCommandParameterString(Title);
			}
			Process.Start(strExeFilePath, strArguments);
		}

		/// <summary>
		/// The path without its trailing slash, so that "\" and a file name can follow it.
		/// </summary>
		public static string fncClearEndSlash(string strPath)
		{
			if (strPath.EndsWith("\\") || strPath.EndsWith("/"))
			{
				return strPath.Substring(0, strPath.Length - 1);
			}
			return strPath;
		}
	}
}
