using System;
using System.IO;
using AntiBotnetAddonIE.Resources;

namespace AntiBotnetAddonIE
{
    /// <summary>
    /// Clase que gestiona ciertos parámetros de configuración que deben
    /// conocer los distintos procesos que utilizan la librería.
    /// Implementa el patrón SINGLETON.
    /// </summary>
    public class GestorConfiguracion
    {
        /// <summary>
        /// Objeto único que representa el gestor.
        /// </summary>
        private static readonly GestorConfiguracion instancia = new GestorConfiguracion();
        /// <summary>
        /// Size in bytes of the shared region for the serialized ConfigServicio. The whole object,
        /// error text included, must fit in it.
        /// </summary>
        private const int MEM_COMPARTIDA_CAPACIDAD_CONFIGURACION = 4096;
        /// <summary>
        /// 2097152 bytes is 2 × 1024 × 1024, the 2 MB region backing the threat history file.
        /// </summary>
        public const int MEM_COMPARTIDA_CAPACIDAD_HISTORICO = 2097152;
        /// <summary>
        /// Upper bound on history entries. AgregarAmenaza trims to this after each insert.
        /// </summary>
        public const int HISTORICO_LIMITE_AMENAZAS = 1000;
        public const int HISTORICO_ULTIMAS_AMENAZAS = 5;
        public const int TIMEOUT_SERVICIO_WEB = 10000;
        public const bool VALIDAR_CERTIFICADO = true;
        /// <summary>
        /// Message ids passed to SendMessageToAll and matched in IEModule_OnSendMessage. Each must
        /// stay distinct, or one instance's request will trigger another action.
        /// </summary>
        public const int MSG_CERRAR_OTRAS_INSTANCIAS = 2024;
        public const int MSG_ACTUALIZAR_FORMULARIO = 3024;
        public const int MSG_INICIAR_SERVICIO = 4024;
        public const int MSG_PARAR_SERVICIO = 5024;
        public const int MSG_BORRAR_LISTADO_AMENAZAS = 6024;
        public const int MSG_ACTUALIZAR_FRECUENCIA_SERVICIO = 7024;

        /// <summary>
        /// Gestor de memoria compartida que encapsula una zona de 4k asociada al
        /// fichero 'Config.dat' del directorio de configuración de la herramienta.
        /// </summary>
        private MemoriaCompartida memoriaCompartida;

        /// <summary>
        /// Módulo IE activo por GUI.
        /// </summary>
        private IEModule moduloFormularioActivo;

        /// <summary>
        /// Clase de configuración del servicio Web.
        /// </summary>
        private ConfigServicio opcionesConfiguracion;

        /// <summary>
        /// Recuperar la instancia (Singleton).
        /// </summary>
        /// <returns></returns>
        public static GestorConfiguracion Instancia
        {
            get
            {
                return instancia;
            }
        }

        /// <summary>
        /// Método que inicializa el gestor y su instancia de configuración.
        /// </summary>
        private GestorConfiguracion()
        {
            // Establecemos el gestor de memoria compartida sobre el fichero 'Config.dat'
            // que almacena el objeto con las opciones de configuración en la ruta que
            // determine el método RutaDirectorioFicheros()
            string rutaDirectorioFicheros = RutaDirectorioFicheros();

            // Verificamos si existe el directorio de ficheros, sino se crea
            if (!Directory.Exists(rutaDirectorioFicheros))
            {
                // The directory must exist before the memory region is created over a file inside
                // it.
                Directory.CreateDirectory(rutaDirectorioFicheros);
            }
            string rutaFicheroConfig = Path.Combine(rutaDirectorioFicheros, ConstantesTextos.FICHERO_CONFIGURACION);

            bool nuevaSesion;
            memoriaCompartida = new MemoriaCompartida(
                ConstantesTextos.MEM_COMPARTIDA_PAGINA_CONFIG,
                rutaFicheroConfig,
                MEM_COMPARTIDA_CAPACIDAD_CONFIGURACION,
                out nuevaSesion);

            // Fills the process cache at once, so setters always have an object to modify.
            ActualizarConfiguracion();
        }

        /// <summary>
        /// Método que devuelve la ruta del directorio para almacenar los ficheros de la herramienta.
        /// </summary>
        /// <returns></returns>
        public static string RutaDirectorioFicheros()
        {
            // Per-user roaming application data folder with the tool's subfolder appended. Both
            // shared files live there, so every browser process of the same user maps the same
            // files.
            string tempDir = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            tempDir = Path.Combine(tempDir, ConstantesTextos.DIRECTORIO_FICHEROS_DISCO_ANTIBOTNET);
            return tempDir;
        }

        /// <summary>
        /// Método de propiedad que asgina el modulo IE activo por GUI.
        /// </summary>
        public IEModule ModuloIE
        {
            set
            {
                // Plain field, local to this process and never written to shared memory. Each
                // process keeps its own active module.
                moduloFormularioActivo = value;
            }
            get
            {
                return moduloFormularioActivo;
            }
        }

