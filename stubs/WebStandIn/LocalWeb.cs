// Stand-in for the web and a proxy in front of it, on 127.0.0.1 in the process: one listener answers a
// page asked for directly ("GET /path") or through it as a proxy ("GET http://host/path"), without
// going out; as a proxy it can ask for Basic credentials (407) and let through only the given ones.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace WebStandIn
{
    public class LocalWeb : IDisposable
    {
        private readonly TcpListener listener;
        private readonly string credentials;

        /// <summary>Listens on 127.0.0.1:port; with a user, the proxy lets through only this user with this password.</summary>
        public LocalWeb(int port, string user = null, string password = null)
        {
            credentials = user == null ? null : "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password));
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;
        public string Address => "http://127.0.0.1:" + Port + "/";

        /// <summary>Each request as "direct GET /path", "proxy GET http://host/path" or "refused GET http://host/path", with the user sent, if any.</summary>
        public List<string> Requests { get; } = new List<string>();

        private void Serve()
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                using (client)
                using (var stream = client.GetStream())
                {
                    var reader = new StreamReader(stream, Encoding.ASCII);
                    string requestLine = reader.ReadLine(), authorization = null;
                    for (string line; !string.IsNullOrEmpty(line = reader.ReadLine());)
                        if (line.StartsWith("Proxy-Authorization:", StringComparison.OrdinalIgnoreCase)) authorization = line.Substring(20).Trim();
                    string target = requestLine.Split(' ')[1];
                    bool proxied = target.StartsWith("http://"), refused = proxied && credentials != null && authorization != credentials;
                    string user = authorization == null ? "" : " as " + Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6))).Split(':')[0];
                    lock (Requests) Requests.Add((refused ? "refused " : proxied ? "proxy " : "direct ") + requestLine.Substring(0, requestLine.LastIndexOf(' ')) + user);
                    byte[] body = Encoding.UTF8.GetBytes(refused ? "" : "Page " + target);
                    string head = refused ? "HTTP/1.1 407 Proxy Authentication Required\r\nProxy-Authenticate: Basic realm=\"BelteRel\"\r\n" : "HTTP/1.1 200 OK\r\nContent-Type: text/plain; charset=utf-8\r\n";
                    byte[] answer = Encoding.ASCII.GetBytes(head + "Content-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                    stream.Write(answer, 0, answer.Length);
                    stream.Write(body, 0, body.Length);
                }
            }
        }

        public void Dispose() => listener.Stop();
    }
}
