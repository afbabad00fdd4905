// Shared by the localhost server stand-ins (the back end and the sign-in server): an HTTP listener
// on a free localhost port that hands each request to Answer and writes JSON answers.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Stubs.BackEnd
{
    public abstract class LocalHttpServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _errorKey;

        /// <param name="errorKey">The property that names an unexpected failure in a 500 answer.</param>
        protected LocalHttpServer(string errorKey)
        {
            _errorKey = errorKey;
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            var port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            BaseUri = new Uri($"http://localhost:{port}/");
            _listener.Prefixes.Add(BaseUri.ToString());
            _listener.Start();
            Task.Run(ListenAsync);
        }

        public Uri BaseUri { get; }

        protected abstract void Answer(HttpListenerContext context);

        private async Task ListenAsync()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await _listener.GetContextAsync(); }
                catch (Exception) { return; }
                try { Answer(context); }
                catch (Exception ex) { Write(context.Response, 500, new JObject { [_errorKey] = ex.Message }); }
            }
        }

        protected static void Write(HttpListenerResponse response, int status, JToken content)
        {
            var bytes = Encoding.UTF8.GetBytes(content.ToString(Formatting.None));
            response.StatusCode = status;
            response.ContentType = "application/json";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        public void Dispose() => _listener.Close();
    }
}
