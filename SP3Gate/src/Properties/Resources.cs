/*
 * Serves the program's interface and download-status text from embedded resources. A single
 * ResourceManager is created on first use and kept, and each property looks up its own key on
 * every read, using Culture.
 */
namespace SP3Gate.Properties
{
    /// <summary>
    /// 界面与下载信息的字符串（Resources.resx）
    /// </summary>
    internal static class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The manager is built on the first read. Its base name must match the embedded
                // resources name, or lookups throw MissingManifestResourceException.
                if (resourceMan == null)
                    resourceMan = new System.Resources.ResourceManager("SP3Gate.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// This stays null unless it is set, and a null culture makes lookups use the current
        /// thread's UI culture.
        /// </summary>
        internal static System.Globalization.CultureInfo Culture { get; set; }

        /// <summary>
        /// Every read queries the manager again, and a key absent from all cultures yields null.
        /// </summary>
        internal static string strhasDownload => ResourceManager.GetString("strhasDownload", Culture);
        internal static string strFinished => ResourceManager.GetString("strFinished", Culture);
        internal static string strFailed => ResourceManager.GetString("strFailed", Culture);
        internal static string txtTitle => ResourceManager.GetString("txtTitle", Culture);
        internal static string txtPrecise => ResourceManager.GetString("txtPrecise", Culture);
        internal static string txtBroadcast => ResourceManager.GetString("txtBroadcast", Culture);
        internal static string txtProduct => ResourceManager.GetString("txtProduct", Culture);
        internal static string txtTimeTag => ResourceManager.GetString("txtTimeTag", Culture);
        internal static string txtFrom => ResourceManager.GetString("txtFrom", Culture);
        internal static string txtTo => ResourceManager.GetString("txtTo", Culture);
        internal static string txtFolder => ResourceManager.GetString("txtFolder", Culture);
        internal static string txtUnzip => ResourceManager.GetString("txtUnzip", Culture);
        internal static string txtStart => ResourceManager.GetString("txtStart", Culture);
    }
}
