using System;
using System.Reflection;

namespace ObroVik.IE
{
	/// <summary>
	/// The add-on's broker application: an out-of-process COM server (by the module's BrokerGuid)
	/// that runs at medium integrity and registers the tab windows of the protected-mode browser.
	/// </summary>
	internal sealed class ADXIEBrokerApp
	{
		public static readonly ADXIEBrokerApp Instance = new ADXIEBrokerApp();

		private Guid brokerGuid = Guid.Empty;
		private int sessionId;
		private object broker;

		private ADXIEBrokerApp()
		{
		}

		public void SetBrokerGuid(Guid brokerGuid, int sessionId)
		{
			lock (this)
			{
				if (this.brokerGuid != brokerGuid)
					this.broker = null;
				this.brokerGuid = brokerGuid;
				this.sessionId = sessionId;
			}
		}

		/// <summary>
		/// Starts the broker when it does not run yet and registers the tab's window with it.
		/// </summary>
		public bool RegisterTabWindow(IntPtr hwnd, int processId, IntPtr hwndTab, IntPtr hwndFrame)
		{
			object server;
			lock (this)
			{
				if (this.broker == null)
					this.broker = Activator.CreateInstance(Type.GetTypeFromCLSID(this.brokerGuid, true));
				server = this.broker;
			}
			object result = server.GetType().InvokeMember("RegisterTabWindow", BindingFlags.InvokeMethod, null, server,
				new object[] { hwnd.ToInt64(), processId, hwndTab.ToInt64(), hwndFrame.ToInt64(), this.sessionId });
			return Convert.ToBoolean(result);
		}
	}

	/// <summary>
	/// The broker application could not register the tab's window.
	/// </summary>
	[Serializable]
	public class ADXIEBrokerApplicationException : Exception
	{
		public ADXIEBrokerApplicationException(string message) : base(message)
		{
		}

		protected ADXIEBrokerApplicationException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
