// Stand-in for the promo ad server that the kit's PromoAds asks for its icon and interstitial lists
// (this project's server stand-in; see README). Real HTTP on port 8089: GET /api/promo/icon and
// /api/promo/inters answer the "icon" and "inters" lists of PromoServer/promos.json beside the
// program; GET /img/<name>.png answers a small blank PNG.
using System;
using System.IO;
using System.IO.Compression;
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
        static byte[] png;

        static string DataFile
        {
            get { return Path.Combine(AppContext.BaseDirectory, "PromoServer", "promos.json"); }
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
                Send(response, 200, "image/png", BlankPng());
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

        // A 4x4 opaque white PNG, built once.
        static byte[] BlankPng()
        {
            if (png != null)
            {
                return png;
            }
            const int size = 4;
            byte[] raw = new byte[size * (1 + size * 4)];
            for (int y = 0; y < size; y++)
            {
                int row = y * (1 + size * 4);
                raw[row] = 0; // no filter
                for (int i = 1; i <= size * 4; i++)
                {
                    raw[row + i] = 255;
                }
            }
            MemoryStream pixels = new MemoryStream();
            using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Optimal, true))
            {
                z.Write(raw, 0, raw.Length);
            }
            MemoryStream file = new MemoryStream();
            file.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] header = new byte[13];
            WriteInt(header, 0, size);
            WriteInt(header, 4, size);
            header[8] = 8;  // bits per channel
            header[9] = 6;  // RGBA
            Chunk(file, "IHDR", header);
            Chunk(file, "IDAT", pixels.ToArray());
            Chunk(file, "IEND", new byte[0]);
            png = file.ToArray();
            return png;
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] head = new byte[8];
            WriteInt(head, 0, data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            uint crc = 0xFFFFFFFFu;
            crc = Crc(crc, head, 4, 4);
            crc = Crc(crc, data, 0, data.Length);
            byte[] tail = new byte[4];
            WriteInt(tail, 0, (int)(crc ^ 0xFFFFFFFFu));
            s.Write(tail, 0, 4);
        }

        static uint Crc(uint crc, byte[] bytes, int start, int count)
        {
            for (int i = start; i < start + count; i++)
            {
                crc ^= bytes[i];
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
                }
            }
            return crc;
        }

        static void WriteInt(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }
    }
}
