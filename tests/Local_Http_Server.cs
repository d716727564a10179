/*
 * Runs a loopback HTTP listener on a free port and answers requests on one background thread until
 * disposed. The caller's dictionary is used directly, so an entry changed between requests is
 * served by the next one. The path list is filled on the listener thread while tests read it.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Tests
{
    /// <summary>
    /// Test listener on 127.0.0.1: serves the given paths (GET and HEAD), 404 for any other, and
    /// records the path of each request. Files may be changed between requests.
    /// </summary>
    sealed class Local_Http_Server : IDisposable
    {
        readonly HttpListener Listener = new HttpListener();
        public readonly string Base;
        public readonly List<string> Paths = new List<string>();

        public Local_Http_Server(Dictionary<string, byte[]> Files)
        {
            // Port 0 lets the OS pick a free port; the probe is stopped so that HttpListener can
            // bind the same number.
            var Probe = new TcpListener(IPAddress.Loopback, 0);
            Probe.Start();
            int Port = ((IPEndPoint)Probe.LocalEndpoint).Port;
            Probe.Stop();
            Base = "http://127.0.0.1:" + Port + "/";
            Listener.Prefixes.Add(Base);
            Listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext c;
                    // GetContext throws once Dispose closes the listener, which ends the loop and
                    // the thread.
                    try { c = Listener.GetContext(); } catch (Exception) { return; }
                    // The lock guards the list against the test thread reading it.
                    lock (Paths) Paths.Add(c.Request.Url.AbsolutePath);
                    if (Files.TryGetValue(c.Request.Url.AbsolutePath, out byte[] Body))
                    {
                        c.Response.ContentLength64 = Body.Length;
                        if (c.Request.HttpMethod != "HEAD")
                            c.Response.OutputStream.Write(Body, 0, Body.Length);
                    }
                    else
                    {
                        c.Response.StatusCode = 404;
                    }
                    // Close sends the response; for HEAD only the length header is set.
                    c.Response.Close();
                }
            }) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            Listener.Close();
        }
    }
}
