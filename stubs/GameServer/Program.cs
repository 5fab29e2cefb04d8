// Stand-in for the game server. It listens on this machine's loopback address over HTTP and
// answers each protobuf request of the client (Net.HttpHelper) with the reply type the client
// listens for, built from the request and from what earlier requests stored (Server.cs). It also
// answers the gift-code GETs of HttpConfig.CdKey_Get_URL and CdKey_Report_URL with JSON.
//   dotnet run --project stubs/GameServer [-- --port N] [--cdkey CODE=type:id:num[,type:id:num]]... [--state FILE] [--log]
// With --state the server keeps its state in FILE and reads it back at start.
// The port defaults to GAME_SERVER_PORT, else 18086, the port HttpConfig defaults to. Requests are
// served one at a time, so the state needs no locks. "listening on URL" is printed once ready;
// --log also prints a line for each request served.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace GameServer
{
    public static class Program
    {
        static int Main(string[] args)
        {
            string port = Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
            if (string.IsNullOrEmpty(port)) port = "18086";
            var cdkeys = new Dictionary<string, string>();
            bool log = false;
            string state = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--log") log = true;
                else if (args[i] == "--port" && i + 1 < args.Length) port = args[++i];
                else if (args[i] == "--state" && i + 1 < args.Length) state = args[++i];
                else if (args[i] == "--cdkey" && i + 1 < args.Length && args[i + 1].Contains("=")) { i++; cdkeys[args[i].Split('=')[0]] = args[i].Split('=')[1]; }
                else { Console.Error.WriteLine("unknown option " + args[i]); return 2; }
            }
            var server = new Server(cdkeys, log, state);
            var listener = new HttpListener();
            string url = string.Format("http://{0}:{1}/", IPAddress.Loopback, port);
            listener.Prefixes.Add(url);
            listener.Start();
            Console.WriteLine("listening on " + url);
            Listen(() => server, listener);
            return 0;
        }

        /// <summary>Serves the listener's requests one at a time by the server of the moment, for good
        /// (the Player runs it on a thread and starts a new server on each start of the game).</summary>
        public static void Listen(Func<Server> server, HttpListener listener)
        {
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Serve(server(), context);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e);
                    context.Response.StatusCode = 500;
                    context.Response.Close();
                }
            }
        }

        static void Serve(Server server, HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            byte[] reply;
            if (path.StartsWith("/cdkey/"))
            {
                reply = Encoding.UTF8.GetBytes(server.CdKey(path.Substring(7), context.Request.QueryString["key"]));
            }
            else
            {
                var body = new MemoryStream();
                context.Request.InputStream.CopyTo(body);
                reply = server.Answer(body.ToArray());
            }
            if (reply == null)
            {
                context.Response.StatusCode = 404;
            }
            else
            {
                context.Response.ContentLength64 = reply.Length;
                context.Response.OutputStream.Write(reply, 0, reply.Length);
            }
            context.Response.Close();
        }
    }
}