        /// <summary>
        /// Método de propiedad para recuperar o establecer si el servicio de comprobación está activo.
        /// </summary>
        public bool ServicioActivo
        {
            set
            {
                // Every setter rereads shared memory before writing the whole object back, so
                // fields changed by another process are kept.
                ActualizarConfiguracion();
                opcionesConfiguracion.ChequeoConexion = value;
				ConfirmarConfiguracion();
			}
            get
            {	
				// Every getter rereads shared memory first, so a value read here reflects the
				// latest write from any process.
				ActualizarConfiguracion();
                return opcionesConfiguracion.ChequeoConexion;
            }
        }

        /// <summary>
        /// Método de propiedad para recuperar o establecer la frecuencia de consulta del servicio.
        /// </summary>
        public Temporizador.EnumIntervaloChequeo FrecuenciaConsulta
        {
            set
            {
                ActualizarConfiguracion();
                opcionesConfiguracion.IntervaloChequeo = value;
				ConfirmarConfiguracion();
			}
            get
            {	
				ActualizarConfiguracion();
                return opcionesConfiguracion.IntervaloChequeo;
            }
        }

		/// <summary>
		/// Método de propiedad para recuperar o establecer la última fecha de actualización del servicio.
		/// </summary>
		public DateTime UltimaActualizacion
        {
            set
            {
                ActualizarConfiguracion();
                opcionesConfiguracion.UltimaActualizacion = value;
				ConfirmarConfiguracion();
			}
            get
            {
				ActualizarConfiguracion();
                return opcionesConfiguracion.UltimaActualizacion;
            }
        }

        /// <summary>
        /// Método de propiedad para recuperar o establecer la IP de conexión de la última actualización del servicio.
        /// </summary>
        public string Ip
        {
            set
            {
                ActualizarConfiguracion();
                opcionesConfiguracion.Ip = value;
				ConfirmarConfiguracion();
			}
            get
            {
				ActualizarConfiguracion();
                return opcionesConfiguracion.Ip;
            }
        }

        /// <summary>
        /// Método de propiedad para recuperar o establecer el tipo de error de la última actualización del servicio.
        /// </summary>
        public RegistroHistorico.TipoErrorServicioAntiBotNet TipoError
        {
            set
            {
                ActualizarConfiguracion();
                opcionesConfiguracion.TipoError = value;
				ConfirmarConfiguracion();
			}
            get
            {
				ActualizarConfiguracion();
                return opcionesConfiguracion.TipoError;
            }
        }

        /// <summary>
        /// Propiedad que indica el texto de información de los posibles errores detectados.
        /// </summary>
        public string TextoError
        {
            set
            {
                ActualizarConfiguracion();
                opcionesConfiguracion.TextoError = value;
				ConfirmarConfiguracion();
			}
            get
            {
                ActualizarConfiguracion();
                return opcionesConfiguracion.TextoError;
            }
        }

        /// <summary>
        /// Método que confirma en el fichero de compartido de configuración las preferencias del servicio
        /// almacenadas localmente en la caché del proceso.
        /// </summary>
        public void ConfirmarConfiguracion()
        {
            // The stored object is a fresh copy of the cache, built field by field. A new field in
            // ConfigServicio has to be added here as well, or it is never persisted.
            ConfigServicio configuracion = new ConfigServicio(
                opcionesConfiguracion.ChequeoConexion,
                opcionesConfiguracion.IntervaloChequeo,
                opcionesConfiguracion.UltimaActualizacion,
                opcionesConfiguracion.Ip,
                opcionesConfiguracion.TipoError,
                opcionesConfiguracion.TextoError
                );
            memoriaCompartida.Grabar(configuracion);
        }	
  
		/// <summary>
		/// Método público que actualiza la configuración local del fichero de configuración, se emplea 
		/// antes de verificar el estado de alguna propiedad de la clase.
		/// </summary>
		public void ActualizarConfiguracion()
        {
            ActualizarConfiguracion(false);
        }

        /// <summary>
        /// Método interno para actualizar la configuración, soporta opción de inicialización.
        /// </summary>
        /// <param name="blnPrimeraInstancia"></param>
        private void ActualizarConfiguracion(bool blnPrimeraInstancia)
        {
            // Recuperamos la configuración persistente o creamos y almacemamos una por defecto.
            ConfigServicio configuracion = memoriaCompartida.Leer<ConfigServicio>();
            // Nothing readable in shared memory, for example on first use. Defaults are stored so
            // later readers find a valid object.
            if (configuracion == null)
            {
                // Instanciamos una por defecto
                configuracion = new ConfigServicio();
                // Salvamos la configuracion por defecto en memoria compartida
                memoriaCompartida.Grabar(configuracion);
            }

            // These status resets happen after the defaults are written. They live only in the
            // cache until the next ConfirmarConfiguracion.
            if (blnPrimeraInstancia)
            {
                // Valor inicial del estado
                configuracion.Ip = string.Empty;
                configuracion.TipoError = RegistroHistorico.TipoErrorServicioAntiBotNet.STATUS_OK;
                configuracion.TextoError = string.Empty;
            }

            // Cargamos la config. en caché
            opcionesConfiguracion = configuracion;
        }
    }
}
