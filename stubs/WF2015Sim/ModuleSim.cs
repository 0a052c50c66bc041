// A stand-in for the WF-2015 module, which is a device and is not rebuilt here: a plain Modbus/TCP
// server on port 502 with the module's holding and input registers, so that WF2KUtility can run and
// be tested without the hardware. Readings are the raw counts given to it plus each channel's offset
// register; it does no temperature measurement of its own.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace WF2015Sim
{
    public class ModuleSim
    {
        public const int Port = 502;

        public readonly ushort[] Holding = new ushort[0x100];
        public readonly short[] Raw = new short[6];
        /// <summary>Requests answered so far.</summary>
        public int Requests;
        /// <summary>Connections open now.</summary>
        public int Clients;

        private readonly TcpListener listener;
        private readonly List<Socket> sockets = new List<Socket>();

        public ModuleSim(string address, byte rssi, short[] raw)
        {
            IPAddress ip = IPAddress.Parse(address);
            byte[] ipBytes = ip.GetAddressBytes();
            listener = new TcpListener(ip, Port);
            Holding[0x32] = 0x003F;                     // six channels on
            for (int n = 0; n < 6; n++)
                Holding[0x33 + n] = 0x0020;             // type codes
            for (int i = 0; i < 4; i++)
            {
                Holding[0xE0 + i] = ipBytes[i];         // IP address
                Holding[0xE4 + i] = (ushort)(i < 3 ? 255 : 0); // subnet mask; gateway 0xE8-0xEB stays 0
            }
            Holding[0xF6] = rssi;
            Array.Copy(raw, Raw, Math.Min(raw.Length, Raw.Length));
        }

        public static void Main(string[] args)
        {
            short[] raw = new short[Math.Max(args.Length - 2, 0)];
            for (int n = 0; n < raw.Length; n++)
                raw[n] = short.Parse(args[n + 2]);
            string address = args.Length > 0 ? args[0] : "127.0.0.1";
            new ModuleSim(address, args.Length > 1 ? byte.Parse(args[1]) : (byte)50, raw).Start();
            Console.WriteLine("WF-2015 stand-in listening on {0}:{1}", address, Port);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Stops listening and closes every open connection.
        /// </summary>
        public void Stop()
        {
            listener.Stop();
            lock (sockets)
            {
                foreach (Socket s in sockets)
                {
                    try { s.Shutdown(SocketShutdown.Both); } catch (SocketException) { }
                    s.Close();
                }
            }
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    Socket s = listener.AcceptSocket();
                    lock (sockets)
                        sockets.Add(s);
                    Interlocked.Increment(ref Clients);
                    new Thread(() => Serve(s)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            catch (InvalidOperationException) { }   // stopped before the first accept
        }

        private void Serve(Socket s)
        {
            byte[] request = new byte[300];
            try
            {
                // Requests are framed by the length in their header. A frame too short to hold a
                // unit id, function code, address and count is malformed, and the link is dropped.
                while (Read(s, request, 0, 6))
                {
                    int length = (request[4] << 8) | request[5];
                    if (length < 6 || length > request.Length - 6 || !Read(s, request, 6, length))
                        break;
                    s.Send(Answer(request));
                    Interlocked.Increment(ref Requests);
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            s.Close();
            lock (sockets)
                sockets.Remove(s);
            Interlocked.Decrement(ref Clients);
        }

        /// <summary>Reads exactly count bytes; false when the client closes the link first.</summary>
        private static bool Read(Socket s, byte[] buffer, int offset, int count)
        {
            for (int n; count > 0; offset += n, count -= n)
                if ((n = s.Receive(buffer, offset, count, SocketFlags.None)) == 0)
                    return false;
            return true;
        }

        private ushort[] InputRegisters()
        {
            ushort[] input = new ushort[17];
            for (int n = 0; n < Raw.Length; n++)
                input[n] = (ushort)(short)(Raw[n] + (short)Holding[0x50 + n]);
            return input;
        }

        private byte[] Answer(byte[] request)
        {
            int length = (request[4] << 8) | request[5];    // unit id and PDU
            byte function = request[7];
            int address = (request[8] << 8) | request[9];
            int count = (request[10] << 8) | request[11];
            ushort[] table = function == 4 ? InputRegisters() : Holding;
            List<byte> pdu = new List<byte> { request[6], function };

            if (function != 3 && function != 4 && function != 16)
            {
                pdu[1] |= 0x80;
                pdu.Add(1);                                 // illegal function
            }
            else if (count == 0 || address + count > table.Length || (function == 16 && 7 + 2 * count > length))
            {
                pdu[1] |= 0x80;
                pdu.Add(2);                                 // illegal data address
            }
            else if (function == 16)
            {
                for (int i = 0; i < count; i++)
                {
                    Holding[address + i] = (ushort)((request[13 + 2 * i] << 8) | request[14 + 2 * i]);
                    Console.WriteLine("write 0x{0:X2}: 0x{1:X4}", address + i, Holding[address + i]);
                }
                pdu.AddRange(new byte[] { request[8], request[9], request[10], request[11] });
            }
            else
            {
                pdu.Add((byte)(2 * count));
                for (int i = 0; i < count; i++)
                {
                    pdu.Add((byte)(table[address + i] >> 8));
                    pdu.Add((byte)table[address + i]);
                }
            }

            List<byte> reply = new List<byte> { request[0], request[1], request[2], request[3], (byte)(pdu.Count >> 8), (byte)pdu.Count };
            reply.AddRange(pdu);
            return reply.ToArray();
        }
    }
}
