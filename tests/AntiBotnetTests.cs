using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AntiBotnetAddonIE;
using AntiBotnetAddonIE.Forms;
using AntiBotnetAddonIE.Resources;
using AntiBotnetAddonIE.ServicioWeb;
using ObroVik.IE;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The anti-botnet add-on (002), created as the framework creates it and played from where the
    /// browser hands over. Its shared files live in a folder of the test's own; the service's address
    /// and pinned certificate hash point at an HTTPS listener of the test on 127.0.0.1, or, where no
    /// test listens, at a closed port there.
    /// </summary>
    public class AntiBotnetTests : IDisposable
    {
        private const string CommandGuid = "{63888AF2-3137-4A74-BD19-0B96A8F9B5D5}";
        private const string Clean = "{\"status\":\"STATUS_OK\",\"areBotnet\":false,\"ip\":\"198.51.100.7\",\"lastUpdate\":\"2026-12-01\",\"nMalwares\":0,\"nBotnets\":0}";
        private const string Threat = "{\"status\":\"STATUS_OK\",\"areBotnet\":true,\"ip\":\"198.51.100.7\",\"lastUpdate\":\"2026-12-01\",\"nMalwares\":1,\"nBotnets\":1,"
            + "\"botnet\":{\"name\":\"Zeta\",\"code\":\"ZT-1\",\"os\":\"Windows\",\"disinfectionUrl\":\"http://127.0.0.1/desinfecta\",\"infoUrl\":\"http://127.0.0.1/info\"}}";

        private static readonly X509Certificate2 Certificate = new X509Certificate2(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "zaltatro_Localhost.pfx"), "<PFX_PASSWORD>");
        private readonly List<IDisposable> owned = new List<IDisposable>();
        private readonly string oldAddress = Environment.GetEnvironmentVariable(Temporizador.VARIABLE_SERVICIO_WEB_RUTA);
        private readonly string oldHash = Environment.GetEnvironmentVariable(ServicioAntibotnet.VARIABLE_CERTIFICADO_HASH);
        private readonly bool oldAutoInstall = WindowsFormsSynchronizationContext.AutoInstall;

        /// <summary>
        /// The shared configuration and history take their folder from the user's application data
        /// when they are first used, so that is pointed at a folder of the test's own.
        /// </summary>
        static AntiBotnetTests()
        {
            string oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "antibotnet-" + Guid.NewGuid().ToString("N")));
            RuntimeHelpers.RunClassConstructor(typeof(GestorConfiguracion).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(HistoricoAmenazas).TypeHandle);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfig);
        }

        public AntiBotnetTests()
        {
            var closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            int port = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            Environment.SetEnvironmentVariable(Temporizador.VARIABLE_SERVICIO_WEB_RUTA, "https://127.0.0.1:" + port + "/consulta");
            Environment.SetEnvironmentVariable(ServicioAntibotnet.VARIABLE_CERTIFICADO_HASH, Certificate.GetCertHashString());
            WindowsFormsSynchronizationContext.AutoInstall = false;
        }

        public void Dispose()
        {
            Temporizador.Instancia.Activo = false;
            // The add-on's windows and its notice.
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Assembly == typeof(IEModule).Assembly
                || f.GetType().Assembly == typeof(NotificationWindow.PopupNotifier).Assembly).ToArray())
                form.Close();
            owned.Reverse();
            owned.ForEach(o => o.Dispose());
            GestorConfiguracion.Instancia.ModuloIE = null;
            GestorConfiguracion.Instancia.ServicioActivo = true;
            GestorConfiguracion.Instancia.FrecuenciaConsulta = Temporizador.EnumIntervaloChequeo.QUINCEMIN;
            GestorConfiguracion.Instancia.TipoError = RegistroHistorico.TipoErrorServicioAntiBotNet.STATUS_OK;
            GestorConfiguracion.Instancia.TextoError = string.Empty;
            GestorConfiguracion.Instancia.Ip = string.Empty;
            GestorConfiguracion.Instancia.UltimaActualizacion = DateTime.MinValue;
            HistoricoAmenazas.Instancia.BorrarListadoInstancia();
            Environment.SetEnvironmentVariable(Temporizador.VARIABLE_SERVICIO_WEB_RUTA, oldAddress);
            Environment.SetEnvironmentVariable(ServicioAntibotnet.VARIABLE_CERTIFICADO_HASH, oldHash);
            WindowsFormsSynchronizationContext.AutoInstall = oldAutoInstall;
        }

        [Fact]
        public void TheToolsCommandOpensTheWindowAndClosesItInTheOtherWindows()
        {
            IEModule other = Module(202);
            Connect(other);
            other.formularioPrincipal = new FormularioPrincipal(other);
            other.formularioPrincipal.Show();
            IEModule module = Module(101);
            FrameworkTests.AttachToBrowser(module, new BrowserStandIn());
            Connect(module);

            FormularioPrincipal shown = null;
            bool otherClosed = false;
            WhileModal(() =>
            {
                shown = module.formularioPrincipal;
                // The message that VisualizaFormulario sends to the other windows.
                FrameworkTests.Deliver(other, GestorConfiguracion.MSG_CERRAR_OTRAS_INSTANCIAS, (IntPtr)module.ThreadID, IntPtr.Zero);
                otherClosed = other.formularioPrincipal == null;
                shown.Close();
            });
            Guid group = new Guid(CommandGuid);
            object input = null, output = null;
            Assert.Equal(HRESULT.S_OK, ((IOleCommandTarget)module).Exec(ref group, 0, 0, ref input, ref output));

            Assert.NotNull(shown);
            Assert.Equal("Servicio AntiBotnet", shown.Text);
            Assert.Same(module, GestorConfiguracion.Instancia.ModuloIE);
            Assert.True(otherClosed);
        }

        [Fact]
        public void TheStatusScreenShowsTheLastCheckAndTheLatestThreats()
        {
            DateTime check = DateTime.Now.AddHours(-1);
            for (int i = 1; i <= 6; i++)
                HistoricoAmenazas.Instancia.AgregarAmenaza(new RegistroHistorico(check.AddDays(-i), "198.51.100.7", "Amenaza " + i, "A" + i, "Windows", "", "", ""));
            GestorConfiguracion.Instancia.UltimaActualizacion = check;
            GestorConfiguracion.Instancia.Ip = "198.51.100.7";
            IEModule module = Module(101);

            FormularioPrincipal form = Owned(new FormularioPrincipal(module));
            form.Show();
            // The newest threat is a day old: threats within the week.
            Assert.True(Field<Panel>(form, "panelEstadoAmenInicio").Visible);
            Assert.Equal("Última amenaza encontrada:", Field<Label>(form, "lblInfoServicioInicio").Text);
            DataGridView latest = Field<DataGridView>(form, "dgvIncidentes");
            Assert.Equal(new[] { "Amenaza 1", "Amenaza 2", "Amenaza 3", "Amenaza 4", "Amenaza 5" }, latest.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[2].Value));

            // The service's last answer was an error.
            GestorConfiguracion.Instancia.TipoError = RegistroHistorico.TipoErrorServicioAntiBotNet.ERROR_SERVICIO;
            GestorConfiguracion.Instancia.TextoError = "Servicio en mantenimiento";
            form.CargarDatosFormulario();
            Assert.Equal("Servicio en mantenimiento", Field<Label>(form, "lblCabeceraEstadoErrorConInicio").Text);
            Assert.False(Field<Panel>(form, "panelEstadoAmenInicio").Visible);
        }

        [Fact]
        public void ConfigurationTurnsTheServiceOffAndOnAndSetsTheInterval()
        {
            EndChecksOnThePool();
            IEModule module = Module(101);
            FormularioPrincipal form = Owned(new FormularioPrincipal(module));
            form.Show();
            Field<Button>(form, "btCabeceraInicioConf").PerformClick();

            Field<RadioButton>(form, "rbDesConActConf").Checked = true;
            Assert.False(GestorConfiguracion.Instancia.ServicioActivo);
            Assert.True(Field<Panel>(form, "panelEstadoPluginDesInicio").Visible);

            // Turning it on starts the timer, whose first check runs at once: nobody answers.
            Field<RadioButton>(form, "rbActConActConf").Checked = true;
            Assert.True(Temporizador.Instancia.Activo);
            Assert.True(GestorConfiguracion.Instancia.ServicioActivo);
            WaitFor(() => GestorConfiguracion.Instancia.TipoError == RegistroHistorico.TipoErrorServicioAntiBotNet.ERROR_SERVICIO);

            Field<RadioButton>(form, "rb30ChConActConf").Checked = true;
            Assert.Equal(Temporizador.EnumIntervaloChequeo.TREINTAMIN, GestorConfiguracion.Instancia.FrecuenciaConsulta);
            Assert.Equal(Temporizador.EnumIntervaloChequeo.TREINTAMIN, Temporizador.Instancia.TiempoRefresco);
        }

        [Fact]
        public void TheHistoryListsTheThreatsAndClearsThem()
        {
            HistoricoAmenazas.Instancia.AgregarAmenaza(new RegistroHistorico(DateTime.Now.AddDays(-20), "198.51.100.7", "Vieja", "V", "Windows", "", "", ""));
            HistoricoAmenazas.Instancia.AgregarAmenaza(new RegistroHistorico(DateTime.Now.AddDays(-10), "198.51.100.7", "Nueva", "N", "Linux", "", "", ""));
            IEModule module = Module(101);
            FormularioPrincipal form = Owned(new FormularioPrincipal(module));
            form.Show();
            Field<Button>(form, "btRegAmen").PerformClick();
            DataGridView history = Field<DataGridView>(form, "dgvRegAmen");
            Assert.Equal(new[] { "Nueva", "Vieja" }, history.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[2].Value));

            string question = null;
            WhileModal(() =>
            {
                Form box = Application.OpenForms.Cast<Form>().Last();
                question = box.Text;
                box.DialogResult = DialogResult.Yes;
            });
            Field<Button>(form, "bt1LimpiarHistAmenRegAmen").PerformClick();

            Assert.Equal(form.Text, question);
            Assert.Empty(HistoricoAmenazas.Instancia.ListadoAmenazas);
            Assert.Equal(0, history.Rows.Count);
        }

        [Fact]
        public void TheTimersCheckStoresTheAnswerAndAThreatPopsTheNotice()
        {
            EndChecksOnThePool();
            using var service = new ServiceStandIn(Threat);
            IEModule module = Module(101);
            // Connecting with the service on and no timer running starts the timer; its first
            // check runs at once.
            Connect(module);
            WaitFor(() => HistoricoAmenazas.Instancia.ListadoAmenazas.Count == 1);

            Assert.Equal("GET /consulta HTTP/1.1", service.Requests.Single()[0]);
            Assert.Contains("akey: <API_KEY>", service.Requests.Single());
            Assert.Equal(RegistroHistorico.TipoErrorServicioAntiBotNet.STATUS_OK, GestorConfiguracion.Instancia.TipoError);
            Assert.Equal("198.51.100.7", GestorConfiguracion.Instancia.Ip);
            RegistroHistorico threat = HistoricoAmenazas.Instancia.ListadoAmenazas[0];
            Assert.Equal(new[] { "Zeta", "ZT-1", "Windows", "http://127.0.0.1/desinfecta", "http://127.0.0.1/info", "2026-12-01" },
                new[] { threat.Amenaza, threat.CodigoAmenaza, threat.Ssoo, threat.EnlaceDesinfeccion, threat.EnlaceInformacion, threat.FechaServicio });
            Assert.Equal(threat.FechaReg, GestorConfiguracion.Instancia.UltimaActualizacion);

            // The message that NotificarActualizacion sends to every window: the sender pops the notice.
            FrameworkTests.Deliver(module, GestorConfiguracion.MSG_ACTUALIZAR_FORMULARIO, (IntPtr)module.ThreadID, (IntPtr)1);
            Assert.Contains(Application.OpenForms.Cast<Form>(), f => f.Visible && f.Text == "¡Se ha detectado una amenaza!");
        }

        [Fact]
        public void TheServiceIsRefusedUnlessItsCertificateIsPinnedAndItsErrorsAreRecorded()
        {
            using var service = new ServiceStandIn(Clean);
            Environment.SetEnvironmentVariable(ServicioAntibotnet.VARIABLE_CERTIFICADO_HASH, null);
            var client = new ServicioAntibotnet(service.Address) { ValidarCertificado = true };
            RegistroHistorico refused = client.Consultar();
            Assert.Equal(RegistroHistorico.TipoErrorServicioAntiBotNet.ERROR_SERVICIO, refused.TipoError);
            Assert.Equal(ConstantesTextos.SERVICIO_WEB_ERROR_CONEXION, refused.TextoError);
            Assert.Empty(service.Requests);

            Environment.SetEnvironmentVariable(ServicioAntibotnet.VARIABLE_CERTIFICADO_HASH, Certificate.GetCertHashString());
            RegistroHistorico clean = client.Consultar();
            Assert.Equal(RegistroHistorico.TipoErrorServicioAntiBotNet.STATUS_OK, clean.TipoError);
            Assert.Equal("198.51.100.7", clean.Ip);
            Assert.Null(clean.Amenaza);

            service.Answer = "{\"status\":\"ERROR_BD\",\"ip\":\"198.51.100.7\"}";
            RegistroHistorico error = client.Consultar();
            Assert.Equal(RegistroHistorico.TipoErrorServicioAntiBotNet.ERROR_SERVICIO, error.TipoError);
            Assert.Equal("198.51.100.7", error.Ip);
        }

        [Fact]
        public void AThreatsLinkOpensInANewTabAndClosesTheWindow()
        {
            HistoricoAmenazas.Instancia.AgregarAmenaza(new RegistroHistorico(DateTime.Now, "198.51.100.7", "Zeta", "ZT-1", "Windows", "http://127.0.0.1/desinfecta", "http://127.0.0.1/info", ""));
            IEModule module = Module(101);
            var browser = new TabBrowserStandIn();
            FrameworkTests.AttachToBrowser(module, browser);
            FormularioPrincipal form = Owned(new FormularioPrincipal(module));
            form.Show();

            DataGridView latest = Field<DataGridView>(form, "dgvIncidentes");
            typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(latest, new object[] { new DataGridViewCellEventArgs(4, 0) });

            Assert.Equal(new[] { "http://127.0.0.1/desinfecta 2048" }, browser.Opened);
            Assert.False(form.Visible);
        }

        [Fact]
        public void QuittingTheBrowserStartsTheTimerWhenTheServiceIsOn()
        {
            EndChecksOnThePool();
            IEModule module = Module(101);
            module.DoOnQuit();
            Assert.True(Temporizador.Instancia.Activo);
            WaitFor(() => GestorConfiguracion.Instancia.TipoError == RegistroHistorico.TipoErrorServicioAntiBotNet.ERROR_SERVICIO);
        }

        [Fact]
        public void UninstallRemovesTheDataFolderOfEveryProfile()
        {
            string profiles = Path.Combine(Path.GetTempPath(), "profiles-" + Guid.NewGuid().ToString("N"));
            string[] folders = { Path.Combine(profiles, "ana", ".config", "AntiBotnet"), Path.Combine(profiles, "luis", ".config", "AntiBotnet") };
            foreach (string folder in folders)
            {
                Directory.CreateDirectory(Path.Combine(folder, "sub"));
                File.WriteAllText(Path.Combine(folder, "Config.dat"), "datos");
            }
            // The user's profile is the desktop's parent folder; Mono reads the home folder once,
            // so the desktop and the application data are placed in the profile by their own variables.
            string oldDesktop = Environment.GetEnvironmentVariable("XDG_DESKTOP_DIR");
            string oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", Path.Combine(profiles, "ana", "Desktop"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(profiles, "ana", ".config"));
            try
            {
                using var installer = new FuncionInstalador();
                installer.Uninstall(new System.Collections.Hashtable());
                Assert.All(folders, folder => Assert.False(Directory.Exists(folder)));
                Assert.True(Directory.Exists(Path.Combine(profiles, "luis", ".config")));
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", oldDesktop);
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfig);
                Directory.Delete(profiles, true);
            }
        }

        /// <summary>
        /// The module as IE creates it, on a tab thread of the given id.
        /// </summary>
        private IEModule Module(int threadId)
        {
            IEModule module = Owned(new IEModule());
            FrameworkTests.SetField(module, "currentThread", threadId);
            return module;
        }

        /// <summary>
        /// What SetSite does once the tab is set up: raises OnConnect with the tab's thread.
        /// </summary>
        private static void Connect(IEModule module)
        {
            var onConnect = (ADXIEConnect_EventHandler)typeof(ADXIEModule).GetField("onConnect", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(module);
            onConnect(module, module.ThreadID);
        }

        private T Owned<T>(T disposable) where T : IDisposable
        {
            owned.Add(disposable);
            return disposable;
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>
        /// Runs the action once the modal window that the next call opens is up, on its message loop.
        /// </summary>
        private void WhileModal(Action action)
        {
            var timer = Owned(new System.Windows.Forms.Timer { Interval = 200 });
            timer.Tick += (sender, e) =>
            {
                timer.Stop();
                action();
            };
            timer.Start();
        }

        /// <summary>
        /// The timer's check ends through the context of the thread that starts it. Mono's Windows
        /// Forms context posts to the thread that first used it, which after other tests runs no loop
        /// any more; so the test's windows install none (AutoInstall) and the check ends on the pool.
        /// </summary>
        private static void EndChecksOnThePool()
        {
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
        }

        private static void WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// The anti-botnet service on 127.0.0.1: HTTPS with the test's certificate, answering every
        /// request with Answer and noting each request's lines.
        /// </summary>
        private sealed class ServiceStandIn : IDisposable
        {
            private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            public readonly List<string[]> Requests = new List<string[]>();
            public volatile string Answer;

            public ServiceStandIn(string answer)
            {
                Answer = answer;
                listener.Start();
                Address = new Uri("https://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/consulta");
                Environment.SetEnvironmentVariable(Temporizador.VARIABLE_SERVICIO_WEB_RUTA, Address.ToString());
                new Thread(Serve) { IsBackground = true }.Start();
            }

            public Uri Address { get; }

            private void Serve()
            {
                while (true)
                {
                    TcpClient client;
                    try
                    {
                        client = listener.AcceptTcpClient();
                    }
                    catch (SocketException)
                    {
                        return;
                    }
                    catch (ObjectDisposedException)
                    {
                        return;
                    }
                    using (client)
                    using (var ssl = new SslStream(client.GetStream()))
                    {
                        try
                        {
                            ssl.AuthenticateAsServer(Certificate, false, SslProtocols.Tls12, false);
                            var lines = new List<string>();
                            var reader = new StreamReader(ssl, Encoding.ASCII);
                            for (string line = reader.ReadLine(); !string.IsNullOrEmpty(line); line = reader.ReadLine())
                                lines.Add(line);
                            lock (Requests)
                                Requests.Add(lines.ToArray());
                            byte[] body = Encoding.UTF8.GetBytes(Answer);
                            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/json; charset=utf-8\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                            ssl.Write(head, 0, head.Length);
                            ssl.Write(body, 0, body.Length);
                            ssl.Flush();
                        }
                        catch (IOException)
                        {
                            // The client refused the certificate.
                        }
                        catch (AuthenticationException)
                        {
                        }
                    }
                }
            }

            public void Dispose()
            {
                listener.Stop();
            }
        }

        /// <summary>
        /// The tab's browser as the add-on sees it (SHDocVw.WebBrowser): Navigate notes the address
        /// and flags it is asked to open.
        /// </summary>
        private sealed class TabBrowserStandIn : WebBrowserStandIn
        {
            public readonly List<string> Opened = new List<string>();

            public override void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
            {
                Opened.Add(URL + " " + Convert.ToInt32(Flags));
            }

        }
    }
}
