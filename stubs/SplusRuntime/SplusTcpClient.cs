// Stand-in for the control system's SIMPL+ runtime: its TCP client, a real one over System.Net.Sockets.
// Status codes: 1 waiting for connection, 2 connected, 3 connection failed, 4 connection broken remotely.
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Crestron.SimplSharp;

namespace Crestron.Logos.SplusObjects
{
    public class SplusTcpClient
    {
        TcpClient tcp;
        bool closed;
        volatile int status;
        public readonly CrestronString SocketRxBuf;
        public readonly List<SocketHandlerWrapper> OnSocketConnect = new List<SocketHandlerWrapper>();
        public readonly List<SocketHandlerWrapper> OnSocketDisconnect = new List<SocketHandlerWrapper>();
        public readonly List<SocketHandlerWrapper> OnSocketReceive = new List<SocketHandlerWrapper>();
        public readonly List<SocketHandlerWrapper> OnSocketStatus = new List<SocketHandlerWrapper>();

        public SplusTcpClient(int bufferSize, SplusObject owner)
        {
            SocketRxBuf = new CrestronString(CrestronStringEncoding.eEncodingASCII, bufferSize, owner);
            owner.Clients.Add(this);
        }

        internal void Connect(string address, int port, bool reconnect)
        {
            new Thread(() => Run(address, port, reconnect)) { IsBackground = true }.Start();
        }

        // Connects, then adds what each read brings to SocketRxBuf; with reconnect, tries again a second after a failure or a drop.
        void Run(string address, int port, bool reconnect)
        {
            Report(1, null);
            do
            {
                var client = new TcpClient();
                lock (this)
                {
                    if (closed)
                        return;
                    tcp = client;
                }
                try
                {
                    client.Connect(address, port);
                    Report(2, OnSocketConnect);
                    var buffer = new byte[4096];
                    int count;
                    while ((count = client.GetStream().Read(buffer)) > 0)
                    {
                        SocketRxBuf.UpdateValue(SocketRxBuf.ToString() + Encoding.Latin1.GetString(buffer, 0, count));
                        Fire(OnSocketReceive);
                    }
                    Report(4, OnSocketDisconnect);
                }
                catch (Exception)
                {
                    Report(status == 2 ? 4 : 3, status == 2 ? OnSocketDisconnect : null);
                }
                client.Close();
                Thread.Sleep(1000);
            } while (reconnect);
        }

        void Report(int newStatus, List<SocketHandlerWrapper> handlers)
        {
            if (closed)
                return;
            if (newStatus != status)
            {
                status = newStatus;
                Fire(OnSocketStatus);
            }
            if (handlers != null)
                Fire(handlers);
        }

        void Fire(List<SocketHandlerWrapper> handlers)
        {
            var info = new SocketEventInfo { SocketStatus = status };
            foreach (var wrapper in handlers)
                wrapper.Handler(info);
        }

        internal int Send(string data)
        {
            if (status != 2)
                return -1;
            try
            {
                tcp.GetStream().Write(Encoding.Latin1.GetBytes(data));
                return 0;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// This stub reports no status on a local close. The SIMPL+ runtime reports status 5,
        /// connection broken locally.
        /// </summary>
        internal void Close()
        {
            lock (this)
            {
                closed = true;
                tcp?.Close();
            }
        }
    }
}
