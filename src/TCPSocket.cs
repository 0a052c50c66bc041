using System.Net.Sockets;

namespace WF2KUtility
{
    /// <summary>
    /// The Modbus/TCP link to the module, shared by the diagnostic window and its dialogs.
    /// </summary>
    public class TCPSocket
    {
        public Socket TcpSocket;
        public bool bConnected = false;
        public byte[] SendBufer = new byte[255];
        public byte[] ReceiveBufer;
        public bool DirectConfig = false;

        /// <summary>
        /// Connects a new socket to the module's Modbus/TCP port. Any failure, a refused
        /// connection or a bad address, only leaves bConnected false.
        /// </summary>
        public void TCP_connection(string ip)
        {
            try
            {
                if (TcpSocket != null)
                    TcpSocket.Close();
                TcpSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                TcpSocket.Connect(ip, 502);
                bConnected = true;
            }
            catch
            {
                bConnected = false;
            }
        }
    }
}
