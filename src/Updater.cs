/*
 * Asks the update service once, in the background, whether a newer version exists, sending the
 * assembly version in a CP-Ver header. GetUpdateExists starts the query on its first call and
 * returns false. Later calls report the answer once the response has arrived: a CP-Update header
 * of "Yes" sets the flag, and the body becomes the download address returned by GetUpdateUrl.
 */
using System;
using System.Net;
using System.Reflection;

namespace TELSALIA
{
    /// <summary>
    /// 所有程序自更新方面的操作都须经过本类。
    /// 
    /// 
    /// 外界无需持有本类的任何对象。
    /// </summary>
    public static class Updater
    {
        private const string QUERY_UPDATE_URL = "http://update.example/QueryUpdate.aspx";
        private static bool updateChecked = false, updateExists = false;
        private static string updateUrl = null;
        private static WebClient wc = new WebClient();

        private static void checkUpdateAsync()
        {
            wc.Headers.Set("CP-Ver", Assembly.GetExecutingAssembly().GetName().Version.ToString());
            wc.Headers.Set(HttpRequestHeader.UserAgent, @"Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1; SV1)");
            wc.Proxy = WebRequest.GetSystemWebProxy();
            wc.DownloadStringCompleted += new DownloadStringCompletedEventHandler(wc_DownloadStringCompleted);
            try
            {
                wc.DownloadStringAsync(new Uri(QUERY_UPDATE_URL));
            }
            catch { }
        }

        private static void wc_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            if (e.Cancelled || e.Error != null)
                return;
            string val = wc.ResponseHeaders["CP-Update"];
            if(val=="Yes")
            {
                updateExists = true;
                updateUrl = e.Result;
            }
        }

        public static bool GetUpdateExists()
        {
            // Until the response arrives, this keeps returning false, and GetUpdateUrl returns
            // null.
            if (updateChecked) return updateExists;
            checkUpdateAsync();
            updateChecked = true;
            return false;
        }
        public static string GetUpdateUrl()
        {
            return updateUrl;
        }
    }
}
