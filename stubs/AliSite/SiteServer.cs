// Stand-in for the remote site that the plug-ins request from, which can't be had here.
// A small HTTP server on 127.0.0.1 that answers from a folder of files that the run or test
// gives it: a form post with a category id (_fmp.se._0.c) gets the file <id>.json, or
// {"success":false} when there is none; any other request gets the file at its path, or 404.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

namespace AliSite
{
    public class SiteServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _folder;

        public SiteServer(string folder, int port)
        {
            _folder = folder;
            Root = string.Format("http://127.0.0.1:{0}/", port);
            _listener.Prefixes.Add(Root);
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public string Root { get; }

        public static void Main(string[] args)
        {
            using (var server = new SiteServer(Path.GetFullPath(args[0]), args.Length > 1 ? int.Parse(args[1]) : 8377))
            {
                Console.WriteLine("AliSite stand-in: {0} answers from {1}", server.Root, args[0]);
                Thread.Sleep(Timeout.Infinite);
            }
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (HttpListenerException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                using (var response = context.Response)
                {
                    Answer(context.Request, response);
                }
            }
        }

        private void Answer(HttpListenerRequest request, HttpListenerResponse response)
        {
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();
            var categoryId = HttpUtility.ParseQueryString(body)["_fmp.se._0.c"];
            string text = null;
            if (categoryId != null)
            {
                var file = Path.Combine(_folder, Path.GetFileName(categoryId) + ".json");
                text = File.Exists(file) ? File.ReadAllText(file) : "{\"success\":false}";
            }
            else
            {
                var file = Path.Combine(_folder, request.Url.AbsolutePath.TrimStart('/'));
                if (File.Exists(file))
                    text = File.ReadAllText(file);
                else
                    response.StatusCode = 404;
            }
            var bytes = Encoding.UTF8.GetBytes(text ?? "");
            response.ContentType = "text/html; charset=utf-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
