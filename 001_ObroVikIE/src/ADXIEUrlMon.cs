using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace ObroVik.IE
{
	/// <summary>
	/// The dwOptions flags of a download's bind information (BINDINFO_OPTIONS_*).
	/// </summary>
	[Flags]
	[ComVisible(false)]
	public enum ADXIEBindInfoOptions : uint
	{
		ADXIEBIO_WININETFLAG = 0x00010000,
		ADXIEBIO_UTF8_UNICODE = 0x00020000,
		ADXIEBIO_DISABLE_UTF8 = 0x00040000,
		ADXIEBIO_USE_IE_ENCODING = 0x00080000
	}

	/// <summary>
	/// The code page of a download's bind information.
	/// </summary>
	[ComVisible(false)]
	public enum ADXIEBICodepage : uint
	{
		ADXIEBIC_DEFAULT = 0,
		ADXIEBIC_UTF_7 = 65000,
		ADXIEBIC_UTF_8 = 65001
	}

	/// <summary>
	/// The strings IInternetBindInfo.GetBindString hands out (BINDSTRING_*).
	/// </summary>
	[ComVisible(false)]
	public enum ADXIEBindStringType : uint
	{
		Headers = 1,
		AcceptMimes = 2,
		ExtraUrl = 3,
		Language = 4,
		UserName = 5,
		Password = 6,
		OS = 9,
		UserAgent = 10,
		AcceptEncodings = 11,
		PostCookie = 12,
		PostDataMime = 13,
		Url = 14
	}

	/// <summary>
	/// The bind flags IInternetBindInfo.GetBindInfo hands out (BINDF_*).
	/// </summary>
	[Flags]
	[ComVisible(false)]
	public enum ADXIEBindFlags : uint
	{
		Asynchronous = 0x1,
		AsyncStorage = 0x2,
		NoProgressiveRendering = 0x4,
		OfflineOperation = 0x8,
		GetNewestVersion = 0x10,
		NoWriteCache = 0x20,
		NeedFile = 0x40,
		PullData = 0x80,
		IgnoreSecurityProblem = 0x100,
		Resynchronize = 0x200,
		Hyperlink = 0x400,
		FromUrlMon = 0x10000,
		FwdBack = 0x20000
	}

	/// <summary>
	/// urlmon's IInternetBindInfo, which a protocol sink hands out for its download.
	/// </summary>
	[ComImport, Guid("79eac9e1-baf9-11ce-8c82-00aa004ba90b"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	internal interface IInternetBindInfo
	{
		[PreserveSig]
		int GetBindInfo(out ADXIEBindFlags grfBINDF, ref ADXIEBindInfo pbindinfo);

		[PreserveSig]
		int GetBindString(ADXIEBindStringType ulStringType, ref IntPtr ppwzStr, uint cEl, ref uint pcElFetched);
	}

	/// <summary>
	/// urlmon's IWinInetHttpInfo (with IWinInetInfo's QueryOption first, as in its vtable), which the
	/// HTTP protocol handler hands out for the headers and options of its request.
	/// </summary>
	[ComImport, Guid("79eac9d8-bafa-11ce-8c82-00aa004ba90b"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	internal interface IWinInetHttpInfo
	{
		[PreserveSig]
		int QueryOption(uint dwOption, IntPtr pBuffer, ref uint pcbBuf);

		[PreserveSig]
		int QueryInfo(uint dwOption, IntPtr pBuffer, ref uint pcbBuf, ref uint pdwFlags, IntPtr pdwReserved);
	}

	/// <summary>
	/// The document's IPersistStreamInit, through which it saves its HTML.
	/// </summary>
	[ComImport, Guid("7FD52380-4E07-101B-AE2D-08002B2EC713"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	internal interface IPersistStreamInit
	{
		void GetClassID(out Guid pClassID);

		[PreserveSig]
		int IsDirty();

		void Load(IStream pStm);

		void Save(IStream pStm, [MarshalAs(UnmanagedType.Bool)] bool fClearDirty);

		void GetSizeMax(out long pcbSize);

		void InitNew();
	}

	/// <summary>
	/// A COM stream over a managed stream, for the document to save itself into.
	/// </summary>
	internal class ComStreamFromDataStream : IStream
	{
		private readonly Stream dataStream;

		public ComStreamFromDataStream(Stream dataStream)
		{
			this.dataStream = dataStream;
		}

		public void Read(byte[] pv, int cb, IntPtr pcbRead)
		{
			int read = dataStream.Read(pv, 0, cb);
			if (pcbRead != IntPtr.Zero)
				Marshal.WriteInt32(pcbRead, read);
		}

		public void Write(byte[] pv, int cb, IntPtr pcbWritten)
		{
			dataStream.Write(pv, 0, cb);
			if (pcbWritten != IntPtr.Zero)
				Marshal.WriteInt32(pcbWritten, cb);
		}

		public void Seek(long dlibMove, int dwOrigin, IntPtr plibNewPosition)
		{
			long position = dataStream.Seek(dlibMove, (SeekOrigin)dwOrigin);
			if (plibNewPosition != IntPtr.Zero)
				Marshal.WriteInt64(plibNewPosition, position);
		}

		public void SetSize(long libNewSize)
		{
			dataStream.SetLength(libNewSize);
		}

		public void Stat(out System.Runtime.InteropServices.ComTypes.STATSTG pstatstg, int grfStatFlag)
		{
			pstatstg = new System.Runtime.InteropServices.ComTypes.STATSTG();
			pstatstg.type = 2; // STGTY_STREAM
			pstatstg.cbSize = dataStream.Length;
		}

		public void Commit(int grfCommitFlags)
		{
			dataStream.Flush();
		}

		public void CopyTo(IStream pstm, long cb, IntPtr pcbRead, IntPtr pcbWritten)
		{
			throw new NotSupportedException();
		}

		public void Revert()
		{
			throw new NotSupportedException();
		}

		public void LockRegion(long libOffset, long cb, int dwLockType)
		{
			throw new NotSupportedException();
		}

		public void UnlockRegion(long libOffset, long cb, int dwLockType)
		{
			throw new NotSupportedException();
		}

		public void Clone(out IStream ppstm)
		{
			throw new NotSupportedException();
		}
	}
}
