// Stand-in for the game's online ranking server (the PHP endpoints under /vamp_project/ and /ranking/),
// which is not available here. It keeps its users and ranking entries in memory while it runs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace GameServer
{
    public class Server
    {
        private record Entry(string Stage, string Id, string Name, long Score);

        private readonly object sync = new object();
        private readonly List<string> users = new List<string>();
        private readonly List<Entry> entries = new List<Entry>();
        private readonly HttpListener listener = new HttpListener();

        public string Url { get; private set; }

        public static Server Start(int port)
        {
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Server server = new Server();
            server.Url = "http://127.0.0.1:" + port;
            server.listener.Prefixes.Add(server.Url + "/");
            server.listener.Start();
            Task.Run(server.Loop);
            return server;
        }

        public void Stop()
        {
            try
            {
                listener.Close();
            }
            catch (Exception)
            {
            }
        }

        private async Task Loop()
        {
            while (true)
            {
                HttpListenerContext context = null;
                try
                {
                    context = await listener.GetContextAsync();
                    Handle(context);
                }
                catch (Exception)
                {
                    if (context == null)
                    {
                        return; // the listener was stopped
                    }
                    context.Response.Abort();
                }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            Dictionary<string, string> form = new Dictionary<string, string>();
            foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = pair.Split('=', 2);
                form[WebUtility.UrlDecode(parts[0])] = parts.Length > 1 ? WebUtility.UrlDecode(parts[1]) : "";
            }
            string Field(string key) => form.TryGetValue(key, out string value) ? value : "";

            int status = 200;
            string text;
            lock (sync)
            {
                switch (context.Request.Url.AbsolutePath)
                {
                    case "/vamp_project/register_user.php":
                        users.Add(Field("name"));
                        text = users.Count.ToString(CultureInfo.InvariantCulture);
                        break;
                    case "/vamp_project/get_name.php":
                    case "/ranking/get_name.php":
                        bool known = int.TryParse(Field("id"), out int id) && id >= 1 && id <= users.Count;
                        text = known ? users[id - 1] : "";
                        break;
                    case "/vamp_project/insert_ranking.php":
                    case "/ranking/insert_ranking.php":
                        if (long.TryParse(Field("score"), NumberStyles.Integer, CultureInfo.InvariantCulture, out long score))
                        {
                            entries.Add(new Entry(Field("stage"), Field("id"), Field("name"), score));
                            text = "OK";
                        }
                        else
                        {
                            status = 400;
                            text = "score must be an integer";
                        }
                        break;
                    case "/vamp_project/get_ranking.php":
                        // OrderByDescending is stable, so equal scores keep their insert order.
                        text = string.Join("\n", entries.Where(e => e.Stage == Field("stage"))
                            .OrderByDescending(e => e.Score).Take(5).Select(e => e.Name + "," + e.Score));
                        break;
                    case "/vamp_project/get_highscore.php":
                        long? best = entries.Where(e => e.Stage == Field("stage") && e.Id == Field("id")).Max(e => (long?)e.Score);
                        text = best.HasValue ? best.Value.ToString(CultureInfo.InvariantCulture) : "";
                        break;
                    default:
                        status = 404;
                        text = "not found";
                        break;
                }
            }

            byte[] bytes = Encoding.UTF8.GetBytes(text);
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0], CultureInfo.InvariantCulture) : 5080;
            Server server = Start(port);
            Console.WriteLine("GameServer listening on " + server.Url);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
