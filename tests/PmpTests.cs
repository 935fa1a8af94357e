using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using PMP;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 022's popup and its sign-in forms against the password manager's REST API, answered over
    /// HTTPS from 127.0.0.1 with the tests' own certificate, which this test run trusts. The server's
    /// host and port are the shared slots 0 and 1, as the options page leaves them.
    /// </summary>
    public class PmpTests : IDisposable
    {
        private readonly SharedData1 shared = new SharedData1("MyIEOptionPage", 100000u, 100u);
        private readonly X509Certificate2 certificate = new X509Certificate2(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "zaltatro_Localhost.pfx"), "<PFX_PASSWORD>");
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly RemoteCertificateValidationCallback oldCallback = ServicePointManager.ServerCertificateValidationCallback;
        private readonly List<string> requests = new List<string>();
        private string answer;

        public PmpTests()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
            ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, errors) => cert.GetCertHashString() == certificate.Thumbprint;
            shared[0] = "127.0.0.1";
            shared[1] = ((IPEndPoint)listener.LocalEndpoint).Port.ToString();
            shared[4] = "token-1";
            shared[7] = "5";
            shared[8] = "jane";
        }

        public void Dispose()
        {
            listener.Stop();
            ServicePointManager.ServerCertificateValidationCallback = oldCallback;
            AddOnConstants.ISSECONDFACTORENABLED = false;
            frmBrowser.isreasonreq = null;
            frmBrowser.logoutTimer?.Dispose();
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                form.Close();
            foreach (int slot in new[] { 0, 1, 4, 7, 8, 13, 14 })
                shared[slot] = null;
            shared.Dispose();
        }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    using (SslStream ssl = new SslStream(client.GetStream()))
                    {
                        ssl.AuthenticateAsServer(certificate, false, SslProtocols.Tls12, false);
                        StreamReader reader = new StreamReader(ssl);
                        string line = reader.ReadLine();
                        while (reader.ReadLine() != "") { }
                        lock (requests)
                            requests.Add(Uri.UnescapeDataString(line.Split(' ')[1]));
                        byte[] body = Encoding.UTF8.GetBytes(answer);
                        byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/json\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                        ssl.Write(head, 0, head.Length);
                        ssl.Write(body, 0, body.Length);
                    }
                }
            }
            catch (SocketException)
            {
            }
        }

        private static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

        [Fact]
        public void APasswordIsFetchedWithTheReasonAndTicketTheUserGave()
        {
            answer = "{\"operation\":{\"result\":{\"status\":\"Success\"},\"Details\":{\"PASSWORD\":\"s3cret\"}}}";
            frmBrowser popup = new frmBrowser(10, 10);
            frmBrowser.isreasonreq = "true";
            typeof(frmBrowser).GetMethod("getPassword", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(popup, new object[] { "301", "for+work", "T42" });

            string request = requests.Single();
            Assert.StartsWith("/api/json/request?AUTHTOKEN=token-1&OPERATION_NAME=GET_PASSWORD&INPUT_DATA=", request);
            Assert.EndsWith("{\"operation\":{\"Details\":{\"PASSWDID\":\"301\", \"REASON\":\"for+work\", \"TICKETID\":\"T42\"}}}", request);
        }

        [Fact]
        public void SigningOutOrTheSessionTimeoutOpensTheSignInFormOfTheServersFactors()
        {
            frmBrowser popup = new frmBrowser(40, 50);
            popup.Show();
            Assert.Equal(AddOnConstants.SESSIONTIMEOUT * 60 * 1000, frmBrowser.logoutTimer.Interval);
            typeof(System.Windows.Forms.Timer).GetMethod("OnTick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frmBrowser.logoutTimer, new object[] { EventArgs.Empty });

            // The timeout signs out once; the timer does not go on to sign out again.
            Assert.False(frmBrowser.logoutTimer.Enabled);
            Assert.False(popup.Visible);
            Assert.Equal(new object[] { "", "", "" }, new[] { shared[4], shared[7], shared[8] });
            Form signIn = Application.OpenForms.Cast<Form>().Single(f => f.GetType() == typeof(frmAuthenticator));
            Assert.Equal(new System.Drawing.Point(40, 50), signIn.Location);

            AddOnConstants.ISSECONDFACTORENABLED = true;
            popup.logout();
            Assert.True(Find<TextBox>(Application.OpenForms.OfType<FrmTwoFactor1>().Single(), "code").Visible);
        }

        [Fact]
        public void TheSignInFormFillsTheSessionAndReopensThePopupOrShowsTheServersMessage()
        {
            frmAuthenticator signIn = new FrmTwoFactor1(40, 50);
            signIn.Show();
            Find<TextBox>(signIn, "userName").Text = "jane";
            Find<TextBox>(signIn, "password").Text = "pw";
            Find<TextBox>(signIn, "code").Text = "123456";

            answer = "{\"operation\":{\"result\":{\"status\":\"Failed\",\"message\":\"Invalid verification code\"}}}";
            Find<Button>(signIn, "signIn").PerformClick();
            Assert.Equal("Invalid verification code", Find<Label>(signIn, "message").Text);
            Assert.Equal("/api/json/request?OPERATION_NAME=AUTHENTICATE&INPUT_DATA={\"operation\":{\"Details\":{\"USERNAME\":\"jane\",\"PASSWORD\":\"pw\",\"OTP\":\"123456\"}}}", requests.Single());

            answer = "{\"operation\":{\"result\":{\"status\":\"Success\"},\"Details\":{\"AUTHTOKEN\":\"token-2\",\"USERID\":\"6\",\"USERNAME\":\"jane\",\"ROLE\":\"Administrator\",\"BUILDNUMBER\":\"9100\"}}}";
            Find<Button>(signIn, "signIn").PerformClick();
            Assert.Equal(new object[] { "token-2", "6", "jane", "Administrator", "9100" }, new[] { shared[4], shared[7], shared[8], shared[13], shared[14] });
            Assert.True(signIn.IsDisposed);
            Assert.Equal(new System.Drawing.Point(40, 50), Application.OpenForms.OfType<frmBrowser>().Single().Location);
        }
    }
}
