/*
 * Forwards login and logout requests to a ConfigurationForm kept in a static field. The
 * constructor sets that field, so an instance must be built before either static method runs.
 */
using System;
using System.Timers;
using System.Web;
using System.Windows.Forms;

namespace Click2Pop8x8
{
	internal class configurationFormInstance
	{
		private static ConfigurationForm form;

		public configurationFormInstance(ConfigurationForm form1)
		{
			form = form1;
		}

		public static bool loginFromOpenCTI(string userId, string password)
		{
			form.TextBoxUserName = userId;
			form.TextBoxPassword = password;
			// The credentials are written to the form even when rejected here. The method refuses
			// if unlockCodeEntered is true or either field is blank, with the user name checked
			// after trimming.
			if ((form.unlockCodeEntered()) || form.TextBoxUserName.Trim().Length == 0 || form.TextBoxPassword.Length == 0)
			{
				return false;
			}
			if(CTIClient.Instance.IsLogin)
				return true;
			form.SaveLoginInfoFromForm();
			form.InitializeForm();
			form.UpdateLoginStatus("Logging in...", "", false, false);
			CTIClient.Instance.StartConversation();
			return true;
		}

		public static void logoutFromOpenCTI()
		{
			form.logout();
		}

	}
}
