using System;
using System.Globalization;
using System.Windows.Forms;

namespace WF2KUtility
{
    /// <summary>
    /// Reads and writes the module's IP address, subnet mask and gateway over the window's open
    /// link: holding registers 0xE0 to 0xEB, four to an address, each byte in the low byte of its
    /// register.
    /// </summary>
    public partial class NetworkConfig : Form
    {
        private const byte NET_REG_START = 0xE0;

        private string _ipAddress;
        private DevicePar DP;
        private TCPSocket TCPSoc;

        public NetworkConfig(string ip, DevicePar DP, TCPSocket TCPSoc)
        {
            InitializeComponent();

            this._ipAddress = ip;
            this.DP = DP;
            this.TCPSoc = TCPSoc;
        }

        private TextBox[] AddressBoxes
        {
            get { return new TextBox[] { txtIP, txtMask, txtGateway }; }
        }

        private void NetworkConfig_Load(object sender, EventArgs e)
        {
            if (TCPSoc.bConnected == false)
            {
                labStatus.Text = "Wi-Fi Disconnected !";
                return;
            }
            byte[] reply = SendRequest(new byte[] { DP.NetID[0], 0x03, 0, NET_REG_START, 0, 12 });
            if (reply == null || reply[8] != 24)
            {
                labStatus.Text = "Configuration Error !";
                return;
            }
            TextBox[] boxes = AddressBoxes;
            for (int i = 0; i < boxes.Length; i++)
            {
                // Register data starts at 9, so the low bytes of a box's four registers are at
                // 10, 12, 14 and 16, then 8 further on for the next box.
                boxes[i].Text = String.Format("{0}.{1}.{2}.{3}", reply[10 + 8 * i], reply[12 + 8 * i], reply[14 + 8 * i], reply[16 + 8 * i]);
            }
        }

        private void btnSet_Click(object sender, EventArgs e)
        {
            byte[] TempData = new byte[7 + 24];
            TempData[0] = DP.NetID[0];
            TempData[1] = 0x10;
            TempData[2] = 0;
            TempData[3] = NET_REG_START;
            TempData[4] = 0;
            TempData[5] = 12;
            TempData[6] = 24;
            TextBox[] boxes = AddressBoxes;
            for (int i = 0; i < boxes.Length; i++)
            {
                string[] parts = boxes[i].Text.Split('.');
                bool valid = parts.Length == 4;
                for (int j = 0; valid && j < 4; j++)
                {
                    valid = byte.TryParse(parts[j], NumberStyles.None, CultureInfo.InvariantCulture, out TempData[8 + 8 * i + 2 * j]);
                }
                if (valid == false)
                {
                    labStatus.Text = "Invalid address !";
                    return;
                }
            }
            if (TCPSoc.bConnected == false)
            {
                labStatus.Text = "Wi-Fi Disconnected !";
            }
            // The same confirm write, 0xFF = 0x504A, that follows every setting the window writes.
            else if (SendRequest(TempData) != null && SendRequest(new byte[] { DP.NetID[0], 0x10, 0, 0xFF, 0, 1, 2, 0x50, 0x4A }) != null)
            {
                labStatus.Text = "Config Network OK";
            }
            else
            {
                labStatus.Text = "Configuration Error !";
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Sends one request PDU behind a Modbus/TCP header and returns the reply, or null when the
        /// send or receive fails or the reply is not from this unit with the request's function code.
        /// </summary>
        private byte[] SendRequest(byte[] pdu)
        {
            byte[] request = new byte[6 + pdu.Length];
            request[5] = Convert.ToByte(pdu.Length);
            Array.Copy(pdu, 0, request, 6, pdu.Length);
            TCPSoc.ReceiveBufer = new byte[256];
            try
            {
                TCPSoc.TcpSocket.Send(request);
                TCPSoc.TcpSocket.ReceiveTimeout = 1000;
                int size = TCPSoc.TcpSocket.Receive(TCPSoc.ReceiveBufer);
                if (size > 8 && TCPSoc.ReceiveBufer[6] == DP.NetID[0] && TCPSoc.ReceiveBufer[7] == pdu[1])
                    return TCPSoc.ReceiveBufer;
            }
            catch
            {
            }
            return null;
        }
    }
}
