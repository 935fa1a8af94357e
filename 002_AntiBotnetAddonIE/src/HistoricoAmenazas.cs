using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AntiBotnetAddonIE.Resources;

namespace AntiBotnetAddonIE
{
    /// <summary>
    /// Clase que gestiona el historico de las últimas amenazas encontradas.
    /// </summary>
    [Serializable]
    public class HistoricoAmenazas
    {
        /// <summary>
        /// Instancia estática para soportar las sincronizaciones entre los cambios
        /// del histórico de los diferentes modulo AntiBotnet IE que se carguen.
        /// </summary>
        private static readonly HistoricoAmenazas instancia = new HistoricoAmenazas();

        /// <summary>
        /// Gestor de memoria compartida que encapsula una zona de 2 Mbytes asociada al
        /// fichero 'Historico.dat' del directorio de configuración de la herramienta.
        /// </summary>
        private MemoriaCompartida memoriaCompartida;

        /// <summary>
        /// Lista de amenazas almacenadas localmente en caché.  Cuando se accede a cualquier método
        /// de lectura de la clase la lista se sincroniza con la memoria compartida.
        /// </summary>
        private List<RegistroHistorico> lstAmenazas;

        /// <summary>
        /// Propiedad: Instancia
        /// Descripcion: Instancia de la clase (SINGLETON)
        /// </summary>
        public static HistoricoAmenazas Instancia
        {
            get
            {
                return instancia;
            }
        }

        /// <summary>
        /// Método privado del constructor.
        /// </summary>
        private HistoricoAmenazas()
        {
            lstAmenazas = new List<RegistroHistorico>();

            // Establecemos el gestor de memoria compartida sobre el fichero 'Historico.dat'
            // que almacena el histórico de amenazas en la ruta que
            // determine el método RutaDirectorioFicheros()
            string rutaDirectorioFicheros = GestorConfiguracion.RutaDirectorioFicheros();

            // Verificamos si existe el directorio de ficheros, sino se crea
            if (!Directory.Exists(rutaDirectorioFicheros))
            {
                // The directory must exist before the file-backed shared memory is created in it.
                Directory.CreateDirectory(rutaDirectorioFicheros);
            }
            string rutaFicheroHistorico = Path.Combine(rutaDirectorioFicheros, ConstantesTextos.FICHERO_HISTORICO);

            // Region of MEM_COMPARTIDA_CAPACIDAD_HISTORICO bytes. ConfirmarHistorico drops entries
            // when the list no longer fits.
            memoriaCompartida = new MemoriaCompartida(
                ConstantesTextos.MEM_COMPARTIDA_PAGINA_HISTORICO,
                rutaFicheroHistorico,
                GestorConfiguracion.MEM_COMPARTIDA_CAPACIDAD_HISTORICO);

            // Loads whatever another process already stored, or writes an empty list when nothing
            // is readable.
            ActualizarHistorico();
        }

        /// <summary>
        /// Método que obtiene el listado de amenazas encontradas ordenadas de la más reciente a la más
        /// antigua, tras recuperar de nuevo la última actualización almacenada en memoria compartida.
        /// </summary>
        public List<RegistroHistorico> ListadoAmenazas
        {
            get
            {
                // Actualizamos la lista local con los datos almacenados en el fichero
                ActualizarHistorico();
                // Returns a new list sorted by FechaReg, newest first. Changes to it do not reach
                // the cache.
                return lstAmenazas.OrderByDescending(x => x.FechaReg).ToList();
            }
        }

