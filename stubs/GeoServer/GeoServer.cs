// Stand-in for the geo lookup server (ipapi.co/json/): a loopback HTTP listener on 127.0.0.1 that
// answers every GET with JSON holding "country" (this machine's region, RegionInfo.CurrentRegion)
// and "in_eu" (whether that country is one of the 27 EU members). Start() starts it once per
// process and returns its URL.
using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class GeoServer
{
    static readonly string[] EU = { "AT", "BE", "BG", "HR", "CY", "CZ", "DK", "EE", "FI", "FR", "DE", "GR", "HU", "IE", "IT", "LV", "LT", "LU", "MT", "NL", "PL", "PT", "RO", "SK", "SI", "ES", "SE" };
    // Kept for the life of the process (no initializer, so re-running the type initializer keeps it).
    static string url;

    public static string Start()
    {
        lock (EU) {
            if (url != null) return url;
            for (int attempt = 0; ; attempt++) {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                HttpListener listener = new HttpListener();
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                try { listener.Start(); } catch (HttpListenerException) { if (attempt < 5) continue; throw; }
                Thread t = new Thread(() => Serve(listener));
                t.IsBackground = true;
                t.Start();
                url = "http://127.0.0.1:" + port + "/json/";
                return url;
            }
        }
    }

    static void Serve(HttpListener listener)
    {
        while (true) {
            HttpListenerContext c = listener.GetContext();
            string country = RegionInfo.CurrentRegion.TwoLetterISORegionName;
            string json = "{\"ip\":\"127.0.0.1\",\"country\":\"" + country + "\",\"in_eu\":" + (Array.IndexOf(EU, country) >= 0 ? "true" : "false") + "}";
            byte[] body = Encoding.UTF8.GetBytes(json);
            c.Response.ContentType = "application/json";
            c.Response.ContentLength64 = body.Length;
            c.Response.OutputStream.Write(body, 0, body.Length);
            c.Response.Close();
        }
    }
}
