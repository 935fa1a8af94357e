/*
 * Frames and exchanges messages with a server over one TCP socket. The constructor creates the
 * socket, Connect reads the server address from a setting and starts an asynchronous connect, and
 * OnConnect arms the receive loop and raises BaglantiKuruldu. Each frame is four marker bytes, a
 * four-byte length in platform byte order, then the payload. SendData builds frames, and
 * OnRecievedData reassembles them across receives into the 256-byte buffer, raising KayitYuklendi
 * when a payload is complete. Receive state lives in fields shared between the callbacks, and each
 * completed receive re-arms the next one.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Data.SqlClient;
using System.Data;

namespace TelneVik
{
    public class SocketClient
    {
        // Change to any port the Server is listening on
        public const int nPortListen = 110;

        // Our Socket object
        private Socket m_sock;

        private int connectionId;
        private string KullaniciId;
        /// <summary>
        /// Gets the error logs, message boxes and reconnect requests from this class, so it must be
        /// set before any other member runs; the constructor sets it first.
        /// </summary>
        private UstToolbar tb;
        private IPAddress ipServer;

        // Properties
        public int ConnectionId
        {
            get { return connectionId; }
            set { connectionId = value; }
        }

        public string KullaniciAdi
        {
            get { return KullaniciId; }
            set { KullaniciId = value; }
        }

        public UstToolbar TB
        {
            get { return tb; }
            set { tb = value; }
        }

        // Events
        // Our AddMessage hook
        private event AddMessage m_AddMessage;

        /// <summary>
        /// Set by Connect from the parsed setting; it holds the address only, not the port.
        /// </summary>
        public IPAddress ServerIpAdress
        {
            get { return ipServer; }
            set { ipServer = value; }
        }

        public event KayitYuklendiEvent KayitYuklendi;

        public event BaglantiKurulduEvent BaglantiKuruldu;

        // Raise the KayitYuklendi event
        protected virtual void OnKayitYuklendi(SocketClientEventArgs e)
        {
            // Handlers must be attached before the first payload completes; with none attached the
            // call throws, and OnRecievedData's catch logs the exception and drops the message.
            this.KayitYuklendi(this, e);
        }

        protected virtual void OnBaglantiKuruldu(EventArgs e)
        {
            this.BaglantiKuruldu(this, e);
        }

        // Receive buffer
        private byte[] m_byBuff = new byte[256];
        /// <summary>
        /// Payload collected so far for the current frame. BirikenDataSize counts its filled bytes,
        /// and ToplamDataSize holds the header's declared length, with 0 meaning no framed message
        /// is in progress.
        /// </summary>
        private byte[] BirikenData = new byte[] { };
        private int BirikenDataSize = 0;
        private int ToplamDataSize = 0;
        // Bytes of the next message that the last receive left at the front of m_byBuff.
        private int BekleyenDataSize = 0;

        /// <summary>
        /// Errors here are logged and not rethrown, so a failed construction still returns an
        /// instance. The socket is created only here, and Connect uses it.
        /// </summary>
        public SocketClient(UstToolbar ustToolbar)
        {
            this.TB = ustToolbar;
            try
            {
                // Numbered steps with tick counts show in the error list how far construction got.
                TB.cmbErrorListAdd("SocketClient()1:" + DateTime.Now.Ticks);

                if (this.m_sock != null && this.m_sock.Connected)
                {
                    TB.cmbErrorListAdd("SocketClient()2:" + DateTime.Now.Ticks);
                    this.m_sock.Shutdown(SocketShutdown.Both);
                    TB.cmbErrorListAdd("SocketClient()3:" + DateTime.Now.Ticks);
                    System.Threading.Thread.Sleep(10);
                    TB.cmbErrorListAdd("SocketClient()4:" + DateTime.Now.Ticks);
                    this.m_sock.Close();
                    TB.cmbErrorListAdd("SocketClient()5:" + DateTime.Now.Ticks);
                }
                
                TB.cmbErrorListAdd("SocketClient()6:" + DateTime.Now.Ticks);
                m_AddMessage = new AddMessage(OnAddMessage);
                TB.cmbErrorListAdd("SocketClient()7:" + DateTime.Now.Ticks);

                // Create the socket object
                m_sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                TB.cmbErrorListAdd("SocketClient()8:" + DateTime.Now.Ticks);
            }
            catch (Exception x)
            {
                TB.ErrorLog(x);
            }
        }

        // Use to establish the connection
        public void Connect()
        {
            try
            {
                // Create the end point: the add-on's "SunucuAdresi" setting ("address" or
                // "address:port"), or 203.0.113.10 on nPortListen when it is not set.
                string[] adres = Utilities.GetRegister.GetValue("SunucuAdresi", "203.0.113.10").ToString().Split(':');
                ServerIpAdress = IPAddress.Parse(adres[0]);
                // A setting of the form address:9000 connects on port 9000, while a bare address
                // uses 110. An address or port that cannot be parsed throws here and is only
                // logged, so no connect is started.
                IPEndPoint ipEnd = new IPEndPoint(ServerIpAdress, adres.Length > 1 ? int.Parse(adres[1]) : nPortListen);

                m_sock.Blocking = true;

                // Connect to the remote host
                m_sock.BeginConnect(ipEnd, new AsyncCallback(OnConnect), m_sock);
            }
            catch (Exception x)
            {
                TB.ErrorLog(x);
            }
        }

        /// <summary>
        /// Defers the teardown by 50 ms through a Windows Forms timer, whose Tick runs on the
        /// thread that created it. The handler stops the timer first, so it runs once. Nothing
        /// happens when the socket is not connected, and exceptions raised while scheduling are
        /// swallowed.
        /// </summary>
        public void Disconnect()
        {
            try
            {
                if (this.m_sock.Connected)
                {
                    System.Windows.Forms.Timer tmrOtele = new System.Windows.Forms.Timer();
                    tmrOtele.Tick += new EventHandler((ddd, s) =>
                    {
                        try
                        {
                            tmrOtele.Stop();
                            System.Threading.Thread.Sleep(10);
                            this.m_sock.Shutdown(SocketShutdown.Both);
                            this.m_sock.ReceiveTimeout = 15000;
                            this.m_sock.SendTimeout = 15000;
                            SocketAsyncEventArgs socketAsync = new SocketAsyncEventArgs();
                            this.m_sock.DisconnectAsync(socketAsync);
                            System.Threading.Thread.Sleep(10);
                            this.m_sock.Close();
                        }
                        catch (Exception x)
                        {
                            TB.ErrorLog(x);
                        }
                    });
                    tmrOtele.Interval = 50;
                    tmrOtele.Enabled = true;
                }
            }
            catch (Exception x) { }
        }

        /// <summary>
        /// Callback of BeginConnect; success is judged only by Connected. The receive is armed
        /// before BaglantiKuruldu is raised, so the loop is already running when handlers react,
        /// even if raising the event throws and is logged.
        /// </summary>
        public void OnConnect(IAsyncResult ar)
        {
            Socket sockCallback = (Socket)ar.AsyncState;
            try
            {
                if (sockCallback.Connected)
                {
                    SetupRecieveCallback(sockCallback);
                    EventArgs e = new EventArgs();
                    this.BaglantiKuruldu(this, e);
                }
                else
                {
                    TB.MessageBoxGoster("Sunucuya bağlanmada sorun var. Bağlantı Başarısız!. Lütfen tekrar deneyiniz.", -1, -1);
                }
            }
            catch (Exception x)
            {
                TB.ErrorLog(x);
            }
        }

        /// <summary>
        /// Receives into m_byBuff after any pending header bytes, so at most 256 minus
        /// BekleyenDataSize bytes arrive per call. It does nothing once the socket reports that it
        /// is not connected.
        /// </summary>
        public void SetupRecieveCallback(Socket sock)
        {
            try
            {
                if (sock.Connected)
                {
                    AsyncCallback recieveData = new AsyncCallback(OnRecievedData);
                    sock.BeginReceive(m_byBuff, BekleyenDataSize, m_byBuff.Length - BekleyenDataSize, SocketFlags.None, recieveData, sock);
                }
            }
            catch (Exception x)
            {
                TB.ErrorLog(x);
            }
        }

        /// <summary>
        /// Worked example with a 500-byte payload: the first 256-byte receive starts with the
        /// marker, so 248 payload bytes are kept. The next 256 bytes have no marker, and 252 of
        /// them complete the frame, with the array growing to min(500, max(500, 496)) = 500.
        /// KayitYuklendi is then raised and kalan is 4. Those 4 bytes move to the buffer front, are
        /// too few for a header, and become BekleyenDataSize, so the next receive appends to them.
        /// </summary>
        public void OnRecievedData(IAsyncResult ar)
        {
            // Socket was the passed in object
            Socket sock = (Socket)ar.AsyncState;

            // Check if we got any data
            try
            {
                int nBytesRec = sock.EndReceive(ar);
                if (nBytesRec > 0)
                {
                    // One receive may end one message and start the next: what is left after a
                    // message is handled as a receive of its own, and a header that is not whole
                    // yet waits for the rest.
                    nBytesRec += BekleyenDataSize;
                    BekleyenDataSize = 0;
                    int kalan = 0;
                    do
                    {
                        if (kalan > 0)
                        {
                            // The leftover starts where the consumed part ended; moving it to
                            // index 0 lets the header test and the copies below read from the
                            // buffer front.
                            Buffer.BlockCopy(m_byBuff, nBytesRec - kalan, m_byBuff, 0, kalan);
                            nBytesRec = kalan;
                            kalan = 0;
                        }
                        // Fewer than 8 bytes cannot hold the marker and the length, so they stay
                        // at the front and the loop ends, leaving the receive below to complete
                        // them.
                        if (ToplamDataSize == 0 && nBytesRec < 8)
                        {
                            BekleyenDataSize = nBytesRec;
                            break;
                        }
                        if (m_byBuff.Length > 8)
                        {
                            // A frame starts when the first four bytes equal the marker that
                            // SendData writes.
                            if (m_byBuff[0] == 212 && m_byBuff[1] == 216 && m_byBuff[2] == 224 && m_byBuff[3] == 232)
                            {
                                ToplamDataSize = getSize(m_byBuff);
                                // A negative length cannot be a payload size, so the state is
                                // cleared and receiving restarts without handling the rest of this
                                // receive.
                                if (ToplamDataSize < 0)
                                {
                                    BirikenData = new byte[] { };
                                    BirikenDataSize = 0;
                                    ToplamDataSize = 0;
                                    SetupRecieveCallback(sock);
                                    return;
                                }
                                // Takes the payload bytes present, up to the declared length. For
                                // example, 20 received bytes with length 5 give toplanacak 5 and
                                // kalan 7, and the next pass handles those 7 bytes as a new
                                // receive.
                                int toplanacak = (((nBytesRec - 8) > ToplamDataSize) ? ToplamDataSize : (nBytesRec - 8));
                                kalan = nBytesRec - 8 - toplanacak;
                                BirikenData = new byte[toplanacak];
                                BirikenDataSize += toplanacak;
                                Buffer.BlockCopy(m_byBuff, 8, BirikenData, 0, toplanacak);
                            }
                            else
                            {
                                int toplanacak;
                                // With no frame in progress, the whole chunk is appended as
                                // unframed data.
                                if (ToplamDataSize == 0)
                                {
                                    toplanacak = nBytesRec; ;
                                    BirikenData = ReDim(BirikenData, BirikenData.Length + toplanacak);
                                }
                                else
                                {
                                    // Takes only what the frame still needs, so bytes belonging to
                                    // a following frame stay in kalan.
                                    toplanacak = ((((BirikenDataSize + nBytesRec) > ToplamDataSize)) ? (ToplamDataSize - BirikenDataSize) : nBytesRec);
                                    if (BirikenData.Length < BirikenDataSize + toplanacak)
                                    {
                                        // Growth doubles the array but never goes past the
                                        // declared length. Every size requested is at least the
                                        // current length, as ReDim requires.
                                        int yeniBoyut = Math.Min(ToplamDataSize, Math.Max(BirikenDataSize + toplanacak, BirikenData.Length * 2));
                                        BirikenData = ReDim(BirikenData, yeniBoyut);
                                    }
                                }
                                kalan = nBytesRec - toplanacak;
                                Buffer.BlockCopy(m_byBuff, 0, BirikenData, BirikenDataSize, toplanacak);
                                BirikenDataSize += toplanacak;
                            }
                        }
                        // Declared lengths under 100 are cleared here. A non-empty short frame
                        // then fails the completion test, and the branch below discards its bytes
                        // without raising KayitYuklendi. A zero-length frame matches 0 == 0 and
                        // raises the event with an empty array.
                        if (ToplamDataSize < 100)
                        {
                            ToplamDataSize = 0;
                        }
                        if (BirikenDataSize == ToplamDataSize)
                        {
                            SocketClientEventArgs e = new SocketClientEventArgs(BirikenData);
                            OnKayitYuklendi(e);

                            BirikenData = new byte[] { };
                            BirikenDataSize = 0;
                            ToplamDataSize = 0;
                        }
                        else if (ToplamDataSize == 0)
                        {
                            string sMessage = System.Text.Encoding.ASCII.GetString(BirikenData);

                            BirikenData = new byte[] { };
                            BirikenDataSize = 0;
                        }
                    } while (kalan > 0);
                }
                else
                {
                    // A zero-byte receive means the peer closed the connection. The socket is
                    // closed here, and the re-arm below then finds it not connected.
                    if (sock.Connected)
                    {
                        Console.WriteLine("Client {0}, disconnected", sock.RemoteEndPoint);
                        sock.Shutdown(SocketShutdown.Both);
                        sock.Close();
                    }
                }
                SetupRecieveCallback(sock);
            }
            catch (Exception x)
            {
                TB.ErrorLog(x);
                // The message being collected is dropped, and receiving goes on with the next one.
                BirikenData = new byte[] { };
                BirikenDataSize = 0;
                ToplamDataSize = 0;
                SetupRecieveCallback(sock);
            }
        }

        public void OnAddMessage(string sMessage)
        {
        }

        /// <summary>
        /// Unlike Disconnect, this tears the connection down synchronously on the calling thread.
        /// It does nothing when no connected socket exists.
        /// </summary>
        public void Close()
        {
            if (m_sock != null && m_sock.Connected)
            {
                // Shut down before disconnecting: a disconnected socket refuses Shutdown.
                this.m_sock.Shutdown(SocketShutdown.Both);
                this.m_sock.Disconnect(false);
                this.m_sock.Close();
            }
        }

        // Send Data to the Host
        public void SendData(string message)
        {
            // Returns silently when not connected, so the reconnect path in SendData(byte[]) is
            // reached only by direct byte calls. Encoding.ASCII turns characters outside 7-bit
            // ASCII into '?'.
            if (m_sock == null || !m_sock.Connected)
            {
                return;
            }
            try
            {
                byte[] msg = Encoding.ASCII.GetBytes(message.ToCharArray());
                SendData(msg);
            }
            catch (Exception x)
            {
                TB.ErrorLog(x);
            }
        }

        /// <summary>
        /// A 3-byte payload is sent as 11 bytes, with 3 in bytes 4 to 7 in platform byte order,
        /// which getSize reads back. Send is synchronous and blocks the caller. When the socket is
        /// not connected, a message is shown and a reconnect is requested through the login form.
        /// </summary>
        public void SendData(byte[] data)
        {
            try
            {
                int length = data.Length;
                byte[] gonder = new byte[] { 212, 216, 224, 232 };
                byte[] boyut = BitConverter.GetBytes(length);
                byte[] yollanacak = new byte[data.Length + 8];
                Buffer.BlockCopy(gonder, 0, yollanacak, 0, gonder.Length);
                Buffer.BlockCopy(boyut, 0, yollanacak, 4, boyut.Length);
                Buffer.BlockCopy(data, 0, yollanacak, 8, data.Length);
                if (this.m_sock.Connected)
                {
                    this.m_sock.Send(yollanacak, yollanacak.Length, SocketFlags.None);
                }
                else
                {
                    TB.MessageBoxGoster("Bağlantı kesilmiş gözükmekte. Otomatik tekrar giriş yapılmaya çalışılacak. Bu hatayı tekrar alırsanız lütfen çıkış yapıp tekrar giriş yapınız.", -1, -1);
                    TB.UserLoginForm.SunucuyaBaglantiyiTekrarKur();
                }
            }
            catch (Exception x)
            {
                // Only an exception whose message contains this text triggers a reconnect; any
                // other exception is just logged.
                if (x.Message.IndexOf("Varolan bir bağlantı uzaktaki bir ana bilgisayar tarafından zorla kapatıldı") != -1)
                {
                    TB.UserLoginForm.SunucuyaBaglantiyiTekrarKur();
                }
                TB.ErrorLog(x);
            }
        }

        /// <summary>
        /// Reads bytes 4 to 7 as an Int32 in platform byte order, matching BitConverter.GetBytes in
        /// SendData. On little-endian hardware, the bytes F4 01 00 00 give 500. The array needs at
        /// least 8 bytes.
        /// </summary>
        private int getSize(byte[] data)
        {
            byte[] ayak = new byte[4];
            for (int i = 4; i < 8; i++)
            {
                ayak[i - 4] = data[i];
            }
            return BitConverter.ToInt32(ayak, 0);
        }

        /// <summary>
        /// Returns a larger copy of the array; newSize must be at least array.Length, or BlockCopy
        /// throws.
        /// </summary>
        public byte[] ReDim(byte[] array, int newSize)
        {
            byte[] newarray = new byte[newSize];
            Buffer.BlockCopy(array, 0, newarray, 0, array.Length);
            return newarray;
        }

        /// <summary>
        /// Reports the socket's Connected flag, which reflects the last send or receive and is not
        /// a live check.
        /// </summary>
        public bool IsConnected()
        {
            return this.m_sock.Connected;
        }

        private delegate void AddMessage(string sNewMessage);

        public delegate void BaglantiKurulduEvent(object sender, EventArgs args);

        public delegate void KayitYuklendiEvent(object sender, SocketClientEventArgs args);
    }
}
