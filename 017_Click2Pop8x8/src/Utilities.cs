/*
 * Static helpers shared across the program: phone-number normalising, DPAPI string encryption, XML
 * reading, the update check, browser-extension prompts and writing a custom web-pages file. The
 * number helpers chain together: SanitizeNumber trims and strips "(0)", then
 * RemoveNonNumericCharactersE164 keeps digits and turns a leading "+" into "011", with
 * IntegerNumber deciding at each step. CheckForUpdate downloads daemon XML, falls back to a cached
 * or local copy, and parses it through parseDaemonXML and GetWebPages. CreateCustomeWebPagesXML
 * reuses GetWebPages and WebPage.ToString to write its own XML.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Timers;
using System.Web;
using System.Xml;
using System.Security;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Windows.Forms;

namespace Click2Pop8x8
{
	internal static class Utilities
	{
		/// <summary>
		/// Win32 call that changes a window's show state; nCmdShow takes the standard SW_ values.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

		/// <summary>
		/// Null or empty gives false. In .NET, \d also matches non-ASCII Unicode digits, and $ also
		/// matches before a final newline, so "12\n" passes.
		/// </summary>
		public static bool IntegerNumber(string p_string)
		{
			if (String.IsNullOrEmpty(p_string))
				return false;

			string regExPattern = @"^\d+$";

			return Regex.IsMatch(p_string, regExPattern);
		}

		/// <summary>
		/// Builds eight digits as day, hour, minute and second, each padded to two digits; the 5th
		/// at 09:07:03 gives "05090703". The value repeats within a second and again each month.
		/// </summary>
		public static string FormSequenceNumber()
		{
			DateTime today = DateTime.Now;
			string dd = today.Day.ToString();
			string hh = today.Hour.ToString();
			string mm = today.Minute.ToString();
			string ss = today.Second.ToString();
			string seqNumber = ((dd.Length == 2) ? dd : "0" + dd)
								+ ((hh.Length == 2) ? hh : "0" + hh)
								+ ((mm.Length == 2) ? mm : "0" + mm)
								+ ((ss.Length == 2) ? ss : "0" + ss);
			return seqNumber;
		}

		/// <summary>
		/// Null and all-digit input come back unchanged. Otherwise only digits are kept, and a
		/// leading "+" adds "011": "+1 (801) 555-0100" becomes "01118015550100". Input with no
		/// digits gives "".
		/// </summary>
		public static String RemoveNonNumericCharactersE164(String sFormatPhoneNo)
		{

			if (sFormatPhoneNo != null)
			{
				if (!Utilities.IntegerNumber(sFormatPhoneNo))
				{
					string sFormattedNumber = "";

					for (int i = 0; i < sFormatPhoneNo.Length; i++)
					{
						string c = sFormatPhoneNo[i].ToString();
						if (Utilities.IntegerNumber(c))
						{
							sFormattedNumber += c;
						}
					}
					//if a phone number contains + replace it with 011
					if (sFormatPhoneNo.StartsWith("+"))
					{
						sFormattedNumber = "011" + sFormattedNumber;
					}

					return sFormattedNumber;
				}
			}
			return sFormatPhoneNo;
		}

		public static String GetFirstNumber(string str)
		{

			Regex r = new Regex("[0-9]+");
			MatchCollection mc = r.Matches(str);
			if (mc.Count > 0)
			{
				return mc[0].Value;
			}
			return str;
		}

		public static String RemoveNonNumericCharacters(String sFormatPhoneNo)
		{

			if (sFormatPhoneNo != null)
			{
				// Same digit filter as RemoveNonNumericCharactersE164, but a leading "+" is simply
				// dropped with no "011" added.
				if (!Utilities.IntegerNumber(sFormatPhoneNo))
				{
					string sFormattedNumber = "";

					for (int i = 0; i < sFormatPhoneNo.Length; i++)
					{
						string c = sFormatPhoneNo[i].ToString();
						if (Utilities.IntegerNumber(c))
						{
							sFormattedNumber += c;
						}
					}
					return sFormattedNumber;
				}
			}
			return sFormatPhoneNo;
		}

		/// <summary>
		/// Removes the dialing prefix from the beginning of a phone number, for phone numbers that
		/// are dialable within the country/region associated with the dialing prefix.  For example
		/// if phoneNumber is "18012345678", and dialingPrefix is "1", this method will return
		/// "8012345678".  If removeLeading1 is true, then if the returned phone number starts with
		/// "1" and has a length of 11 then the "1" will be removed.
		/// </summary>
		/// <param name="phoneNumber"></param>
		/// <param name="dialingPrefix"></param>
		/// <param name="removeLeading1"></param>
		/// <returns></returns>
		public static string RemoveDialingPrefix(string phoneNumber, string dialingPrefix, bool removeLeading1)
		{
			// Null or empty arguments, or a number that does not start with the prefix, come back
			// unchanged, and removeLeading1 then has no effect. With prefix "44", "4418012345678"
			// becomes "18012345678", and removeLeading1 turns that into "8012345678".
			if (phoneNumber != null && dialingPrefix != null && phoneNumber.Length > 0 && dialingPrefix.Length > 0 && phoneNumber.StartsWith(dialingPrefix))
			{
				phoneNumber = phoneNumber.Substring(dialingPrefix.Length, (phoneNumber.Length - dialingPrefix.Length));
				if (removeLeading1)
				{
					return RemoveLeading1(phoneNumber);
				}
				return phoneNumber;
			}
			return phoneNumber;
		}

		public static string RemoveLeading1(string phoneNumber)
		{
			// Only an 11-character string starting with "1" loses that digit; "1801234567" (10
			// characters) stays as it is.
			if (phoneNumber != null && phoneNumber.Length == 11)
			{
				if (phoneNumber[0].ToString() == "1")
				{
					return phoneNumber.Substring(1);
				}
			}
			return phoneNumber;
		}

		public static string SanitizeNumber(string sContactNumber)
		{
			if (sContactNumber == null)
			{
				return null;
			}

			sContactNumber = sContactNumber.Trim();
			// "+44 (0)20 7946 0000" loses "(0)" here and then becomes "011442079460000" in the
			// E164 step.
			sContactNumber = sContactNumber.Replace("(0)", "");

			sContactNumber = RemoveNonNumericCharactersE164(sContactNumber);
			return sContactNumber;
		}

		#region Encryption Methods
		/// <summary>
		/// Encrypt and Decrypt pass these same bytes as optional entropy, and Unprotect succeeds
		/// only with the entropy used in Protect.
		/// </summary>
		private static readonly byte[] ENTROPY = { 0, 0, 0, 0, 0, 0, 0, 0 };

		public static byte[] Encrypt(string dataString)
		{
			byte[] output = new byte[0];

			if (!string.IsNullOrEmpty(dataString))
			{
				try
				{
					byte[] dataBytes = Encoding.Default.GetBytes(dataString);
					// CurrentUser scope means only the same Windows user can decrypt.
					// Encoding.Default is the system ANSI code page on .NET Framework, so
					// characters outside it do not survive. Null, empty input or a failure yields
					// an empty array.
					output = ProtectedData.Protect(dataBytes, ENTROPY, DataProtectionScope.CurrentUser);
				}
				catch (Exception ex)
				{
					Logger.Error(ex);
				}
			}
			return output;
		}

		/// <summary>
		/// Anything that is not a non-empty byte[] gives "", as does a failed Unprotect, which is
		/// logged. The bytes are decoded with the same Encoding.Default that Encrypt used.
		/// </summary>
		public static string Decrypt(object dataObject)
		{
			string output = "";
			byte[] encryptedBytes = dataObject as byte[];

			if (encryptedBytes != null && encryptedBytes.Length > 0)
			{
				try
				{
					byte[] decryptedBytes = ProtectedData.Unprotect(encryptedBytes, ENTROPY, DataProtectionScope.CurrentUser);
					output = Encoding.Default.GetString(decryptedBytes);
				}
				catch (Exception ex)
				{
					Logger.Error(ex);
				}
			}
			return output;
		}

		#endregion
		#region XML handling methods
		public static string GetXmlNodeValue(XmlNode parentNode, string childNodeName)
		{
			if (parentNode != null)
			{
				// The indexer returns the first child element with that name. A missing parent or
				// child and an empty element all give "", so a caller cannot tell them apart.
				XmlNode node = parentNode[childNodeName];
				if (node != null)
				{
					return node.InnerText;
				}
			}
			return "";
		}
		#endregion

		#region Check for update
		private static readonly string defaultConfigFile = "daemon.xml";
		/// <summary>
		/// Copy of the last server XML that reported a required update, kept in the per-user data
		/// folder.
		/// </summary>
		private static readonly string cachedConfigFileFromServer = Program.AppDataPath + defaultConfigFile;
		/// <summary>
		/// Tries the server first. On any failure it reads the cached copy, or else daemon.xml
		/// relative to the working directory, and a failure there returns null through the outer
		/// catch. It returns the parsed info only when an update is required and the XML came from
		/// the server, writing that XML to the cache first. If an update is required but the XML
		/// came from a file, it returns null. If no update is required, it returns a fresh parse of
		/// ConfigurationForm.daemonDoc.
		/// </summary>
		public static UpdateInfo CheckForUpdate()
		{
			UpdateInfo updateInfo = null;
			try
			{
				bool fromServer = true;
				string rawXML;
				try
				{
					WebClient client = new WebClient();
					rawXML = client.DownloadString(Program.URL_ROOT_C2P + "plugin/daemon.jsp");
					updateInfo = parseDaemonXML(rawXML);
					Logger.Info("Successfully read config from server");
				}
				catch (Exception e)
				{
					Logger.Warn("Failed to read config from server: " + e);
					fromServer = false;
					string configFile = File.Exists(cachedConfigFileFromServer) ? cachedConfigFileFromServer : defaultConfigFile;
					using (StreamReader reader1 = new StreamReader(configFile))
					{
						rawXML = reader1.ReadToEnd();
					}
					updateInfo = parseDaemonXML(rawXML);
					Logger.Info("Successfully read config from " + configFile);
				}

				// Compare updateInfo to see if need to prompt to update
				if (updateInfo.UpdateRequired)
				{
					// Cache the latest XML, if downloaded from server
					if (fromServer)
					{
						using (var writer = new StreamWriter(cachedConfigFileFromServer, false))
						{ // false => overwrite
							writer.Write(rawXML);
						}
						Logger.Info("Saved downloaded config to " + cachedConfigFileFromServer);
						return updateInfo;
					}
				}
				else
					return parseDaemonXML(ConfigurationForm.daemonDoc.InnerXml);
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
			}
			return null;
		}

		public static XmlDocument loadXMLDocument(string xmlFile)
		{
			XmlDocument doc = new XmlDocument();
			// Load exceptions, such as a missing file or malformed XML, reach the caller.
			doc.Load(xmlFile);
			return doc;
		}

		/// <summary>
		/// Each of winversion, url, urlText and intervalInHours must be present under /daemon, or
		/// SelectSingleNode returns null and the call throws. Versions compare field by field, so
		/// 1.6.3 against "1.7" requires an update. Against "1.6" the local 1.6.0 ranks higher,
		/// because the missing build counts as lower.
		/// </summary>
		private static UpdateInfo parseDaemonXML(string xmlString)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xmlString);
			Version version = new Version(Program.Version);
			Version serverVersion = new Version(doc.SelectSingleNode("/daemon/winversion").InnerText);
			WebPage[] webPages = GetWebPages(doc, "/daemon/webPages/webPage");
			return new UpdateInfo(version < serverVersion,
					doc.SelectSingleNode("/daemon/url").InnerText, // Announcement page
					doc.SelectSingleNode("/daemon/urlText").InnerText,
					int.Parse(doc.SelectSingleNode("/daemon/intervalInHours").InnerText),
					webPages);
		}

		/// <summary>
		/// Each matched node must carry name, url, callerName and callerNumber attributes, or the
		/// lookup throws. Pages keep document order, and no match gives an empty array.
		/// </summary>
		public static WebPage[] GetWebPages(XmlDocument doc, string xpath)
		{
			List<WebPage> c = new List<WebPage>();

			XmlNodeList webPageNodes = doc.SelectNodes(xpath);
			foreach (XmlNode node in webPageNodes)
			{
				WebPage webPage = new WebPage(node.Attributes["name"].InnerText,
														node.Attributes["url"].InnerText,
														node.Attributes["callerName"].InnerText,
														node.Attributes["callerNumber"].InnerText);
				c.Add(webPage);
			}


			return c.ToArray();
		}

		/// <summary>
		/// The same reference, including two nulls, counts as equal. Elements are compared with
		/// their own Equals, so a null element in first throws.
		/// </summary>
		public static bool SequenceEquals<T>(IList<T> first, IList<T> second)
		{
			if (first == second)
				return true;
			if ((first == null) || (second == null))
				return false;
			if (first.Count != second.Count)
				return false;
			for (int i = 0; i < first.Count; i++)
			{
				if (!first[i].Equals(second[i]))
					return false;
			}
			return true;
		}

		/// <summary>
		/// Lists the subkeys under the given HKLM path and looks for the browser's shortName in
		/// each lower-cased name. A missing key makes OpenSubKey return null, so GetSubKeyNames
		/// throws, the error is logged, and false is returned.
		/// </summary>
		private static bool BrowserInstalled(WebBrowser webBrowser, string regSubKeyLocalMachine)
		{
			RegistryKey regSubKey = null;
			try
			{
				regSubKey = Registry.LocalMachine.OpenSubKey(regSubKeyLocalMachine);
				string[] subKeyNames = regSubKey.GetSubKeyNames();
				foreach (string subKeyName in subKeyNames)
				{
					if (subKeyName.ToLower().Contains(webBrowser.shortName))
					{
						return true;
					}
				}
			}
			catch (Exception e)
			{
				Logger.Error(e);
			}
			finally
			{
				if (regSubKey != null)
				{
					regSubKey.Close();
				}
			}
			return false;
		}

		/// <summary>
		/// The per-user marker value makes the prompt appear at most once per browser. It is
		/// written after a Yes, a No or a failed launch, but not when the browser is absent, so
		/// that case is checked again on the next start. Both the 64-bit and the WOW6432Node
		/// registry views count as installed.
		/// </summary>
		public static void InstallBrowserExtension(WebBrowser webBrowser)
		{
			RegistryKey regSubKey = null;
			try
			{
				regSubKey = Registry.CurrentUser.CreateSubKey(Program.REG_PATH, RegistryKeyPermissionCheck.ReadWriteSubTree);
				string regValueKey = webBrowser.shortName + "InstallationPrompted";

				// Check to see if user has already been prompted to install an extension for this browser
				if (regSubKey.GetValue(regValueKey) != null)
					return; // already installed or user declined
				// Check if this browser is installed
				if (!BrowserInstalled(webBrowser, @"SOFTWARE\Clients\StartMenuInternet") &&
					!BrowserInstalled(webBrowser, @"SOFTWARE\WOW6432Node\Clients\StartMenuInternet"))
				{
					return; // browser not installed
				}

				// Prompt to install extension
				DialogResult dialogResult = MessageBox.Show("To make outbound calls from " + webBrowser.longName + " you must install an extension." +
					"\r\n\r\nWould you like to install the " + Program.DisplayName + " extension for " + webBrowser.longName + "?",
					Program.DisplayName + " - Install extension for " + webBrowser.longName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (dialogResult == DialogResult.Yes)
				{
					try
					{
						// The shortName doubles as the executable name, so the shell opens the
						// extension URL in that browser.
						System.Diagnostics.Process.Start(webBrowser.shortName, Program.URL_ROOT_C2P + "c2pp?v=1.6");
					}
					catch (Exception e)
					{
						Logger.Error(e);
						MessageBox.Show("Failed to install extension for " + webBrowser.longName + ".", Program.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}

				regSubKey.SetValue(regValueKey, true);
			}
			catch (Exception e)
			{
				Logger.Error(e);
			}
			finally
			{
				if (regSubKey != null)
				{
					regSubKey.Close();
				}
			}
		}

		private static readonly string customWebPagesXML = Program.AppDataPath + "\\customWebPages.xml";
		/// <summary>
		/// Overwrites customWebPagesXML with a webPages root holding one webPage element per page.
		/// When the daemon XML has no pages, it writes and returns a single page with all-empty
		/// attributes instead.
		/// </summary>
		public static WebPage[] CreateCustomeWebPagesXML(XmlDocument doc)
		{
			object o = new object();
			WebPage[] webPages = GetWebPages(doc, "/daemon/webPages/webPage");
			StringBuilder tw = new StringBuilder();
			tw.AppendLine("<webPages>");
			lock (o)
			{
				if (webPages.Length == 0)
				{
					webPages = new WebPage[] { new WebPage("","","","")};
				}
				foreach (WebPage webPage in webPages)
					tw.AppendLine(webPage.ToString());
			}
			tw.AppendLine("</webPages>");

			using (StreamWriter s = new StreamWriter(customWebPagesXML, false))
			{
				s.Write(tw);
			}

			return webPages;
		}
		#endregion

	}
}
