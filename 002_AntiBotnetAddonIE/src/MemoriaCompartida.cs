/*
 * Shares one serialized object between processes through a named memory-mapped file backed by a
 * file on disk, with access guarded by a named system mutex. The constructor opens the named map
 * if it already exists and otherwise creates it from the file. Grabar serializes with
 * BinaryFormatter and writes the bytes at offset 0. Leer reads the whole view, deserializes
 * through a binder that limits which types may be built, and converts the result to the requested
 * type. Failures come back as negative codes or default(T) rather than as exceptions.
 */
using System;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Runtime.Serialization.Formatters.Binary;
using AntiBotnetAddonIE.Resources;
using System.Globalization;

namespace AntiBotnetAddonIE
{
    public class MemoriaCompartida
    {
        /// <summary>
        /// Grabar returns these in place of a byte count; being negative they cannot be mistaken
        /// for a length.
        /// </summary>
        public const int ERROR_CAPACIDAD_MEMORIA = -1;
        public const int ERROR_GRABACION_MEMORIA = -2;

        private MemoryMappedFile mmf;

        private Mutex mutex;

        /// <summary>
        /// Grabar rejects any serialized buffer whose length is equal to or greater than this
        /// value.
        /// </summary>
        private int capacidadMemoria;

        public MemoriaCompartida(string nombreMapa, string rutaFichero, int capacidad)
        {
            this.capacidadMemoria = capacidad;
            bool blnPrimeraInstancia;

            this.mmf = GetMemoryMappedFile(nombreMapa, rutaFichero, capacidad, out blnPrimeraInstancia);

            // The mutex is not initially owned, and the same name is used by every instance, so
            // all processes wait on one system mutex.
            this.mutex = new Mutex(false, ConstantesTextos.MUTEX_MEMORIA_COMPARTIDA);
        }

        public MemoriaCompartida(string nombreMapa, string rutaFichero, int capacidad, out bool blnPrimeraInstancia)
        {
            this.capacidadMemoria = capacidad;

            this.mmf = GetMemoryMappedFile(nombreMapa, rutaFichero, capacidad, out blnPrimeraInstancia);

            this.mutex = new Mutex(false, ConstantesTextos.MUTEX_MEMORIA_COMPARTIDA);
        }


        /// <summary>
        /// blnPrimeraInstancia stays true only when opening the existing map failed with
        /// FileNotFoundException and the map was created here.
        /// </summary>
        private static MemoryMappedFile GetMemoryMappedFile(string nombreMapa, string rutaFichero, int capacidad, out bool blnPrimeraInstancia)
        {
            MemoryMappedFile mmf = null;

            blnPrimeraInstancia = true;
            try
            {
                mmf = MemoryMappedFile.OpenExisting(nombreMapa, MemoryMappedFileRights.ReadWrite);
                blnPrimeraInstancia = false;
            }
            catch (FileNotFoundException)
            {
                // create file
                try
                {
                    // ArgumentOutOfRangeException here comes from a file on disk larger than
                    // capacidad.
                    mmf = MemoryMappedFile.CreateFromFile(rutaFichero, FileMode.OpenOrCreate, nombreMapa, capacidad, MemoryMappedFileAccess.ReadWrite);

                }
                catch (ArgumentOutOfRangeException)
                {
                    // El archivo ya existe.
                    // borro el archivo ya que estará corrupto y vuelvo a intentarlo
                    File.Delete(rutaFichero);
                    // The file is recreated at capacidad. An exception from this retry is thrown
                    // inside a catch block, so it reaches the caller unwrapped.
                    mmf = MemoryMappedFile.CreateFromFile(rutaFichero, FileMode.OpenOrCreate, nombreMapa, capacidad, MemoryMappedFileAccess.ReadWrite);
                }
                catch (Exception ex)
                {
                    
                    throw new ArgumentException("Error al crear el archivo de memoria compartida.", ex);
                }
            }
            catch (Exception ex)
            {
                // Other opening failures, such as denied access, are wrapped in ArgumentException.
                throw new ArgumentException("Error al abrir el archivo de memoria compartida.", ex);
            }
            return mmf;
        }

        /// <summary>
        /// The whole object graph must be [Serializable]; otherwise Serialize throws, and Grabar
        /// turns that into ERROR_GRABACION_MEMORIA.
        /// </summary>
        static byte[] ObjectToByteArray(object inputObject)
        {
            BinaryFormatter bf = new BinaryFormatter();
            MemoryStream ms = new MemoryStream();
            bf.Serialize(ms, inputObject);
            return ms.ToArray();
        }

        static object ByteArrayToObject(byte[] buffer)
        {
            BinaryFormatter bf = new BinaryFormatter();
            // The binder is set before Deserialize, so every type named in the stream passes
            // through BindToType.
            bf.Binder = new EnlazadorTiposPermitidos();
            MemoryStream ms = new MemoryStream(buffer);
            return bf.Deserialize(ms);
        }

