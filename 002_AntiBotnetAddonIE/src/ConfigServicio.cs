/*
 * Holds one set of service settings and error state as a serializable object: a check flag, a
 * check interval, a last-update time, an IP string, and an error type with its text. Values come
 * in through the defaults of the parameterless constructor or all at once through the six-argument
 * one. Each property reads or writes its field directly, with no checks.
 */
using System;

namespace AntiBotnetAddonIE
{
    /// <summary>
    /// Formatters that honor this attribute serialize the private fields below, so renaming or
    /// retyping a field changes the serialized shape.
    /// </summary>
    [Serializable]
    public class ConfigServicio
    {
        // Atributos
        bool chequeoConexion;
        Temporizador.EnumIntervaloChequeo intervaloChequeo;
        DateTime ultimaActualizacion;
        String ip;
        RegistroHistorico.TipoErrorServicioAntiBotNet tipoError;
        String textoError;

        //Constructor
        public ConfigServicio()
        {
            this.chequeoConexion = true;
            this.intervaloChequeo = Temporizador.EnumIntervaloChequeo.QUINCEMIN;
            // MinValue is earlier than any real DateTime value.
            this.ultimaActualizacion = DateTime.MinValue;
            this.ip = string.Empty;
            // tipoError is not assigned here, so it keeps the enum's zero default.
            this.textoError = string.Empty;
        }

        public ConfigServicio(Boolean chequeoConexion, Temporizador.EnumIntervaloChequeo intervaloChequeo, DateTime ultimaActualizacion, String ip, RegistroHistorico.TipoErrorServicioAntiBotNet tipoError, String textoError)
        {
            // Arguments are stored as given, so null strings stay null rather than becoming empty
            // as in the default constructor.
            this.chequeoConexion = chequeoConexion;
            this.intervaloChequeo = intervaloChequeo;
            this.ultimaActualizacion = ultimaActualizacion;
            this.ip = ip;
            this.tipoError = tipoError;
            this.textoError = textoError;
        }

        public Boolean ChequeoConexion
        {
            get { return this.chequeoConexion; }
            set { this.chequeoConexion = value; }
        }

        public Temporizador.EnumIntervaloChequeo IntervaloChequeo
        {
            get { return intervaloChequeo; }
            set { intervaloChequeo = value; }
        }

        public DateTime UltimaActualizacion
        {
            get { return this.ultimaActualizacion; }
            set { this.ultimaActualizacion = value; }
        }

        public String Ip
        {
            get { return this.ip; }
            set { this.ip = value; }
        }

        public RegistroHistorico.TipoErrorServicioAntiBotNet TipoError
        {
            get { return this.tipoError; }
            set { this.tipoError = value; }
        }

        public String TextoError
        {
            get { return this.textoError; }
            set { this.textoError = value; }
        }
    }
}
