using System;

namespace TelneVik
{
    /// <summary>
    /// One message between the add-on and its server or updater: what to do (Islem) and its
    /// argument (Nesne). Sent with the BinaryFormatter, so both ends use this type.
    /// </summary>
    [Serializable]
    public class SocketPacket
    {
        public string Islem { get; set; }

        public object Nesne { get; set; }
    }

    /// <summary>
    /// A whole packet received from the server.
    /// </summary>
    public class SocketClientEventArgs : EventArgs
    {
        private readonly byte[] data;

        public SocketClientEventArgs(byte[] data)
        {
            this.data = data;
        }

        public byte[] Data
        {
            get { return data; }
        }
    }
}
