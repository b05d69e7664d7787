// Part of the stand-in for the game's server: the TCP listener on 127.0.0.1 that its web and game halves share.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServerStub
{
    public abstract class LoopbackListener
    {
        TcpListener mListener;

        public int Port { get; private set; }

        /// <summary>Listens on the port (0: a free one, then read Port) and hands each client to Accepted.</summary>
        public void Start(int port)
        {
            mListener = new TcpListener(IPAddress.Loopback, port);
            mListener.Start();
            Port = ((IPEndPoint)mListener.LocalEndpoint).Port;
            new Thread(AcceptLoop) { IsBackground = true }.Start();
        }

        public virtual void Stop()
        {
            mListener.Stop();
        }

        void AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try { client = mListener.AcceptTcpClient(); }
                catch (Exception) { return; }
                Accepted(client);
            }
        }

        protected abstract void Accepted(TcpClient client);
    }
}
