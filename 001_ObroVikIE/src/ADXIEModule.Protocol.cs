/*
 * Implements the COM callbacks the module exposes to the browser's URL-loading machinery, turning
 * each native callback into a managed event and writing the handler's answers back into native
 * memory. The mimeFilterSupport flag chooses between two modes. In mime filter mode, per-request
 * state lives in ReportDataObject entries found by protocol, sink or negotiate pointer, and
 * several parameters carry a pointer to a block of pointers rather than their declared meaning.
 * Otherwise the module keeps one current protocol, sink and URL in its own fields; Start and
 * ReportProgress set them, and the header callbacks and Read use them. Handler exceptions go to
 * DoError, and the callback then returns its default result.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Text;
using System.Resources;
using System.IO;
using ObroVik.Projects.Common;

namespace ObroVik.IE
{
	public partial class ADXIEModule : Component, IRemoteModule2, IRemoteModule, IObjectWithSite, ADXIEWebBrowserEvents_Event, IWin32Window,
		IBindStatusCallback, IHttpNegotiate3, IAuthenticateEx, IInternetProtocol, IInternetProtocolSink, IOleCommandTarget, IDocHostUIHandler,
		IApplicationContext
	{
		void IRemoteModule.NavigateToURL(string url, string targetFrameName, byte[] postData, string headers)
		{
			// Forwards straight to Navigate, with the second argument fixed to false and the last
			// one to null.
			this.Navigate(url, false, targetFrameName, postData, headers, null);
		}

		int IHttpNegotiate3.BeginningTransaction(string szURL, IntPtr szHeaders, uint dwReserved, ref IntPtr pszAdditionalHeaders)
		{
			// With no onRequest handler the headers are left untouched and 0 is returned.
			if (onRequest != null)
			{
				string szAdditionalHeaders = string.Empty;
				if (mimeFilterSupport)
				{
					// mime filter mode
					IntPtr pBindInfo = IntPtr.Zero, pUsedData = IntPtr.Zero, pBindInfoA = IntPtr.Zero;
					// In this mode the parameter points to two pointer-sized slots: the first is
					// the key for the ReportDataObject lookup, and the second points to a slot
					// holding the current additional-headers string.
					if (pszAdditionalHeaders != IntPtr.Zero)
					{
						pBindInfo = Marshal.ReadIntPtr(pszAdditionalHeaders);
						pBindInfoA = Marshal.ReadIntPtr((IntPtr)(pszAdditionalHeaders.ToInt64() + Marshal.SizeOf(typeof(IntPtr))));
						pUsedData = Marshal.ReadIntPtr(pBindInfoA);
						szAdditionalHeaders = Marshal.PtrToStringAuto(pUsedData);
					}
					ReportDataObject obj = ReportDataObject.GetObjectByHttpNeg(pBindInfo);
					if (obj != null)
					{
						try
						{
							ADXIERequestEventArgs rearg = new ADXIERequestEventArgs(this, szURL, IntPtr.Zero, obj,
								Marshal.PtrToStringUni(szHeaders), szAdditionalHeaders, ADXIERequestEventArgs.RequestResult.OK);
							onRequest(this, rearg);
							// Native memory is rewritten only when the handler changed the headers
							// or the result, so an untouched request costs no allocation.
							if (!Globals.CompareOBDELIXStrings(rearg.AdditionalHeaders, szAdditionalHeaders) || rearg.Result != ADXIERequestEventArgs.RequestResult.OK)
							{
								// The old string is released and its slot cleared before a new one
								// is written, so the slot never points to freed memory.
								if (pUsedData != IntPtr.Zero)
								{
									Marshal.FreeCoTaskMem(pUsedData);
									if (pBindInfoA != IntPtr.Zero)
									{
										Marshal.WriteIntPtr(pBindInfoA, IntPtr.Zero);
									}
								}
								// When the handler leaves the headers empty, the old string is
								// still released but nothing new is stored, and control falls
								// through to return 0 whatever Result was set to.
								if (!string.IsNullOrEmpty(rearg.AdditionalHeaders) && rearg.AdditionalHeaders.Length > 0)
								{
									if (pBindInfoA != IntPtr.Zero)
									{
										// The string is written as UTF-16 with a two-byte
										// terminator; for example, "X-A: 1" has 6 chars, so 12
										// data bytes and 14 allocated.
										int nLength = rearg.AdditionalHeaders.Length * 2;
										IntPtr ptr = Marshal.AllocCoTaskMem(nLength + 2);
										Marshal.Copy(System.Text.Encoding.Unicode.GetBytes(rearg.AdditionalHeaders), 0, ptr, nLength);
										Marshal.WriteInt16((IntPtr)(ptr.ToInt64() + nLength), (short)0);
										Marshal.WriteIntPtr(pBindInfoA, ptr);
									}
									// The handler's Result is handed back to the caller as the
									// HRESULT.
									return (int)rearg.Result;
								}
							}
						}
						catch (Exception ex)
						{
							// A failing handler leaves the headers as they were unless they had
							// already been freed, and the method returns 0.
							DoError(this, ADXIEExternalException.Wrap(ex));
						}
					}
				}
				else
				{
					// protocol mode
					if (pszAdditionalHeaders != IntPtr.Zero)
					{
						// In protocol mode the parameter is the header string itself, and a
						// replacement is handed back through the ref argument.
						szAdditionalHeaders = Marshal.PtrToStringAuto(pszAdditionalHeaders);
					}
					try
					{
						// CurrentProtocolSink is the sink recorded by Start or ReportProgress in
						// this mode.
						ADXIERequestEventArgs rearg = new ADXIERequestEventArgs(this, szURL, CurrentProtocolSink, null,
							Marshal.PtrToStringUni(szHeaders), szAdditionalHeaders, ADXIERequestEventArgs.RequestResult.OK);
						onRequest(this, rearg);
						if (!Globals.CompareOBDELIXStrings(rearg.AdditionalHeaders, szAdditionalHeaders) || rearg.Result != ADXIERequestEventArgs.RequestResult.OK)
						{
							if (pszAdditionalHeaders != IntPtr.Zero)
							{
								// The caller's string is freed here and the ref cleared, so a
								// replacement or null is what the caller gets back.
								Marshal.FreeCoTaskMem(pszAdditionalHeaders);
								pszAdditionalHeaders = IntPtr.Zero;
							}
							if (!string.IsNullOrEmpty(rearg.AdditionalHeaders) && rearg.AdditionalHeaders.Length > 0)
							{
								int nLength = rearg.AdditionalHeaders.Length * 2;
								IntPtr ptr = Marshal.AllocCoTaskMem(nLength + 2);
								Marshal.Copy(System.Text.Encoding.Unicode.GetBytes(rearg.AdditionalHeaders), 0, ptr, nLength);
								Marshal.WriteInt16((IntPtr)(ptr.ToInt64() + nLength), (short)0);
								pszAdditionalHeaders = ptr;
								return (int)rearg.Result;
							}
						}
					}
					catch (Exception ex)
					{
						DoError(this, ADXIEExternalException.Wrap(ex));
					}
				}
			}
			return 0;
		}

		int IHttpNegotiate3.OnResponse(uint dwResponseCode, IntPtr szResponseHeaders, string szRequestHeaders, ref IntPtr pszAdditionalRequestHeaders)
		{
			// Follows the same read, compare and replace steps as BeginningTransaction, applied to
			// the additional request headers.
			if (onResponse != null)
			{
				string szUrl = string.Empty;
				string szAdditionalRequestHeaders = string.Empty;

				if (mimeFilterSupport)
				{
					// mime filter mode
					IntPtr pBindInfo = IntPtr.Zero, pUsedData = IntPtr.Zero, pBindInfoA = IntPtr.Zero;

					if (pszAdditionalRequestHeaders != IntPtr.Zero)
					{
						pBindInfo = Marshal.ReadIntPtr(pszAdditionalRequestHeaders);
						pBindInfoA = Marshal.ReadIntPtr((IntPtr)(pszAdditionalRequestHeaders.ToInt64() + Marshal.SizeOf(typeof(IntPtr))));
						pUsedData = Marshal.ReadIntPtr(pBindInfoA);
						szAdditionalRequestHeaders = Marshal.PtrToStringAuto(pUsedData);
					}
					ReportDataObject obj = ReportDataObject.GetObjectByHttpNeg(pBindInfo);
					if (obj != null)
					{
						// The URL comes from the stored ReportDataObject, because this callback
						// does not receive one.
						szUrl = obj.Url;
						try
						{
							ADXIEResponseEventArgs rearg = new ADXIEResponseEventArgs(this, szUrl, IntPtr.Zero, obj, dwResponseCode,
								Marshal.PtrToStringUni(szResponseHeaders), szRequestHeaders, szAdditionalRequestHeaders, ADXIEResponseEventArgs.ResponseResult.OK);
							onResponse(this, rearg);
							if (!Globals.CompareOBDELIXStrings(rearg.AdditionalRequestHeaders, szAdditionalRequestHeaders) || rearg.Result != ADXIEResponseEventArgs.ResponseResult.OK)
							{
								if (pUsedData != IntPtr.Zero)
								{
									Marshal.FreeCoTaskMem(pUsedData);
									if (pBindInfoA != IntPtr.Zero)
									{
										Marshal.WriteIntPtr(pBindInfoA, IntPtr.Zero);
									}
								}
								if (!string.IsNullOrEmpty(rearg.AdditionalRequestHeaders) && rearg.AdditionalRequestHeaders.Length > 0)
								{
									if (pBindInfoA != IntPtr.Zero)
									{
										int nLength = rearg.AdditionalRequestHeaders.Length * 2;
										IntPtr ptr = Marshal.AllocCoTaskMem(nLength + 2);
										Marshal.Copy(System.Text.Encoding.Unicode.GetBytes(rearg.AdditionalRequestHeaders), 0, ptr, nLength);
										Marshal.WriteInt16((IntPtr)(ptr.ToInt64() + nLength), (short)0);
										Marshal.WriteIntPtr(pBindInfoA, ptr);
									}
									return (int)rearg.Result;
								}
							}
						}
						catch (Exception ex)
						{
							DoError(this, ADXIEExternalException.Wrap(ex));
						}
					}
				}
				else
				{
					// protocol mode
					if (pszAdditionalRequestHeaders != IntPtr.Zero)
					{
						szAdditionalRequestHeaders = Marshal.PtrToStringAuto(pszAdditionalRequestHeaders);
					}
					try
					{
						// No URL is passed in protocol mode.
						ADXIEResponseEventArgs rearg = new ADXIEResponseEventArgs(this, null, CurrentProtocolSink, null, dwResponseCode,
							Marshal.PtrToStringUni(szResponseHeaders), szRequestHeaders, szAdditionalRequestHeaders, ADXIEResponseEventArgs.ResponseResult.OK);
						onResponse(this, rearg);
						if (!Globals.CompareOBDELIXStrings(rearg.AdditionalRequestHeaders, szAdditionalRequestHeaders) || rearg.Result != ADXIEResponseEventArgs.ResponseResult.OK)
						{
							if (pszAdditionalRequestHeaders != IntPtr.Zero)
							{
								Marshal.FreeCoTaskMem(pszAdditionalRequestHeaders);
								pszAdditionalRequestHeaders = IntPtr.Zero;
							}
							if (!string.IsNullOrEmpty(rearg.AdditionalRequestHeaders) && rearg.AdditionalRequestHeaders.Length > 0)
							{
								int nLength = rearg.AdditionalRequestHeaders.Length * 2;
								IntPtr ptr = Marshal.AllocCoTaskMem(nLength + 2);
								Marshal.Copy(System.Text.Encoding.Unicode.GetBytes(rearg.AdditionalRequestHeaders), 0, ptr, nLength);
								Marshal.WriteInt16((IntPtr)(ptr.ToInt64() + nLength), (short)0);
								pszAdditionalRequestHeaders = ptr;
								return (int)rearg.Result;
							}
						}
					}
					catch (Exception ex)
					{
						DoError(this, ADXIEExternalException.Wrap(ex));
					}
				}
			}
			return 0;
		}

		int IHttpNegotiate3.GetRootSecurityId(IntPtr pbSecurityId, ref uint pcbSecurityId, IntPtr dwReserved)
		{
			// Without a handler, or when it does not set Handled, E_FAIL is returned and the
			// caller's buffer is not touched.
			if (onGetRootSecurityId != null)
			{
				try
				{
					// The caller's current pcbSecurityId bytes are copied into a managed array for
					// the handler.
					byte[] rootSecurityId = new byte[pcbSecurityId];
					Marshal.Copy(pbSecurityId, rootSecurityId, 0, (int)pcbSecurityId);
					ADXIEGetRootSecurityIdEventArgs e = new ADXIEGetRootSecurityIdEventArgs(rootSecurityId);
					onGetRootSecurityId(this, e);
					if (e.Handled)
					{
						// Writes the array's bytes back over the caller's buffer at the same
						// length; pcbSecurityId itself is never changed.
						Marshal.Copy(rootSecurityId, 0, pbSecurityId, (int)pcbSecurityId);
						return HRESULT.S_OK;
					}
				}
				catch (Exception ex)
				{
					DoError(this, ADXIEExternalException.Wrap(ex));
				}
			}
			return unchecked((int)0x80004005); // E_FAIL
		}

		int IHttpNegotiate3.GetSerializedClientCertContext(ref IntPtr ppbCert, ref uint pcbCert)
		{
			if (onGetSerializedClientCertContext != null)
			{
				try
				{
					ADXIEGetSerializedClientCertContextEventArgs e = new ADXIEGetSerializedClientCertContextEventArgs();
					onGetSerializedClientCertContext(this, e);
					if (e.Handled && e.Certificate != null)
					{
						// Both the length and a newly allocated CoTaskMem copy of the bytes go
						// back through the ref arguments, and the memory is not freed here.
						pcbCert = (uint)e.Certificate.Length;
						ppbCert = Marshal.AllocCoTaskMem(e.Certificate.Length);
						Marshal.Copy(e.Certificate, 0, ppbCert, e.Certificate.Length);
						return HRESULT.S_OK;
					}
				}
				catch (Exception ex)
				{
					DoError(this, ADXIEExternalException.Wrap(ex));
				}
			}
			return unchecked((int)0x80004005); // E_FAIL
		}

		int IAuthenticateEx.Authenticate(ref IntPtr phwnd, ref IntPtr pszUsername, ref IntPtr pszPassword)
		{
			// Forwards with no auth info, so the handler always sees scheme 0 through this path.
			return ((IAuthenticateEx)this).AuthenticateEx(ref phwnd, ref pszUsername, ref pszPassword, IntPtr.Zero);
		}

		int IAuthenticateEx.AuthenticateEx(ref IntPtr phwnd, ref IntPtr pszUsername, ref IntPtr pszPassword, IntPtr pauthinfo)
		{
			if (onAuthenticate != null)
			{
				try
				{
					int authenticationScheme = 0;
					if (pauthinfo != IntPtr.Zero)
					{
						// Only the first 32-bit field of the auth info block is read and passed on
						// as the scheme.
						authenticationScheme = Marshal.ReadInt32(pauthinfo);
					}
					// CurrentReportDataUrl is the URL last recorded by Start, in either mode.
					ADXIEAuthenticateEventArgs e = new ADXIEAuthenticateEventArgs(this, CurrentReportDataUrl, authenticationScheme);
					onAuthenticate(this, e);
					if (e.Handled)
					{
						// Only non-null values replace the outputs; each is a new CoTaskMem string
						// whose ownership passes to the caller.
						if (e.UserName != null)
							pszUsername = Marshal.StringToCoTaskMemAuto(e.UserName);
						if (e.Password != null)
							pszPassword = Marshal.StringToCoTaskMemAuto(e.Password);
						return HRESULT.S_OK;
					}
				}
				catch (Exception ex)
				{
					DoError(this, ADXIEExternalException.Wrap(ex));
				}
			}
			return unchecked((int)0x80004005); // E_FAIL
		}

		/// <summary>
		/// Each call re-reads the stub table at pInternetProtocolInfo and wraps its start function
		/// pointer in a delegate; a zero table, a zero slot or a marshalling exception yields null.
		/// </summary>
		internal ProtocolStart_Fn ProtocolStart
		{
			get
			{
				if (this.pInternetProtocolInfo != IntPtr.Zero)
				{
					try
					{
						InternetProtocolStubInfo ips = (InternetProtocolStubInfo)Marshal.PtrToStructure(this.pInternetProtocolInfo, typeof(InternetProtocolStubInfo));
						if (ips.start_fn != IntPtr.Zero)
						{
							return Marshal.GetDelegateForFunctionPointer(ips.start_fn, typeof(ProtocolStart_Fn)) as ProtocolStart_Fn;
						}
					}
					catch (Exception) { }
				}
				return null;
			}
		}

		/// <summary>
		/// Always returns null, as do the Abort, Terminate, Seek, LockRequest and UnlockRequest
		/// properties below.
		/// </summary>
		internal ProtocolContinue_Fn ProtocolContinue
		{
			get
			{
				return null;
			}
		}

		internal ProtocolAbort_Fn ProtocolAbort
		{
			get
			{
				return null;
			}
		}

		internal ProtocolTerminate_Fn ProtocolTerminate
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Read uses this delegate to pull the real body from the underlying protocol while
		/// buffering preview data.
		/// </summary>
		internal ProtocolRead_Fn ProtocolRead
		{
			get
			{
				if (this.pInternetProtocolInfo != IntPtr.Zero)
				{
					try
					{
						InternetProtocolStubInfo ips = (InternetProtocolStubInfo)Marshal.PtrToStructure(this.pInternetProtocolInfo, typeof(InternetProtocolStubInfo));
						if (ips.read_fn != IntPtr.Zero)
						{
							return Marshal.GetDelegateForFunctionPointer(ips.read_fn, typeof(ProtocolRead_Fn)) as ProtocolRead_Fn;
						}
					}
					catch (Exception) { }
				}
				return null;
			}
		}

		internal ProtocolSeek_Fn ProtocolSeek
		{
			get
			{
				return null;
			}
		}

		internal ProtocolLockRequest_Fn ProtocolLockRequest
		{
			get
			{
				return null;
			}
		}

		internal ProtocolUnlockRequest_Fn ProtocolUnlockRequest
		{
			get
			{
				return null;
			}
		}

		internal ProtocolStartEx_Fn ProtocolStartEx
		{
			get
			{
				if (this.pInternetProtocolInfo != IntPtr.Zero)
				{
					try
					{
						InternetProtocolStubInfo ips = (InternetProtocolStubInfo)Marshal.PtrToStructure(this.pInternetProtocolInfo, typeof(InternetProtocolStubInfo));
						if (ips.startEx_fn != IntPtr.Zero)
						{
							return Marshal.GetDelegateForFunctionPointer(ips.startEx_fn, typeof(ProtocolStartEx_Fn)) as ProtocolStartEx_Fn;
						}
					}
					catch (Exception) { }
				}
				return null;
			}
		}

		/// <summary>
		/// Returns the stub's protocol pointer, or zero when there is no table or reading it fails.
		/// </summary>
		internal IntPtr DefaultInternetProtocol
		{
			get
			{
				if (this.pInternetProtocolInfo != IntPtr.Zero)
				{
					try
					{
						InternetProtocolStubInfo ips = (InternetProtocolStubInfo)Marshal.PtrToStructure(this.pInternetProtocolInfo, typeof(InternetProtocolStubInfo));
						return ips.protocol;
					}
					catch (Exception) { }
				}
				return IntPtr.Zero;
			}
		}

		int IInternetProtocol.Start(string szUrl, IntPtr protocolSink, IntPtr pHttpNegotiate, uint grfPI, IntPtr protocol)
		{
			// Always ends with INET_E_DEFAULT_ACTION so the default handler still runs; this
			// method only records state and may notify handlers.
			if (mimeFilterSupport)
			{
				if (!string.IsNullOrEmpty(szUrl))
				{
					this.CurrentReportDataUrl = szUrl;
					// Gets the entry keyed by the protocol pointer; the true argument is passed on
					// every call from here, and the result is used without a null check.
					ReportDataObject protocolDataObj = ReportDataObject.GetObjectByProtocol(protocol, true);
					// A new URL on the same protocol entry resets ClientNotified, so
					// DataReadyForDownload is raised once per URL.
					if (protocolDataObj.Url != szUrl)
					{
						protocolDataObj.Url = szUrl;
						protocolDataObj.ClientNotified = false;
					}
					protocolDataObj.ProtocolHandlerPtr = protocol;
					// protocolSink is dereferenced once, so the value stored is the pointer held
					// at that address, not the address itself.
					protocolDataObj.ProtocolSinkPtr = Marshal.ReadIntPtr(protocolSink);
					protocolDataObj.HttpNegotiatePtr = pHttpNegotiate;

					if (onDataAvailable != null)
					{
						try
						{
							if (!protocolDataObj.ClientNotified)
							{
								protocolDataObj.ClientNotified = true;
								ADXIEDataAvailableEventArgs args = new ADXIEDataAvailableEventArgs(this, protocolDataObj,
									ADXIEDataAvailableEventArgs.ADXIEReportDataState.DataReadyForDownload, szUrl, 0, 0);
								onDataAvailable(this, args);
								// The handler's PreviewData and BlockData choices are stored on
								// the entry and decide which branch Read takes later.
								protocolDataObj.PreviewData = args.PreviewData;
								protocolDataObj.BlockData = args.BlockData;
							}
						}
						catch (Exception ex)
						{
							DoError(this, ADXIEExternalException.Wrap(ex));
						}
					}
				}
			}
			else
			{
				// Protocol mode keeps only the most recent protocol, sink and URL, so the next
				// Start overwrites them.
				this.CurrentProtocol = protocol;
				this.CurrentProtocolSink = Marshal.ReadIntPtr(protocolSink);
				this.CurrentReportDataUrl = szUrl;
			}
			return unchecked((int)0x800C0011); // INET_E_DEFAULT_ACTION
		}

		int IInternetProtocol.Continue(IntPtr protocolData)
		{
            return 0;
		}

		int IInternetProtocol.Abort(int hrReason, uint dwOptions)
		{
            // Sets a module-wide flag; no per-request entry is updated here.
            this.ProtocolAborted = true;
			return 0;
		}

		int IInternetProtocol.Terminate(uint dwOptions)
		{
            return 0;
		}
		int IInternetProtocol.Suspend()
		{
            return 0;
		}
		int IInternetProtocol.Resume()
		{
            return 0;
		}

		unsafe int IInternetProtocol.Read(IntPtr buffer, uint bufferSize, IntPtr pData)
		{
			// With no onDataAvailable handler, reading is always left to the default action.
			if (onDataAvailable == null)
			{
				return unchecked((int)0x800C0011); // INET_E_DEFAULT_ACTION
			}
			ReportDataObject protocolDataObj = null;
			// pData points to a pointer block: the first slot is the protocol key and the second
			// points to the 32-bit bytes-written count.
			IntPtr protocol = Marshal.ReadIntPtr(pData);
            if (mimeFilterSupport)
			{
				protocolDataObj = ReportDataObject.GetObjectByProtocol(protocol, false);
			}
			else
			{
				protocolDataObj = ReportDataObject.GetObjectByUrl(this.CurrentReportDataUrl, false);
			}
			if (protocolDataObj != null)
			{
				string szUrl = protocolDataObj.Url;
				// Once an entry is marked fully transmitted, every further Read reports end of
				// data.
				if (protocolDataObj.DataFullyTransmitted)
				{
					return (int)HRESULT.S_FALSE;
				}
				else if (protocolDataObj.BlockData)
				{
					// Blocking replaces the whole body with one space byte: the count is set to 1
					// and the entry is marked done.
					char c = (char)32; //space
					IntPtr pUsedData = Marshal.ReadIntPtr((IntPtr)(pData.ToInt64() + Marshal.SizeOf(typeof(IntPtr))));
					Marshal.WriteInt32(pUsedData, 1);
					Marshal.WriteByte(buffer, (byte)c);
					protocolDataObj.DataFullyTransmitted = true;
					return (int)HRESULT.S_FALSE;
				}
				else if (protocolDataObj.PreviewData)
				{
					int retVal = (int)HRESULT.S_FALSE;
					IntPtr pUsedData = Marshal.ReadIntPtr((IntPtr)(pData.ToInt64() + Marshal.SizeOf(typeof(IntPtr))));
					// Only on the first call (nothing sent yet) is the underlying protocol drained
					// into DataStream, using a temporary buffer of bufferSize bytes.
					if (protocolDataObj.DataSentStreamOffset == 0 && bufferSize > 0)
					{
						// get current data
						using (MemoryStream ms = new MemoryStream((int)bufferSize))
						{
							// The buffer is pinned so the native read can write into it directly.
							fixed (byte* msBuffer = ms.GetBuffer())
							{
								do
								{
									// The count slot is zeroed before each read so a read that
									// reports nothing adds no stale bytes.
									Marshal.WriteInt32(protocolDataObj.SizeReadPtr, 0);
									retVal = ProtocolRead(protocol, (IntPtr)msBuffer, bufferSize, protocolDataObj.SizeReadPtr);
									int sizeRead = Marshal.ReadInt32(protocolDataObj.SizeReadPtr);
									if (sizeRead > 0)
									{
										protocolDataObj.DataStream.Write(ms.GetBuffer(), 0, sizeRead);
									}
								}
								while (retVal == HRESULT.S_OK);
							}
						}
					}
					// Handlers are notified only after the underlying protocol reports end of
					// data; E_PENDING skips this and the next call, still at offset 0, resumes
					// draining.
					if (retVal == (int)HRESULT.S_FALSE)
					{
						if (protocolDataObj.DataSentStreamOffset == 0)
						{
							// notify about all data
							try
							{
								long dataStreamLength = protocolDataObj.DataStream.Length;
								if (dataStreamLength > 0)
									protocolDataObj.DataStream.Seek(0, SeekOrigin.Begin);
								ADXIEDataAvailableEventArgs args = new ADXIEDataAvailableEventArgs(this, protocolDataObj,
									ADXIEDataAvailableEventArgs.ADXIEReportDataState.DataFullyAvailable, szUrl, 0, (uint)dataStreamLength);
								onDataAvailable(this, args);
							}
							catch (Exception ex)
							{
								DoError(this, ADXIEExternalException.Wrap(ex));
							}
							finally
							{
								// Rewinding in finally keeps the stream at its start even if the
								// handler moved it or threw.
								if (protocolDataObj.DataStream.Length > 0)
									protocolDataObj.DataStream.Seek(0, SeekOrigin.Begin);
							}
						}
						// send data from memory
						if (protocolDataObj.DataStream.Length > 0 && protocolDataObj.DataSentStreamOffset < protocolDataObj.DataStream.Length)
						{
							// Copies from the stream's backing buffer at the sent offset; for
							// example, 10000 bytes with a 4096-byte buffer go out as 4096 (S_OK),
							// 4096 (S_OK) and 1808 (S_FALSE).
							int rest = Math.Min((int)bufferSize, (int)(protocolDataObj.DataStream.Length - protocolDataObj.DataSentStreamOffset));
							Marshal.Copy(protocolDataObj.DataStream.GetBuffer(), protocolDataObj.DataSentStreamOffset, buffer, rest);
							protocolDataObj.DataSentStreamOffset += rest;
							Marshal.WriteInt32(pUsedData, rest);
							retVal = (protocolDataObj.DataSentStreamOffset < protocolDataObj.DataStream.Length) ? HRESULT.S_OK : HRESULT.S_FALSE;
						}
					}
					switch (retVal)
					{
						case (int)HRESULT.E_PENDING:
							// A pending result reports zero bytes so the caller calls Read again.
							Marshal.WriteInt32(pUsedData, 0);
							break;
						case (int)HRESULT.S_OK:
							break;
						case (int)HRESULT.S_FALSE:
							protocolDataObj.PreviewData = false;
							protocolDataObj.DataFullyTransmitted = true;
							break;
						default:
							// Any other error clears PreviewData, so later calls fall through to
							// the default action.
							protocolDataObj.PreviewData = false;
							break;
					}
					return retVal;
				}
			}
			return unchecked((int)0x800C0011); // INET_E_DEFAULT_ACTION
		}

		int IInternetProtocol.Seek(long moveAmount, uint dwOrigin, IntPtr newPosition)
		{
            // Outside mime filter mode, Seek does nothing and returns 0.
            if (mimeFilterSupport)
			{
				switch (dwOrigin)
				{
					case 1:
						// With origin 1 the upper 32 bits of moveAmount carry a status, and
						// newPosition is used as a protocol key rather than a position.
						int status = (int)(moveAmount >> 32);
						ReportDataObject obj = ReportDataObject.GetObjectByProtocol(newPosition, false);
						if (obj != null)
						{
							obj.ProtocolAborted = (status == HRESULT.E_ABORT);
						}
						break;
					case 2:
						// Origin 2 removes the entry keyed by newPosition; other origins are
						// ignored.
						ReportDataObject.RemoveObject(newPosition);
						break;
				}
			}
			return 0;
		}

		int IInternetProtocol.LockRequest(uint dwOptions)
		{
            return 0;
		}

		int IInternetProtocol.UnlockRequest()
		{
            return 0;
		}

		/// <summary>
		/// Same pattern as DefaultInternetProtocol, reading the sink stub table at
		/// pInternetProtocolSinkInfo.
		/// </summary>
		internal IntPtr DefaultInternetProtocolSink
		{
			get
			{
				if (this.pInternetProtocolSinkInfo != IntPtr.Zero)
				{
					try
					{
						InternetProtocolSinkStubInfo ipssi = (InternetProtocolSinkStubInfo)Marshal.PtrToStructure(this.pInternetProtocolSinkInfo, typeof(InternetProtocolSinkStubInfo));
						return ipssi.protocolSink;
					}
					catch (Exception) { }
				}
				return IntPtr.Zero;
			}
		}

		internal ProtocolSinkSwitch_Fn ProtocolSinkSwitch
		{
			get
			{
				return null;
			}
		}

		internal ProtocolSinkReportProgress_Fn ProtocolSinkReportProgress
		{
			get
			{
				if (this.pInternetProtocolSinkInfo != IntPtr.Zero)
				{
					try
					{
						InternetProtocolSinkStubInfo ipssi = (InternetProtocolSinkStubInfo)Marshal.PtrToStructure(this.pInternetProtocolSinkInfo, typeof(InternetProtocolSinkStubInfo));
						if (ipssi.reportProgress_fn != IntPtr.Zero)
						{
							return Marshal.GetDelegateForFunctionPointer(ipssi.reportProgress_fn, typeof(ProtocolSinkReportProgress_Fn)) as ProtocolSinkReportProgress_Fn;
						}
					}
					catch (Exception) { }
				}
				return null;
			}
		}

		internal ProtocolSinkReportData_Fn ProtocolSinkReportData
		{
			get
			{
				if (this.pInternetProtocolSinkInfo != IntPtr.Zero)
				{
					try
					{
						InternetProtocolSinkStubInfo ipssi = (InternetProtocolSinkStubInfo)Marshal.PtrToStructure(this.pInternetProtocolSinkInfo, typeof(InternetProtocolSinkStubInfo));
						if (ipssi.reportData_fn != IntPtr.Zero)
						{
							return Marshal.GetDelegateForFunctionPointer(ipssi.reportData_fn, typeof(ProtocolSinkReportData_Fn)) as ProtocolSinkReportData_Fn;
						}
					}
					catch (Exception) { }
				}
				return null;
			}
		}

		internal ProtocolSinkReportResult_Fn ProtocolSinkReportResult
		{
			get
			{
				if (this.pInternetProtocolSinkInfo != IntPtr.Zero)
				{
					try
					{
						InternetProtocolSinkStubInfo ipssi = (InternetProtocolSinkStubInfo)Marshal.PtrToStructure(this.pInternetProtocolSinkInfo, typeof(InternetProtocolSinkStubInfo));
						if (ipssi.reportResult_fn != IntPtr.Zero)
						{
							return Marshal.GetDelegateForFunctionPointer(ipssi.reportResult_fn, typeof(ProtocolSinkReportResult_Fn)) as ProtocolSinkReportResult_Fn;
						}
					}
					catch (Exception) { }
				}
				return null;
			}
		}

		int IInternetProtocolSink.Switch(IntPtr protocolData)
		{
            return 0;
		}

		int IInternetProtocolSink.ReportProgress(uint ulStatusCode, IntPtr pRPData)
		{
			if (mimeFilterSupport)
			{
				if (onReportProgress != null)
				{
					// pRPData's first slot is the sink pointer, used together with the current URL
					// to find the entry; its second slot holds the status text pointer.
					ReportDataObject obj = ReportDataObject.GetObjectByProtocolSink(
						Marshal.ReadIntPtr(pRPData), this.CurrentReportDataUrl);

					if (obj != null)
					{
						try
						{
							string szStatusText = string.Empty;
							IntPtr pStatusText = Marshal.ReadIntPtr((IntPtr)(pRPData.ToInt64() + Marshal.SizeOf(typeof(IntPtr))));
							if (pStatusText != IntPtr.Zero)
							{
								szStatusText = Marshal.PtrToStringAuto(pStatusText);
							}
							ADXIEProtocolReportProgressEventArgs rearg = new ADXIEProtocolReportProgressEventArgs(this, string.Empty, IntPtr.Zero, obj,
								ulStatusCode, szStatusText);
							onReportProgress(this, rearg);
							// Handled stops the default progress handling by returning S_OK;
							// otherwise INET_E_DEFAULT_ACTION is returned below.
							if (rearg.Handled)
							{
								return HRESULT.S_OK;
							}
						}
						catch (Exception ex)
						{
							DoError(this, ADXIEExternalException.Wrap(ex));
						}
					}
				}
			}
			else
			{
				// The current sink is updated on every progress report, even when no handler is
				// attached.
				CurrentProtocolSink = Marshal.ReadIntPtr(pRPData);
				if (onReportProgress != null)
				{
					try
					{
						string szStatusText = string.Empty;
						IntPtr pStatusText = Marshal.ReadIntPtr((IntPtr)(pRPData.ToInt64() + Marshal.SizeOf(typeof(IntPtr))));
						if (pStatusText != IntPtr.Zero)
						{
							szStatusText = Marshal.PtrToStringAuto(pStatusText);
						}
						ADXIEProtocolReportProgressEventArgs rearg = new ADXIEProtocolReportProgressEventArgs(this, this.CurrentReportDataUrl, CurrentProtocolSink, null,
							ulStatusCode, szStatusText);
						onReportProgress(this, rearg);
						if (rearg.Handled)
						{
							return HRESULT.S_OK;
						}
					}
					catch (Exception ex)
					{
						DoError(this, ADXIEExternalException.Wrap(ex));
					}
				}
			}
			// Reached when there is no handler or entry, the handler did not set Handled, or it
			// threw.
			return unchecked((int)0x800C0011); // INET_E_DEFAULT_ACTION
		}
	}
}
