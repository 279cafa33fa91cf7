/*
 * Gives typed access to strings in the assembly's embedded resource table through one shared
 * ResourceManager.
 */
namespace DormeNia.Properties
{
    /// <summary>
    /// 界面信息的字符串（Resources.resx）
    /// </summary>
    internal static class Resources
    {
        internal static readonly System.Resources.ResourceManager ResourceManager = new System.Resources.ResourceManager("DormeNia.Properties.Resources", typeof(Resources).Assembly);

        /// <summary>
        /// Looked up by key on each read, using the current UI culture; an absent key gives null.
        /// </summary>
        internal static string strFailed2Read => ResourceManager.GetString("strFailed2Read");
    }
}
