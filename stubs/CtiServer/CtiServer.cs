// Stands in for the CTI proxy that 017 Click2Pop8x8 logs in to over TCP port 23960 (the real proxy cannot be had).
// Written from the client's CTIEncoder, CTIDecoder and CTIClient: LF-only ASCII messages ended by a blank line,
// "<CMD> <rseq> CTI/1.0 TCP" requests, "CTI/1.0 <code> <text>" replies carrying "R: <rseq> <CMD>", and pushed
// "NOTIFY <tid> CTI/1.0 TCP" call events. Accounts come from an extensions file in the format the client reads.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;

namespace CtiServer
{
    public class CtiServer
    {
        public const int Port = 23960;

        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, Port);
        private readonly Dictionary<string, string[]> accounts = new Dictionary<string, string[]>();
        private readonly List<Session> sessions = new List<Session>();
        private int nextCallId = 1000;
        private int nextNotifyId = 1;
        private string lastIncomingCallId;

        /// <summary>Lines written to the console as they happen.</summary>
        public event Action<string> Log = delegate { };

        /// <summary>Reads /response/data/* (P8_COMPANY_ID, PASSWORD, P8_EXTN_NUMBER, P8_VM_PSWD) from the extensions file.</summary>
        public CtiServer(string extensionsFile)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(extensionsFile);
            foreach (XmlNode node in doc.SelectNodes("/response/data/*"))
            {
                accounts[node["P8_COMPANY_ID"].InnerText + ":" + node["P8_EXTN_NUMBER"].InnerText] =
                    new[] { node["P8_VM_PSWD"].InnerText, node["PASSWORD"].InnerText };
            }
        }

        public void Start()
        {
            listener.Start();
            new Thread(Accept) { IsBackground = true, Name = "CTI accept" }.Start();
            Log("Listening on 127.0.0.1:" + Port);
        }

        public void Stop()
        {
            listener.Stop();
            lock (sessions)
            {
                foreach (Session session in sessions) session.Socket.Close();
                sessions.Clear();
            }
        }

        /// <summary>
        /// A console line: "ring &lt;number&gt; &lt;name&gt;", "answer [callId]" or "hangup [callId]". The call
        /// events go to every logged-in session. Returns the call id, or null for an unknown line.
        /// </summary>
        public string Command(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return null;
            switch (words[0].ToLower())
            {
                case "ring":
                    if (words.Length < 2) return null;
                    lastIncomingCallId = "C" + Interlocked.Increment(ref nextCallId);
                    Notify(lastIncomingCallId, "INCOMING", "RINGING", "CR: " + words[1], "CI: " + (words.Length > 2 ? words[2] : ""));
                    return lastIncomingCallId;
                case "answer":
                case "hangup":
                    string callId = words.Length > 1 ? words[1] : lastIncomingCallId;
                    if (callId == null) return null;
                    Notify(callId, "INCOMING", words[0].ToLower() == "answer" ? "CONNECTED" : "DISCONNECTED");
                    return callId;
            }
            return null;
        }

        private void Notify(string callId, string direction, string state, params string[] headers)
        {
            StringBuilder sb = new StringBuilder("NOTIFY " + Interlocked.Increment(ref nextNotifyId) + " CTI/1.0 TCP\n");
            sb.Append("I: " + callId + "\nD: " + direction + "\nT: " + state + "\n");
            foreach (string header in headers) sb.Append(header + "\n");
            sb.Append("\n");
            lock (sessions)
            {
                foreach (Session session in sessions)
                {
                    if (session.LoggedIn) Send(session, sb.ToString());
                }
            }
        }

        private void Accept()
        {
            while (true)
            {
                Socket socket;
                try { socket = listener.AcceptSocket(); }
                catch (Exception) { return; }
                Session session = new Session { Socket = socket };
                lock (sessions) sessions.Add(session);
                Log("Client connected from " + socket.RemoteEndPoint);
                new Thread(() => Receive(session)) { IsBackground = true, Name = "CTI session" }.Start();
            }
        }

        private void Receive(Session session)
        {
            byte[] buffer = new byte[1024];
            StringBuilder pending = new StringBuilder();
            try
            {
                int length;
                while ((length = session.Socket.Receive(buffer)) > 0)
                {
                    pending.Append(Encoding.ASCII.GetString(buffer, 0, length));
                    string text = pending.ToString();
                    int end;
                    while ((end = text.IndexOf("\n\n", StringComparison.Ordinal)) >= 0)
                    {
                        Handle(session, text.Substring(0, end));
                        text = text.Substring(end + 2);
                    }
                    pending.Clear().Append(text);
                }
            }
            catch (Exception) { }
            lock (sessions) sessions.Remove(session);
            session.Socket.Close();
            Log("Client disconnected");
        }

        private void Handle(Session session, string message)
        {
            string[] lines = message.Split('\n');
            string[] first = lines[0].Split(' ');
            Dictionary<string, string> headers = new Dictionary<string, string>();
            for (int i = 1; i < lines.Length; i++)
            {
                int colon = lines[i].IndexOf(':');
                if (colon > 0) headers[lines[i].Substring(0, colon).Trim().ToUpper()] = lines[i].Substring(colon + 1).Trim();
            }
            Log("<< " + string.Join(" | ", lines));

            string command = first[0].ToUpper();
            string rseq = first.Length > 1 ? first[1] : "";
            switch (command)
            {
                case "CTILOGIN":
                    Login(session, rseq, headers);
                    break;
                case "PING":
                    Reply(session, session.LoggedIn ? "200 OK" : "401 Unauthorized", rseq, command);
                    break;
                case "CLICK2CALL":
                    if (!session.LoggedIn || !headers.ContainsKey("SP") || headers["SP"].Length == 0)
                    {
                        Reply(session, session.LoggedIn ? "400 Bad Request" : "401 Unauthorized", rseq, command);
                        break;
                    }
                    string callId = "C" + Interlocked.Increment(ref nextCallId);
                    lock (session.Calls) session.Calls.Add(callId);
                    Log("Dialling " + headers["SP"] + " from " + headers["FP"] + " as call " + callId);
                    Reply(session, "200 OK", rseq, command, "I: " + callId);
                    break;
                case "DROPCALL":
                    string dropped = headers.ContainsKey("I") ? headers["I"] : "";
                    bool known;
                    lock (session.Calls) known = session.Calls.Remove(dropped) || dropped == lastIncomingCallId;
                    Reply(session, !session.LoggedIn ? "401 Unauthorized" : known ? "200 OK" : "404 Not Found", rseq, command);
                    break;
                case "CTILOGOUT":
                    session.LoggedIn = false;
                    Log("Logged out " + session.Account);
                    break;
            }
        }

        /// <summary>
        /// Without an A header: a 407 challenge with a fresh nonce. With one: 200 only when the digest is the MD5 of
        /// "ipbx:extension:voicemailPassword:ipbxPassword:nonce" for this session's nonce, else 403.
        /// </summary>
        private void Login(Session session, string rseq, Dictionary<string, string> headers)
        {
            string account = (headers.ContainsKey("X") ? headers["X"] : "") + ":" + (headers.ContainsKey("O") ? headers["O"] : "");
            if (!headers.ContainsKey("A"))
            {
                session.LoggedIn = false;
                session.Nonce = Guid.NewGuid().ToString("N");
                Reply(session, "407 Proxy Authentication Required", rseq, "CTILOGIN", "U: algorithm=MD5,nonce=" + session.Nonce);
                return;
            }
            string digest = "", nonce = "";
            foreach (string pair in headers["A"].Split(','))
            {
                string[] keyValue = pair.Split('=');
                if (keyValue.Length < 2) continue;
                if (keyValue[0].Trim().ToLower() == "digest") digest = keyValue[1].Trim();
                if (keyValue[0].Trim().ToLower() == "nonce") nonce = keyValue[1].Trim();
            }
            string expected = null;
            if (accounts.ContainsKey(account) && nonce == session.Nonce)
            {
                string[] passwords = accounts[account];
                byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(account + ":" + passwords[0] + ":" + passwords[1] + ":" + nonce));
                expected = BitConverter.ToString(hash).Replace("-", "").ToLower();
            }
            session.Nonce = null;
            session.LoggedIn = expected != null && expected == digest;
            session.Account = account;
            Log((session.LoggedIn ? "Logged in " : "Refused login of ") + account);
            Reply(session, session.LoggedIn ? "200 OK" : "403 Forbidden", rseq, "CTILOGIN");
        }

        private void Reply(Session session, string status, string rseq, string command, params string[] headers)
        {
            StringBuilder sb = new StringBuilder("CTI/1.0 " + status + "\nR: " + rseq + " " + command + "\n");
            foreach (string header in headers) sb.Append(header + "\n");
            Send(session, sb.Append("\n").ToString());
        }

        private void Send(Session session, string message)
        {
            Log(">> " + message.TrimEnd('\n').Replace("\n", " | "));
            lock (session) session.Socket.Send(Encoding.ASCII.GetBytes(message));
        }

        private class Session
        {
            public Socket Socket;
            public volatile bool LoggedIn;
            public string Nonce;
            public string Account;
            public readonly List<string> Calls = new List<string>();
        }
    }

    public static class Program
    {
        /// <summary>
        /// CtiServer.exe &lt;extensions file&gt;, then type "ring &lt;number&gt; &lt;name&gt;", "answer", "hangup" or "quit".
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: CtiServer.exe <8x8extensions.xml>");
                return 2;
            }
            CtiServer server = new CtiServer(args[0]);
            server.Log += Console.WriteLine;
            server.Start();
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                if (line.Trim().Length > 0 && server.Command(line) == null)
                {
                    Console.WriteLine("commands: ring <number> <name> | answer [callId] | hangup [callId] | quit");
                }
            }
            server.Stop();
            return 0;
        }
    }
}
