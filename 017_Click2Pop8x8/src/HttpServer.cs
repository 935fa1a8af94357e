/*
 * Runs a small local web server that lets a browser page drive the CTI client: place or drop
 * calls, log in or out, and read call state. A single instance, made when the class is first used,
 * starts listening on fixed localhost ports and handles one request per asynchronous callback.
 * Each callback answers in two passes: first it sends the "Calling..." page or the /poll XML, then
 * it re-arms the listener, and then it runs the command for the URL and closes the response with
 * JSON where one is due. StopListening ends the loop, because the next pending callback fails and
 * does not re-arm.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace Click2Pop8x8
{
    partial class HttpServer
    {
        /// <summary>
        /// The static initializer runs the private constructor, so merely touching Instance starts
        /// the listener.
        /// </summary>
        private static HttpServer instance = new HttpServer();

        public static HttpServer Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// This page tries to close its own browser tab once it loads, so a click2dial link does
        /// not leave a window open.
        /// </summary>
        private readonly byte[] RESPONSE = Encoding.UTF8.GetBytes("<HTML><BODY onload=\"javascript:window.open('','_self',''); javascript:window.close();\">Calling...</BODY></HTML>");
        /// <summary>
        /// The group captures everything between "/click2dial/" and a final "/0.&lt;digits&gt;"
        /// part. For "/click2dial/555%201234/0.42" it captures "555%201234". The match is not
        /// anchored, so text may come before the pattern.
        /// </summary>
        private readonly Regex REGEX_CLICK2DIAL = new Regex("/click2dial/(.+)/0\\.[0-9]+");
        private readonly Regex REGEX_MAKECALL = new Regex("/makeCall/(.+)/0\\.[0-9]+");

        private AsyncCallback asyncCallback;
        private HttpListener listener;
        /// <summary>
        /// One Message object serves every request. Its message field keeps whatever the most
        /// recent branch assigned, and the JSON replies serialize that value.
        /// </summary>
        private Message message;
        private WebClient client;

        private HttpServer()
        {
            this.asyncCallback = new AsyncCallback(this.OnDataRecieved);
            this.listener = new HttpListener();
            // Both prefixes bind to localhost only: plain HTTP on port 13001 and HTTPS on port
            // 13002.
            this.listener.Prefixes.Add("http://localhost:13001/");
            this.listener.Prefixes.Add("https://localhost:13002/");
            // Start must run before BeginGetContext, or the listener cannot accept requests.
            this.listener.Start();
            this.listener.BeginGetContext(asyncCallback, null); // wait for client request ...
            this.message = new Message();
            this.client = new WebClient();
            
        }

        /// <summary>
        /// Runs once per incoming request. Before returning, it calls BeginGetContext again with
        /// the same delegate, which keeps a chain of one pending accept at a time.
        /// </summary>
        private void OnDataRecieved(IAsyncResult ar)
        {
            HttpListenerContext ctx;
            String requestUrl = null;
            try
            {
                try
                {
                    ctx = this.listener.EndGetContext(ar);
                }
                catch (Exception ex)
                {
                    Logger.Info("Ignore exception: " + ex.ToString()); // close/stop of ctx.Response will cause this - no surprise.
                    // Returning here skips re-arming, so the accept chain ends after the listener
                    // has been stopped.
                    return;
                }
                try
                {
                    requestUrl = ctx.Request.RawUrl; // eg, /click2dial/{number}/0.{random}
                    // The "Calling..." page answers the URLs that the dispatch below leaves without
                    // a body of their own (click2dial, /<Name>, unknown URLs).
                    if((requestUrl != null) && !requestUrl.Equals("/poll") && !requestUrl.Contains("jsonp") && !AnswersWithBody(requestUrl))
                    {
                        // A URL that contains "nores" gets an empty response. Any other URL that
                        // reaches this point gets the "Calling..." page.
                        if (requestUrl.Contains("nores"))
                        {
                            ctx.Response.Close();
                        }
                        else
                        {
                            ctx.Response.ContentLength64 = this.RESPONSE.Length;
                            ctx.Response.Close(this.RESPONSE, false);
                        }
                    }
                    else
                    {
                        // /poll is answered fully in this pass. The second pass skips it, so it is
                        // never handled twice.
                        if (requestUrl.Equals("/poll"))
                        {
                            String body= CTIClient.Instance.getInboundMessages();            
                            byte[] buff = Encoding.UTF8.GetBytes(body);
                            ctx.Response.ContentLength64 = buff.Length;
                            ctx.Response.ContentType = "text/xml";
                            ctx.Response.Close(buff, false);
                        }
                    }
                }
                catch(Exception ex)
                {
                    Logger.Error(ex);
                }
                try
                {
                    // Re-arming happens before the second pass, so the next request can be
                    // accepted while this one's CTI work, such as placing a call, is still
                    // running.
                    this.listener.BeginGetContext(this.asyncCallback, null); // wait for next request ...
                }
                catch(Exception ex)
                {
                    Logger.Error(ex);
                }
                // The branches are tried in order, and the first match wins. Because the checks
                // use Contains, a URL that holds more than one keyword goes to the earliest branch
                // that matches.
                if ((requestUrl != null) && !requestUrl.Equals("/poll")) 
                {
                    if (requestUrl.Equals("/"))
                    {

                        ctx.Response.ContentType = "text/html";
                        ctx.Response.Close(Encoding.UTF8.GetBytes("<h4>HTTPS Activated</h4>"), false);

                    }
                    else if (requestUrl.Contains("/getInbound"))
                    {
                        Boolean isJSONP = requestUrl.Contains("jsonp");
                        Dictionary<String, ListAllCallStatus> allCalls = CTIClient.Instance.AllCalls;
                        // When the URL contains "jsonp", the same JSON is wrapped as "jsonp(...)",
                        // so a script tag can load it.
                        ctx.Response.Close(Encoding.UTF8.GetBytes((isJSONP) ? "jsonp(" + Newtonsoft.Json.JsonConvert.SerializeObject(allCalls) + ")" : Newtonsoft.Json.JsonConvert.SerializeObject(allCalls)), false);
                    }
                    /**
                     * Set Application settings
                     */
                    else if (requestUrl.Equals("/" + Program.Name))
                    {
                        // This branch writes no response itself, because the first pass already
                        // sent the "Calling..." page for this URL.
                        Program.Configuration.ShowConfiguration();
                    }
                    else if (requestUrl.Equals("/poll1"))
                    {
                        List<InboundCall> cm = CTIClient.Instance.getInboundMessagesInJson();
                        ctx.Response.Close(Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(cm)), false);
                    }
                    else if (REGEX_CLICK2DIAL.IsMatch(requestUrl))
                    {
                        // The number is taken from the URL, unescaped and passed to
                        // SanitizeNumber. The "Calling..." page has already been sent, so the
                        // result of the call is not reported to the browser.
                        String numberToDial = Utilities.SanitizeNumber(Uri.UnescapeDataString(REGEX_CLICK2DIAL.Matches(requestUrl)[0].Groups[1].ToString()));
                        if (!String.IsNullOrEmpty(numberToDial))
                        {
                            CTIClient.Instance.PlaceCall(numberToDial);
                        }
                        ctx.Response.Close();
                    }
                    /**
                     * Gets the login state of the extension.
                     * If a user is logged in, it will return true. Otherwise, it will return false.
                     * Written specifically for Salesforce OpenCTI integration.
                     */
                    else if (requestUrl.Equals("/isLogin"))
                    {
                        message.message = CTIClient.Instance.IsLogin.ToString();
                        ctx.Response.Close(Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(message)), false);
                    } /**
                     * Drop a Voip call
                     * @param callId      :       A call ID which is issued from PBX
                     */
                    else if (requestUrl.Contains("/dropCall/"))
                    {
                        // The call id is the third segment of the path. For example,
                        // "/dropCall/abc" splits into "", "dropCall" and "abc", which gives "abc".
                        String callId = requestUrl.Split('/')[2];
                        message.message = CTIClient.Instance.DropIncomingCall(false, callId);
                        ctx.Response.Close(Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(message)), false);
                    }
                    /**
                     * Log out of the extension
                     */
                    else if (requestUrl.Equals("/logOut"))
                    {
                       configurationFormInstance.logoutFromOpenCTI();                      
                        message.message = CTIClient.Instance.IsLogin.ToString();
                        ctx.Response.Close(Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(message)), false);
                    }
                    /**
                     * Start configuring the Click2Pop8x8 software by logging into an extension using user ID and password.
                     * @param userId          :      zaltatro pbx user id
                     * @param password        :      zaltatro pbx password
                     */
                    else if (requestUrl.Contains("/login"))
                    {

                        String inputUserId = null;
                        String inputPassword = null;
                        // The path must have at least four segments. For example, "/login/u/p"
                        // gives "u" as the user id and "p" as the password. A shorter path throws,
                        // and the outer catch logs it.
                        String[] user = requestUrl.Split('/');
                        inputUserId = user[2];
                        inputPassword = user[3];
                        configurationFormInstance.loginFromOpenCTI(inputUserId, inputPassword);
                        message.message = "Ok";
                        ctx.Response.Close(Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(message)), false);
                    }
                    else if (requestUrl.Contains("/makeCall"))
                    {
                        try
                        {
                            // When the URL does not match, indexing [0] throws. The catch below
                            // then replies "Invalid Phone Number".
                            var number = REGEX_MAKECALL.Matches(requestUrl)[0].Groups[1].ToString();
                            String toMakeCall = Utilities.SanitizeNumber(Uri.UnescapeDataString(number));
                            // When sanitizing leaves an empty number, no call is placed. The reply
                            // then carries whatever message the shared Message object last held.
                            if (!String.IsNullOrEmpty(toMakeCall))
                            {

                                message.message = CTIClient.Instance.PlaceCall(toMakeCall);
                            }
                            ctx.Response.Close(Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(message)), false);

                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex.Message);
                            message.message = "Invalid Phone Number";
                            ctx.Response.Close(Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(message)), false);
                        }
                    }

                }
            }
            catch(Exception ex)
            {
                Logger.Error("requestUrl :" + ((requestUrl != null && requestUrl.Contains("/login")) ? "/login/***" : requestUrl));
                Logger.Error("Ignore exception: " + ex.ToString()); // close/stop of ctx.Response will cause this - no surprise.
            }
        }

        /// <summary>
        /// The URLs whose branch in OnDataRecieved closes the response with its own body.
        /// </summary>
        private bool AnswersWithBody(String requestUrl)
        {
            // This list follows the order of the branch chain. "/", /getInbound and /poll1 come
            // before the click2dial branch, so they always answer with their own body. The later
            // branches only do so when the URL is not a click2dial URL, because the click2dial
            // branch would catch it first.
            return requestUrl.Equals("/") || requestUrl.Contains("/getInbound") || requestUrl.Equals("/poll1")
                || (!REGEX_CLICK2DIAL.IsMatch(requestUrl) && (requestUrl.Equals("/isLogin") || requestUrl.Contains("/dropCall/")
                    || requestUrl.Equals("/logOut") || requestUrl.Contains("/login") || requestUrl.Contains("/makeCall")));
        }

        /// <summary>
        /// Stopping makes the pending accept complete with an error. OnDataRecieved then logs it
        /// and returns without re-arming.
        /// </summary>
        public void StopListening()
        {
            if(this.listener != null)
            {
                try
                {
                    this.listener.Stop();
                }
                catch(Exception ex)
                {
                    Logger.Error(ex);
                }
                // Setting the listener to null also makes a second call to StopListening do
                // nothing.
                this.listener = null;
            }
        }

        
    }

   
}
