/*
 * Defines the event-argument classes that carry values from native protocol callbacks to managed
 * handlers: a read into an unmanaged buffer, progress reports, data notifications and final
 * results. It also defines their handler delegates and an internal enum of bind-string kinds. Each
 * args class is built only through an internal constructor from raw native values, casts numeric
 * codes into its public enum, and keeps the module it was given. A handler can answer back only by
 * setting Result on a read or Handled on the other three.
 */
using System;
using System.Runtime.InteropServices;

namespace ObroVik.IE {
	[ComVisible(false)]
	public class ADXIEProtocolReadEventArgs : EventArgs {
		/// <summary>
		/// Starts as UseDefaultHandler, so a read event whose handlers never set Result reports
		/// that value.
		/// </summary>
		private ADXIEProtocolReadEventArgs.ADXIEProtocolReadResult result = ADXIEProtocolReadEventArgs.ADXIEProtocolReadResult.UseDefaultHandler;
		private IntPtr buffer;
		private byte[] managedBuffer;
		private uint size;
		private uint size_read;
		private bool bufferChanged;

		private ADXIEModule module;

		public byte[] Read() {
			return null;
		}
		public byte[] Data {
			get {
				// Copies the unmanaged bytes lazily and only once; later calls return the same
				// cached array, so edits to it are not copied again. When size is 0 the getter
				// returns null rather than an empty array.
				if (this.managedBuffer == null && this.size > 0) {
					this.managedBuffer = new byte[this.size];
					// The pointer must still address at least size readable bytes when Data is
					// first read, and size is cast to int, so it must fit in an int. For example,
					// size 4096 yields a 4096-byte array copied from buffer.
					System.Runtime.InteropServices.Marshal.Copy(this.buffer, this.managedBuffer, 0, (int) this.size);
				}
				return this.managedBuffer;
			}
		}
		public uint Size {
			get {
				return this.size;
			}
		}
		public ADXIEProtocolReadEventArgs.ADXIEProtocolReadResult Result {
			get {return this.result;}
			set {this.result = value;}
		}

		internal ADXIEProtocolReadEventArgs(ADXIEModule module, IntPtr buffer, uint size, uint size_read) {
			this.buffer = buffer;
			this.size = size;
			this.size_read = size_read;
			this.module = module;
		}

		[ComVisible(false)]
		public enum ADXIEProtocolReadResult {
			Success = 0,
			AllDataDownloaded = 1,
			/// <summary>
			/// These literals exceed int.MaxValue as unsigned values, so unchecked casts keep their
			/// 32-bit pattern and store them as negative ints.
			/// </summary>
			UseDefaultHandler = unchecked((int) 0x800c0011),
			Pending = unchecked((int) 0x8000000a),
			DataNotAvailable = unchecked((int) 0x800c0007),
			DownloadFailure = unchecked((int) 0x800c0008)
		}

		private delegate int ProtocolRead_fn(IntPtr buffer, uint size, ref uint size_read);
	}

	[ComVisible(false)]
	public class ADXIEProtocolReportProgressEventArgs : EventArgs {
		private ADXIEProtocolReportProgressEventArgs.ADXIEProtocolBindStatus statusCode;
		private string statusText;
		private bool handled;

		private ADXIEModule module;

		public ADXIEProtocolReportProgressEventArgs.ADXIEProtocolBindStatus StatusCode  {
			get {return this.statusCode;}
		}
		public string StatusText {
			get {return this.statusText;}
		}
		public bool Handled  {
			get {return this.handled;}
			set {this.handled = value;}
		}

		internal ADXIEProtocolReportProgressEventArgs(ADXIEModule module, uint statusCode, string statusText) {
			// The cast does no range check, so a code with no named member keeps its number and
			// prints as that number.
			this.statusCode = (ADXIEProtocolBindStatus) statusCode;
			this.statusText = statusText;
			this.module = module;
		}

		/// <summary>
		/// Delegates to the constructor above; only module, statusCode and statusText are stored
		/// from these arguments.
		/// </summary>
		internal ADXIEProtocolReportProgressEventArgs(ADXIEModule module, string url, IntPtr protocolSink, ReportDataObject dataObject,
			uint statusCode, string statusText) : this(module, statusCode, statusText) {
		}

		[ComVisible(false)]
		public enum ADXIEProtocolBindStatus {
			Unknown = 0,
			FindingResource = 1,
			Connecting = 2,
			Redirecting = 3,
			BeginDownloadData = 4,
			DownloadingData = 5,
			EndDownloadData = 6,
			BeginDownloadComponents = 7,
			InstallingComponents = 8,
			EndDownloadComponents = 9,
			UsingCachedCopy = 10,
			SendingRequest = 11,
			ClassIDAvailable = 12,
			MimeTypeAvailable = 13,
			CacheFileNameAvailable = 14,
			BeginSyncOperation = 15,
			EndSyncOperation = 16,
			BeginUploadData = 17,
			UploadingData = 18,
			EndUploadingData = 19,
			ProtocolClassID = 20,
			Encoding = 21,
			VerfiedMimeTypeAvailable = 22,
			ClassInstallLocation = 23,
			Decoding= 24,
			LoadingMimeHandler = 25,
			ContentDispositionAttach = 26,
			FilterReportMimeType = 27,
			CLSIDCanInstantiate = 28,
			IUnknownAvailable = 29,
			DirectBind = 30,
			RawMimeType = 31,
			ProxyDetecting = 32,
			AcceptRanges = 33,
			CookieSent = 34,
			CompactPolicyReceived = 35,
			CookieSuppressed = 36,
			CookieStateUnknown = 37,
			CookieStateAccept = 38,
			CookieStateReject = 39,
			CookieStatePrompt = 40,
			CookieStateLeash = 41,
			cookieStateDowngrade = 42,
			PolicyHRef = 43,
			P3pHeader = 44,
			SessionCookieReceived = 45,
			PersistentCookieReceived = 46,
			SessionCookiesAllowed = 47,
			CacheControl = 48,
			ContentDispositionFileName = 49,
			MimeTextPlainMismatch = 50,
			PublisherAvailable = 51,
			DisplayNameAvailable = 52,
			SSLuxNavBlocked = 53,
			ServerMimeTypeAvailable = 54,
			SniffedClassIDAvailable = 55,
			/// <summary>
			/// X64BitProgress and Last share 56, and Reserved9 and LastPrivate share 66, so
			/// converting either value to text may produce either name.
			/// </summary>
			X64BitProgress = 56,
			Last = 56,
			Reserved0 = 57,
			Reserved1 = 58,
			Reserved2 = 59,
			Reserved3 = 60,
			Reserved4 = 61,
			Reserved5 = 62,
			Reserved6 = 63,
			Reserved7 = 64,
			Reserved8 = 65,
			Reserved9 = 66,
			LastPrivate = 66
		}
	}

