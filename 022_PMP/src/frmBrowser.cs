/*
 * Runs a borderless popup that hosts an HTML page in a WebBrowser control and turns clicks inside
 * that page into password retrieval and browser navigation. Body_Click reads attributes from the
 * clicked element and its ancestors and stores them in static and instance fields. It then either
 * calls checkReasonAndGetPassword or builds a connection URL and opens it in the first Internet
 * Explorer window it finds. checkReasonAndGetPassword shows a reason and ticket prompt whose
 * proceed button runs elm_Click, or goes straight to getPassword. getPassword asks the server's
 * REST API for the password and passes it to autoLogin as short-lived cookies. optionPageData is
 * indexed by position and holds the host, port, auth token and timeouts that the designer code
 * also reads; timers drive auto-logout and one-second status messages.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;
using System.IO;
using System.Net;
using ObroVik.IE;
using System.Threading.Tasks;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using mshtml;
using System.Web.Script.Serialization;
using System.Security.Cryptography;
  

namespace PMP
{
    public partial class frmBrowser : Form
    {
        /// <summary>
        /// Holds the registry AppPath read by getAppPath at construction.
        /// </summary>
        private String formLocation;
        /// <summary>
        /// Static, so values written by one frmBrowser instance are seen by every other; Body_Click
        /// fills url and the three flag strings, and elm_Click and getPassword compare the flags
        /// against the literal strings "true" and "false".
        /// </summary>
        public static String url;
        public static String istcktreq;
        public static String istcktman;
        public static String isreasonreq;
        public static String passwdId;
        /// <summary>
        /// Per-instance copies of the clicked account's password id, user name, account id and
        /// target URL; getPassword hands them to autoLogin after a successful fetch.
        /// </summary>
        public String statpassId;
        public String statuName;
        public String stataccontId;
        public String staturl;
        /// <summary>
        /// These static timers are replaced on every start, so each field refers only to the most
        /// recently created timer.
        /// </summary>
        public static Timer settingTimer;
        public static Timer reasonFailedTimer;
        public static Timer logoutTimer;
        /// <summary>
        /// Positional store opened under the name MyIEOptionPage; indices 0 and 1 form host and
        /// port, 4 is the auth token, 7 and 8 are user id and name, and 10 and 11 are the clipboard
        /// and logout timeouts.
        /// </summary>
        private SharedData1 optionPageData;
        private String lastOutputPath;
        /// <summary>
        /// Screen position passed to the login form shown by logout; it stays zero when the
        /// parameterless constructor is used.
        /// </summary>
        int x, y;

        public frmBrowser()
        {
            // KeyPreview routes key presses to frmBrowser_KeyDown before child controls handle
            // them.
            KeyPreview = true;
            formLocation = getAppPath();
            // Builds InternetCache\Low\MyIEOptionPage and creates it if absent; CreateDirectory
            // also creates any missing parent folders.
            string appDataLocalLowPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.InternetCache), "Low");
            string outputPath = Path.Combine(appDataLocalLowPath, "MyIEOptionPage");
            if (!Directory.Exists(outputPath))
            {
                Directory.CreateDirectory(outputPath);
            }
            lastOutputPath = outputPath;
            // optionPageData must exist before InitializeComponent, because the designer code
            // reads indices 0, 1, 10 and 11 and fills default timeouts while wiring the Navigated
            // handler.
            optionPageData = new SharedData1("MyIEOptionPage", 100000u, 100u);
            InitializeComponent();
        }

        /// <summary>
        /// Same setup as the parameterless constructor, plus the position that logout later uses to
        /// place the login form.
        /// </summary>
        public frmBrowser(int x, int y)
        {
            KeyPreview = true;  
            formLocation = getAppPath();
            string appDataLocalLowPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.InternetCache), "Low");
            string outputPath = Path.Combine(appDataLocalLowPath, "MyIEOptionPage");
            if (!Directory.Exists(outputPath))
            {
                Directory.CreateDirectory(outputPath);
            }
            lastOutputPath = outputPath;
            optionPageData = new SharedData1("MyIEOptionPage", 100000u, 100u);
            InitializeComponent();
            this.x = x;
            this.y = y;
        }

        /// <summary>
        /// Win32 call that stores a cookie for a URL in the WinINet cookie store; autoLogin passes
        /// the full cookie text with a null cookie name.
        /// </summary>
        [DllImport("wininet.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern bool InternetSetCookie(string lpszUrlName, string lpszCookieName, string lpszCookieData);

       
        
        /// <summary>
        /// Closes the popup on Escape; KeyPreview lets this fire for keys pressed anywhere on the
        /// form.
        /// </summary>
        private void frmBrowser_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode.Equals(Keys.Escape))
            {
                this.Close();
            }
        }

        /// <summary>
        /// Handles Escape while focus is inside the WebBrowser control.
        /// </summary>
        private void webBrowser1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            
            if (e.KeyCode.Equals(Keys.Escape))
            {
                this.Close();
            }
        }

        /// <summary>
        /// Runs after each page load to hook clicks on the page body, which drive all account
        /// actions, and to catch script errors.
        /// </summary>
        private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            webBrowser1.Document.Body.Click += new HtmlElementEventHandler(Body_Click);
            ((WebBrowser)sender).Document.Window.Error += new HtmlElementErrorEventHandler(Window_Error);

        }
        void Window_Error(object sender, HtmlElementErrorEventArgs e)
        {
            // Marking the error handled suppresses the browser's default script error reporting.
            e.Handled = true;
        }

        private void frmBrowser_Leave(object sender, EventArgs e)
        {
            // The popup hides rather than closes when focus moves away, so the form and its timers
            // are not disposed.
            this.Hide();
        }

        private void frmBrowser_Deactivate(object sender, EventArgs e)
        {
            this.Hide();
        }

        private void frmBrowser_Load(object sender, EventArgs e)
        {
            // Starts the auto-logout countdown when the form first loads.
            startAutologoutTimer();
        }

        /// <summary>
        /// Returns the page's serialized HTML after navigation, waiting for the window onload event
        /// rather than for DocumentCompleted alone.
        /// </summary>
        async Task<String> DownloadAsync(string url)
        {
            var onloadTcs = new TaskCompletionSource<bool>();
            WebBrowserDocumentCompletedEventHandler handler = null;
            // The handler removes itself on the first DocumentCompleted, so later navigations do
            // not attach further onload listeners for this wait.
            handler = (_, __) =>
            {
                webBrowser1.DocumentCompleted -= handler;

                webBrowser1.Document.Window.AttachEventHandler("onload", delegate {
                    // SetResult throws if the task is already completed, so repeated onload events
                    // are ignored here.
                    if (onloadTcs.Task.IsCompleted)
                    {
                        return;
                    }
                    onloadTcs.SetResult(true);
                });
            };
            webBrowser1.DocumentCompleted += handler;

            webBrowser1.Navigate(url);
            await onloadTcs.Task; // Wait until the document is loaded, including all subresources

            // Reads the live DOM through late binding, so the text reflects script changes made
            // during load rather than the downloaded source.
            var html = ((dynamic)webBrowser1.Document.DomDocument).documentElement.outerHTML.ToString();
            return html;
        }

        /// <summary>
        /// Dispatches every click on the page by inspecting the clicked element and its ancestors;
        /// the try block discards any exception, so a missing ancestor or failed lookup just ends
        /// the handler.
        /// </summary>
        private void Body_Click(object sender, HtmlElementEventArgs e)
        {
            try
            {                
                HtmlElement elm = webBrowser1.Document.GetElementFromPoint(e.ClientMousePosition);

                if (elm != null)
                {
                    // The image type sits on the parent and the account attributes three levels
                    // up, so the page's element nesting must match these Parent chains.
                    String images = elm.Parent.GetAttribute("imgtype");
                    string protocol = elm.GetAttribute("protocoll");
                    
                    if (!string.IsNullOrEmpty(images))
                    {
                        String userId = elm.Parent.Parent.Parent.GetAttribute("accountId");
                        if (!String.IsNullOrEmpty(userId))
                        {
                            // Only the autoLogon image type acts; the account data is copied into
                            // the static and instance fields that elm_Click and getPassword read
                            // later.
                            if (images.Equals("autoLogon"))
                            {
                                url = elm.Parent.Parent.Parent.GetAttribute("resUrl");
                                String userName = elm.Parent.Parent.Parent.GetAttribute("uName");
                                String password = elm.Parent.Parent.Parent.GetAttribute("passwdId");
                                String isReasonReq = elm.Parent.Parent.GetAttribute("ISREASONREQUIRED");
                                String tcktIdReq = elm.Parent.Parent.GetAttribute("IS_TICKETID_REQD");
                                String tcktIdMandatory = elm.Parent.Parent.GetAttribute("IS_TICKETID_REQD_MANDATORY");
                                istcktreq = tcktIdReq;
                                istcktman = tcktIdMandatory;
                                isreasonreq = isReasonReq;
                                passwdId = password;
                                stataccontId = userId;
                                statuName = userName;
                                staturl = url;
                                statpassId = password;
                                checkReasonAndGetPassword(isReasonReq, tcktIdReq, tcktIdMandatory, url, userName, password, userId);
                            }
                        }
                    }
                    // Elements carrying a protocoll attribute hold their account data directly;
                    // webLogin goes through the same reason check as autoLogon, while other
                    // protocols open a connection page on the server.
                    if(!String.IsNullOrEmpty(protocol))
                    {
                        string accId = elm.GetAttribute("accountId");
                        string userName = elm.GetAttribute("userName");
                        string passId = elm.GetAttribute("passId");

                        string isReasonReq = elm.GetAttribute("isReasonRequired");
                        string tcktIdReq = elm.GetAttribute("isTcktIdRequired");
                        string tcktIdMandatory = elm.GetAttribute("isTcktIdMandatory");
                        istcktreq = tcktIdReq;
                        istcktman = tcktIdMandatory;
                        isreasonreq = isReasonReq;
                        passwdId = passId;
                        stataccontId = accId;
                        statuName = userName;
                        statpassId = passId;
                        if (protocol.Equals("webLogin"))
                        {
                            
                            url = elm.GetAttribute("loginurl");
                            staturl = url;
                            checkReasonAndGetPassword(isReasonReq, tcktIdReq, tcktIdMandatory, url, userName, passId, accId);
                        }
                        else
                        {

                            string resouceId = elm.GetAttribute("resourceId");
                            url = "https://" + optionPageData[0].ToString() + ":" + optionPageData[1].ToString() + "/";
                            if (protocol.Equals("Windows Remote Desktop"))
                            {
                                url += "rdp.ma?PROTOCOL=RDP&";

                            }
                            else if (protocol.Equals("RDP Console Session"))
                            {
                                url += "rdp.ma?PROTOCOL=RDP&console=on&";
                                  
                            }
                            else if (protocol.Equals("VNC"))
                            {
                                url += "vnc.ma?PROTOCOL=VNC&";
                               
                            }
                            else if (protocol.Equals("SSH"))
                            {
                                url += "VirtualTerminalMenu.ma?PROTOCOL=SSH&";
                                
                            }
                            else if (protocol.Equals("Telnet"))
                            {
                                url += "VirtualTerminalMenu.ma?PROTOCOL=Telnet&";
                               
                            }
                            else if (protocol.Equals("SQL"))
                            {
                                url += "SqlPasswordsMenu.ma?PROTOCOL=SQL&";
                                
                            }
                         
                            url = url + "resourceId=" + HttpUtility.UrlEncode(resouceId) + "&accountId=";
                            // VNC always sends accountId -2 instead of the clicked account's id.
                            url +=protocol.Equals("VNC") ? "-2" : HttpUtility.UrlEncode(accId);

                            // Only the first window whose executable is iexplore receives the URL,
                            // and flag 2048 opens it in a new tab; nothing happens when no such
                            // window exists.
                            SHDocVw.ShellWindows shellWindows = new SHDocVw.ShellWindows();
                            foreach (SHDocVw.InternetExplorer ie in shellWindows)
                            {
                                String fileName = Path.GetFileNameWithoutExtension(ie.FullName).ToLower();
                                if (fileName.Equals("iexplore"))
                                {
                                    ((SHDocVw.IWebBrowser2)ie).Navigate(url, 2048, Missing.Value, Missing.Value, Missing.Value);
                                    var iExplorer = new frmBrowser();
                                    iExplorer.Hide();
                                    break;
                                }
                            }


                        }
                    }
                    // Sign-out is matched on the element or either of its two nearest ancestors,
                    // so a click on a nested icon or label still logs out; each matching level
                    // calls logout.
                    if (elm.GetAttribute("id") != null && elm.GetAttribute("id").Equals("signout"))
                    {
                        logout();
                    }
                    if (elm.Parent.GetAttribute("id") != null && elm.Parent.GetAttribute("id").Equals("signout"))
                    {
                        logout();
                    }
                    if (elm.Parent.Parent.GetAttribute("id") != null && elm.Parent.Parent.GetAttribute("id").Equals("signout"))
                    {
                        logout();
                    }
                    // Choosing a clipboard timeout updates the visible label, AddOnConstants and
                    // index 10, then flashes the settingSaved notice; a non-numeric value throws
                    // at Convert after the label has changed, and the outer catch ends the
                    // handler.
                    if (elm.Parent.GetAttribute("id") != null && elm.Parent.GetAttribute("id").Equals("clipboardDropDown"))
                    {
                        String value = elm.GetAttribute("value");
                        String text = elm.OuterText;
                        HtmlElement highLightText = webBrowser1.Document.GetElementById("clipboardBoxText");
                        highLightText.OuterText = text;
                        AddOnConstants.CLIPBOARDTIMEOUT = Convert.ToInt32(value);
                        optionPageData[10] = value;
                        settingTime();
                    }
                    // Same steps as the clipboard case for the session timeout at index 11; the
                    // running logoutTimer keeps the interval it was started with.
                    if (elm.Parent.GetAttribute("id") != null && elm.Parent.GetAttribute("id").Equals("logoutDropDown"))
                    {
                        String value = elm.GetAttribute("value");
                        String text = elm.OuterText;
                        HtmlElement highLightText = webBrowser1.Document.GetElementById("logoutBoxText");
                        highLightText.OuterText = text;
                        AddOnConstants.SESSIONTIMEOUT = Convert.ToInt32(value);
                        optionPageData[11] = value;
                        settingTime();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Clears the auth token, user id and user name in the shared store, hides this popup and
        /// shows the two-factor or the plain login form at the saved position; exceptions are
        /// discarded.
        /// </summary>
        public void logout()
        {
            try
            {
                optionPageData[4] = "";
                optionPageData[7] = "";
                optionPageData[8] = "";
                this.Hide();
                if (AddOnConstants.ISSECONDFACTORENABLED)
                {                    
                    new FrmTwoFactor1(x,y) { Location = new System.Drawing.Point(x,y) }.Show();
                }
                else
                {
                    new frmAuthenticator(x, y) { Location = new System.Drawing.Point(x, y) }.Show();
                }
                
                
            }
            catch (Exception)
            {

            }
        }

        public void startAutologoutTimer()
        {
            // Each call creates a new timer and overwrites the static field. Interval is in
            // milliseconds: a SESSIONTIMEOUT of 30 gives 30 × 60 × 1000 = 1,800,000, and a value
            // below 1 makes the Interval setter throw.
            logoutTimer = new Timer();
            logoutTimer.Tick += new EventHandler(logout_Tick);
            logoutTimer.Interval = AddOnConstants.SESSIONTIMEOUT * 60 * 1000;
            logoutTimer.Enabled = true;
            logoutTimer.Start();
        }
        /// <summary>
        /// Stopping the sender first makes the timer one-shot, so logout runs once per countdown.
        /// </summary>
        void logout_Tick(object sender, EventArgs e)
        {
            ((Timer)sender).Stop();
            logout();
        }

        /// <summary>
        /// Shows the settingSaved notice and starts a one-second timer to hide it again.
        /// </summary>
        public void settingTime()
        {
            HtmlElement elm1 = webBrowser1.Document.GetElementById("settingSaved");
            elm1.Style = "display:block";
            settingTimer = new Timer();
            settingTimer.Tick += new EventHandler(setting_Tick);
            settingTimer.Interval = 1000;
            settingTimer.Enabled = true;
            settingTimer.Start();
        }

        /// <summary>
        /// Stops the timer held in the static field, which is the one started by the latest
        /// settingTime call.
        /// </summary>
        void setting_Tick(object sender, EventArgs e)
        {
            HtmlElement elm1 = webBrowser1.Document.GetElementById("settingSaved");
            elm1.Style = "display:none";
            settingTimer.Stop();
        }
               

        /// <summary>
        /// Returns the AppPath value from a fixed HKLM registry key: an empty string when the key
        /// is missing, or null when the key exists without that value.
        /// </summary>
        public static String getAppPath() { 

        String pathToExe = "";
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Internet Explorer\\Low Rights\\ElevationPolicy\\{3C862B6C-758B-463F-8B1B-A87D5BA0687D}"))
            {
                if (key != null)
                {
                    pathToExe = (string)key.GetValue("AppPath");
                }
            }
            return pathToExe;
        }

        /// <summary>
        /// Flags arrive as attribute strings, and only the exact lowercase "true" counts. With
        /// either flag set, hides the account list, details, loading and password popups and every
        /// div of class resourceHeader, then shows the reasonRequired panel; elm_Click continues
        /// from the proceed button.
        /// </summary>
        private void checkReasonAndGetPassword(String isReasonReq, String isTcktIdReq, String isTcktIdMandatory, String url, String uName, String passId, String accID) {
            
            if (isReasonReq == "true" || isTcktIdReq == "true")
            {
                
                HtmlElement elm = webBrowser1.Document.GetElementById("accountList");
                elm.Style = "display:none";
                elm = webBrowser1.Document.GetElementById("accountListHeader");
                elm.Style = "display:none";
                elm = webBrowser1.Document.GetElementById("accountDetails");
                elm.Style = "display:none";
                elm = webBrowser1.Document.GetElementById("loadDuringListing");
                elm.Style = "display:none";
                elm = webBrowser1.Document.GetElementById("passwordReasonPopup");
                elm.Style = "display:none";
                elm = webBrowser1.Document.GetElementById("checkoutPasswordPopup");
                elm.Style = "display:none";
                elm = webBrowser1.Document.GetElementById("checkinPasswordPopup");
                elm.Style = "display:none";
                HtmlElementCollection col = webBrowser1.Document.GetElementsByTagName("div");
                foreach (HtmlElement ele in col)
                {
                    if (ele.GetAttribute("className") == "resourceHeader")
                    {
                        ele.Style = "display:none";
                    }
                }

                elm = webBrowser1.Document.GetElementById("reasonRequired");
                elm.Style = "display:block";
                // The ticket field is shown only when a ticket id is required; otherwise it is
                // explicitly hidden, since the panel may already have been shown for a previous
                // account.
                if (isTcktIdReq == "true")
                {
                    elm = webBrowser1.Document.GetElementById("getTicket");
                    elm.Style = "display:block";
                }
                else
                {
                    elm = webBrowser1.Document.GetElementById("getTicket");
                    elm.Style = "display:none";
                }

                elm = webBrowser1.Document.GetElementById("accountName");
                elm.OuterText = uName;

                // Removing the handler before adding it keeps a single Click subscription on the
                // proceed button however many times this runs.
                elm = webBrowser1.Document.GetElementById("proceed");
                elm.Click -= new HtmlElementEventHandler(elm_Click);
                elm.Click += new HtmlElementEventHandler(elm_Click);

            }
            else
            {
                // No prompt needed: fetches with an empty reason and ticket, using the static
                // passwdId stored by Body_Click.
                getPassword(passwdId, "", "");
            }
        }

        /// <summary>
        /// Validates the prompt input in order: angle brackets in reason or ticket, then ticket
        /// format, then whether a reason is present; each failure shows a message and stops.
        /// </summary>
        private void elm_Click(object sender, HtmlElementEventArgs e)
        {
            HtmlElement resElement = webBrowser1.Document.GetElementById("passwordReason");
            String reason = resElement.InnerText.Trim();
            // hasHarmfulContent returns true when the text has no angle brackets, so false here
            // means the input is rejected.
            bool isReasonValid = hasHarmfulContent(reason);
            HtmlElement tickTElement = webBrowser1.Document.GetElementById("tckt");
            String ticket = tickTElement.GetAttribute("value").Trim();
            bool isTickValid = hasHarmfulContent(ticket);

            if (!isReasonValid || !isTickValid)
            {
                reasonFailedMessage("Harmful content in the input");
                return;
            }
            // The reason is HTML-encoded and then URL-encoded: "a & b" becomes "a &amp; b" and
            // then "a+%26amp%3b+b".
            String encodedHtml = HttpUtility.HtmlEncode(reason);

            var encodedUrl = HttpUtility.UrlEncode(encodedHtml);

            // An empty ticket passes isTicketIdValid because no character fails the pattern; a
            // ticket such as AB-12 fails on the hyphen and is rejected even when no ticket is
            // required.
            isTickValid = isTicketIdValid(ticket);
            if ((istcktreq == "true" || !isTickValid))
            {
                ticket = HttpUtility.UrlEncode(ticket);
                // && binds tighter than ||, so this rejects an empty ticket only when it is
                // mandatory, and rejects any invalid ticket.
                if (ticket == "" && istcktman == "true" || (!isTickValid))
                {
                    reasonFailedMessage("Enter Valid ticket ID");
                    return;
                }
            }
            

            // Example: a required reason left blank produces the prompt message; when the reason
            // is not required or the ticket is not mandatory, the last clause of the next
            // condition lets the request go ahead.
            if ((isreasonreq == "true" && reason == ""))
            {
                reasonFailedMessage("Enter reason to proceed");
            }
            else if ((encodedUrl != "" && isreasonreq == "true") || (istcktman == "true" && ticket != "") || (isreasonreq == "false" || istcktman == "false"))
            {
                // Hides any earlier failure message before fetching.
                HtmlElement resEle = webBrowser1.Document.GetElementById("reasonFailed");
                resEle.Style = "display:none";
                getPassword(passwdId, encodedUrl, ticket);
            }
            else
            {
                reasonFailedMessage("Enter reason to proceed");
            }
        }

        /// <summary>
        /// For the first iexplore window found, sets accountId, uName and passwd cookies for the
        /// target URL, each expiring 150 seconds from now in GMT, then opens the URL in a new tab.
        /// </summary>
        private void autoLogin(String accID, String uName, String pass, String url)
        {
            SHDocVw.ShellWindows shellWindows = new SHDocVw.ShellWindows();
            foreach (SHDocVw.InternetExplorer ie in shellWindows)
            {
                String fileName = Path.GetFileNameWithoutExtension(ie.FullName).ToLower();
                if (fileName.Equals("iexplore"))
                {
                    Cookie accountIdCookie = new Cookie("accountId", accID,url,"/");
                    InternetSetCookie(url, null, accountIdCookie.ToString() + "; expires = " + DateTime.Now.AddSeconds(150).ToUniversalTime().ToString("ddd, dd-MMM-yyyy HH:mm:ss") + " GMT");
                    Cookie userNameCookie = new Cookie("uName", uName, url, "/");
                    InternetSetCookie(url, null, userNameCookie.ToString() + "; expires = " + DateTime.Now.AddSeconds(150).ToUniversalTime().ToString("ddd, dd-MMM-yyyy HH:mm:ss") + " GMT");
                    Cookie passwordCookie = new Cookie("passwd", pass, url, "/");
                    InternetSetCookie(url, null, passwordCookie.ToString() + "; expires = " + DateTime.Now.AddSeconds(150).ToUniversalTime().ToString("ddd, dd-MMM-yyyy HH:mm:ss") + " GMT");
                    ((SHDocVw.IWebBrowser2)ie).Navigate(url, 2048, Missing.Value, Missing.Value, Missing.Value);
                    // Constructs and hides a fresh frmBrowser, which reruns the constructor's
                    // directory and shared-store setup.
                    var iExplorer = new frmBrowser();
                    iExplorer.Hide();
                    break;
                }
            }
        }

        /// <summary>
        /// Sends the reason only when isreasonreq is "true"; the request is a single URL carrying
        /// the auth token and an inline JSON INPUT_DATA.
        /// </summary>
        private void getPassword(String passwdId, String reason, String tckt)
        {
            String necessity = "";
            if (isreasonreq == "true")
            {
                necessity = reason;
            }
            JavaScriptSerializer js = new JavaScriptSerializer();
            // Serializing and then stripping the surrounding quotes JSON-escapes the id before
            // URL-encoding: an id a"b becomes "a\"b", then a\"b, then a%5c%22b. A null id becomes
            // an empty string.
            String jsonPasswdId = js.Serialize(passwdId ?? "");
            String passwdIdValue = HttpUtility.UrlEncode(jsonPasswdId.Substring(1, jsonPasswdId.Length - 2));
            String data = "https://" + optionPageData[0].ToString() + ":" + optionPageData[1].ToString() + "/api/json/request?AUTHTOKEN=" + optionPageData[4].ToString() + "&OPERATION_NAME=GET_PASSWORD&INPUT_DATA={\"operation\":{\"Details\":{\"PASSWDID\":\"" + passwdIdValue + "\", \"REASON\":\"" + necessity + "\", \"TICKETID\":\"" + tckt + "\"}}}";
            AddonUtils utils = new AddonUtils();
            String response = utils.getRESTfulResponse(data);
            // Reads operation.result.status; a response without these keys throws
            // KeyNotFoundException.
            var jsonObj = js.Deserialize<Dictionary<string, dynamic>>(response);
            String status = jsonObj["operation"]["result"]["status"];
            if (status.Equals("Success"))
            {
                // On success the password goes straight into the autoLogin cookies together with
                // the stored account fields.
                String password = jsonObj["operation"]["Details"]["PASSWORD"];
                autoLogin(stataccontId, statuName, password, staturl);
            }
            else if(jsonObj["operation"]["result"]["message"]=="Password Not Accessible. Contact your administrator to check the Ticketing system configurations & try again later.")
            {
                // Only this exact server message for a ticketing-system failure selects this text;
                // any other failure reports an invalid ticket ID.
                reasonFailedMessage("Unable to validate Ticket ID");
            }
            else {
                reasonFailedMessage("Enter a valid Ticket ID");
            }
        }

        /// <summary>
        /// Returns true when the input has no '&lt;' or '&gt;', and false when it has either.
        /// </summary>
        private bool hasHarmfulContent(String userInput)
        {
            String regex = "(<|>)";
            Match regexMatch = Regex.Match(userInput, regex);
            if (regexMatch.Success)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true only for strings made of ASCII letters and digits, including the empty
        /// string.
        /// </summary>
        private bool isTicketIdValid(String userInput)
        {
            String regex = "[^a-zA-Z0-9]";
            Match regexMatch = Regex.Match(userInput, regex);
            if (regexMatch.Success)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Shows msg in the reasonFailed element and hides it after one second through the static
        /// reasonFailedTimer.
        /// </summary>
        private void reasonFailedMessage(String msg)
        {
            HtmlElement resEle = webBrowser1.Document.GetElementById("reasonFailed");
            resEle.InnerText = msg;
            resEle.Style = "display:block";
            reasonFailedTimer = new Timer();
            reasonFailedTimer.Tick += new EventHandler(reasonFailed_Tick);
            reasonFailedTimer.Interval = 1000;
            reasonFailedTimer.Enabled = true;
            reasonFailedTimer.Start();
        }

        void reasonFailed_Tick(object sender, EventArgs e)
        {
            HtmlElement resEle = webBrowser1.Document.GetElementById("reasonFailed");
            resEle.Style = "display:none";
            reasonFailedTimer.Stop();
        }

    }
}
