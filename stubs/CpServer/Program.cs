// Stand-in for the add-in's web servers, which can't be had here: the command server
// (Command.aspx: GetNotice, GetTmplById, GetTmplsByTitle, TmplDown) and the update server
// (QueryUpdate.aspx). It answers whatever host a request names, so the add-in reaches it as its
// HTTP proxy (http_proxy=http://127.0.0.1:PORT). Its answers come from the JSON files and
// templates of its data folder, read on each request.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace CpServer {
    public static class Program {
        static void Main(string[] args) {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8765;
            string data = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
            Start(port, data);
            Console.WriteLine("CpServer on port {0}, data in {1}", port, data);
            Thread.Sleep(Timeout.Infinite);
        }

        public static HttpListener Start(int port, string data) {
            var listener = new HttpListener();
            listener.Prefixes.Add(string.Format("http://*:{0}/", port));
            listener.Start();
            new Thread(() => {
                while (listener.IsListening) {
                    HttpListenerContext context;
                    try {
                        context = listener.GetContext();
                    } catch (Exception) {
                        return;
                    }
                    try {
                        answer(context.Request, context.Response, data);
                    } catch (Exception e) {
                        Console.Error.WriteLine(e);
                        context.Response.StatusCode = 500;
                    }
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        private static void answer(HttpListenerRequest request, HttpListenerResponse response, string data) {
            switch (request.Url.AbsolutePath) {
                case "/Command.aspx":
                    command(request, response, data);
                    break;
                case "/QueryUpdate.aspx":
                    // The body names the update only when the data's version is above the caller's.
                    var update = JObject.Parse(File.ReadAllText(Path.Combine(data, "update.json")));
                    bool newer = new Version((string)update["Version"]) > new Version(request.Headers["CP-Ver"] ?? "0.0");
                    response.AddHeader("CP-Update", newer ? "Yes" : "No");
                    write(response, newer ? (string)update["Url"] : string.Empty);
                    break;
                default:
                    response.StatusCode = 404;
                    break;
            }
        }

        /// <summary>
        /// "_cmds" holds the commands as WebCommand joins them: "\0-\0-\0" between commands,
        /// "\0-\0" between a command's components. The first command is answered.
        /// </summary>
        private static void command(HttpListenerRequest request, HttpListenerResponse response, string data) {
            var query = request.Url.Query;
            int i = query.IndexOf("_cmds=");
            var cmds = Uri.UnescapeDataString(i < 0 ? string.Empty : query.Substring(i + "_cmds=".Length).Split('&')[0]);
            var parts = cmds.Split(new[] { "\0-\0-\0" }, StringSplitOptions.None)[0].Split(new[] { "\0-\0" }, StringSplitOptions.None);
            var arg = parts.Length > 1 ? parts[1] : string.Empty;
            var tmpls = JArray.Parse(File.ReadAllText(Path.Combine(data, "templates.json")));
            var byId = tmpls.FirstOrDefault(t => (string)t["Id"] == arg);
            JToken result;
            switch (parts[0]) {
                case "GetNotice":
                    result = JObject.Parse(File.ReadAllText(Path.Combine(data, "notice.json")));
                    break;
                case "GetTmplById":
                    result = byId;
                    break;
                case "GetTmplsByTitle":
                    result = new JArray(tmpls.Where(t => ((string)t["Title"]).Contains(arg)));
                    break;
                case "TmplDown":
                    if (byId == null) {
                        response.StatusCode = 404;
                        return;
                    }
                    var file = (string)byId["Filename"];
                    response.AddHeader("Content-Disposition", "attachment; filename=" + file);
                    var bytes = File.ReadAllBytes(Path.Combine(data, file));
                    response.OutputStream.Write(bytes, 0, bytes.Length);
                    return;
                default:
                    response.StatusCode = 404;
                    return;
            }
            response.ContentType = "application/json; charset=utf-8";
            write(response, new JObject(new JProperty("Results", new JObject(new JProperty("Data", result)))).ToString());
        }

        private static void write(HttpListenerResponse response, string text) {
            var bytes = Encoding.UTF8.GetBytes(text);
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }
    }
}
