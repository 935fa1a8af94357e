using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace ObroVik.IE
{
	[ComVisible(false)]
	public delegate void ADXIERequest_EventHandler(object sender, ADXIERequestEventArgs e);
	[ComVisible(false)]
	public delegate void ADXIEResponse_EventHandler(object sender, ADXIEResponseEventArgs e);
	[ComVisible(false)]
	public delegate void ADXIEGetRootSecurityId_EventHandler(object sender, ADXIEGetRootSecurityIdEventArgs e);
	[ComVisible(false)]
	public delegate void ADXIEGetSerializedClientCertContext_EventHandler(object sender, ADXIEGetSerializedClientCertContextEventArgs e);
	[ComVisible(false)]
	public delegate void ADXIEAuthenticate_EventHandler(object sender, ADXIEAuthenticateEventArgs e);
	[ComVisible(false)]
	public delegate void ADXIEDataAvailable_EventHandler(object sender, ADXIEDataAvailableEventArgs e);
	[ComVisible(false)]
	public delegate void ADXIEBeforeDisplay_EventHandler(object sender, ADXIEBeforeDisplayEventArgs e);

	/// <summary>
	/// A request that is about to be sent: the handler may change the headers added to it, or
	/// answer it with another result.
	/// </summary>
	[ComVisible(false)]
	public class ADXIERequestEventArgs : EventArgs
	{
		private readonly string url;
		private readonly string headers;
		private string additionalHeaders;
		private RequestResult result;

		internal ADXIERequestEventArgs(ADXIEModule module, string url, IntPtr protocolSink, ReportDataObject dataObject,
			string headers, string additionalHeaders, RequestResult result)
		{
			this.url = url;
			this.headers = headers;
			this.additionalHeaders = additionalHeaders;
			this.result = result;
		}

		public string Url { get { return this.url; } }
		public string Headers { get { return this.headers; } }

		/// <summary>
		/// The headers added to the request, one "Name: value\r\n" line each.
		/// </summary>
		public string AdditionalHeaders
		{
			get { return this.additionalHeaders; }
			set { this.additionalHeaders = value; }
		}

		public RequestResult Result
		{
			get { return this.result; }
			set { this.result = value; }
		}

		/// <summary>
		/// The HRESULTs the request can be answered with.
		/// </summary>
		public enum RequestResult
		{
			OK = HRESULT.S_OK,
			Abort = HRESULT.E_ABORT
		}
	}

	/// <summary>
	/// The response to a request: the handler may add headers to a repeated request, or answer it
	/// with another result.
	/// </summary>
	[ComVisible(false)]
	public class ADXIEResponseEventArgs : EventArgs
	{
		private readonly string url;
		private readonly uint responseCode;
		private readonly string responseHeaders;
		private readonly string requestHeaders;
		private string additionalRequestHeaders;
		private ResponseResult result;

		internal ADXIEResponseEventArgs(ADXIEModule module, string url, IntPtr protocolSink, ReportDataObject dataObject, uint responseCode,
			string responseHeaders, string requestHeaders, string additionalRequestHeaders, ResponseResult result)
		{
			this.url = url;
			this.responseCode = responseCode;
			this.responseHeaders = responseHeaders;
			this.requestHeaders = requestHeaders;
			this.additionalRequestHeaders = additionalRequestHeaders;
			this.result = result;
		}

		public string Url { get { return this.url; } }
		public uint ResponseCode { get { return this.responseCode; } }
		public string ResponseHeaders { get { return this.responseHeaders; } }
		public string RequestHeaders { get { return this.requestHeaders; } }

		public string AdditionalRequestHeaders
		{
			get { return this.additionalRequestHeaders; }
			set { this.additionalRequestHeaders = value; }
		}

		public ResponseResult Result
		{
			get { return this.result; }
			set { this.result = value; }
		}

		public enum ResponseResult
		{
			OK = HRESULT.S_OK,
			Abort = HRESULT.E_ABORT
		}
	}

	/// <summary>
	/// The root security id of a request. The handler edits SecurityId in place (its length is
	/// fixed) and sets Handled.
	/// </summary>
	[ComVisible(false)]
	public class ADXIEGetRootSecurityIdEventArgs : EventArgs
	{
		private readonly byte[] securityId;
		private bool handled;

		internal ADXIEGetRootSecurityIdEventArgs(byte[] securityId)
		{
			this.securityId = securityId;
		}

		public byte[] SecurityId { get { return this.securityId; } }

		public bool Handled
		{
			get { return this.handled; }
			set { this.handled = value; }
		}
	}

	/// <summary>
	/// A server asks for a client certificate: the handler sets the serialized certificate context
	/// and Handled.
	/// </summary>
	[ComVisible(false)]
	public class ADXIEGetSerializedClientCertContextEventArgs : EventArgs
	{
		private byte[] certificate;
		private bool handled;

		internal ADXIEGetSerializedClientCertContextEventArgs()
		{
		}

		public byte[] Certificate
		{
			get { return this.certificate; }
			set { this.certificate = value; }
		}

		public bool Handled
		{
			get { return this.handled; }
			set { this.handled = value; }
		}
	}

	/// <summary>
	/// A server asks for credentials: the handler sets UserName and Password and Handled.
	/// </summary>
	[ComVisible(false)]
	public class ADXIEAuthenticateEventArgs : EventArgs
	{
		private readonly ADXIEModule module;
		private readonly string url;
		private readonly int authenticationScheme;
		private string userName;
		private string password;
		private bool handled;

		internal ADXIEAuthenticateEventArgs(ADXIEModule module, string url, int authenticationScheme)
		{
			this.module = module;
			this.url = url;
			this.authenticationScheme = authenticationScheme;
		}

		public string Url { get { return this.url; } }
		public int AuthenticationScheme { get { return this.authenticationScheme; } }

		public string UserName
		{
			get { return this.userName; }
			set { this.userName = value; }
		}

		public string Password
		{
			get { return this.password; }
			set { this.password = value; }
		}

		public bool Handled
		{
			get { return this.handled; }
			set { this.handled = value; }
		}
	}

	/// <summary>
	/// A download the module watches. When it is ready to start, the handler chooses to preview
	/// (PreviewData) or block (BlockData) it; when a previewed download is complete, Data holds it
	/// and may be changed before the browser gets it.
	/// </summary>
	[ComVisible(false)]
	public class ADXIEDataAvailableEventArgs : EventArgs
	{
		private readonly ADXIEModule module;
		private readonly ReportDataObject dataObject;
		private readonly ADXIEReportDataState dataState;
		private readonly string url;
		private readonly uint progress;
		private readonly uint progressMax;
		private bool previewData;
		private bool blockData;

		internal ADXIEDataAvailableEventArgs(ADXIEModule module, ReportDataObject dataObject, ADXIEReportDataState dataState,
			string url, uint progress, uint progressMax)
		{
			this.module = module;
			this.dataObject = dataObject;
			this.dataState = dataState;
			this.url = url;
			this.progress = progress;
			this.progressMax = progressMax;
			this.previewData = dataObject.PreviewData;
			this.blockData = dataObject.BlockData;
		}

		public string Url { get { return this.url; } }
		public ADXIEReportDataState DataState { get { return this.dataState; } }
		public uint Progress { get { return this.progress; } }
		public uint ProgressMax { get { return this.progressMax; } }

		/// <summary>
		/// The whole download, read from its start; written back to the browser as it stands when
		/// the handler returns.
		/// </summary>
		public MemoryStream Data { get { return this.dataObject.DataStream; } }

		public bool PreviewData
		{
			get { return this.previewData; }
			set { this.previewData = value; }
		}

		public bool BlockData
		{
			get { return this.blockData; }
			set { this.blockData = value; }
		}

		/// <summary>
		/// Reads a header or status of the download's response (an HTTP_QUERY_* option) from the
		/// browser's protocol handler; null when it has none.
		/// </summary>
		public byte[] GetQueryInfo(int option)
		{
			return ADXIEHelper.GetQueryInfo(this.dataObject.ProtocolHandlerPtr, (uint)option, 0);
		}

		/// <summary>
		/// Writes Data, as the handler left it, into the browser's cache file of the URL, so that
		/// the cache holds what the browser is given.
		/// </summary>
		public void UpdateCacheFile(bool throwOnError)
		{
			ADXIEHelper.ADXIECacheEntry entry = ADXIEHelper.FindCacheEntry(this.url, throwOnError);
			if (entry != null && !String.IsNullOrEmpty(entry.FileName))
				File.WriteAllBytes(entry.FileName, this.Data.ToArray());
		}

		public enum ADXIEReportDataState
		{
			DataReadyForDownload = 0,
			DataFullyAvailable = 1
		}
	}

	/// <summary>
	/// The message that unregistration shows while the browser runs: the handler may change its
	/// text and caption, or show its own and set Handled.
	/// </summary>
	[ComVisible(false)]
	public class ADXIEBeforeDisplayEventArgs : EventArgs
	{
		private string text;
		private string caption;
		private readonly Process[] processes;
		private bool handled;

		internal ADXIEBeforeDisplayEventArgs(string text, string caption, Process[] processes, bool handled)
		{
			this.text = text;
			this.caption = caption;
			this.processes = processes;
			this.handled = handled;
		}

		public Process[] Processes { get { return this.processes; } }

		public string Text
		{
			get { return this.text; }
			set { this.text = value; }
		}

		public string Caption
		{
			get { return this.caption; }
			set { this.caption = value; }
		}

		public bool Handled
		{
			get { return this.handled; }
			set { this.handled = value; }
		}
	}
}
