/*
 * Checks over the network for a newer release. IsNewerVersionAvailable gets release info through
 * GetNewestVersionInfo, which first tests connectivity with IsWebsiteAvailable, then compares the
 * fetched version with this application's product version. The fetched version, download address
 * and description live in static properties, so once a version has been read, later calls reuse
 * it.
 */
using System;
using System.Windows.Forms;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

using System.IO;

namespace AlnoRio.util
{
    static class UpdateReleaseCheckUtil
    {
        internal const string WEBSITE_NAME = "www.grep-tool.example";
        internal const string RELEASE_VERSIONINFO_URL = "https://www.grep-tool.example/AlnoRio/release.html";
        internal const string ONLINE_HELP_URL = "http://www.grep-tool.example/AlnoRio/help/";
        internal const string ABOUTPAGE_URL = "http://www.grep-tool.example/AlnoRio/";
        internal const string README_URL = "http://www.grep-tool.example/AlnoRio/Readme.txt";
        internal static readonly string ThisAppVersion = Application.ProductVersion;

        //次のバージョン情報を取得する
        internal static string ReleaseAppVersion
        {
            get;
            private set;
        }
        internal static string ReleaseAppUrl
        {
            get;
            private set;
        }
        internal static string ReleaseAppDesc
        {
            get;
            private set;
        }

        /// <summary>
        /// A null version means nothing has been fetched yet; the download address falls back to
        /// the about page until a fetched one replaces it.
        /// </summary>
        static UpdateReleaseCheckUtil()
        {
            ReleaseAppVersion = null;
            ReleaseAppUrl = ABOUTPAGE_URL;
            ReleaseAppDesc = "";
        }

        /// <summary>
        /// WEBサイトからの更新可否判定
        ///  1. ネットワークの可否を確認
        ///  2. WEBサイト（外部）の可否を確認
        /// </summary>
        /// <returns>True:ネットワーク利用有</returns>
        internal static bool IsWebsiteAvailable()
        {
            // Returns false at once when no network is available, then requires the site host to
            // resolve through DNS; a resolution error counts as unavailable.
            bool hasNetwork = NetworkInterface.GetIsNetworkAvailable();
            if (!hasNetwork)
            {
                return false;
            }

            try
            {
                IPAddress[] host = Dns.GetHostAddresses(WEBSITE_NAME);
                return host.Length > 0;
            }
            catch (SocketException)
            {
            }
            return false;
        }

        /// <summary>
        /// WEBサイトからのバージョン情報の取得
        /// </summary>
        /// <returns></returns>
        internal static bool GetNewestVersionInfo()
        {
            // Any earlier read of a version makes this return true without going online.
            if (ReleaseAppVersion != null)
            {
                return true;
            }

            if (IsWebsiteAvailable())
            {
                var Req = WebRequest.Create(RELEASE_VERSIONINFO_URL);
                var Proxy = WebRequest.GetSystemWebProxy();
                // The system proxy is used only when it is a WebProxy, and then with the current
                // user's default credentials.
                if (Proxy is WebProxy)
                {
                    (Proxy as WebProxy).UseDefaultCredentials = true;
                    Req.Proxy = Proxy;
                }
                Req.Timeout = 15 * 1000;
                try
                {

                    using (HttpWebResponse resp = (HttpWebResponse)Req.GetResponse())
                    using (Stream stream = resp.GetResponseStream())
                    using (var reader = new StreamReader(stream))
                    {
                        // The body is split into lines with empty ones dropped. Line one is the
                        // version, line two the download address and line three the description;
                        // the description defaults to a message built from the version.
                        string[] lines = reader.ReadToEnd().Split(ConfigHelper.NEWLINE_CHAR, StringSplitOptions.RemoveEmptyEntries);
                        reader.Close();
                        stream.Close();

                        if (lines.Length > 0)
                        {
                            ReleaseAppVersion = lines[0];
                        }
                        if (lines.Length > 1)
                        {
                            ReleaseAppUrl = lines[1];
                        }
                        ReleaseAppDesc = (lines.Length > 2) ? lines[2] : "新バージョン(" + ReleaseAppVersion + ")が以下のURLよりダウンロード可能です。";
                    }
                }
                catch (WebException)
                {
                    // Only WebException is caught. True is returned even if the body had no lines;
                    // the version then stays null, and the next call fetches again.
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// WEBサイトから取得したバージョン情報から、最新かチェック
        /// </summary>
        /// <returns>true:新バージョン有効</returns>
        internal static bool IsNewerVersionAvailable()
        {
            if (ReleaseAppVersion == null)
            {
                GetNewestVersionInfo();
            }

            // Versions are compared as strings with CompareTo, not as numbers; a failed fetch
            // leaves the version null and gives false.
            if (ReleaseAppVersion != null && ReleaseAppVersion.CompareTo(ThisAppVersion) > 0)
            {
                return true;
            }
            return false;
        }
    }
}