        /// <summary>
        /// Este método agrega una nueva amenaza al histórico aplicando el número de registros permitidos
        /// en el histórico por la constante GestorConfiguracion.HISTORICO_LIMITE_AMENAZAS.
        /// Si el número de registros actual supera el máximo permitido se descarta el último registro.
        /// </summary>
        /// <param name="registro"></param>
        /// <returns></returns>
        public int AgregarAmenaza(RegistroHistorico registro)
        {
            // The lock only orders threads within this process. It rereads shared memory into
            // the cached list first. The stored result is the shared list plus the new entry.
            lock (instancia)
            {
                ActualizarHistorico();
                // Newest entry goes first, so trimming the tail drops the oldest. For example, a
                // 1001st insert brings the count back to 1000.
                lstAmenazas.Insert(0, registro);
                if (lstAmenazas.Count > GestorConfiguracion.HISTORICO_LIMITE_AMENAZAS)
                {
                    lstAmenazas.RemoveAt(lstAmenazas.Count - 1);
                }
                ConfirmarHistorico();
            }
            // Count is read outside the lock and can already differ if another thread changed the
            // list.
            return lstAmenazas.Count;
        }

        /// <summary>
        /// Método que obtiene los últimos registros del histórico de amenazas indicando el número de
        /// registros a obtener.
        /// </summary>
        /// <param name="numero"></param>
        /// <returns></returns>
        public List<RegistroHistorico> UltimasAmenazas(int numero)
        {
            // Actualizamos la lista local con los datos almacenados en el fichero
            ActualizarHistorico();
            // With numero larger than the list, Take returns every entry. With zero or less it
            // returns none.
            return lstAmenazas.OrderByDescending(x => x.FechaReg).Take(numero).ToList();
        }

        /// <summary>
        /// Método que borra el listado de amenazas detectadas.
        /// </summary>
        public void BorrarListado()
        {
            // Order matters. Clear and store locally first, reset the last update, then tell the
            // other instances. They clear their own caches on MSG_BORRAR_LISTADO_AMENAZAS.
            lstAmenazas = new List<RegistroHistorico>();
            // Almacenamos el listado en la caché de los procesos
            ConfirmarHistorico();

            // Ajustamos a su valor mínimo la última actualización
            GestorConfiguracion.Instancia.UltimaActualizacion = DateTime.MinValue;

            // With no active module no message is sent. The other instances still see the empty
            // list the next time they read shared memory.
            if (GestorConfiguracion.Instancia.ModuloIE != null)
            {
                // Establecemos un borrado del listado a todas las instancias activas
                GestorConfiguracion.Instancia.ModuloIE.NotificarActualizacion(false);
                GestorConfiguracion.Instancia.ModuloIE.BorrarListadoTodasInstancias();
            }
        }

        /// <summary>
        /// Método que borra el listado de amenazas detectadas en la instancia.
        /// </summary>
        public void BorrarListadoInstancia()
        {
            lstAmenazas = new List<RegistroHistorico>();
            // Almacenamos el listado en la caché de los procesos
            ConfirmarHistorico();
        }

        /// <summary>
        /// Método que confirma en el fichero compartido histórico las amenazas almacenadas localmente.
        /// </summary>
        public void ConfirmarHistorico()
        {
            // A Grabar result of -1 counts as a failed write. The last entry is dropped and the
            // write retried until it succeeds. If the list is already empty and the write still
            // fails, RemoveAt throws.
            while (memoriaCompartida.Grabar(lstAmenazas) == -1)
            {
                lstAmenazas.RemoveAt(lstAmenazas.Count - 1);
            }
        }

        /// <summary>
        /// Método que actualiza la lista local interna de amenazas completo del fichero compartido histórico.
        /// </summary>
        public void ActualizarHistorico()
        {
            // Recuperamos el histórico almacenado en la memoria compartida
            // asociada al fichero 'Historico.dat'
            List<RegistroHistorico> listado = memoriaCompartida.Leer<List<RegistroHistorico>>();
            // A null read means nothing usable is stored. An empty list is written so later reads
            // succeed.
            if (listado == null)
            {
                // Inicializamos el fichero compartido
                lstAmenazas = new List<RegistroHistorico>();
                ConfirmarHistorico();
                return;
            }
            // Actualizamos el listado con los datos del histórico almacenado en memoria compartida
            lstAmenazas = listado;
        }
    }
}
