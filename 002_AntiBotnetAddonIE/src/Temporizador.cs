/*
 * Periodically queries the antibotnet web service in the background and records the result in
 * shared configuration. A singleton wraps a System.Timers.Timer. Enabling Activo runs one query at
 * once and then one on each Elapsed, and TiempoRefresco sets the period. Each query runs on its
 * own BackgroundWorker, whose completion handler updates GestorConfiguracion, adds threats to
 * HistoricoAmenazas and notifies ModuloIE.
 */
using System;
using AntiBotnetAddonIE.Resources;
using System.ComponentModel;
using System.Timers;


namespace AntiBotnetAddonIE
{
    public class Temporizador
    {
        /// <summary>
        /// Values are seconds (900, 1800, 3600); TiempoRefresco multiplies them by MILISEGUNDOS for
        /// the timer.
        /// </summary>
        public enum EnumIntervaloChequeo
        {
            QUINCEMIN = 900,
            TREINTAMIN = 1800,
            UNAHORA = 3600
        };

        private const int MILISEGUNDOS = 1000;

        public const string VARIABLE_SERVICIO_WEB_RUTA = "ANTIBOTNET_SERVICIO_WEB_RUTA";

        /// <summary>
        /// Created once when the class is first used. The Activo setter also locks on it.
        /// </summary>
        private static readonly Temporizador instancia = new Temporizador();

        public static Temporizador Instancia
        {
            get
            {
                return instancia;
            }
        }

        /// <summary>
        /// Until TiempoRefresco is set, the timer keeps the System.Timers default interval of 100
        /// ms.
        /// </summary>
        private System.Timers.Timer timer = null;

        private Temporizador()
        {
            this.timer = new System.Timers.Timer();
            this.timer.Elapsed += new System.Timers.ElapsedEventHandler(TimerTick);
        }

        public bool Activo
        {
            get
            {
                return this.timer.Enabled;
            }
            set
            {
                lock (instancia)
                {
                    if (value)
                    {
                        // Runs one query at once, so the first result does not wait a full
                        // interval.
                        this.TimerTick(null, null);
                        this.timer.Enabled = true;
                        GestorConfiguracion.Instancia.ServicioActivo = true;
                    }
                    else
                    {
                        this.timer.Enabled = false;
                        GestorConfiguracion.Instancia.ServicioActivo = false;
                    }
                }
            }
        }

        public EnumIntervaloChequeo TiempoRefresco
        {
            get
            {
                // Milliseconds are divided back to seconds: 3,600,000 gives 3600, UNAHORA. With
                // the default 100 ms it gives 0, which matches no member.
                return (EnumIntervaloChequeo)(int)(this.timer.Interval / MILISEGUNDOS);
            }
            set
            {
                EnumIntervaloChequeo valor = value;
                // UNAHORA gives 3600 * 1000 = 3,600,000 ms. The choice is also stored in
                // GestorConfiguracion.
                this.timer.Interval = (int)valor * MILISEGUNDOS;
                GestorConfiguracion.Instancia.FrecuenciaConsulta = valor;
            }
        }

        /// <summary>
        /// Each tick builds its own worker, so ticks that overlap run separate queries.
        /// </summary>
        private void TimerTick(object sender, EventArgs e)
        {
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerSupportsCancellation = false;
            bw.WorkerReportsProgress = false;
            bw.DoWork += this.BwDoWork;
            bw.RunWorkerCompleted += this.BwRunWorkerCompleted;
            if (!bw.IsBusy)
            {
                bw.RunWorkerAsync();
            }

            bw.Dispose();
        }

        private void BwDoWork(object sender, DoWorkEventArgs e)
        {
            // The environment variable, when set, points the query at another address (the tests'
            // service on 127.0.0.1).
            Uri uri = new Uri(Environment.GetEnvironmentVariable(VARIABLE_SERVICIO_WEB_RUTA) ?? ConstantesTextos.SERVICIO_WEB_RUTA);

            ServicioWeb.ServicioAntibotnet servicio = new ServicioWeb.ServicioAntibotnet(uri);
            servicio.ValidarCertificado = true;

            RegistroHistorico temp = servicio.Consultar();

            // e.Result carries the record to BwRunWorkerCompleted. An exception thrown here
            // arrives there as e.Error instead.
            e.Result = temp;
        }

        private void BwRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A failed or cancelled query changes nothing and sends no notification.
            if (!e.Cancelled && e.Error == null)
            {
                RegistroHistorico registroServer = e.Result as RegistroHistorico;
                bool notificar = false;
                // A null result is recorded as STATUS_NO_OK.
                if (registroServer != null)
                {
                    GestorConfiguracion.Instancia.TipoError = registroServer.TipoError;
                    // The date and IP are updated only on STATUS_OK, and notificar becomes true
                    // only when a threat was added.
                    if (registroServer.TipoError.Equals(RegistroHistorico.TipoErrorServicioAntiBotNet.STATUS_OK))
                    {
                        GestorConfiguracion.Instancia.UltimaActualizacion = registroServer.FechaReg;
                        GestorConfiguracion.Instancia.Ip = registroServer.Ip;
                        if (!string.IsNullOrEmpty(registroServer.Amenaza))
                        {
                            HistoricoAmenazas.Instancia.AgregarAmenaza(registroServer);
                            notificar = true;
                        }
                    }
                    else
                    {
                        GestorConfiguracion.Instancia.TextoError = registroServer.TextoError;
                    }
                }
                else
                {
                    GestorConfiguracion.Instancia.TipoError = RegistroHistorico.TipoErrorServicioAntiBotNet.STATUS_NO_OK;
                }

                // ModuloIE is always notified when it is set; notificar only tells it whether a
                // new threat arrived.
                if (GestorConfiguracion.Instancia.ModuloIE != null)
                {
                    GestorConfiguracion.Instancia.ModuloIE.NotificarActualizacion(notificar);
                }
            }
        }
    }

}
