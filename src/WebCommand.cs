/*
 * Sends commands to the server as one HTTP GET and hands the reply to per-command parsers.
 * Commands are serialized into a single query parameter, and the download runs asynchronously on a
 * WebClient. The completion handler finds the caller's callback in the user state. Each AsyncDo_
 * method pairs a command name with a parser that walks the JSON tokens, matches their paths
 * against fixed patterns and fills a Notice or Template, then reports through one static delegate
 * per command. Failures of any kind reach that delegate as null.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using Newtonsoft.Json;
using System.IO;
using System.Text.RegularExpressions;
using System.Globalization;

// Notice: Assume http request takes most of the time, thus I don't use multi thread for json parsing, but 
//         just the async handler of WebClient, which may not be perfect.

namespace TELSALIA
{
    /// <summary>
    /// 本类定义了程序同服务器进行交互所需的底层逻辑。
    /// 
    /// 通过 HTTP-GET，WebClient 向 Command.aspx 发送命令，然后 Command.aspx 
    /// 处理之并返回 JSON 数据。
    /// </summary>
    public class WebCommand
    {
        /// <summary>
        /// Receives a string, a byte array, or null on failure.
        /// </summary>
        public delegate void CommandCallback(object results);

        /// <summary>
        /// Indicates what parameters should the command be constructed by. 
        /// 
        /// An element can either be a simple data or a data array.
        /// </summary>
        public Object[] CommandComponents;

        /// <summary>
        /// 构造指定了命令构件的命令对象。
        /// </summary>
        /// <param name="commandComponents">命令构件</param>
        public WebCommand(params Object[] commandComponents)
        {
            CommandComponents = commandComponents;
        }

        /// <summary>
        /// 根据指定的命令序列化之。
        /// 
        /// 命令的组合形式：
        /// 
        /// 构件之间以 "\0-\0" 分隔，数组构件的各元素之间以 "\0" 分隔，
        /// 命令之间以 "\0-\0-\0" 分隔。
        /// </summary>
        /// <param name="commands"></param>
        /// <returns></returns>
        private static string cmd_seri(params WebCommand[] commands)
        {
            // Example: one command ("GetNotice", 1.5f) gives "GetNotice\0-\01.5" and then
            // "_cmds=GetNotice%00-%001.5". Each component is followed by a three-character
            // separator; the last one per command is swapped for the five-character command
            // separator, and the last of those is cut at the end. So at least one command with at
            // least one component is expected.
            StringBuilder bdr = new StringBuilder();
            foreach (var command in commands)
            {
                foreach (var component in command.CommandComponents)
                {
                    if (component is System.Array)
                    {
                        foreach (var item in component as System.Array)
                        {
                            // Array items are joined with a single \0. Invariant culture keeps
                            // numbers such as 1.5 independent of the user's locale.
                            bdr.AppendFormat(CultureInfo.InvariantCulture, "{0}\x00", item);
                        }
                        bdr.Remove(bdr.Length - 1, 1); // remove the last '\0'
                    }
                    else
                    {
                        bdr.Append(Convert.ToString(component, CultureInfo.InvariantCulture));
                    }
                    bdr.Append("\x00-\x00");
                }
                bdr.Remove(bdr.Length - 3, 3);
                bdr.Append("\x00-\x00-\x00");
            }
            bdr.Remove(bdr.Length - 5, 5);
            return string.Format("_cmds={0}", Uri.EscapeDataString(bdr.ToString()));
        }
        #region Async do
        /// <summary>
        /// 异步执行一个远程指令。
        /// </summary>
        /// <param name="commands">所要执行的软件命令对象</param>
        /// <param name="callback">结果回调</param>
        public static void AsyncDo(bool wantStringResult, CommandCallback callback, params WebCommand[] commands)
        {
            // The callback travels as the async user state and is read back by the matching
            // completion handler.
            var addr = string.Format("{0}?{1}", "http://server.example/Command.aspx", cmd_seri(commands));
            WebClient wc = new WebClient();
            wc.Headers.Set(HttpRequestHeader.Referer, "http://server.example/cp/");
            wc.Proxy = WebRequest.GetSystemWebProxy();
            wc.Encoding = Encoding.UTF8;
            wc.DownloadStringCompleted += new DownloadStringCompletedEventHandler(wc_DownloadStringCompleted);
            wc.DownloadDataCompleted += new DownloadDataCompletedEventHandler(wc_DownloadDataCompleted);
            try
            {
                // wantStringResult decides which download is started and so which of the two
                // handlers runs. An exception while starting is swallowed, and the callback is
                // then never called.
                if (wantStringResult)
                    wc.DownloadStringAsync(new Uri(addr), callback);
                else
                    wc.DownloadDataAsync(new Uri(addr), callback);
            }
            catch {}
        }

        //
        // download string data completed
        private static void wc_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            CommandCallback callback = e.UserState as CommandCallback;
            // Failure, cancellation and a body that is not JSON are all reported as a null result,
            // so callers cannot tell them apart.
            if (e.Cancelled || e.Error != null)
                callback.Invoke(null);
            else
            {
                // The callback parses the JSON inside this try, so a JsonReaderException raised
                // partway through makes the callback run a second time with null.
                try { callback.Invoke(e.Result); }
                catch (JsonReaderException) { callback.Invoke(null); }
            }
        }
        //
        // download data data completed
        private static void wc_DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e)
        {
            CommandCallback callback = e.UserState as CommandCallback;
            if (e.Cancelled || e.Error != null)
                callback.Invoke(null);
            else
            {
                // A body without a Content-Disposition header is not treated as a file and is
                // reported as null.
                string disposition = ((WebClient)sender).ResponseHeaders["Content-Disposition"];
                if (string.IsNullOrEmpty(disposition))
                {
                    callback.Invoke(null);
                    return;
                }
                callback.Invoke(e.Result);
            }
        }
        #endregion
        #region Assist of parse
        /// <summary>
        /// Tests whether a JSON.NET token path fits a dotted pattern and extracts array indices.
        /// Both are split at dots and must have the same segment count. Each path segment must
        /// begin with the pattern segment and may only add "[n]". Pattern "Results.Data.Id" with
        /// path "Results.Data[2].Id" gives true with indices {-1,2,-1}; "Results.Data.Identifier"
        /// fails because "entifier" is not an index.
        /// </summary>
        private static bool matchJsonPathModel(string pathModel, string path, out int[] indices)
        {
            string[] rp = path.Split('.');
            string[] rpm = pathModel.Split('.');
            int len = rp.Length;
            indices = new int[len];
            if (len != rpm.Length) return false;
            for (int i = 0; i < len; ++i)
            {
                if (!rp[i].StartsWith(rpm[i])) return false;
                string suffix = rp[i].Substring(rpm[i].Length);
                if (suffix == string.Empty)
                {
                    indices[i] = -1;
                }
                else
                {
                    var m = Regex.Match(suffix, @"^\[(\d+)\]$");
                    if (!m.Success) return false;
                    indices[i] = int.Parse(m.Groups[1].Value);
                }
            }
            return true;
        }
        #endregion
        #region Async commands
        #region GetNotice
        /// <summary>
        /// Without a subscriber, nothing is parsed. Each field is taken from a string token at its
        /// path, and fields missing from the reply stay null. The index output is ignored here.
        /// </summary>
        private static void getNotice_callback(object objResults)
        {
            if (OnGetNotice == null) return;
            string jsonInput = objResults as string;
            if (jsonInput == null)
            {
                OnGetNotice(null);
                return;
            }
            int[] idx;
            var result = new Notice();
            JsonReader rdr = new JsonTextReader(new StringReader(jsonInput));
            while (rdr.Read())
            {
                if (matchJsonPathModel("Results.Data.Text", rdr.Path, out idx) && rdr.TokenType == JsonToken.String)
                {
                    result.Text = rdr.Value as string;
                }
                else if (matchJsonPathModel("Results.Data.Link", rdr.Path, out idx) && rdr.TokenType == JsonToken.String)
                {
                    result.Link = rdr.Value as string;
                }
                else if (matchJsonPathModel("Results.Data.LinkText", rdr.Path, out idx) && rdr.TokenType == JsonToken.String)
                {
                    result.LinkText = rdr.Value as string;
                }
            }
            OnGetNotice(result);
        }
        public delegate void OnGetNoticeCallBack(Notice notice);
        /// <summary>
        /// A single static handler shared by every GetNotice request.
        /// </summary>
        public static OnGetNoticeCallBack OnGetNotice = null;
        /// <summary>
        /// The version is sent in invariant format, so 1.5 is sent as "1.5".
        /// </summary>
        public static void AsyncDo_GetNotice(float ver)
        {
            var c1 = new WebCommand("GetNotice", ver);
            AsyncDo(true, new CommandCallback(getNotice_callback), c1);
        }
        #endregion
        #region GetTmplById
        private static void getTmplById_callback(object objResults)
        {
            if (OnGetTmplById == null) return;
            string jsonInput = objResults as string;
            if (jsonInput == null)
            {
                OnGetTmplById(null);
                return;
            }
            int[] idx;
            var result = new Template();
            JsonReader rdr = new JsonTextReader(new StringReader(jsonInput));
            while (rdr.Read())
            {
                // JSON.NET returns integer tokens as long, hence the unboxing to long before
                // narrowing to int.
                if (matchJsonPathModel("Results.Data.Id", rdr.Path, out idx) && rdr.TokenType == JsonToken.Integer)
                {
                    result.Id = (int)(long)rdr.Value;
                }
                else if (matchJsonPathModel("Results.Data.Ver", rdr.Path, out idx) && rdr.TokenType == JsonToken.Integer)
                {
                    result.Ver= (int)(long)rdr.Value;
                }
                else if (matchJsonPathModel("Results.Data.Title", rdr.Path, out idx) && rdr.TokenType == JsonToken.String)
                {
                    result.Title = rdr.Value as string;
                }
                else if (matchJsonPathModel("Results.Data.Category", rdr.Path, out idx) && rdr.TokenType == JsonToken.String)
                {
                    result.Category = rdr.Value as string;
                }
                else if (matchJsonPathModel("Results.Data.Providers", rdr.Path, out idx) && rdr.TokenType == JsonToken.String)
                {
                    result.Providers = rdr.Value as string;
                }
                else if (matchJsonPathModel("Results.Data.Filename", rdr.Path, out idx) && rdr.TokenType == JsonToken.String)
                {
                    result.Filename = rdr.Value as string;
                }
                else if (matchJsonPathModel("Results.Data.Effect", rdr.Path, out idx) && rdr.TokenType == JsonToken.Boolean)
                {
                    result.Effect = (bool)rdr.Value;
                }
            }
            // Fields absent from the reply keep their defaults: 0 for numbers, null for text and
            // false for Effect, and Installed stays false.
            OnGetTmplById(result);
        }
        public delegate void OnGetTmplByIdCallBack(Template tmpl);
        public static OnGetTmplByIdCallBack OnGetTmplById = null;
        public static void AsyncDo_GetTmplById(int id)
        {
            var c1 = new WebCommand("GetTmplById", id);
            AsyncDo(true, new CommandCallback(getTmplById_callback), c1);
        }
        #endregion
        #region GetTmplsByTitle

        /// <summary>
        /// Data is expected to be an array, and idx[1] is the element index taken from paths such
        /// as "Results.Data[1].Title". A new Template is appended when a field of the next element
        /// first appears. This assumes elements arrive in order and each has at least one matched
        /// field, so Data[0] and Data[1] fill result[0] and result[1].
        /// </summary>
        private static void getTmplsByTitle_callback(object objResults)
        {
            if (OnGetTmplsByTitle == null) return;
            string jsonInput = objResults as string;
            if (jsonInput == null)
            {
                OnGetTmplsByTitle(null);
                return;
            }
            int[] idx;
            var result = new List<Template>();
            JsonReader rdr = new JsonTextReader(new StringReader(jsonInput));
            while (rdr.Read())
            {
                if (matchJsonPathModel("Results.Data.Id", rdr.Path, out idx) && rdr.TokenType == JsonToken.Integer)
                {
                    int x = idx[1];
                    if (result.Count <= x) result.Add(new Template());
                    result[x].Id = (int)(long)rdr.Value;
                }
                else if (matchJsonPathModel("Results.Data.Ver", rdr.Path, out idx) && rdr.TokenType == JsonToken.Integer)
                {
                    int x = idx[1];
                    if (result.Count <= x) result.Add(new Template());
                    result[x].Ver = (int)(long)rdr.Value;
                }
                else if (matchJsonPathModel("Results.Data.Title", rdr.Path, out idx) && rdr.TokenType == JsonToken.String)
                {
                    int x = idx[1];
                    if (result.Count <= x) result.Add(new Template());
                    result[x].Title = rdr.Value as string;
                }
                else if (matchJsonPathModel("Results.Data.Category", rdr.Path, out idx) && rdr.TokenType == JsonToken.String)
                {
                    int x = idx[1];
                    if (result.Count <= x) result.Add(new Template());
                    result[x].Category = rdr.Value as string;
                }
                else if (matchJsonPathModel("Results.Data.Providers", rdr.Path, out idx) && rdr.TokenType == JsonToken.String)
                {
                    int x = idx[1];
                    if (result.Count <= x) result.Add(new Template());
                    result[x].Providers = rdr.Value as string;
                }
                else if (matchJsonPathModel("Results.Data.Filename", rdr.Path, out idx) && rdr.TokenType == JsonToken.String)
                {
                    int x = idx[1];
                    if (result.Count <= x) result.Add(new Template());
                    result[x].Filename = rdr.Value as string;
                }
                else if (matchJsonPathModel("Results.Data.Effect", rdr.Path, out idx) && rdr.TokenType == JsonToken.Boolean)
                {
                    int x = idx[1];
                    if (result.Count <= x) result.Add(new Template());
                    result[x].Effect = (bool)rdr.Value;
                }
            }
            // An empty Data array yields an empty list, whereas a failed request yields null.
            OnGetTmplsByTitle(result);
        }
        public delegate void OnGetTmplsByTitleCallBack(List<Template> tmplList);
        public static OnGetTmplsByTitleCallBack OnGetTmplsByTitle = null;
        public static void AsyncDo_GetTmplsByTitle(string title)
        {
            var c1 = new WebCommand("GetTmplsByTitle", title);
            AsyncDo(true, new CommandCallback(getTmplsByTitle_callback), c1);
        }
        #endregion
        #region TmplDown
        /// <summary>
        /// Passes null on any failure or when the reply is not an attachment; otherwise the bytes
        /// go to the handler unchanged.
        /// </summary>
        private static void tmplDown_callback(object objResults)
        {
            byte[] bytes = objResults as byte[];
            if(OnTmplDown!=null)
                OnTmplDown(bytes);
        }
        public delegate void OnTmplDownCallBack(byte[] bytes);
        public static OnTmplDownCallBack OnTmplDown = null;
        /// <summary>
        /// Uses the byte download path, so the reply body is not decoded as text.
        /// </summary>
        public static void AsyncDo_TmplDown(int id)
        {
            var c1 = new WebCommand("TmplDown", id);
            AsyncDo(false, new CommandCallback(tmplDown_callback), c1);
        }
        #endregion
        #endregion
    }
}
