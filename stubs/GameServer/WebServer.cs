// Stand-in for the game's web server: serves the files under a folder (www) over plain HTTP on 127.0.0.1.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServerStub
{
    /// <summary>
    /// Answers at most one request per connection, on a thread-pool thread. It takes the method and
    /// path from the request line, drops any query, and appends both to Requests. It replies with
    /// the file's bytes, an empty 200 for a folder, or a 404, then closes the connection. A 200
    /// needs a full path that begins with the root.
    /// </summary>
    public class WebServer : LoopbackListener
    {
        readonly string mRoot;

        /// <summary>Paths requested so far, in order (tests read it).</summary>
        public readonly System.Collections.Generic.List<string> Requests = new System.Collections.Generic.List<string>();

        public WebServer(string root)
        {
            mRoot = Path.GetFullPath(root);
        }

        protected override void Accepted(TcpClient client)
        {
            ThreadPool.QueueUserWorkItem(_ => Serve(client));
        }

        void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    string head = ReadHead(stream);
                    string[] parts = head.Split(' ');
                    if (parts.Length < 2) return;
                    string path = Uri.UnescapeDataString(parts[1].Split('?')[0]);
                    lock (Requests) Requests.Add(parts[0] + " " + path);
                    Console.WriteLine("web: " + parts[0] + " " + parts[1]);
                    string file = Path.GetFullPath(Path.Combine(mRoot, path.TrimStart('/')));
                    byte[] body;
                    string status;
                    if (file.StartsWith(mRoot) && File.Exists(file))
                    {
                        body = File.ReadAllBytes(file);
                        status = "200 OK";
                    }
                    else if (file.StartsWith(mRoot) && Directory.Exists(file))
                    {
                        body = new byte[0];
                        status = "200 OK";
                    }
                    else
                    {
                        body = Encoding.UTF8.GetBytes("not found");
                        status = "404 Not Found";
                    }
                    byte[] header = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                    stream.Write(header, 0, header.Length);
                    stream.Write(body, 0, body.Length);
                }
                catch (IOException)
                {
                }
            }
        }

        // Reads the request line and headers; a POST body (a form) is read and not used.
        static string ReadHead(NetworkStream stream)
        {
            StringBuilder sb = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) >= 0)
            {
                sb.Append((char)b);
                if (sb.Length >= 4 && sb.ToString(sb.Length - 4, 4) == "\r\n\r\n") break;
            }
            string text = sb.ToString();
            foreach (string line in text.Split("\r\n"))
            {
                if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                {
                    int left = int.Parse(line.Substring(15).Trim());
                    byte[] buf = new byte[left];
                    while (left > 0)
                    {
                        int n = stream.Read(buf, buf.Length - left, left);
                        if (n <= 0) break;
                        left -= n;
                    }
                }
            }
            return text.Split("\r\n")[0];
        }
    }
}
