// Stand-in helper (not part of the product): a tiny HTTP server on System.Net.HttpListener,
// bound to 127.0.0.1 only, that the server stand-ins share.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Servers
{
    public abstract class HttpServer
    {
        private readonly int requestedPort;
        private HttpListener listener;

        /// <summary>
        /// Port 0 picks a free port when started.
        /// </summary>
        protected HttpServer(int port)
        {
            requestedPort = port;
        }

        public int Port { get; private set; }

        /// <summary>
        /// "http://127.0.0.1:PORT", without a trailing slash.
        /// </summary>
        public string BaseUrl
        {
            get { return "http://127.0.0.1:" + Port; }
        }

        public virtual void Start()
        {
            // HttpListener can't take port 0: ask the system for a free port, retrying if another
            // process takes it in between.
            for (int attempt = 0; ; attempt++)
            {
                Port = requestedPort != 0 ? requestedPort : FreePort();
                listener = new HttpListener();
                listener.Prefixes.Add(BaseUrl + "/");
                try
                {
                    listener.Start();
                    break;
                }
                catch (HttpListenerException)
                {
                    listener.Close();
                    if (requestedPort != 0 || attempt == 4)
                    {
                        throw;
                    }
                }
            }
            HttpListener current = listener;
            Thread thread = new Thread(() => Serve(current));
            thread.IsBackground = true;
            thread.Start();
        }

        public virtual void Stop()
        {
            if (listener != null)
            {
                listener.Close();
                listener = null;
            }
        }

        private static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private void Serve(HttpListener current)
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = current.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                Task.Run(() =>
                {
                    try
                    {
                        Handle(context);
                    }
                    catch (Exception exception)
                    {
                        Console.Error.WriteLine(GetType().Name + ": " + exception.Message);
                        try
                        {
                            context.Response.StatusCode = 500;
                        }
                        catch (Exception)
                        {
                        }
                    }
                    finally
                    {
                        context.Response.Close();
                    }
                });
            }
        }

        protected abstract void Handle(HttpListenerContext context);

        protected static void WriteText(HttpListenerResponse response, int status, string contentType, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            response.StatusCode = status;
            response.ContentType = contentType;
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        protected static void WriteJson(HttpListenerResponse response, object value)
        {
            WriteText(response, 200, "application/json; charset=utf-8", JsonSerializer.Serialize(value));
        }

        protected static void WriteNotFound(HttpListenerResponse response)
        {
            WriteText(response, 404, "text/plain", "Not found");
        }
    }
}
