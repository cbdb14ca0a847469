// Stand-in for the promo ad server that the kit's PromoAds asks for its icon and interstitial lists
// (this project's server stand-in; see README). Real HTTP on port 8089: GET /api/promo/icon and
// /api/promo/inters answer the "icon" and "inters" lists of PromoServer/promos.json beside the
// program; GET /img/<name>.png answers the blank picture PromoServer/blank.png.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace StandIns
{
    public static class PromoAdsServer
    {
        public const int Port = 8089;
        public const string Host = "console.promo.example";

        static readonly object gate = new object();
        static HttpListener listener;

        static string DataFile
        {
            get { return Path.Combine(AppContext.BaseDirectory, "PromoServer", "promos.json"); }
        }

        static string BlankPng
        {
            get { return Path.Combine(AppContext.BaseDirectory, "PromoServer", "blank.png"); }
        }

        // Starts serving on a background thread; does nothing when already serving.
        public static void Start()
        {
            lock (gate)
            {
                if (listener != null)
                {
                    return;
                }
                HttpListener l = Open(true);
                if (l == null)
                {
                    // The host name does not resolve here: serve on the loopback address only.
                    l = Open(false);
                }
                listener = l;
                Thread thread = new Thread(() => Serve(l));
                thread.IsBackground = true;
                thread.Name = "PromoAdsServer";
                thread.Start();
            }
        }

        public static void Stop()
        {
            lock (gate)
            {
                if (listener == null)
                {
                    return;
                }
                listener.Close();
                listener = null;
            }
        }

        static HttpListener Open(bool withHostName)
        {
            HttpListener l = new HttpListener();
            l.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            if (withHostName)
            {
                l.Prefixes.Add("http://" + Host + ":" + Port + "/");
            }
            try
            {
                l.Start();
                return l;
            }
            catch (Exception) when (withHostName)
            {
                l.Close();
                return null;
            }
        }

        static void Serve(HttpListener l)
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = l.GetContext();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                try
                {
                    Answer(context);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("PromoAdsServer: " + e.Message);
                    try
                    {
                        context.Response.Abort();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        static void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            HttpListenerResponse response = context.Response;
            Console.Error.WriteLine("PromoAdsServer: " + context.Request.HttpMethod + " " + path);
            if (context.Request.HttpMethod != "GET")
            {
                Send(response, 405, "text/plain", Encoding.UTF8.GetBytes("GET only"));
            }
            else if (path == "/api/promo/icon" || path == "/api/promo/inters")
            {
                string list = path.Substring("/api/promo/".Length);
                JToken promos = JObject.Parse(File.ReadAllText(DataFile))[list] ?? new JArray();
                Send(response, 200, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(promos.ToString()));
            }
            else if (path.StartsWith("/img/", StringComparison.Ordinal) && path.EndsWith(".png", StringComparison.Ordinal))
            {
                Send(response, 200, "image/png", File.ReadAllBytes(BlankPng));
            }
            else
            {
                Send(response, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
            }
        }

        static void Send(HttpListenerResponse response, int status, string type, byte[] body)
        {
            response.StatusCode = status;
            response.ContentType = type;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }
    }
}