	[ComVisible(false)]
	public class ADXIEProtocolReportDataEventArgs : EventArgs {
		private ADXIEProtocolReportDataEventArgs.ADXIEProtocolBSCF bscf;
		private uint progress;
		private uint progressMax;
		private bool handled;

		private ADXIEModule module;

		public ADXIEProtocolReportDataEventArgs.ADXIEProtocolBSCF DataType {
			get {return this.bscf;}
		}
		public uint Progress {
			get {return this.progress;}
		}
		public uint ProgressMax {
			get {return this.progressMax;}
		}
		public bool Handled {
			get {return this.handled;}
			set {this.handled = value;}
		}

		internal ADXIEProtocolReportDataEventArgs(ADXIEModule module, int grfBSCF, uint ulProgress, uint ulProgressMax) {
			// grfBSCF is a bit set, so the cast can hold several members at once; for example, 9
			// means FirstDataNotification plus DataFullyAvailable. The enum has no Flags
			// attribute, so ToString on a combined value like 9 prints the number, not the member
			// names.
			this.bscf = (ADXIEProtocolBSCF) grfBSCF;
			this.progress = ulProgress;
			this.progressMax = ulProgressMax;
			this.module = module;
		}

		[ComVisible(false)]
		public enum ADXIEProtocolBSCF {
			/// <summary>
			/// Each value is a distinct power of two so that members can be combined and tested
			/// with bitwise AND.
			/// </summary>
			FirstDataNotification = 1,
			IntermediateDatanotification = 2,
			LastDatanotification = 4,
			DataFullyAvailable = 8,
			AvailableDataSizeUnknown = 16,
			SkipDrainDataForFileUrls = 32,
			X64BitLengthDownload = 64
		}
	}

	[ComVisible(false)]
	public class ADXIEProtocolReportResultEventArgs : EventArgs {
		private int result;
		private int error;
		private string resultText;
		private bool handled;

		private ADXIEModule module;

		public int Result  {
			get {return this.result;}
		}
		public int Error  {
			get {return this.error;}
		}
		public string ResultText  {
			get {return this.resultText;}
		}
		public bool Handled  {
			get {return this.handled;}
			set {this.handled = value;}
		}

		internal ADXIEProtocolReportResultEventArgs(ADXIEModule module, int hrResult, int dwError, string szResult) {
			// hrResult, dwError and szResult are kept exactly as received, with no mapping into an
			// enum.
			this.result = hrResult;
			this.error = dwError;
			this.resultText = szResult;
			this.module = module;
		}
	}

	[ComVisible(false)]
	public delegate void ADXIEProtocolRead_EventHandler(object sender, ADXIEProtocolReadEventArgs e);
	[ComVisible(false)]
	public delegate void ADXIEProtocolReportData_EventHandler(object sender, ADXIEProtocolReportDataEventArgs e);
	[ComVisible(false)]
	public delegate void ADXIEProtocolReportProgress_EventHandler(object sender, ADXIEProtocolReportProgressEventArgs e);
	[ComVisible(false)]
	public delegate void ADXIEProtocolReportResult_EventHandler(object sender, ADXIEProtocolReportResultEventArgs e);

	/// <summary>
	/// Only the first member is set explicitly; the rest count up by one, so BINDSTRING_URL is 14
	/// and BINDSTRING_XDR_ORIGIN is 18.
	/// </summary>
	internal enum BINDSTRING : uint {
		BINDSTRING_HEADERS = 1,
		BINDSTRING_ACCEPT_MIMES,
		BINDSTRING_EXTRA_URL,
		BINDSTRING_LANGUAGE,
		BINDSTRING_USERNAME,
		BINDSTRING_PASSWORD,
		BINDSTRING_UA_PIXELS,
		BINDSTRING_UA_COLOR,
		BINDSTRING_OS,
		BINDSTRING_USER_AGENT,
		BINDSTRING_ACCEPT_ENCODINGS,
		BINDSTRING_POST_COOKIE,
		BINDSTRING_POST_DATA_MIME,
		BINDSTRING_URL,
		BINDSTRING_IID,
		BINDSTRING_FLAG_BIND_TO_OBJECT,
		BINDSTRING_PTR_BIND_CONTEXT,
		BINDSTRING_XDR_ORIGIN
	};
}
