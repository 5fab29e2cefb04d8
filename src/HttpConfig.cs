using System;
using System.Net;

namespace Net
{
    /// <summary>
    /// Addresses of the game server. The host and port come from the GAME_SERVER_HOST and
    /// GAME_SERVER_PORT settings of the environment; unset, they are this machine's loopback address
    /// and port 18086, where the stand-in server listens by default.
    /// </summary>
    public static class HttpConfig
    {
        private const string HostSetting = "GAME_SERVER_HOST";
        private const string PortSetting = "GAME_SERVER_PORT";
        private const int DefaultPort = 18086;

        public static string URL
        {
            get
            {
                string host = Environment.GetEnvironmentVariable(HostSetting);
                string port = Environment.GetEnvironmentVariable(PortSetting);
                return string.Format("http://{0}:{1}/", string.IsNullOrEmpty(host) ? IPAddress.Loopback.ToString() : host,
                    string.IsNullOrEmpty(port) ? DefaultPort.ToString() : port);
            }
        }

        /// <summary>
        /// Redeeming a gift code: the caller appends "?key=" and the code's JSON.
        /// </summary>
        public static string CdKey_Get_URL
        {
            get { return URL + "cdkey/get"; }
        }

        /// <summary>
        /// Reports a redeemed gift code as used, with the same query as CdKey_Get_URL.
        /// </summary>
        public static string CdKey_Report_URL
        {
            get { return URL + "cdkey/report"; }
        }
    }
}
