/*
 * Connects to a call-control server over TCP, logs in to it, and tracks calls for a click-to-dial
 * client. StartConversation finds the account's extension, either in a local XML file or through
 * an HTTPS request to the CRM service. The connection step opens the socket, starts a receive
 * loop, and sends the first of two login commands. Replies and notifications come back on the
 * receive callback, which splits them into messages and dispatches them to update call state and
 * the inbound-call queue. The UI reads that queue through getInboundMessages or
 * getInboundMessagesInJson. A background thread pings the server every minute and reconnects when
 * the socket is gone.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using Newtonsoft.Json;

namespace Click2Pop8x8
{
    /// <summary>
    /// A single instance shared across the app. Its state is touched by UI calls, thread-pool
    /// delegates, socket receive callbacks and the connectivity thread, so the inbound collections
    /// have their own locks and the flags are volatile.
    /// </summary>
    internal class CTIClient
    {
        /// <summary>
        /// Read only when Configuration.Unlocked is set. Its content is parsed by parseCrmXml in
        /// the same way as a CRM authentication response.
        /// </summary>
        private static readonly String crmOverrideFile = Program.AppDataPath + "8x8extensions.xml";

        /// <summary>
        /// Created eagerly. The private constructor means Instance is the only way to reach it.
        /// </summary>
        private static CTIClient instance = new CTIClient();

        private Socket socket;

        /// <summary>
        /// Holds ringing inbound calls that have a phone number, for UI polling. Each getter drops
        /// entries three seconds or more after their createTime.
        /// </summary>
        private List<InboundCall> inboundMessageQueue = new List<InboundCall>();
        private object inboundMessageQueueLock = new object();
        /// <summary>
        /// Keyed by the trimmed, upper-cased call id from NOTIFY. It is used to ignore repeated
        /// RINGING events and to find the call again on CONNECTED, and Login clears it.
        /// </summary>
        private Dictionary<String, InboundCall> inboundCalls = new Dictionary<String, InboundCall>();
        private object inboundCallsLock = new object();
        /// <summary>
        /// An empty string means no click-to-dial call is active. It is set from the "I" header of
        /// a CLICK2CALL 200 reply. It is cleared by a DROPCALL 200 reply, by any DISCONNECTED or
        /// FAILED notification in either direction, and by Login.
        /// </summary>
        public volatile String c2dCallId = "";
        /// <summary>
        /// The number to dial once the current click-to-dial call has been dropped. ProceedNewCall
        /// sets it, and the DROPCALL 200 handler uses it.
        /// </summary>
        private volatile String c2dPhoneNumber = "";
        /// <summary>
        /// Holds the latest NOTIFY state for each call id, and entries for calls that reach
        /// DISCONNECTED are removed. AllCalls exposes this live dictionary, not a copy.
        /// </summary>
        private Dictionary<String, ListAllCallStatus> allCallsStatus = new Dictionary<String, ListAllCallStatus>();
        public Dictionary<String, ListAllCallStatus> AllCalls { get { return allCallsStatus; } }
        private Thread connectivityCheckingThread;
        /// <summary>
        /// Becomes true only when a CTILOGIN 200 reply carries the current authTransId.
        /// </summary>
        private volatile bool isLogin;
        /// <summary>
        /// Holds the transaction id of the pending login step. The allocate step sets it to a
        /// random value and the digest step increments it. Replies with any other id are ignored.
        /// </summary>
        private volatile int authTransId;
        /// <summary>
        /// Holds the text after the last "\n\n" separator of previous reads, waiting for the rest
        /// of its message. It is reset on each new connection.
        /// </summary>
        private String receiveRemainder = "";

        private CTIClient() { }

        public static CTIClient Instance { get { return instance; } }
        public bool IsLogin { get { return isLogin; } }

        /// <summary>
        /// Returns the unexpired queued calls as an XML-like string, for example
        /// &lt;messages&gt;&lt;message id="ID"&gt;PHONE&lt;/message&gt;&lt;/messages&gt;. With no
        /// calls it returns just &lt;messages&gt;&lt;/messages&gt;. Reading does not remove
        /// entries, so a call is reported on every poll until it expires.
        /// </summary>
        public string getInboundMessages()
        {
            // For example, a call queued at 10:00:00 still appears in a poll at 10:00:02.9 and is
            // gone from a poll at 10:00:03.
            DateTime cutOff = DateTime.Now.AddSeconds(-3);
            String sMsg = "<messages>";

            lock (inboundMessageQueueLock)
            {
                /* First remove the older calls */
                List<InboundCall> toRemove = new List<InboundCall>();

                foreach (InboundCall inboundCall in inboundMessageQueue)
                {
                    if (inboundCall.createTime <= cutOff)
                    {
                        toRemove.Add(inboundCall);
                    }
                }

                // Removal runs in a second loop because removing from a List inside its own
                // foreach throws InvalidOperationException.
                foreach (InboundCall inboundCall in toRemove)
                {
                    inboundMessageQueue.Remove(inboundCall);
                }

                foreach (InboundCall inboundCall in inboundMessageQueue)
                {
                    sMsg += "<message id=\"" + inboundCall.id + "\">" + inboundCall.phone + "</message>";
                }
            }

            sMsg += "</messages>";

            return sMsg;
        }

        /// <summary>
        /// Same 3-second expiry as getInboundMessages, but a copy of the list is returned.
        /// </summary>
        public List<InboundCall> getInboundMessagesInJson()
        {
            DateTime cutOff = DateTime.Now.AddSeconds(-3);

            lock (inboundMessageQueueLock)
            {
                /* First remove the older calls */
                List<InboundCall> toRemove = new List<InboundCall>();

                foreach (InboundCall inboundCall in inboundMessageQueue)
                {
                    if (inboundCall.createTime <= cutOff)
                    {
                        toRemove.Add(inboundCall);
                    }
                }

                foreach (InboundCall inboundCall in toRemove)
                {
                    inboundMessageQueue.Remove(inboundCall);
                }
                // The copy is taken inside the lock, so the caller can enumerate it while the
                // receive thread adds to the queue. The InboundCall objects themselves are shared,
                // not cloned.
                return new List<InboundCall>(inboundMessageQueue);
            }
        }

        /// <summary>
        /// If no click-to-dial call is active, dials at once. Otherwise it stores the number and
        /// drops the current call, and the DROPCALL 200 reply then calls PlaceCall with the stored
        /// number.
        /// </summary>
        public void ProceedNewCall(String numberToCall)
        {
            if (!isLogin)
            {
                Program.Configuration.ShowNotLoggedIn();
                return;
            }

            if (c2dCallId == "")
            {
                PlaceCall(numberToCall);
            }
            else
            {
                c2dPhoneNumber = numberToCall;
                DropCall(true);
            }
        }

        /// <summary>
        /// Does nothing when no click-to-dial call is active. Passing false clears any pending
        /// number, so the DROPCALL reply does not redial.
        /// </summary>
        public void DropCall(bool forNewCall)
        {
            if (!isLogin)
            {
                Program.Configuration.ShowNotLoggedIn();
                return;
            }

            if (c2dCallId == "")
            {
                return;
            }

            if (!forNewCall)
            {
                c2dPhoneNumber = "";
            }

            CTIEncoder encoder = new CTIEncoder();
            encoder.Rseq = RandomGen.Next().ToString();
            encoder.Extension = Program.Configuration.ExtensionNumber;
            encoder.IpbxId = Program.Configuration.IpbxName;
            encoder.CallId = c2dCallId;
            String sMsg = encoder.GetDropCallCmd();
            SendMessage(sMsg);
        }

        /// <summary>
        /// Drops any call by id and leaves c2dCallId untouched here. "Success" means only that the
        /// command was handed to SendMessage; the server's reply arrives later through
        /// ProcessInboundMessage.
        /// </summary>
        public String DropIncomingCall(bool forNewCall, String callId)
        {
            if (!isLogin)
            {
                Program.Configuration.ShowNotLoggedIn();
                return "Not Logged In";
            }

            if (callId == "")
            {
                return "No CallId Specified";
            }

            if (!forNewCall)
            {
                c2dPhoneNumber = "";
            }

            CTIEncoder encoder = new CTIEncoder();
            encoder.Rseq = RandomGen.Next().ToString();
            encoder.Extension = Program.Configuration.ExtensionNumber;
            encoder.IpbxId = Program.Configuration.IpbxName;
            encoder.CallId = callId;
            String sMsg = encoder.GetDropCallCmd();
            SendMessage(sMsg);
            return "Success";
        }

        /// <summary>
        /// Returns "" and only notifies the user while c2dCallId is set. c2dCallId stays empty
        /// until the CLICK2CALL 200 reply arrives. "Ringing" is returned whenever the command was
        /// built, even if Configuration.Connected is false and nothing was sent.
        /// </summary>
        public String PlaceCall(String numberToCall)
        {
            if (!isLogin)
            {
                Program.Configuration.ShowNotLoggedIn();
                return "Not Logged In";
            }

            if (c2dCallId != "")
            {
                Program.Configuration.ShowCallInProgress(numberToCall);
                return "";
            }

            // This also clears the pending number when PlaceCall is entered from the DROPCALL
            // handler, so that number is dialed only once.
            c2dPhoneNumber = "";

            CTIEncoder encoder = new CTIEncoder();
            encoder.Rseq = RandomGen.Next().ToString();
            encoder.Extension = Program.Configuration.ExtensionNumber;
            encoder.IpbxId = Program.Configuration.IpbxName;
            String sMsg = encoder.GetClick2DialCmd(numberToCall);

            if (Program.Configuration.Connected)
            {
                Program.Configuration.ShowOutboundCall(numberToCall);
                SendMessage(sMsg);
            }

            return "Ringing";
        }

        /// <summary>
        /// The logout command must be sent before StopConversation closes the socket. After that,
        /// SendMessage finds no socket and would drop the message silently.
        /// </summary>
        public void Logout()
        {
            isLogin = false;
            CTIEncoder encoder = new CTIEncoder();
            encoder.Rseq = RandomGen.Next().ToString();
            String sMsg = encoder.GetLogoutCmd();
            SendMessage(sMsg);
            StopConversation();
        }

        /// <summary>
        /// Runs a two-step challenge login. With no nonce it sends an allocate command under a new
        /// random transaction id. The server answers with a 407 reply carrying a nonce, and
        /// ProcessInboundMessage calls back with that nonce to send the digest command. Every call
        /// first resets the call-tracking state.
        /// </summary>
        private void Login(String sNonce)
        {
            isLogin = false;
            c2dCallId = "";
            c2dPhoneNumber = "";

            lock (inboundCallsLock)
            {
                inboundCalls.Clear();
            }

            if (sNonce != null && sNonce.Length > 0)
            {
                String sVmPswd = Program.Configuration.VoicemailPassword;
                String sIpbxPswd = Program.Configuration.IpbxPassword;
                CTIEncoder encoder = new CTIEncoder();
                // The digest step uses the allocate step's id plus one. Only a 200 reply with this
                // new id sets isLogin.
                authTransId++;
                encoder.Rseq = authTransId.ToString();
                encoder.Extension = Program.Configuration.ExtensionNumber;
                encoder.IpbxId = Program.Configuration.IpbxName;
                encoder.Nonce = sNonce;
                // The digest is the MD5 of "ipbx:extension:vmPassword:ipbxPassword:nonce" in the
                // system default encoding, written as 32 lower-case hex characters (two per byte
                // of the 16-byte hash).
                String sDigest = encoder.IpbxId + ":" + encoder.Extension + ":" + sVmPswd + ":" + sIpbxPswd + ":" + encoder.Nonce;
                MD5 md5Hashes = MD5.Create();
                byte[] hashBytes = md5Hashes.ComputeHash(Encoding.Default.GetBytes(sDigest));
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < hashBytes.Length; i++)
                {
                    sb.Append(hashBytes[i].ToString("x2"));
                }
                encoder.Digest = sb.ToString();
                String sMsg = encoder.GetLoginCmd();
                SendMessage(sMsg);
            }
            else
            {
                CTIEncoder encoder = new CTIEncoder();
                // A fresh random id per allocate step, so replies to an earlier login attempt no
                // longer match.
                authTransId = RandomGen.Next();
                encoder.Rseq = authTransId.ToString();
                encoder.Extension = Program.Configuration.ExtensionNumber;
                encoder.IpbxId = Program.Configuration.IpbxName;
                String sMsg = encoder.GetAllocateLoginCmd();
                SendMessage(sMsg);
            }
        }

        /// <summary>
        /// Synchronized locks on this instance, the same lock as StartConversation(Boolean). Writes
        /// from the UI, the receive callback and the connectivity thread therefore never
        /// interleave, and a send waits while a reconnect is in progress.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void SendMessage(String sMsg)
        {
            try
            {
                // When there is no connected socket the message is dropped without an error. Send
                // failures, including the 2-second SendTimeout, are logged and not thrown, so
                // callers cannot tell that a send failed.
                if (socket != null && socket.Connected)
                {
                    // Encoding.ASCII turns any non-ASCII character into '?'.
                    Byte[] sendBytes = Encoding.ASCII.GetBytes(sMsg);
                    socket.Send(sendBytes);
                    Logger.Info("Sent message to CTIProxy...\n" + sMsg);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Handles one message with no separator. "CTI/1.0" messages are replies to commands this
        /// client sent and are matched by command id. "NOTIFY" messages are server events, and each
        /// one is acknowledged.
        /// </summary>
        private void ProcessInboundMessage(String sMsg)
        {
            sMsg = sMsg.Trim();

            if (sMsg.Length == 0)
            {
                return;
            }

            Logger.Info("Received message from CTIProxy...\n" + sMsg);

            CTIDecoder decoder = new CTIDecoder();
            decoder.CTIMessage = sMsg;
            decoder.Decode();

            if (decoder.MessageName == "CTI/1.0")
            {
                if (decoder.CmdId == "CTILOGIN")
                {
                    String sTransId = authTransId.ToString();

                    // A 200 with a different transaction id belongs to an older login attempt and
                    // is ignored.
                    if (decoder.ResponseCode == "200")
                    {
                        if (decoder.CmdTransId == sTransId)
                        {
                            isLogin = true;
                            Program.Configuration.UpdateLoginStatus("Logged in", "Ready to handle calls.", false, true);
                        }
                        return;
                    }
                    else if (decoder.ResponseCode == "407")
                    {
                        // Header U is a comma-separated list of key=value pairs. Keys are compared
                        // upper-cased and values are kept as sent, so "ALGORITHM=x, NONCE=y" gives
                        // sNonce "y". A pair without '=' throws at aParams[1], and that exception
                        // is logged by OnDataReceived's per-message catch.
                        if (decoder.CmdTransId == sTransId && decoder.HTable.ContainsKey("U"))
                        {
                            String sNonce = null;
                            String sCredential = decoder.HTable["U"].ToString();
                            String[] aCredentials = sCredential.Split(',');
                            foreach (String sInfo in aCredentials)
                            {
                                String[] aParams = sInfo.Split('=');
                                String sKey = aParams[0].Trim().ToUpper();
                                String sVal = aParams[1].Trim();
                                if (sKey == "ALGORITHM")
                                {
                                }
                                else if (sKey == "NONCE")
                                {
                                    sNonce = sVal;
                                }
                            }
                            // If there is no nonce, or the transaction id does not match, control
                            // falls through and nothing is sent, so the login stays pending.
                            if (sNonce != null)
                            {
                                Login(sNonce);
                                return;
                            }
                        }
                    }
                    else
                    {
                        // Any other code ends the session. StopConversation also aborts the
                        // connectivity thread, so no automatic reconnect follows.
                        isLogin = false;
                        StopConversation();
                        Program.Configuration.UpdateLoginStatus("Login failed", "Unable to log in to 8x8 Virtual Office account.", true, true);
                        Logger.Error("Unable to log in to 8x8 Virtual Office account.");
                        return;
                    }
                }
                else if (decoder.CmdId == "PING")
                {
                    // A failed ping restarts the login from the allocate step on the same socket.
                    if (decoder.ResponseCode != "200")
                    {
                        /* relogin, maybe connection is gone */
                        Logger.Info("session timeout from ctiproxy. relogin ");
                        Login(null);
                        return;
                    }
                }
                else if (decoder.CmdId == "DROPCALL")
                {
                    // After a successful drop, any number stored by ProceedNewCall is dialed now.
                    if (decoder.ResponseCode == "200")
                    {
                        c2dCallId = "";
                        if (c2dPhoneNumber != "")
                        {
                            PlaceCall(c2dPhoneNumber);
                            return;
                        }
                    }
                }
                else if (decoder.CmdId == "CLICK2CALL")
                {
                    // From the CLICK2CALL 200 reply onward, PlaceCall refuses new calls until the
                    // call is dropped or ends.
                    if (decoder.ResponseCode == "200" && decoder.HTable.ContainsKey("I"))
                    {
                        c2dCallId = decoder.HTable["I"].ToString();
                        Logger.Info("c2d request in pending state " + c2dCallId);
                        return;
                    }
                }
            }
            else if (decoder.MessageName == "NOTIFY")
            {
                // All three values are trimmed and upper-cased, so comparisons below use
                // "INCOMING", "RINGING" and similar, and dictionary keys are upper-case ids.
                if (decoder.HTable.ContainsKey("I") && decoder.HTable.ContainsKey("D") && decoder.HTable.ContainsKey("T"))
                {
                    String sCallId = decoder.HTable["I"].ToString().Trim().ToUpper();
                    String sDirection = decoder.HTable["D"].ToString().Trim().ToUpper();
                    String sState = decoder.HTable["T"].ToString().Trim().ToUpper();

                    ListAllCallStatus callStatus = new ListAllCallStatus();
                    callStatus.callId = sCallId;
                    callStatus.direction = sDirection;
                    callStatus.callState = sState;

                    // Removing then adding replaces the old entry. A DISCONNECTED state only
                    // removes it, while FAILED is still stored.
                    if (allCallsStatus.ContainsKey(sCallId))
                    {
                        allCallsStatus.Remove(sCallId);
                    }
                    if (sState != "DISCONNECTED")
                    {
                        allCallsStatus.Add(sCallId, callStatus);
                    }

                    if (sDirection == "INCOMING")
                    {
                        if (sState == "RINGING")
                        {
                            Boolean bAlreadyRinging = false;
                            lock (inboundCallsLock)
                            {
                                bAlreadyRinging = inboundCalls.ContainsKey(sCallId);
                            }

                            if (!bAlreadyRinging)
                            {
                                String sPhone = "";

                                // CR holds the caller number. If it contains letters, only the
                                // first number found by Utilities.GetFirstNumber is kept.
                                if (decoder.HTable.ContainsKey("CR"))
                                {
                                    sPhone = decoder.HTable["CR"].ToString();
                                    if (Regex.IsMatch(sPhone, "[a-zA-Z]"))
                                    {
                                        // Avoid voicemail/conference caller ID
                                        sPhone = Utilities.GetFirstNumber(decoder.HTable["CR"].ToString());
                                    }
                                }
                                String sName = "";
                                // CI is split at its last comma, and the part before it becomes
                                // the name. When the CR number is 1 to 6 characters long, it is
                                // replaced by the number taken from the text after the last comma.
                                // For example, with CI "Name,1234567" and CR "1001", sName is
                                // "Name" and the phone comes from "1234567".
                                if (decoder.HTable.ContainsKey("CI"))
                                {
                                    String s = decoder.HTable["CI"].ToString().Trim();
                                    int index = s.LastIndexOf(",");
                                    // Without a comma, the whole CI value is the name and the
                                    // phone keeps its CR value.
                                    if (index > -1)
                                    {
                                        sName = s.Substring(0, index);
                                        if (sPhone.Length > 0 && sPhone.Length < 7)
                                        {
                                            String[] x = s.Split(',');
                                            if (x.Length > 0)
                                            {
                                                String p = Utilities.GetFirstNumber(x[x.Length - 1]);
                                                if (p != sPhone)
                                                {
                                                    sPhone = p;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        sName = s;
                                    }
                                }
                                InboundCall inboundCall = new InboundCall(sCallId, sPhone, sName);

                                lock (inboundCallsLock)
                                {
                                    inboundCalls.Add(sCallId, inboundCall);
                                }

                                // Every ringing call is shown, but only calls with a phone number
                                // are queued for the polling getters.
                                if (inboundCall.phone.Length > 0)
                                {
                                    lock (inboundMessageQueueLock)
                                    {
                                        inboundMessageQueue.Add(inboundCall);
                                    }
                                }

                                Program.Configuration.ShowInboundCall(InboundCallEventType.Ringing, inboundCall.phone, inboundCall.name);
                            }
                        }
                        else if (sState == "CONNECTED")
                        {
                            InboundCall inboundCall = null;

                            lock (inboundCallsLock)
                            {
                                if (inboundCalls.ContainsKey(sCallId))
                                {
                                    inboundCall = inboundCalls[sCallId];
                                }
                            }

                            // A CONNECTED event for a call not seen ringing since the last Login
                            // is ignored. "Answered" is shown only when answer() returns true.
                            if (inboundCall != null && inboundCall.answer())
                            {
                                Program.Configuration.ShowInboundCall(InboundCallEventType.Answered, inboundCall.phone, inboundCall.name);
                            }
                        }
                        else if (sState == "DISCONNECTED" || sState == "FAILED")
                        {
                            // The end of an incoming call also clears the click-to-dial id,
                            // because a click-to-dial call can be reported with either direction.
                            c2dCallId = "";

                            lock (inboundCallsLock)
                            {
                            }
                        }
                    }
                    else if (sDirection == "OUTGOING")
                    {
                        if (sState == "DISCONNECTED" || sState == "FAILED")
                        {
                            c2dCallId = "";
                        }
                    }
                }

                // Every NOTIFY is acknowledged with its own transaction id, even when it lacked I,
                // D or T.
                CTIEncoder encoder = new CTIEncoder();
                encoder.Rseq = decoder.MessageTransId;
                String sNotifyResponse = encoder.GetNotifyResponseCmd();
                SendMessage(sNotifyResponse);
            }
        }

        /// <summary>
        /// Returns at once. The work runs on a thread-pool thread through the delegate's
        /// BeginInvoke, and results reach the user only through Configuration status updates.
        /// </summary>
        public void StartConversation()
        {
            new StartConversationDelegate(StartConversation).BeginInvoke(true, null, null);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void StartConversation(Boolean userInitiated)
        {
            // Any previous socket is closed first, so calling this again restarts the connection.
            CloseSocket();

            if (userInitiated)
            {
                Extension[] extensions = new Extension[0];
                Boolean bFound = false;

                // When unlocked, the local file is tried first. A missing file quietly falls
                // through to the CRM request; other errors are logged and also fall through.
                if (Program.Configuration.Unlocked)
                {
                    try
                    {
                        StreamReader sr = new StreamReader(crmOverrideFile);
                        String sData = sr.ReadToEnd();
                        sr.Close();
                        extensions = parseCrmXml(sData);
                        if (extensions.Length > 0)
                        {
                            bFound = true;
                            Logger.Info("Found 8x8 extensions in local xml file");
                        }
                        else
                        {
                            Logger.Warn("Failed to find 8x8 extensions in local xml file");
                        }
                    }
                    catch (FileNotFoundException) { }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                    }
                }

                if (!bFound)
                {
                    extensions = getExtensions(Program.Configuration.CrmUsername, Program.Configuration.CrmPassword);
                }
                // With zero extensions, login fails. With one, it is loaded and the connection
                // continues. With several, the user is asked to choose and nothing connects here;
                // a later StartConversationPart2 call opens the socket.
                if (extensions.Length == 0)
                {
                    Program.Configuration.UpdateLoginStatus("Login failed", "Unable to log in to 8x8 Virtual Office account.", true, true);
                    Logger.Error("Unable to log in to 8x8 Virtual Office account.");
                    return;
                }
                else if (extensions.Length == 1)
                {
                    Program.Configuration.InitPbxData(extensions[0]);
                }
                else if (extensions.Length > 1)
                {
                    Program.Configuration.ShowExtensionForm(extensions);
                    return;
                }
            }

            // A reconnect from CheckConnectivity passes false. It skips the extension lookup and
            // reuses the PBX data already in Configuration.
            StartConversationPart2(userInitiated);
        }

        /// <summary>
        /// The public entry always passes true, so failures are shown to the user and the
        /// connectivity thread is started if it is not running.
        /// </summary>
        public void StartConversationPart2()
        {
            new StartConversationDelegate(StartConversationPart2).BeginInvoke(true, null, null);
        }

        /// <summary>
        /// Not synchronized itself. It runs under StartConversation's lock only when called from
        /// there.
        /// </summary>
        private void StartConversationPart2(Boolean userInitiated)
        {
            try
            {
                // A new socket is created for each attempt. NoDelay and KeepAlive are set before
                // connecting, and the 1024-byte receive buffer matches WaitForData's read size.
                socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                socket.NoDelay = true;   // Don't try to be smart and buffer messages
                socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);
                socket.ReceiveBufferSize = 1024;
                // A send blocked for more than 2000 ms throws, and SendMessage logs the exception.
                socket.SendTimeout = 2000;
                receiveRemainder = "";
                // Connect blocks the calling thread. The port is fixed, and only the address comes
                // from configuration.
                socket.Connect(Program.Configuration.ServerIpAddress, 23960);
                // The receive loop is armed before Login sends the first command.
                WaitForData();
            }
            catch (Exception ex)
            {
                if (userInitiated)
                {
                    Program.Configuration.UpdateLoginStatus("Login failed", "Unable to log in to 8x8 Virtual Office account.", true, true);
                    Logger.Error("Unable to log in to 8x8 Virtual Office account.\n" + ex);
                }
                else
                {
                    Logger.Info("Failed to re-establish connection with CTIProxy");
                }

                // No login is attempted after a failed connect. If the connectivity thread is
                // running, it retries one minute later.
                return;
            }

            // Only one checker thread exists at a time. Reconnects pass false and never start
            // another, and StopConversation sets the field to null so the next user start creates
            // a new one.
            if (userInitiated && connectivityCheckingThread == null)
            {
                try
                {
                    connectivityCheckingThread = new Thread(CheckConnectivity);
                    connectivityCheckingThread.Name = "Connectivity Checking Thread";
                    connectivityCheckingThread.Start();
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }

            Login(null);
        }

        /// <summary>
        /// Each read uses a new 1024-byte buffer, passed as the async state. OnDataReceived calls
        /// this again after processing, which forms the receive loop.
        /// </summary>
        private void WaitForData()
        {
            Byte[] data = new Byte[1024];
            try
            {
                socket.BeginReceive(data, 0, data.Length, SocketFlags.None, new AsyncCallback(OnDataReceived), data);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private void OnDataReceived(IAsyncResult result)
        {
            try
            {
                Byte[] data = (Byte[])result.AsyncState;
                // A zero length means the peer closed; the socket is closed and the loop ends,
                // so CheckConnectivity reconnects.
                int length = this.socket.EndReceive(result);
                if (length == 0)
                {
                    CloseSocket();
                    return;
                }
                String sMessage = receiveRemainder + Encoding.ASCII.GetString(data, 0, length);
                // Messages are separated by a blank line. Text after the last separator is kept
                // and joined with the next read.
                int end = sMessage.LastIndexOf("\n\n");
                // For example, remainder "" plus read "A\n\nB\n\nC" gives remainder "C" and
                // messages "A" and "B". A read with no separator is kept whole in
                // receiveRemainder, and nothing is processed.
                receiveRemainder = end < 0 ? sMessage : sMessage.Substring(end + 2);
                sMessage = end < 0 ? "" : sMessage.Substring(0, end);
                String[] msgs = sMessage.Split(new string[] { "\n\n" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (String msg in msgs)
                {
                    // Each message has its own catch, so one bad message does not stop the rest of
                    // the batch or the loop.
                    try
                    {
                        ProcessInboundMessage(msg);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                    }
                }
                WaitForData();
            }
            catch (Exception ex)
            {
                // Any exception here ends the receive loop without rearming it. This includes
                // EndReceive on a socket that CloseSocket already closed, or this.socket already
                // being null. It is logged only at Info level, and recovery is left to
                // CheckConnectivity.
                Logger.Info("Ignore exception: " + ex);
            }
        }

        /// <summary>
        /// Runs until Abort. Every 60 seconds, starting 60 seconds after launch, it pings a
        /// connected server or reconnects without the extension lookup. A failed reconnect is
        /// simply tried again on the next pass.
        /// </summary>
        private void CheckConnectivity()
        {
            while (true)
            {
                Thread.Sleep(1000 * 60);
                if (socket != null && socket.Connected)
                {
                    Logger.Info("CheckConnectivity: Still connected, pinging server");

                    CTIEncoder encoder = new CTIEncoder();
                    encoder.Rseq = RandomGen.Next().ToString();
                    String sMsg = encoder.GetPingCmd();
                    SendMessage(sMsg);
                }

                if (socket == null || !socket.Connected)
                {
                    Program.Configuration.UpdateLoginStatus("Reconnecting...", "", false, false);

                    Logger.Info("CheckConnectivity: Trying to re-connect");
                    StartConversation(false);
                }
            }
        }

        /// <summary>
        /// Called on logout and on a rejected login. The connectivity thread is aborted first so it
        /// cannot reconnect the socket that is being closed.
        /// </summary>
        private void StopConversation()
        {
            if (connectivityCheckingThread != null)
            {
                try
                {
                    connectivityCheckingThread.Abort();
                }
                catch (Exception ex)
                {
                    Logger.Warn(ex);
                }
                connectivityCheckingThread = null;
            }

            CloseSocket();
        }

        /// <summary>
        /// Shutdown throws on a socket that is not connected, so its exception is logged and Close
        /// still runs. Setting the field to null makes SendMessage, CheckConnectivity and
        /// OnDataReceived treat the connection as gone.
        /// </summary>
        private void CloseSocket()
        {
            if (socket != null)
            {
                try
                {
                    socket.Shutdown(SocketShutdown.Both);
                }
                catch (Exception ex)
                {
                    Logger.Warn(ex);
                }
                socket.Close();
                socket = null;
            }
        }

        /// <summary>
        /// Picks the CRM endpoint by Configuration.Network and posts an AuthSSO XML request with
        /// the upper-cased user name. Any network or parse error is logged and yields an empty
        /// array, which StartConversation reports as a failed login.
        /// </summary>
        private Extension[] getExtensions(String crmUsername, String crmPassword)
        {
            String sServer;
            String sEndpoint;

            if (Program.Configuration.Network == NetworkType.Pilot)
            {
                sServer = "myaccount.8x8pilot.com";
                sEndpoint = "https://" + sServer + "/xmllink/crmpilt/CrmAuth";
            }
            else if (Program.Configuration.Network == NetworkType.Lab)
            {
                sServer = "crmuat.8x8.com";
                sEndpoint = "https://" + sServer + ":8443/xmllink/crmuat/CrmAuth";
            }
            else  // Production
            {
                sServer = "vm.8x8.com";
                sEndpoint = "https://" + sServer + "/xmllink/vm/CrmAuth";
            }

            // SecurityElement.Escape replaces XML special characters such as & and <, so
            // credentials containing them still form valid XML.
            String sAuthRequest = "<request type=\"AuthSSO\" system=\"SFDC\"><user>" + System.Security.SecurityElement.Escape(crmUsername.ToUpper()) + "</user><password>" + System.Security.SecurityElement.Escape(crmPassword) + "</password></request>";

            Extension[] extensions = new Extension[0];
            System.Net.WebClient webClient = new System.Net.WebClient();
            try
            {
                Logger.Info("Sending request to " + sServer);
                String sAuthRespones = webClient.UploadString(sEndpoint, sAuthRequest);
                Logger.Info("Received response from " + sServer);

                extensions = parseCrmXml(sAuthRespones);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            return extensions;
        }
        /// <summary>
        /// With XmlResolver set to null, external entities are not fetched. Response code "0" turns
        /// each child of /response/data into an Extension, and any other code gives an empty array.
        /// A response without a code attribute throws a NullReferenceException, which both callers
        /// catch and log.
        /// </summary>
        private Extension[] parseCrmXml(String xmlString)
        {
            List<Extension> extensions = new List<Extension>();

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xmlString);

            String sCode = doc.SelectSingleNode("/response/@code").Value;

            if (sCode == "0")
            {
                XmlNodeList dataNodes = doc.SelectNodes("/response/data/*");
                foreach (XmlNode node in dataNodes)
                {
                    Extension extension = new Extension();
                    // Each field comes from the matching child element through
                    // Utilities.GetXmlNodeValue. The mapping must match the names used by both the
                    // CRM response and the local override file.
                    extension.PbxName = Utilities.GetXmlNodeValue(node, "P8_COMPANY_ID");
                    extension.PbxPassword = Utilities.GetXmlNodeValue(node, "PASSWORD");
                    extension.ExtensionNumber = Utilities.GetXmlNodeValue(node, "P8_EXTN_NUMBER");
                    extension.VmPassword = Utilities.GetXmlNodeValue(node, "P8_VM_PSWD");
                    extension.PhoneNumber = Utilities.GetXmlNodeValue(node, "PHONE");
                    extensions.Add(extension);
                }
            }

            return extensions.ToArray();
        }
    }
}
