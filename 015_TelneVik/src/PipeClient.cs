using System;
using System.IO.Pipes;

namespace TelneVik
{
    /// <summary>
    /// Sends one message to the named pipe of a running TelneVik toolbar.
    /// </summary>
    public class PipeClient
    {
        /// <summary>
        /// Connects to the pipe within timeout milliseconds and writes the data; false when no
        /// toolbar listens on it. A pipe with no name (no toolbar has kept one yet) throws.
        /// </summary>
        public bool Send(byte[] data, string pipe, int timeout)
        {
            try
            {
                using (NamedPipeClientStream client = new NamedPipeClientStream(".", pipe, PipeDirection.Out))
                {
                    client.Connect(timeout);
                    client.Write(data, 0, data.Length);
                    client.Flush();
                }
                return true;
            }
            catch (TimeoutException)
            {
                return false;
            }
        }
    }
}
