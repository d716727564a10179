using System.Net;
using System.Text;

namespace LannoRen.Service
{
    /// <summary>
    /// Asks the cloud statistics service for its totals and per-app list. The address is the
    /// CloudMatrixUrl setting (LannoRen.exe.config).
    /// </summary>
    public static class CloudMatrixService
    {
        /// <summary>
        /// The JSON answer of the last query, in the shape of CloudResult.
        /// </summary>
        public static string cloudResult = string.Empty;

        /// <summary>
        /// Blocks until the service answers; a failed request throws and leaves cloudResult as it was.
        /// </summary>
        public static void query_cloudmatrix_interval()
        {
            using (var client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                cloudResult = client.DownloadString(Properties.Settings.Default.CloudMatrixUrl);
            }
        }
    }
}
