// Stand-in for Nancy.Hosting.Self (no registry reachable here serves it): only the members the code uses, written
// from 016's RESTApiServer. NancyHost listens with System.Net.HttpListener and hands each request to the bootstrapper.
using System;
using System.IO;
using System.Net;
using System.Threading;
using Nancy.Bootstrapper;

namespace Nancy.Hosting.Self
{
    public class UrlReservations
    {
        /// <summary>Windows URL ACL reservations; HttpListener needs none under Mono, so nothing is reserved.</summary>
        public bool CreateAutomatically { get; set; }
    }

    public class HostConfiguration
    {
        public HostConfiguration()
        {
            UrlReservations = new UrlReservations();
        }

        public UrlReservations UrlReservations { get; set; }

        /// <summary>Listen on every host name, not only "localhost", when the base address names localhost.</summary>
        public bool RewriteLocalhost { get; set; }
    }

    public class NancyHost : IDisposable
    {
        private readonly Uri _baseUri;
        private readonly INancyBootstrapper _bootstrapper;
        private readonly HostConfiguration _configuration;
        private HttpListener _listener;

        public NancyHost(Uri baseUri, INancyBootstrapper bootstrapper, HostConfiguration configuration)
        {
            _baseUri = baseUri;
            _bootstrapper = bootstrapper;
            _configuration = configuration ?? new HostConfiguration();
        }

        public void Start()
        {
            _bootstrapper.Initialise();
            string basePath = _baseUri.AbsolutePath.TrimEnd('/') + "/";
            string host = _configuration.RewriteLocalhost && _baseUri.IsLoopback && _baseUri.Host == "localhost" ? "+" : _baseUri.Host;
            var listener = new HttpListener();
            listener.Prefixes.Add(_baseUri.Scheme + "://" + host + ":" + _baseUri.Port + basePath);
            listener.Start();
            _listener = listener;
            var thread = new Thread(() => Listen(listener, basePath)) { IsBackground = true, Name = "NancyHost" };
            thread.Start();
        }

        public void Stop()
        {
            HttpListener listener = _listener;
            _listener = null;
            if (listener != null)
                listener.Close();
        }

        public void Dispose()
        {
            Stop();
        }

        private void Listen(HttpListener listener, string basePath)
        {
            while (listener.IsListening)
            {
                HttpListenerContext http;
                try
                {
                    http = listener.GetContext();
                }
                catch (Exception)
                {
                    // Stop closed the listener.
                    return;
                }
                ThreadPool.QueueUserWorkItem(state => Answer(http, basePath));
            }
        }

        private void Answer(HttpListenerContext http, string basePath)
        {
            try
            {
                string path = http.Request.Url.AbsolutePath;
                path = "/" + (path.StartsWith(basePath, StringComparison.OrdinalIgnoreCase) ? path.Substring(basePath.Length) : path.TrimStart('/'));
                var context = new NancyContext { Request = new Request(http.Request.HttpMethod, path, ReadBody(http.Request)) };
                Response response = _bootstrapper.Handle(context);
                // The body is made first: Contents may close the stream it writes to.
                var body = new MemoryStream();
                response.Contents(body);
                byte[] bytes = body.ToArray();
                http.Response.StatusCode = (int)response.StatusCode;
                http.Response.ContentType = response.ContentType;
                http.Response.ContentLength64 = bytes.Length;
                http.Response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                http.Response.StatusCode = 500;
            }
            finally
            {
                http.Response.Close();
            }
        }

        private static Stream ReadBody(HttpListenerRequest request)
        {
            var body = new MemoryStream();
            if (request.HasEntityBody)
                request.InputStream.CopyTo(body);
            body.Position = 0;
            return body;
        }
    }
}
