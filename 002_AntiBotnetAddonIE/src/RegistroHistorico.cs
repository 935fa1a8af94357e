/*
 * A serializable record of one query to the antibotnet service, carrying its status, registration
 * date, IP and optional threat details. Every constructor with data chains to the (fechaReg, ip)
 * constructor, which sets STATUS_OK. The error constructor switches to ERROR_SERVICIO only when it
 * gets error text. Temporizador reads TipoError and Amenaza to decide what to store and whether to
 * notify.
 */
using System;

namespace AntiBotnetAddonIE
{
    /// <summary>
    /// BinaryFormatter serializes the private fields below by name. Because the type lives in this
    /// assembly, the MemoriaCompartida binder accepts it.
    /// </summary>
    [Serializable]
    public class RegistroHistorico
    {
        /// <summary>
        /// Explicit values fix the numbers stored for each status. Zero, STATUS_OK, is also what a
        /// field holds when no constructor sets it.
        /// </summary>
        public enum TipoErrorServicioAntiBotNet
        {
            STATUS_OK = 0,
            STATUS_NO_OK = 1,
            ERROR_SERVICIO = 2,
            NO_DEFINIDO = 3
        }

        /// <summary>
        /// Renaming a field changes the serialized layout that other processes read back.
        /// </summary>
        TipoErrorServicioAntiBotNet tipoError;
        string textoError;
        DateTime fechaReg;
        string ip;
        string amenaza;
        string codigoAmenaza;
        string fechaServicio;
        string ssoo;
        string enlaceDesinfeccion;
        string enlaceInformacion;

        /// <summary>
        /// Leaves tipoError at 0, STATUS_OK, and every string null.
        /// </summary>
        public RegistroHistorico() { }

        public RegistroHistorico(string error, DateTime fechaReg, string ip)
            :this(fechaReg, ip)
        {
            // A null or empty error keeps STATUS_OK from the chained constructor; for example,
            // ("", now, ip) produces an OK record.
            if (!string.IsNullOrEmpty(error))
            {
                tipoError = TipoErrorServicioAntiBotNet.ERROR_SERVICIO;
                textoError = error;
            }
        }

        public RegistroHistorico(DateTime fechaReg, string ip)
        {
            this.fechaReg = fechaReg;
            this.ip = ip;
            this.tipoError = TipoErrorServicioAntiBotNet.STATUS_OK;
        }

        /// <summary>
        /// The chained constructor sets STATUS_OK. A non-empty amenaza is what makes Temporizador
        /// add the record to HistoricoAmenazas.
        /// </summary>
        public RegistroHistorico(
            DateTime fechaReg,
            string ip,
            string amenaza,
            string codigoAmenaza,
            string ssoo,
            string enlaceDesinfeccion,
            string enlaceInformacion,
            string fechaServicio)
            :this(fechaReg, ip)
        {
            this.amenaza = amenaza;
            this.codigoAmenaza = codigoAmenaza;
            this.ssoo = ssoo;
            this.enlaceDesinfeccion = enlaceDesinfeccion;
            this.enlaceInformacion = enlaceInformacion;
            this.fechaServicio = fechaServicio;
        }

        public DateTime FechaReg
        {
            get { return this.fechaReg; }
            set { this.fechaReg = value; }
        }

        public string Ip
        {
            get { return this.ip; }
            set { this.ip = value; }
        }

        public string Amenaza
        {
            get { return this.amenaza; }
            set { this.amenaza = value; }
        }

        public string CodigoAmenaza
        {
            get { return this.codigoAmenaza; }
            set { this.codigoAmenaza = value; }
        }

        public string Ssoo
        {
            get { return this.ssoo; }
            set { this.ssoo = value; }
        }

        public string EnlaceDesinfeccion
        {
            get { return this.enlaceDesinfeccion; }
            set { this.enlaceDesinfeccion = value; }
        }

        public string EnlaceInformacion
        {
            get { return this.enlaceInformacion; }
            set { this.enlaceInformacion = value; }
        }

        public TipoErrorServicioAntiBotNet TipoError
        {
            get { return this.tipoError; }
            set { this.tipoError = value; }
        }

        public string TextoError
        {
            get { return this.textoError; }
            set { this.textoError = value; }
        }

        public string FechaServicio
        {
            get { return this.fechaServicio; }
            set { this.fechaServicio = value; }
        }
    }
}
