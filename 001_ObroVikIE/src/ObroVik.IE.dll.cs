/*
 * Connects .NET handlers for nineteen browser events to the events connection point held by
 * ADXIEModule, each through an explicit ADXIEWebBrowserEvents_Event implementation. Subscribing
 * wraps the handler in a new ADXIEWebBrowserEvents2_SinkHelper with only that event's delegate
 * field set and appends it to the shared m_aEventSinkHelpers list. When m_ConnectionPoint is
 * present, the helper is also advised and keeps the returned cookie. Unsubscribing finds the first
 * helper whose field for that event equals the handler, removes it and unadvises it by its cookie.
 * All nineteen events share one list, so removing its last helper of any kind releases the
 * connection point and nulls both fields, and later adds in this region are not recorded while the
 * list stays null.
 */
namespace ObroVik.IE
{
	using System;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Windows.Forms;
	using System.Runtime.InteropServices;
	using System.Runtime.Remoting.Lifetime;
	using System.Runtime.Remoting.Messaging;
	using ObroVik.Projects.Common;
	using Microsoft.Win32;

	/// <summary>
	/// ADXIEModule component
	/// </summary>
	public partial class ADXIEModule : System.ComponentModel.Component, IRemoteModule2, IRemoteModule, 
		ObroVik.Projects.Common.IObjectWithSite, ADXIEWebBrowserEvents_Event, IWin32Window,
		IBindStatusCallback, IHttpNegotiate3, IAuthenticateEx, IInternetProtocol, IInternetProtocolSink, 
		IOleCommandTarget, IDocHostUIHandler,
		ObroVik.Projects.Common.IApplicationContext
	{
		#region Complex events wrappers
		/// <summary>
		/// Because the implementation is explicit, subscribers reach it only through an
		/// ADXIEWebBrowserEvents_Event reference. Its add and remove pattern is repeated by every
		/// event below; they differ only in which helper delegate field they set and compare.
		/// </summary>
		event ADXIEOnFullScreenEventHandler_Internal ADXIEWebBrowserEvents_Event.OnFullScreen {
			add { 
				// When the list is null, as it is after the last helper has been removed, the
				// handler is neither stored nor advised.
				if (m_aEventSinkHelpers != null)
				{
					// Each subscription gets its own helper, even for the same handler.
					// Subscribing one handler twice yields two helpers and two connections, and it
					// takes two removes to undo.
					ADXIEWebBrowserEvents2_SinkHelper _ADXIEWebBrowserEvents2_SinkHelper = new ADXIEWebBrowserEvents2_SinkHelper();
					_ADXIEWebBrowserEvents2_SinkHelper.m_OnFullScreenDelegate = value;
					// The helper joins the list before any Advise, so it is tracked even when
					// there is no connection point and no cookie is stored.
					m_aEventSinkHelpers.Add(_ADXIEWebBrowserEvents2_SinkHelper);
					if (m_ConnectionPoint != null)
					{
						int _cookie = 0;
						// Advise hands the helper to the connection point as an event sink. The
						// cookie it returns identifies this one connection and is the key Unadvise
						// takes later.
						m_ConnectionPoint.Advise(_ADXIEWebBrowserEvents2_SinkHelper, out _cookie);
						_ADXIEWebBrowserEvents2_SinkHelper.m_dwCookie = _cookie;
					}
				}
			}
			remove
			{
				if (m_aEventSinkHelpers != null){
					int index = 0;
					// The count is read before any removal and covers the whole shared list, which
					// holds helpers for every event in this region, not only this one.
					int count = m_aEventSinkHelpers.Count;
					// An empty list skips the search. A handler that was never added, or was
					// already removed, falls through the loop and changes nothing.
					if (count > 0)
						do
						{
							ADXIEWebBrowserEvents2_SinkHelper _ADXIEWebBrowserEvents2_SinkHelper = (ADXIEWebBrowserEvents2_SinkHelper) m_aEventSinkHelpers[index];
							// Only this event's field is compared, so a helper whose field is null
							// or holds a different delegate is skipped. Delegate Equals matches on
							// the same target and method, so a new delegate built from the same
							// instance method still finds its helper.
							if (_ADXIEWebBrowserEvents2_SinkHelper.m_OnFullScreenDelegate != null && _ADXIEWebBrowserEvents2_SinkHelper.m_OnFullScreenDelegate.Equals(value))
							{
								// Removing by index while iterating causes no trouble because the
								// loop breaks right after, so shifted indices are never visited.
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(_ADXIEWebBrowserEvents2_SinkHelper.m_dwCookie);
								// The count was read before RemoveAt, so count <= 1 means the
								// removed helper was the only one in the list. Example: with two
								// helpers the count is 2, so removing either one leaves the
								// connection point in place.
								if (count <= 1)
								{
									// ReleaseComObject drops this runtime wrapper's reference on
									// the COM connection point. Nulling the fields afterwards
									// keeps later accessors from touching the released wrapper.
									System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
								}
								// Only the first matching helper is removed per call.
								break;
							}
							index++;
						}
						while (index < count);
					}
				}
		}

		/// <summary>
		/// Same scheme, keyed on m_OnMenuBarDelegate. Trace: subscribing h to an empty list that
		/// has a connection point leaves one helper holding the cookie from Advise. Removing h
		/// reads count 1, removes index 0 and unadvises it. Since 1 &lt;= 1, it then releases the
		/// connection point and nulls the list.
		/// </summary>
		event ADXIEOnMenuBarEventHandler_Internal ADXIEWebBrowserEvents_Event.OnMenuBar {
			add { 
				if (m_aEventSinkHelpers != null)
				{
					ADXIEWebBrowserEvents2_SinkHelper _ADXIEWebBrowserEvents2_SinkHelper = new ADXIEWebBrowserEvents2_SinkHelper();
					_ADXIEWebBrowserEvents2_SinkHelper.m_OnMenuBarDelegate = value;
					m_aEventSinkHelpers.Add(_ADXIEWebBrowserEvents2_SinkHelper);
					if (m_ConnectionPoint != null)
					{
						int _cookie = 0;
						m_ConnectionPoint.Advise(_ADXIEWebBrowserEvents2_SinkHelper, out _cookie);
						_ADXIEWebBrowserEvents2_SinkHelper.m_dwCookie = _cookie;
					}
				}
			}
			remove
			{
				if (m_aEventSinkHelpers != null){
					int index = 0;
					int count = m_aEventSinkHelpers.Count;
					if (count > 0)
						do
						{
							ADXIEWebBrowserEvents2_SinkHelper _ADXIEWebBrowserEvents2_SinkHelper = (ADXIEWebBrowserEvents2_SinkHelper) m_aEventSinkHelpers[index];
							if (_ADXIEWebBrowserEvents2_SinkHelper.m_OnMenuBarDelegate != null && _ADXIEWebBrowserEvents2_SinkHelper.m_OnMenuBarDelegate.Equals(value))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(_ADXIEWebBrowserEvents2_SinkHelper.m_dwCookie);
								if (count <= 1)
								{
									System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
								}
								break;
							}
							index++;
						}
						while (index < count);
					}
				}
		}

