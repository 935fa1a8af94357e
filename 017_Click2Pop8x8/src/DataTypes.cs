/*
 * Declares the shared types for the popup and call handling: enums for popup animation state,
 * inbound call events and network choice, delegate signatures, and status text constants.
 * PopupForm passes IsVisibleDelegate and ShowDelegate to Control.Invoke so that calls from other
 * threads run on its UI thread.
 */
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Click2Pop8x8
{
	/// <summary>
	/// Within PopupForm.OnTimer the state moves hidden, appearing, visible, disappearing and back
	/// to hidden; hidden is the default value, so a new form's state starts as hidden.
	/// </summary>
	internal enum PopupState
	{
		hidden,
		appearing,
		visible,
		disappearing
	}

	internal enum InboundCallEventType
	{
		Answered,
		Ringing
	}

	internal enum NetworkType
	{
		Production,
		Pilot,
		Lab
	}

    internal delegate bool IsVisibleDelegate();
    /// <summary>
    /// The parameter order matches PopupForm.Show and ShowMethod, because Invoke passes its
    /// argument array to the delegate by position.
    /// </summary>
    internal delegate void ShowDelegate(string line1, string line2, string linkText, string linkURL, bool showCancelButton, bool showContinueButton, string numberForContinue);
    internal delegate void ShowInboundCallDelegate(InboundCallEventType eventType, string phoneNumber, string name);
    internal delegate void ShowExtensionFormDelegate(Extension[] extensions);

    internal delegate void StartConversationDelegate(bool userInitiated);
    internal delegate void UpdateLoginStatusDelegate(string status, string detail, bool error, bool showBalloon);
    internal delegate void UpdateStatusStripDelegate(string status, bool error);

	internal static class StatusMessages
	{
		public const string STATUS_CONNECTING = "Logging in...";
		public const string STATUS_CHOOSE_EXTENSION = "Choose extension";
		public const string STATUS_RECONNECTING = "Reconnecting...";
		public const string STATUS_CONNECTED = "Logged in";
		public const string DETAIL_CONNECTED = "Ready to handle calls.";
		public const string STATUS_DISCONNECTED = "Logged out";
		public const string STATUS_FAIL_8x8 = "Login failed";
		public const string DETAIL_FAIL_8X8 = "Unable to log in to 8x8 Virtual Office account.";
	};

    internal delegate void VoidDelegate();
}
