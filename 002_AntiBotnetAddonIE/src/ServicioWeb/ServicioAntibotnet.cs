using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Web.Script.Serialization;
using AntiBotnetAddonIE.Resources;

namespace AntiBotnetAddonIE.ServicioWeb
{
    /// <summary>
    /// Cliente del servicio Web antibotnet: pregunta por GET, con la clave en la cabecera
    /// SERVICIO_WEB_CABECERA, si la IP pública del usuario está en los rangos de alguna botnet, y
    /// devuelve la respuesta (ESQUEMA_JSON) como registro del histórico: de error, limpio o de amenaza.
    /// </summary>
    public class ServicioAntibotnet
    {
        /// <summary>
        /// Variable de entorno que, si existe, sustituye los hashes de certificado admitidos
        /// (CERTIFICADO_HASH_*): la que usan las pruebas junto con la dirección del servicio.
        /// </summary>
        public const string VARIABLE_CERTIFICADO_HASH = "ANTIBOTNET_CERTIFICADO_HASH";

        private const string STATUS_OK = "STATUS_OK";

        private Uri uri;

        private bool validarCertificado = GestorConfiguracion.VALIDAR_CERTIFICADO;

        public ServicioAntibotnet(Uri uri)
        {
            this.uri = uri;
        }

        /// <summary>
        /// Con true solo se admite un servidor cuyo certificado tenga uno de los hashes admitidos
        /// (SHA-1, como X509Certificate.GetCertHashString); con false se admite cualquiera.
        /// </summary>
        public bool ValidarCertificado
        {
            get { return this.validarCertificado; }
            set { this.validarCertificado = value; }
        }

        /// <summary>
        /// Consulta el servicio. Si no hay respuesta legible, o el servicio informa de un estado
        /// distinto de STATUS_OK, devuelve un registro de error con SERVICIO_WEB_ERROR_CONEXION.
        /// </summary>
        public RegistroHistorico Consultar()
        {
            DateTime fechaConsulta = DateTime.Now;
            Dictionary<string, object> respuesta;
            try
            {
                HttpWebRequest peticion = (HttpWebRequest)WebRequest.Create(this.uri);
                peticion.Method = ConstantesTextos.REQUEST_GET;
                peticion.Headers.Add(ConstantesTextos.SERVICIO_WEB_CABECERA, ConstantesTextos.SERVICIO_WEB_CABECERA_VALOR);
                peticion.Timeout = GestorConfiguracion.TIMEOUT_SERVICIO_WEB;
                peticion.ReadWriteTimeout = GestorConfiguracion.TIMEOUT_SERVICIO_WEB;
                peticion.ServerCertificateValidationCallback = this.CertificadoAdmitido;

                using (HttpWebResponse contestacion = (HttpWebResponse)peticion.GetResponse())
                using (StreamReader lector = new StreamReader(contestacion.GetResponseStream()))
                {
                    respuesta = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(lector.ReadToEnd());
                }
            }
            catch (Exception ex) when (ex is WebException || ex is IOException || ex is ArgumentException || ex is InvalidOperationException)
            {
                // Sin conexión, certificado no admitido, tiempo agotado, o una respuesta que no es un
                // objeto JSON.
                return new RegistroHistorico(ConstantesTextos.SERVICIO_WEB_ERROR_CONEXION, fechaConsulta, string.Empty);
            }

            string ip = Texto(respuesta, "ip");
            if (!STATUS_OK.Equals(Texto(respuesta, "status")))
            {
                return new RegistroHistorico(ConstantesTextos.SERVICIO_WEB_ERROR_CONEXION, fechaConsulta, ip);
            }

            object esBotnet;
            if (respuesta.TryGetValue("areBotnet", out esBotnet) && true.Equals(esBotnet))
            {
                object valorBotnet;
                respuesta.TryGetValue("botnet", out valorBotnet);
                Dictionary<string, object> botnet = valorBotnet as Dictionary<string, object>;
                return new RegistroHistorico(
                    fechaConsulta,
                    ip,
                    Texto(botnet, "name"),
                    Texto(botnet, "code"),
                    Texto(botnet, "os"),
                    Texto(botnet, "disinfectionUrl"),
                    Texto(botnet, "infoUrl"),
                    Texto(respuesta, "lastUpdate"));
            }
            return new RegistroHistorico(fechaConsulta, ip);
        }

        private static string Texto(Dictionary<string, object> valores, string campo)
        {
            object valor;
            if (valores == null || !valores.TryGetValue(campo, out valor) || valor == null)
            {
                return string.Empty;
            }
            return Convert.ToString(valor, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// El certificado fijado sustituye a la cadena de confianza: se admite el servidor si el hash
        /// de su certificado es uno de los admitidos, sean cuales sean los errores de la cadena.
        /// </summary>
        private bool CertificadoAdmitido(object sender, X509Certificate certificado, X509Chain cadena, SslPolicyErrors errores)
        {
            if (!this.validarCertificado)
            {
                return true;
            }
            if (certificado == null)
            {
                return false;
            }
            string hash = certificado.GetCertHashString();
            string hashEntorno = Environment.GetEnvironmentVariable(VARIABLE_CERTIFICADO_HASH);
            string[] admitidos = hashEntorno != null
                ? new string[] { hashEntorno }
                : new string[] { ConstantesTextos.CERTIFICADO_HASH_1_VALTARIX, ConstantesTextos.CERTIFICADO_HASH_2_VALTARIX };
            foreach (string admitido in admitidos)
            {
                if (string.Equals(hash, admitido, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