        // Solo se admiten tipos de la propia aplicación y colecciones del framework
        private sealed class EnlazadorTiposPermitidos : SerializationBinder
        {
            /// <summary>
            /// Only the simple assembly name is compared, so version and key are ignored. A type
            /// from this assembly is allowed by name alone. A type from mscorlib is allowed only
            /// under the System.Collections. namespace, and both must then resolve and pass
            /// TipoPermitido.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                string nombreEnsamblado = new AssemblyName(assemblyName).Name;
                bool propio = string.Equals(nombreEnsamblado, typeof(MemoriaCompartida).Assembly.GetName().Name, StringComparison.Ordinal);
                bool permitido =
                    propio
                    || (string.Equals(nombreEnsamblado, "mscorlib", StringComparison.Ordinal)
                        && typeName.StartsWith("System.Collections.", StringComparison.Ordinal));

                Type tipo = null;
                if (permitido)
                {
                    Assembly ensamblado = propio ? typeof(MemoriaCompartida).Assembly : typeof(object).Assembly;
                    // With false, an unknown name yields null instead of throwing, and null counts
                    // as not permitted.
                    tipo = ensamblado.GetType(typeName, false);
                    permitido = tipo != null && TipoPermitido(tipo);
                }

                if (!permitido)
                {
                    // This makes Deserialize fail, which Leer catches and turns into default(T).
                    throw new SerializationException("Tipo no permitido en la memoria compartida: " + typeName);
                }

                return tipo;
            }

            // Los argumentos genéricos y tipos de elemento deben ser de la aplicación o de mscorlib, sin delegados
            private static bool TipoPermitido(Type tipo)
            {
                // Arrays and similar types are judged by their element type, so
                // RegistroHistorico[] is checked as RegistroHistorico.
                if (tipo.HasElementType)
                {
                    return TipoPermitido(tipo.GetElementType());
                }

                // Delegates are refused even when they come from this assembly or mscorlib.
                if (typeof(Delegate).IsAssignableFrom(tipo))
                {
                    return false;
                }

                if (tipo.Assembly != typeof(MemoriaCompartida).Assembly && tipo.Assembly != typeof(object).Assembly)
                {
                    return false;
                }

                // Generic arguments are checked recursively: Dictionary<string, List<X>> checks
                // string, then List<X>, then X.
                if (tipo.IsGenericType)
                {
                    foreach (Type argumento in tipo.GetGenericArguments())
                    {
                        if (!TipoPermitido(argumento))
                        {
                            return false;
                        }
                    }
                }

                return true;
            }
        }

        public int Grabar(object o)
        {
            try
            {
                this.mutex.WaitOne();
            }
            catch (AbandonedMutexException)
            {
                // El mutex queda adquirido por este hilo aunque otro proceso lo abandonara
            }
            int longBytes;
            try
            {
                byte[] buffer = ObjectToByteArray(o);

                longBytes = buffer.Length;

                // The check is strict: with capacidad 1024, a 1024-byte buffer yields
                // ERROR_CAPACIDAD_MEMORIA and nothing is written.
                if (longBytes < this.capacidadMemoria)
                {
                    // The view covers only the new bytes at offset 0, with no length prefix, so
                    // bytes past them keep their earlier content.
                    using (MemoryMappedViewAccessor accessor = this.mmf.CreateViewAccessor(0, buffer.Length))
                    {
                        accessor.WriteArray(0, buffer, 0, buffer.Length);
                    }
                }
                else
                {
                    longBytes = MemoriaCompartida.ERROR_CAPACIDAD_MEMORIA;
                }
            }
            catch (Exception)
            {
                longBytes = MemoriaCompartida.ERROR_GRABACION_MEMORIA;
            }
            finally
            {
                // Releasing in finally frees the mutex after both success and failure.
                this.mutex.ReleaseMutex();
            }
            return longBytes;
        }

        public T Leer<T>()
        {
            try
            {
                this.mutex.WaitOne();
            }
            catch (AbandonedMutexException)
            {
                // El mutex queda adquirido por este hilo aunque otro proceso lo abandonara
            }
            object temp = null;
            byte[] buffer;
            try
            {
                // With no arguments the view spans the whole mapping, so the buffer is as large as
                // the map, not as the last write.
                using (MemoryMappedViewAccessor accessor = this.mmf.CreateViewAccessor())
                {
                    // Creamos un array para guardar los datos leídos
                    buffer = new byte[accessor.Capacity];

                    // Leemos la información y la almacenamos en el buffer
                    accessor.ReadArray(0, buffer, 0, buffer.Length);
                    temp = ByteArrayToObject(buffer);
                }
            }
            catch (Exception)
            {
                // The finally block still runs after this return and releases the mutex.
                return default(T);
            }
            finally
            {
                this.mutex.ReleaseMutex();
            }

            T resultado = default(T);

            try
            {
                // ChangeType returns the object as is when it already has type T. Another type
                // that cannot be converted ends in one of the catches below and yields default(T).
                resultado = (T)Convert.ChangeType(temp, typeof(T), CultureInfo.InvariantCulture);
            }
            catch (InvalidCastException)
            {
                resultado = default(T);
            }
            catch (FormatException)
            {
                resultado = default(T);
            }
            catch (OverflowException)
            {
                resultado = default(T);
            }
            catch (ArgumentNullException)
            {
                resultado = default(T);
            }

            return resultado;
        }
    }
}
