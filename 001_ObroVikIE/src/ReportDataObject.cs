using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;

namespace ObroVik.IE
{
	#region native protocol stub
	/// <summary>
	/// The entry points of the browser's own protocol handler that the module's native stub hands
	/// over: the handler pointer, then the IInternetProtocolEx methods in their vtable order.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct InternetProtocolStubInfo
	{
		public IntPtr protocol;
		public IntPtr start_fn;
		public IntPtr continue_fn;
		public IntPtr abort_fn;
		public IntPtr terminate_fn;
		public IntPtr suspend_fn;
		public IntPtr resume_fn;
		public IntPtr read_fn;
		public IntPtr seek_fn;
		public IntPtr lockRequest_fn;
		public IntPtr unlockRequest_fn;
		public IntPtr startEx_fn;
	}

	/// <summary>
	/// The browser's protocol sink as the native stub hands it over: the sink pointer, then the
	/// IInternetProtocolSink methods in their vtable order.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct InternetProtocolSinkStubInfo
	{
		public IntPtr protocolSink;
		public IntPtr switch_fn;
		public IntPtr reportProgress_fn;
		public IntPtr reportData_fn;
		public IntPtr reportResult_fn;
	}

	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	internal delegate int ProtocolStart_Fn(IntPtr protocol, [MarshalAs(UnmanagedType.LPWStr)] string szUrl, IntPtr protocolSink, IntPtr bindInfo, uint grfPI, IntPtr dwReserved);
	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	internal delegate int ProtocolContinue_Fn(IntPtr protocol, IntPtr protocolData);
	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	internal delegate int ProtocolAbort_Fn(IntPtr protocol, int hrReason, uint dwOptions);
	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	internal delegate int ProtocolTerminate_Fn(IntPtr protocol, uint dwOptions);
	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	internal delegate int ProtocolRead_Fn(IntPtr protocol, IntPtr buffer, uint bufferSize, IntPtr sizeRead);
	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	internal delegate int ProtocolSeek_Fn(IntPtr protocol, long moveAmount, uint dwOrigin, IntPtr newPosition);
	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	internal delegate int ProtocolLockRequest_Fn(IntPtr protocol, uint dwOptions);
	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	internal delegate int ProtocolUnlockRequest_Fn(IntPtr protocol);
	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	internal delegate int ProtocolStartEx_Fn(IntPtr protocol, IntPtr uri, IntPtr protocolSink, IntPtr bindInfo, uint grfPI, IntPtr dwReserved);
	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	internal delegate int ProtocolSinkSwitch_Fn(IntPtr protocolSink, IntPtr protocolData);
	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	internal delegate int ProtocolSinkReportProgress_Fn(IntPtr protocolSink, uint ulStatusCode, [MarshalAs(UnmanagedType.LPWStr)] string szStatusText);
	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	internal delegate int ProtocolSinkReportData_Fn(IntPtr protocolSink, uint grfBSCF, uint ulProgress, uint ulProgressMax);
	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	internal delegate int ProtocolSinkReportResult_Fn(IntPtr protocolSink, int hrResult, uint dwError, [MarshalAs(UnmanagedType.LPWStr)] string szResult);
	#endregion

	/// <summary>
	/// The state of one download that the module watches: which protocol handler, sink and
	/// negotiator it runs through, what the add-on chose to do with it (preview or block), and the
	/// data read so far. One object is kept per protocol handler.
	/// </summary>
	internal sealed class ReportDataObject : IDisposable
	{
		private static readonly ArrayList objects = ArrayList.Synchronized(new ArrayList());

		public string Url = string.Empty;
		public bool ClientNotified;
		public IntPtr ProtocolHandlerPtr = IntPtr.Zero;
		public IntPtr ProtocolSinkPtr = IntPtr.Zero;
		public IntPtr HttpNegotiatePtr = IntPtr.Zero;
		public bool PreviewData;
		public bool BlockData;
		public bool DataFullyTransmitted;
		public bool ProtocolAborted;
		public int DataSentStreamOffset;
		public readonly MemoryStream DataStream = new MemoryStream();
		/// <summary>
		/// Four bytes of native memory that the browser's Read writes its byte count to.
		/// </summary>
		public readonly IntPtr SizeReadPtr = Marshal.AllocHGlobal(4);
		private bool disposed;

		internal static ReportDataObject GetObjectByProtocol(IntPtr protocol, bool create)
		{
			lock (objects.SyncRoot)
			{
				foreach (ReportDataObject obj in objects)
				{
					if (obj.ProtocolHandlerPtr == protocol)
						return obj;
				}
				if (!create)
					return null;
				ReportDataObject created = new ReportDataObject();
				created.ProtocolHandlerPtr = protocol;
				objects.Add(created);
				return created;
			}
		}

		internal static ReportDataObject GetObjectByHttpNeg(IntPtr httpNegotiate)
		{
			if (httpNegotiate == IntPtr.Zero)
				return null;
			lock (objects.SyncRoot)
			{
				foreach (ReportDataObject obj in objects)
				{
					if (obj.HttpNegotiatePtr == httpNegotiate)
						return obj;
				}
			}
			return null;
		}

		/// <summary>
		/// The download of this sink; of several on one sink, the one for the URL.
		/// </summary>
		internal static ReportDataObject GetObjectByProtocolSink(IntPtr protocolSink, string url)
		{
			ReportDataObject found = null;
			lock (objects.SyncRoot)
			{
				foreach (ReportDataObject obj in objects)
				{
					if (obj.ProtocolSinkPtr == protocolSink)
					{
						if (found == null || Globals.CompareOBDELIXStrings(obj.Url, url))
							found = obj;
					}
				}
			}
			return found;
		}

		internal static ReportDataObject GetObjectByUrl(string url, bool create)
		{
			if (string.IsNullOrEmpty(url))
				return null;
			lock (objects.SyncRoot)
			{
				foreach (ReportDataObject obj in objects)
				{
					if (Globals.CompareOBDELIXStrings(obj.Url, url))
						return obj;
				}
				return null;
			}
		}

		internal static void RemoveObject(IntPtr protocol)
		{
			ReportDataObject obj = GetObjectByProtocol(protocol, false);
			if (obj != null)
			{
				objects.Remove(obj);
				obj.Dispose();
			}
		}

		public void Dispose()
		{
			if (!this.disposed)
			{
				this.disposed = true;
				this.DataStream.Dispose();
				Marshal.FreeHGlobal(this.SizeReadPtr);
			}
		}
	}
}