		/// <summary>
		/// Keyed on m_OnQuitDelegate. Example with two different handlers q1 and q2 listed in that
		/// order: removing q2 compares index 0 (q1, no match), then matches index 1, removes and
		/// unadvises it. The count was 2, so the connection point stays.
		/// </summary>
		event ADXIEOnQuitEventHandler_Internal ADXIEWebBrowserEvents_Event.OnQuit {
			add { 
				if (m_aEventSinkHelpers != null)
				{
					ADXIEWebBrowserEvents2_SinkHelper _ADXIEWebBrowserEvents2_SinkHelper = new ADXIEWebBrowserEvents2_SinkHelper();
					_ADXIEWebBrowserEvents2_SinkHelper.m_OnQuitDelegate = value;
					m_aEventSinkHelpers.Add(_ADXIEWebBrowserEvents2_SinkHelper);
					if (m_ConnectionPoint != null)
					{
						int _cookie = 0;
						m_ConnectionPoint.Advise(_ADXIEWebBrowserEvents2_SinkHelper, out _cookie);
						_ADXIEWebBrowserEvents2_SinkHelper.m_dwCookie = _cookie;
					}
				}
			}
			remove
			{
				if (m_aEventSinkHelpers != null){
					int index = 0;
					int count = m_aEventSinkHelpers.Count;
					if (count > 0)
						do
						{
							ADXIEWebBrowserEvents2_SinkHelper _ADXIEWebBrowserEvents2_SinkHelper = (ADXIEWebBrowserEvents2_SinkHelper) m_aEventSinkHelpers[index];
							if (_ADXIEWebBrowserEvents2_SinkHelper.m_OnQuitDelegate != null && _ADXIEWebBrowserEvents2_SinkHelper.m_OnQuitDelegate.Equals(value))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(_ADXIEWebBrowserEvents2_SinkHelper.m_dwCookie);
								if (count <= 1)
								{
									System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
								}
								break;
							}
							index++;
						}
						while (index < count);
					}
				}
		}

		/// <summary>
		/// Keyed on m_OnStatusBarDelegate. Removing a handler that was only subscribed to some
		/// other event scans every helper without a match, because only this field is compared, and
		/// nothing is unadvised.
		/// </summary>
		event ADXIEOnStatusBarEventHandler_Internal ADXIEWebBrowserEvents_Event.OnStatusBar {
			add { 
				if (m_aEventSinkHelpers != null)
				{
					ADXIEWebBrowserEvents2_SinkHelper _ADXIEWebBrowserEvents2_SinkHelper = new ADXIEWebBrowserEvents2_SinkHelper();
					_ADXIEWebBrowserEvents2_SinkHelper.m_OnStatusBarDelegate = value;
					m_aEventSinkHelpers.Add(_ADXIEWebBrowserEvents2_SinkHelper);
					if (m_ConnectionPoint != null)
					{
						int _cookie = 0;
						m_ConnectionPoint.Advise(_ADXIEWebBrowserEvents2_SinkHelper, out _cookie);
						_ADXIEWebBrowserEvents2_SinkHelper.m_dwCookie = _cookie;
					}
				}
			}
			remove
			{
				if (m_aEventSinkHelpers != null){
					int index = 0;
					int count = m_aEventSinkHelpers.Count;
					if (count > 0)
						do
						{
							ADXIEWebBrowserEvents2_SinkHelper _ADXIEWebBrowserEvents2_SinkHelper = (ADXIEWebBrowserEvents2_SinkHelper) m_aEventSinkHelpers[index];
							if (_ADXIEWebBrowserEvents2_SinkHelper.m_OnStatusBarDelegate != null && _ADXIEWebBrowserEvents2_SinkHelper.m_OnStatusBarDelegate.Equals(value))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(_ADXIEWebBrowserEvents2_SinkHelper.m_dwCookie);
								if (count <= 1)
								{
									System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
								}
								break;
							}
							index++;
						}
						while (index < count);
					}
				}
		}

		/// <summary>
		/// Keyed on m_OnTheaterModeDelegate. Remove relies on Equals against the stored delegate,
		/// so a lambda handler must be kept in a variable to unsubscribe. A second lambda written
		/// separately is a different method and will not match.
		/// </summary>
		event ADXIEOnTheaterModeEventHandler_Internal ADXIEWebBrowserEvents_Event.OnTheaterMode {
			add { 
				if (m_aEventSinkHelpers != null)
				{
					ADXIEWebBrowserEvents2_SinkHelper _ADXIEWebBrowserEvents2_SinkHelper = new ADXIEWebBrowserEvents2_SinkHelper();
					_ADXIEWebBrowserEvents2_SinkHelper.m_OnTheaterModeDelegate = value;
					m_aEventSinkHelpers.Add(_ADXIEWebBrowserEvents2_SinkHelper);
					if (m_ConnectionPoint != null)
					{
						int _cookie = 0;
						m_ConnectionPoint.Advise(_ADXIEWebBrowserEvents2_SinkHelper, out _cookie);
						_ADXIEWebBrowserEvents2_SinkHelper.m_dwCookie = _cookie;
					}
				}
			}
			remove
			{
				if (m_aEventSinkHelpers != null){
					int index = 0;
					int count = m_aEventSinkHelpers.Count;
					if (count > 0)
						do
						{
							ADXIEWebBrowserEvents2_SinkHelper _ADXIEWebBrowserEvents2_SinkHelper = (ADXIEWebBrowserEvents2_SinkHelper) m_aEventSinkHelpers[index];
							if (_ADXIEWebBrowserEvents2_SinkHelper.m_OnTheaterModeDelegate != null && _ADXIEWebBrowserEvents2_SinkHelper.m_OnTheaterModeDelegate.Equals(value))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(_ADXIEWebBrowserEvents2_SinkHelper.m_dwCookie);
								if (count <= 1)
								{
									System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
								}
								break;
							}
							index++;
						}
						while (index < count);
					}
				}
		}

		/// <summary>
		/// Keyed on m_OnToolBarDelegate. Trace with four helpers and a match at index 2:
		/// RemoveAt(2), then Unadvise with that helper's cookie. Because 4 &gt; 1, nothing else
		/// changes, and the break ends the call.
		/// </summary>
		event ADXIEOnToolBarEventHandler_Internal ADXIEWebBrowserEvents_Event.OnToolBar {
			add { 
				if (m_aEventSinkHelpers != null)
				{
					ADXIEWebBrowserEvents2_SinkHelper _ADXIEWebBrowserEvents2_SinkHelper = new ADXIEWebBrowserEvents2_SinkHelper();
					_ADXIEWebBrowserEvents2_SinkHelper.m_OnToolBarDelegate = value;
					m_aEventSinkHelpers.Add(_ADXIEWebBrowserEvents2_SinkHelper);
					if (m_ConnectionPoint != null)
					{
						int _cookie = 0;
						m_ConnectionPoint.Advise(_ADXIEWebBrowserEvents2_SinkHelper, out _cookie);
						_ADXIEWebBrowserEvents2_SinkHelper.m_dwCookie = _cookie;
					}
				}
			}
			remove
			{
				if (m_aEventSinkHelpers != null){
					int index = 0;
					int count = m_aEventSinkHelpers.Count;
					if (count > 0)
						do
						{
							ADXIEWebBrowserEvents2_SinkHelper _ADXIEWebBrowserEvents2_SinkHelper = (ADXIEWebBrowserEvents2_SinkHelper) m_aEventSinkHelpers[index];
							if (_ADXIEWebBrowserEvents2_SinkHelper.m_OnToolBarDelegate != null && _ADXIEWebBrowserEvents2_SinkHelper.m_OnToolBarDelegate.Equals(value))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(_ADXIEWebBrowserEvents2_SinkHelper.m_dwCookie);
								if (count <= 1)
								{
									System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
								}
								break;
							}
							index++;
						}
						while (index < count);
					}
				}
		}

		/// <summary>
		/// Keyed on m_OnVisibleDelegate. A multicast handler is stored whole in one helper.
		/// Removing it needs an equal multicast delegate, because delegate Equals compares entire
		/// invocation lists.
		/// </summary>
		event ADXIEOnVisibleEventHandler_Internal ADXIEWebBrowserEvents_Event.OnVisible {
			add { 
				if (m_aEventSinkHelpers != null)
				{
					ADXIEWebBrowserEvents2_SinkHelper _ADXIEWebBrowserEvents2_SinkHelper = new ADXIEWebBrowserEvents2_SinkHelper();
					_ADXIEWebBrowserEvents2_SinkHelper.m_OnVisibleDelegate = value;
					m_aEventSinkHelpers.Add(_ADXIEWebBrowserEvents2_SinkHelper);
					if (m_ConnectionPoint != null)
					{
						int _cookie = 0;
						m_ConnectionPoint.Advise(_ADXIEWebBrowserEvents2_SinkHelper, out _cookie);
						_ADXIEWebBrowserEvents2_SinkHelper.m_dwCookie = _cookie;
					}
				}
			}
			remove
			{
				if (m_aEventSinkHelpers != null){
					int index = 0;
					int count = m_aEventSinkHelpers.Count;
					if (count > 0)
						do
						{
							ADXIEWebBrowserEvents2_SinkHelper _ADXIEWebBrowserEvents2_SinkHelper = (ADXIEWebBrowserEvents2_SinkHelper) m_aEventSinkHelpers[index];
							if (_ADXIEWebBrowserEvents2_SinkHelper.m_OnVisibleDelegate != null && _ADXIEWebBrowserEvents2_SinkHelper.m_OnVisibleDelegate.Equals(value))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(_ADXIEWebBrowserEvents2_SinkHelper.m_dwCookie);
								if (count <= 1)
								{
									System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
								}
								break;
							}
							index++;
						}
						while (index < count);
					}
				}
		}

		/// <summary>
		/// Keyed on m_PrintTemplateInstantiationDelegate. Trace: subscribing a and then b gives two
		/// helpers, each with its own cookie. Removing a reads count 2, matches index 0 and
		/// unadvises only a's cookie, so b's connection is untouched.
		/// </summary>
		event ADXIEPrintTemplateInstantiationEventHandler_Internal ADXIEWebBrowserEvents_Event.PrintTemplateInstantiation {
			add { 
				if (m_aEventSinkHelpers != null)
				{
					ADXIEWebBrowserEvents2_SinkHelper _ADXIEWebBrowserEvents2_SinkHelper = new ADXIEWebBrowserEvents2_SinkHelper();
					_ADXIEWebBrowserEvents2_SinkHelper.m_PrintTemplateInstantiationDelegate = value;
					m_aEventSinkHelpers.Add(_ADXIEWebBrowserEvents2_SinkHelper);
					if (m_ConnectionPoint != null)
					{
						int _cookie = 0;
						m_ConnectionPoint.Advise(_ADXIEWebBrowserEvents2_SinkHelper, out _cookie);
						_ADXIEWebBrowserEvents2_SinkHelper.m_dwCookie = _cookie;
					}
				}
			}
			remove
			{
				if (m_aEventSinkHelpers != null){
					int index = 0;
					int count = m_aEventSinkHelpers.Count;
					if (count > 0)
						do
						{
							ADXIEWebBrowserEvents2_SinkHelper _ADXIEWebBrowserEvents2_SinkHelper = (ADXIEWebBrowserEvents2_SinkHelper) m_aEventSinkHelpers[index];
							if (_ADXIEWebBrowserEvents2_SinkHelper.m_PrintTemplateInstantiationDelegate != null && _ADXIEWebBrowserEvents2_SinkHelper.m_PrintTemplateInstantiationDelegate.Equals(value))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(_ADXIEWebBrowserEvents2_SinkHelper.m_dwCookie);
								if (count <= 1)
								{
									System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
								}
								break;
							}
							index++;
						}
						while (index < count);
					}
				}
		}

		/// <summary>
		/// Keyed on m_PrintTemplateTeardownDelegate. It keeps separate helpers from
		/// PrintTemplateInstantiation in the same list, and each remove affects only the single
		/// helper it matches.
		/// </summary>
		event ADXIEPrintTemplateTeardownEventHandler_Internal ADXIEWebBrowserEvents_Event.PrintTemplateTeardown {
			add { 
				if (m_aEventSinkHelpers != null)
				{
					ADXIEWebBrowserEvents2_SinkHelper _ADXIEWebBrowserEvents2_SinkHelper = new ADXIEWebBrowserEvents2_SinkHelper();
					_ADXIEWebBrowserEvents2_SinkHelper.m_PrintTemplateTeardownDelegate = value;
					m_aEventSinkHelpers.Add(_ADXIEWebBrowserEvents2_SinkHelper);
					if (m_ConnectionPoint != null)
					{
						int _cookie = 0;
						m_ConnectionPoint.Advise(_ADXIEWebBrowserEvents2_SinkHelper, out _cookie);
						_ADXIEWebBrowserEvents2_SinkHelper.m_dwCookie = _cookie;
					}
				}
			}
			remove
			{
				if (m_aEventSinkHelpers != null){
					int index = 0;
					int count = m_aEventSinkHelpers.Count;
					if (count > 0)
						do
						{
							ADXIEWebBrowserEvents2_SinkHelper _ADXIEWebBrowserEvents2_SinkHelper = (ADXIEWebBrowserEvents2_SinkHelper) m_aEventSinkHelpers[index];
							if (_ADXIEWebBrowserEvents2_SinkHelper.m_PrintTemplateTeardownDelegate != null && _ADXIEWebBrowserEvents2_SinkHelper.m_PrintTemplateTeardownDelegate.Equals(value))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(_ADXIEWebBrowserEvents2_SinkHelper.m_dwCookie);
								if (count <= 1)
								{
									System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
								}
								break;
							}
							index++;
						}
						while (index < count);
					}
				}
		}

		/// <summary>
		/// Keyed on m_PrivacyImpactedStateChangeDelegate. Removing a null handler matches nothing:
		/// the field's null check comes before Equals, and Equals(null) on a delegate is false.
		/// </summary>
		event ADXIEPrivacyImpactedStateChangeEventHandler_Internal ADXIEWebBrowserEvents_Event.PrivacyImpactedStateChange {
			add { 
				if (m_aEventSinkHelpers != null)
				{
					ADXIEWebBrowserEvents2_SinkHelper _ADXIEWebBrowserEvents2_SinkHelper = new ADXIEWebBrowserEvents2_SinkHelper();
					_ADXIEWebBrowserEvents2_SinkHelper.m_PrivacyImpactedStateChangeDelegate = value;
					m_aEventSinkHelpers.Add(_ADXIEWebBrowserEvents2_SinkHelper);
					if (m_ConnectionPoint != null)
					{
						int _cookie = 0;
						m_ConnectionPoint.Advise(_ADXIEWebBrowserEvents2_SinkHelper, out _cookie);
						_ADXIEWebBrowserEvents2_SinkHelper.m_dwCookie = _cookie;
					}
				}
			}
			remove
			{
				if (m_aEventSinkHelpers != null){
					int index = 0;
					int count = m_aEventSinkHelpers.Count;
					if (count > 0)
						do
						{
							ADXIEWebBrowserEvents2_SinkHelper _ADXIEWebBrowserEvents2_SinkHelper = (ADXIEWebBrowserEvents2_SinkHelper) m_aEventSinkHelpers[index];
							if (_ADXIEWebBrowserEvents2_SinkHelper.m_PrivacyImpactedStateChangeDelegate != null && _ADXIEWebBrowserEvents2_SinkHelper.m_PrivacyImpactedStateChangeDelegate.Equals(value))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(_ADXIEWebBrowserEvents2_SinkHelper.m_dwCookie);
								if (count <= 1)
								{
									System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
								}
								break;
							}
							index++;
						}
						while (index < count);
					}
				}
		}

		/// <summary>
		/// Keyed on m_ProgressChangeDelegate. The cookie lives only on the helper, so the list
		/// entry is the one place from which this accessor can find the connection to unadvise.
		/// </summary>
		event ADXIEProgressChangeEventHandler_Internal ADXIEWebBrowserEvents_Event.ProgressChange {
			add { 
				if (m_aEventSinkHelpers != null)
				{
					ADXIEWebBrowserEvents2_SinkHelper _ADXIEWebBrowserEvents2_SinkHelper = new ADXIEWebBrowserEvents2_SinkHelper();
					_ADXIEWebBrowserEvents2_SinkHelper.m_ProgressChangeDelegate = value;
					m_aEventSinkHelpers.Add(_ADXIEWebBrowserEvents2_SinkHelper);
					if (m_ConnectionPoint != null)
					{
						int _cookie = 0;
						m_ConnectionPoint.Advise(_ADXIEWebBrowserEvents2_SinkHelper, out _cookie);
						_ADXIEWebBrowserEvents2_SinkHelper.m_dwCookie = _cookie;
					}
				}
			}
			remove
			{
				if (m_aEventSinkHelpers != null){
					int index = 0;
					int count = m_aEventSinkHelpers.Count;
					if (count > 0)
						do
						{
							ADXIEWebBrowserEvents2_SinkHelper _ADXIEWebBrowserEvents2_SinkHelper = (ADXIEWebBrowserEvents2_SinkHelper) m_aEventSinkHelpers[index];
							if (_ADXIEWebBrowserEvents2_SinkHelper.m_ProgressChangeDelegate != null && _ADXIEWebBrowserEvents2_SinkHelper.m_ProgressChangeDelegate.Equals(value))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(_ADXIEWebBrowserEvents2_SinkHelper.m_dwCookie);
								if (count <= 1)
								{
									System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
								}
								break;
							}
							index++;
						}
						while (index < count);
					}
				}
		}

		/// <summary>
		/// Keyed on m_PropertyChangeDelegate. Trace with handler p added twice: the first remove
		/// reads count 2, drops and unadvises the first helper and keeps the connection. The second
		/// remove reads count 1, matches the remaining helper at index 0, unadvises it and releases
		/// the connection point.
		/// </summary>
		event ADXIEPropertyChangeEventHandler_Internal ADXIEWebBrowserEvents_Event.PropertyChange {
			add { 
				if (m_aEventSinkHelpers != null)
				{
					ADXIEWebBrowserEvents2_SinkHelper _ADXIEWebBrowserEvents2_SinkHelper = new ADXIEWebBrowserEvents2_SinkHelper();
					_ADXIEWebBrowserEvents2_SinkHelper.m_PropertyChangeDelegate = value;
					m_aEventSinkHelpers.Add(_ADXIEWebBrowserEvents2_SinkHelper);
					if (m_ConnectionPoint != null)
					{
						int _cookie = 0;
						m_ConnectionPoint.Advise(_ADXIEWebBrowserEvents2_SinkHelper, out _cookie);
						_ADXIEWebBrowserEvents2_SinkHelper.m_dwCookie = _cookie;
					}
				}
			}
			remove
			{
				if (m_aEventSinkHelpers != null){
					int index = 0;
					int count = m_aEventSinkHelpers.Count;
					if (count > 0)
						do
						{
							ADXIEWebBrowserEvents2_SinkHelper _ADXIEWebBrowserEvents2_SinkHelper = (ADXIEWebBrowserEvents2_SinkHelper) m_aEventSinkHelpers[index];
							if (_ADXIEWebBrowserEvents2_SinkHelper.m_PropertyChangeDelegate != null && _ADXIEWebBrowserEvents2_SinkHelper.m_PropertyChangeDelegate.Equals(value))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(_ADXIEWebBrowserEvents2_SinkHelper.m_dwCookie);
								if (count <= 1)
								{
									System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
								}
								break;
							}
							index++;
						}
						while (index < count);
					}
				}
		}

		/// <summary>
		/// Keyed on m_SetSecureLockIconDelegate. The cast in the search requires every item in
		/// m_aEventSinkHelpers to be an ADXIEWebBrowserEvents2_SinkHelper; any other non-null
		/// object would make it throw InvalidCastException.
		/// </summary>
		event ADXIESetSecureLockIconEventHandler_Internal ADXIEWebBrowserEvents_Event.SetSecureLockIcon {
			add { 
				if (m_aEventSinkHelpers != null)
				{
					ADXIEWebBrowserEvents2_SinkHelper _ADXIEWebBrowserEvents2_SinkHelper = new ADXIEWebBrowserEvents2_SinkHelper();
					_ADXIEWebBrowserEvents2_SinkHelper.m_SetSecureLockIconDelegate = value;
					m_aEventSinkHelpers.Add(_ADXIEWebBrowserEvents2_SinkHelper);
					if (m_ConnectionPoint != null)
					{
						int _cookie = 0;
						m_ConnectionPoint.Advise(_ADXIEWebBrowserEvents2_SinkHelper, out _cookie);
						_ADXIEWebBrowserEvents2_SinkHelper.m_dwCookie = _cookie;
					}
				}
			}
			remove
			{
				if (m_aEventSinkHelpers != null){
					int index = 0;
					int count = m_aEventSinkHelpers.Count;
					if (count > 0)
						do
						{
							ADXIEWebBrowserEvents2_SinkHelper _ADXIEWebBrowserEvents2_SinkHelper = (ADXIEWebBrowserEvents2_SinkHelper) m_aEventSinkHelpers[index];
							if (_ADXIEWebBrowserEvents2_SinkHelper.m_SetSecureLockIconDelegate != null && _ADXIEWebBrowserEvents2_SinkHelper.m_SetSecureLockIconDelegate.Equals(value))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(_ADXIEWebBrowserEvents2_SinkHelper.m_dwCookie);
								if (count <= 1)
								{
									System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
								}
								break;
							}
							index++;
						}
						while (index < count);
					}
				}
		}

		/// <summary>
		/// Keyed on m_StatusTextChangeDelegate. Neither accessor reports whether the handler was
		/// recorded, matched or advised, so callers cannot tell an ignored subscription from a live
		/// one.
		/// </summary>
		event ADXIEStatusTextChangeEventHandler_Internal ADXIEWebBrowserEvents_Event.StatusTextChange {
			add { 
				if (m_aEventSinkHelpers != null)
				{
					ADXIEWebBrowserEvents2_SinkHelper _ADXIEWebBrowserEvents2_SinkHelper = new ADXIEWebBrowserEvents2_SinkHelper();
					_ADXIEWebBrowserEvents2_SinkHelper.m_StatusTextChangeDelegate = value;
					m_aEventSinkHelpers.Add(_ADXIEWebBrowserEvents2_SinkHelper);
					if (m_ConnectionPoint != null)
					{
						int _cookie = 0;
						m_ConnectionPoint.Advise(_ADXIEWebBrowserEvents2_SinkHelper, out _cookie);
						_ADXIEWebBrowserEvents2_SinkHelper.m_dwCookie = _cookie;
					}
				}
			}
			remove
			{
				if (m_aEventSinkHelpers != null){
					int index = 0;
					int count = m_aEventSinkHelpers.Count;
					if (count > 0)
						do
						{
							ADXIEWebBrowserEvents2_SinkHelper _ADXIEWebBrowserEvents2_SinkHelper = (ADXIEWebBrowserEvents2_SinkHelper) m_aEventSinkHelpers[index];
							if (_ADXIEWebBrowserEvents2_SinkHelper.m_StatusTextChangeDelegate != null && _ADXIEWebBrowserEvents2_SinkHelper.m_StatusTextChangeDelegate.Equals(value))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(_ADXIEWebBrowserEvents2_SinkHelper.m_dwCookie);
								if (count <= 1)
								{
									System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
								}
								break;
							}
							index++;
						}
						while (index < count);
					}
				}
		}

		/// <summary>
		/// Keyed on m_TitleChangeDelegate. Add runs before Advise, so an exception from Advise
		/// leaves add after the helper is already in the list.
		/// </summary>
		event ADXIETitleChangeEventHandler_Internal ADXIEWebBrowserEvents_Event.TitleChange {
			add { 
				if (m_aEventSinkHelpers != null)
				{
					ADXIEWebBrowserEvents2_SinkHelper _ADXIEWebBrowserEvents2_SinkHelper = new ADXIEWebBrowserEvents2_SinkHelper();
					_ADXIEWebBrowserEvents2_SinkHelper.m_TitleChangeDelegate = value;
					m_aEventSinkHelpers.Add(_ADXIEWebBrowserEvents2_SinkHelper);
					if (m_ConnectionPoint != null)
					{
						int _cookie = 0;
						m_ConnectionPoint.Advise(_ADXIEWebBrowserEvents2_SinkHelper, out _cookie);
						_ADXIEWebBrowserEvents2_SinkHelper.m_dwCookie = _cookie;
					}
				}
			}
			remove
			{
				if (m_aEventSinkHelpers != null){
					int index = 0;
					int count = m_aEventSinkHelpers.Count;
					if (count > 0)
						do
						{
							ADXIEWebBrowserEvents2_SinkHelper _ADXIEWebBrowserEvents2_SinkHelper = (ADXIEWebBrowserEvents2_SinkHelper) m_aEventSinkHelpers[index];
							if (_ADXIEWebBrowserEvents2_SinkHelper.m_TitleChangeDelegate != null && _ADXIEWebBrowserEvents2_SinkHelper.m_TitleChangeDelegate.Equals(value))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(_ADXIEWebBrowserEvents2_SinkHelper.m_dwCookie);
								if (count <= 1)
								{
									System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
								}
								break;
							}
							index++;
						}
						while (index < count);
					}
				}
		}

		/// <summary>
		/// Keyed on m_UpdatePageStatusDelegate. Remove works in a fixed order: the helper leaves
		/// the list, its cookie is unadvised, and only then is the connection point released, once
		/// its last connection has gone.
		/// </summary>
		event ADXIEUpdatePageStatusEventHandler_Internal ADXIEWebBrowserEvents_Event.UpdatePageStatus {
			add { 
				if (m_aEventSinkHelpers != null)
				{
					ADXIEWebBrowserEvents2_SinkHelper _ADXIEWebBrowserEvents2_SinkHelper = new ADXIEWebBrowserEvents2_SinkHelper();
					_ADXIEWebBrowserEvents2_SinkHelper.m_UpdatePageStatusDelegate = value;
					m_aEventSinkHelpers.Add(_ADXIEWebBrowserEvents2_SinkHelper);
					if (m_ConnectionPoint != null)
					{
						int _cookie = 0;
						m_ConnectionPoint.Advise(_ADXIEWebBrowserEvents2_SinkHelper, out _cookie);
						_ADXIEWebBrowserEvents2_SinkHelper.m_dwCookie = _cookie;
					}
				}
			}
			remove
			{
				if (m_aEventSinkHelpers != null){
					int index = 0;
					int count = m_aEventSinkHelpers.Count;
					if (count > 0)
						do
						{
							ADXIEWebBrowserEvents2_SinkHelper _ADXIEWebBrowserEvents2_SinkHelper = (ADXIEWebBrowserEvents2_SinkHelper) m_aEventSinkHelpers[index];
							if (_ADXIEWebBrowserEvents2_SinkHelper.m_UpdatePageStatusDelegate != null && _ADXIEWebBrowserEvents2_SinkHelper.m_UpdatePageStatusDelegate.Equals(value))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(_ADXIEWebBrowserEvents2_SinkHelper.m_dwCookie);
								if (count <= 1)
								{
									System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
								}
								break;
							}
							index++;
						}
						while (index < count);
					}
				}
		}

		/// <summary>
		/// Keyed on m_WindowClosingDelegate. The do-while is guarded by count &gt; 0 because its
		/// body indexes the list before any test, and on an empty list index 0 would be out of
		/// range.
		/// </summary>
		event ADXIEWindowClosingEventHandler_Internal ADXIEWebBrowserEvents_Event.WindowClosing {
			add { 
				if (m_aEventSinkHelpers != null)
				{
					ADXIEWebBrowserEvents2_SinkHelper _ADXIEWebBrowserEvents2_SinkHelper = new ADXIEWebBrowserEvents2_SinkHelper();
					_ADXIEWebBrowserEvents2_SinkHelper.m_WindowClosingDelegate = value;
					m_aEventSinkHelpers.Add(_ADXIEWebBrowserEvents2_SinkHelper);
					if (m_ConnectionPoint != null)
					{
						int _cookie = 0;
						m_ConnectionPoint.Advise(_ADXIEWebBrowserEvents2_SinkHelper, out _cookie);
						_ADXIEWebBrowserEvents2_SinkHelper.m_dwCookie = _cookie;
					}
				}
			}
			remove
			{
				if (m_aEventSinkHelpers != null){
					int index = 0;
					int count = m_aEventSinkHelpers.Count;
					if (count > 0)
						do
						{
							ADXIEWebBrowserEvents2_SinkHelper _ADXIEWebBrowserEvents2_SinkHelper = (ADXIEWebBrowserEvents2_SinkHelper) m_aEventSinkHelpers[index];
							if (_ADXIEWebBrowserEvents2_SinkHelper.m_WindowClosingDelegate != null && _ADXIEWebBrowserEvents2_SinkHelper.m_WindowClosingDelegate.Equals(value))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(_ADXIEWebBrowserEvents2_SinkHelper.m_dwCookie);
								if (count <= 1)
								{
									System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
								}
								break;
							}
							index++;
						}
						while (index < count);
					}
				}
		}

		/// <summary>
		/// Keyed on m_WindowSetHeightDelegate. Loop bound example: with count 3 and no match, the
		/// body runs for index 0, 1 and 2. Index 3 then fails index &lt; count, and remove returns
		/// with the list unchanged.
		/// </summary>
		event ADXIEWindowSetHeightEventHandler_Internal ADXIEWebBrowserEvents_Event.WindowSetHeight {
			add { 
				if (m_aEventSinkHelpers != null)
				{
					ADXIEWebBrowserEvents2_SinkHelper _ADXIEWebBrowserEvents2_SinkHelper = new ADXIEWebBrowserEvents2_SinkHelper();
					_ADXIEWebBrowserEvents2_SinkHelper.m_WindowSetHeightDelegate = value;
					m_aEventSinkHelpers.Add(_ADXIEWebBrowserEvents2_SinkHelper);
					if (m_ConnectionPoint != null)
					{
						int _cookie = 0;
						m_ConnectionPoint.Advise(_ADXIEWebBrowserEvents2_SinkHelper, out _cookie);
						_ADXIEWebBrowserEvents2_SinkHelper.m_dwCookie = _cookie;
					}
				}
			}
			remove
			{
				if (m_aEventSinkHelpers != null){
					int index = 0;
					int count = m_aEventSinkHelpers.Count;
					if (count > 0)
						do
						{
							ADXIEWebBrowserEvents2_SinkHelper _ADXIEWebBrowserEvents2_SinkHelper = (ADXIEWebBrowserEvents2_SinkHelper) m_aEventSinkHelpers[index];
							if (_ADXIEWebBrowserEvents2_SinkHelper.m_WindowSetHeightDelegate != null && _ADXIEWebBrowserEvents2_SinkHelper.m_WindowSetHeightDelegate.Equals(value))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(_ADXIEWebBrowserEvents2_SinkHelper.m_dwCookie);
								if (count <= 1)
								{
									System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
								}
								break;
							}
							index++;
						}
						while (index < count);
					}
				}
		}

		/// <summary>
		/// Keyed on m_WindowSetLeftDelegate, the last of the nineteen. After the final helper is
		/// released, m_ConnectionPoint and m_aEventSinkHelpers stay null unless reassigned
		/// elsewhere. Until then, every add in this region returns without effect and every remove
		/// skips its search.
		/// </summary>
		event ADXIEWindowSetLeftEventHandler_Internal ADXIEWebBrowserEvents_Event.WindowSetLeft {
			add { 
				if (m_aEventSinkHelpers != null)
				{
					ADXIEWebBrowserEvents2_SinkHelper _ADXIEWebBrowserEvents2_SinkHelper = new ADXIEWebBrowserEvents2_SinkHelper();
					_ADXIEWebBrowserEvents2_SinkHelper.m_WindowSetLeftDelegate = value;
					m_aEventSinkHelpers.Add(_ADXIEWebBrowserEvents2_SinkHelper);
					if (m_ConnectionPoint != null)
					{
						int _cookie = 0;
						m_ConnectionPoint.Advise(_ADXIEWebBrowserEvents2_SinkHelper, out _cookie);
						_ADXIEWebBrowserEvents2_SinkHelper.m_dwCookie = _cookie;
					}
				}
			}
			remove
			{
				if (m_aEventSinkHelpers != null){
					int index = 0;
					int count = m_aEventSinkHelpers.Count;
					if (count > 0)
						do
						{
							ADXIEWebBrowserEvents2_SinkHelper _ADXIEWebBrowserEvents2_SinkHelper = (ADXIEWebBrowserEvents2_SinkHelper) m_aEventSinkHelpers[index];
							if (_ADXIEWebBrowserEvents2_SinkHelper.m_WindowSetLeftDelegate != null && _ADXIEWebBrowserEvents2_SinkHelper.m_WindowSetLeftDelegate.Equals(value))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(_ADXIEWebBrowserEvents2_SinkHelper.m_dwCookie);
								if (count <= 1)
								{
									System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
								}
								break;
							}
							index++;
						}
						while (index < count);
					}
				}
		}
		#endregion
	}
}
