// Stand-in for the game's server, TCP half: accepts the game client's connection on 127.0.0.1, prints every frame it
// receives (command id, then the body as big-endian ints and as hex, since it knows no layouts) and sends the frames its
// operator gives it, typed on standard input (`16421 i:7 i:-30 s:"a name"`) or passed by a test. It decides nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace GameServerStub
{
    public class TcpGameServer : LoopbackListener
    {
        public class Frame
        {
            public int Cmd;
            public byte[] Body;
        }

        TcpClient mClient;

        /// <summary>Frames received so far, in order (tests read it).</summary>
        public readonly List<Frame> Received = new List<Frame>();

        /// <summary>Set when the client's connection has ended.</summary>
        public bool ClientClosed { get; private set; }

        public override void Stop()
        {
            base.Stop();
            lock (this)
            {
                if (mClient != null)
                    mClient.Close();
            }
        }

        protected override void Accepted(TcpClient client)
        {
            lock (this)
            {
                mClient = client;
                ClientClosed = false;
                Monitor.PulseAll(this);
            }
            Console.WriteLine("game: client connected from " + client.Client.RemoteEndPoint);
            new Thread(() => Serve(client)) { IsBackground = true }.Start();
        }

        void Serve(TcpClient client)
        {
            try
            {
                Stream stream = client.GetStream();
                while (true)
                {
                    byte[] head = ReadFull(stream, 4);
                    if (head == null) break;
                    byte[] rest = ReadFull(stream, ReadInt(head, 0));
                    if (rest == null) break;
                    Frame frame = new Frame { Cmd = ReadInt(rest, 0), Body = new byte[rest.Length - 4] };
                    Buffer.BlockCopy(rest, 4, frame.Body, 0, frame.Body.Length);
                    Console.WriteLine("game: recv " + Describe(frame));
                    lock (this)
                    {
                        Received.Add(frame);
                        Monitor.PulseAll(this);
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            Console.WriteLine("game: client closed");
            lock (this)
            {
                if (client == mClient)
                    ClientClosed = true;
                Monitor.PulseAll(this);
            }
        }

        static byte[] ReadFull(Stream stream, int count)
        {
            byte[] buf = new byte[count];
            for (int read = 0; read < count;)
            {
                int n = stream.Read(buf, read, count - read);
                if (n <= 0) return null;
                read += n;
            }
            return buf;
        }

        static int ReadInt(byte[] b, int at)
        {
            return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];
        }

        public static string Describe(Frame frame)
        {
            StringBuilder ints = new StringBuilder();
            for (int i = 0; i + 4 <= frame.Body.Length; i += 4)
                ints.Append(' ').Append(ReadInt(frame.Body, i));
            return frame.Cmd + " ints:" + ints + " hex: " + Convert.ToHexString(frame.Body);
        }

        /// <summary>Waits until count frames with this command id have come, and returns them.</summary>
        public List<Frame> WaitFor(int cmd, int count = 1, int timeoutMs = 5000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            lock (this)
            {
                while (true)
                {
                    List<Frame> found = Received.FindAll(f => f.Cmd == cmd);
                    if (found.Count >= count || !Monitor.Wait(this, Max0(end)))
                        return found;
                }
            }
        }

        /// <summary>Waits until a client is connected (or, with closed, until it has gone).</summary>
        public bool WaitClient(bool closed = false, int timeoutMs = 5000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            lock (this)
            {
                while ((mClient == null || ClientClosed != closed) && Monitor.Wait(this, Max0(end)))
                {
                }
                return mClient != null && ClientClosed == closed;
            }
        }

        static int Max0(DateTime end)
        {
            return Math.Max(0, (int)(end - DateTime.Now).TotalMilliseconds);
        }

        /// <summary>The fields as the client reads them: an int big-endian, a string as its UTF-8 byte count and bytes.</summary>
        public static byte[] Encode(params object[] fields)
        {
            MemoryStream ms = new MemoryStream();
            foreach (object field in fields)
            {
                byte[] bytes = field is string ? Encoding.UTF8.GetBytes((string)field) : null;
                int value = bytes != null ? bytes.Length : Convert.ToInt32(field);
                ms.Write(new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value }, 0, 4);
                if (bytes != null) ms.Write(bytes, 0, bytes.Length);
            }
            return ms.ToArray();
        }

        public void Send(int cmd, params object[] fields)
        {
            byte[] body = Encode(fields);
            byte[] frame = new byte[8 + body.Length];
            Buffer.BlockCopy(Encode(4 + body.Length, cmd), 0, frame, 0, 8);
            Buffer.BlockCopy(body, 0, frame, 8, body.Length);
            lock (this)
            {
                if (mClient == null || ClientClosed)
                    throw new InvalidOperationException("no game client connected");
                mClient.GetStream().Write(frame, 0, frame.Length);
            }
            Console.WriteLine("game: sent " + Describe(new Frame { Cmd = cmd, Body = body }));
        }

        /// <summary>
        /// Sends a line typed by the operator: the command id, then typed fields, i:&lt;int&gt; or
        /// s:&lt;text&gt; (s:"text with spaces"), e.g. `16421 i:7 i:-30 i:70 i:0`.
        /// </summary>
        public void SendLine(string line)
        {
            string[] parts = line.Trim().Split(' ', 2);
            List<object> fields = new List<object>();
            foreach (Match m in Regex.Matches(parts.Length > 1 ? parts[1] : "", "(i|s):(\"([^\"]*)\"|\\S*)"))
            {
                string text = m.Groups[3].Success ? m.Groups[3].Value : m.Groups[2].Value;
                fields.Add(m.Groups[1].Value == "i" ? (object)int.Parse(text) : text);
            }
            Send(int.Parse(parts[0]), fields.ToArray());
        }
    }
}
