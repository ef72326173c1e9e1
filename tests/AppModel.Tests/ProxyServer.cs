/*
 * Answers the tests' downloads through a loopback HTTP proxy that the program reaches because the
 * constructor swaps it in as the default web proxy and Dispose puts the previous one back. A
 * background loop accepts one connection at a time, records the request, answers from Files by URL
 * path and closes the connection. Stopping the listener ends that loop.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace AppModel.Tests
{
    /// <summary>
    /// The machine's HTTP proxy on 127.0.0.1, set as the system proxy while a test runs: the
    /// program's downloads keep their own hosts and get their answers here, by path, from Files.
    /// Each request is recorded as "method URL user-agent".
    /// </summary>
    internal sealed class ProxyServer : IDisposable
    {
        /// <summary>
        /// Port 0 lets the OS choose a free port; the real port is read from LocalEndpoint after
        /// Start.
        /// </summary>
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);

        private readonly IWebProxy systemProxy = WebRequest.DefaultWebProxy;

        public ProxyServer()
        {
            this.listener.Start();
            this.Url = "http://127.0.0.1:" + ((IPEndPoint)this.listener.LocalEndpoint).Port + "/";
            WebRequest.DefaultWebProxy = new WebProxy(this.Url);
            Task.Run(this.Serve);
        }

        public string Url { get; }

        public Dictionary<string, byte[]> Files { get; } = new Dictionary<string, byte[]>();

        public ConcurrentQueue<string> Requests { get; } = new ConcurrentQueue<string>();

        public void Dispose()
        {
            WebRequest.DefaultWebProxy = this.systemProxy;
            this.listener.Stop();
        }

        private async Task Serve()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await this.listener.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    // Stop in Dispose makes the pending accept fail, which is how the loop ends.
                    return;
                }

                using (client)
                using (var stream = client.GetStream())
                {
                    var reader = new StreamReader(stream, Encoding.ASCII);
                    var request = reader.ReadLine()?.Split(' ');
                    string line, userAgent = null;
                    // Headers end at the blank line; 11 is the length of "User-Agent:", and a
                    // later User-Agent header replaces an earlier one.
                    while (!string.IsNullOrEmpty(line = reader.ReadLine()))
                    {
                        userAgent = line.StartsWith("User-Agent:", StringComparison.OrdinalIgnoreCase) ? line.Substring(11).Trim() : userAgent;
                    }

                    this.Requests.Enqueue(request[0] + " " + request[1] + " " + userAgent);
                    // Only the path counts, still escaped, so the host is ignored and keys must
                    // hold %20 rather than spaces.
                    var found = this.Files.TryGetValue(new Uri(request[1]).AbsolutePath, out var body);
                    var head = Encoding.ASCII.GetBytes((found ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found") + "\r\nContent-Length: " + (found ? body.Length : 0) + "\r\nConnection: close\r\n\r\n");
                    stream.Write(head, 0, head.Length);
                    // Any other method gets the headers, including the body's length, but no body.
                    if (found && request[0] == "GET")
                    {
                        stream.Write(body, 0, body.Length);
                    }
                }
            }
        }
    }
}
