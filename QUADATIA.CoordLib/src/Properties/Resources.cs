/*
 * Gives strongly typed access to the assembly's embedded string resources. A ResourceManager for
 * the base name QUADATIA.CoordLib.Properties.Resources is created on first use and cached, and an
 * optional culture override is shared by all lookups. Each property passes its own key and that
 * override to GetString. A null override makes the manager use the current thread's UI culture,
 * and a key absent from the resources yields null.
 */
namespace QUADATIA.CoordLib.Properties
{
    /// <summary>
    ///   一个强类型的资源类，用于查找本地化的字符串等。
    /// </summary>
    // 此类是由 StronglyTypedResourceBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources
    {
        /// <summary>
        /// Null until the ResourceManager getter first runs. It is then reused for every lookup.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Null by default, so lookups follow the current UI culture until Culture is set.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        /// <summary>
        ///   返回此类使用的缓存的 ResourceManager 实例。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // Lazy creation: the manager is built only on the first access.
                if ((object.ReferenceEquals(resourceMan, null)))
                {
                    // The base name must match the embedded resource name exactly, and the manager
                    // searches the assembly that defines this class.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("QUADATIA.CoordLib.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   使用此强类型资源类，为所有资源查找
        ///   重写当前线程的 CurrentUICulture 属性。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            // The field is static, so setting Culture changes the language of every later lookup
            // in all properties, not only on one instance.
            set
            {
                resourceCulture = value;
            }
        }

        internal static string txtCentralLatitude
        {
            // Each key string must match a .resx entry exactly as spelled here, or the property
            // returns null.
            get { return ResourceManager.GetString("txtCentralLatitude", resourceCulture); }
        }

        internal static string txtCentralMeridan
        {
            get { return ResourceManager.GetString("txtCentralMeridan", resourceCulture); }
        }

        internal static string txtDX
        {
            get { return ResourceManager.GetString("txtDX", resourceCulture); }
        }

        internal static string txtDY
        {
            get { return ResourceManager.GetString("txtDY", resourceCulture); }
        }

        internal static string txtDZ
        {
            get { return ResourceManager.GetString("txtDZ", resourceCulture); }
        }

        internal static string txtFalseEast
        {
            get { return ResourceManager.GetString("txtFalseEast", resourceCulture); }
        }

        internal static string txtFalseNorth
        {
            get { return ResourceManager.GetString("txtFalseNorth", resourceCulture); }
        }

        internal static string txtK
        {
            get { return ResourceManager.GetString("txtK", resourceCulture); }
        }

        internal static string txtLat1
        {
            get { return ResourceManager.GetString("txtLat1", resourceCulture); }
        }

        internal static string txtLat2
        {
            get { return ResourceManager.GetString("txtLat2", resourceCulture); }
        }

        internal static string txtLatitude
        {
            get { return ResourceManager.GetString("txtLatitude", resourceCulture); }
        }

        internal static string txtLongitude
        {
            get { return ResourceManager.GetString("txtLongitude", resourceCulture); }
        }

        internal static string txtPrjHeight
        {
            get { return ResourceManager.GetString("txtPrjHeight", resourceCulture); }
        }

        internal static string txtRoatation
        {
            get { return ResourceManager.GetString("txtRoatation", resourceCulture); }
        }

        internal static string txtRX
        {
            get { return ResourceManager.GetString("txtRX", resourceCulture); }
        }

        internal static string txtRY
        {
            get { return ResourceManager.GetString("txtRY", resourceCulture); }
        }

        internal static string txtRZ
        {
            get { return ResourceManager.GetString("txtRZ", resourceCulture); }
        }

        internal static string txtScale
        {
            get { return ResourceManager.GetString("txtScale", resourceCulture); }
        }

        internal static string txtX0
        {
            get { return ResourceManager.GetString("txtX0", resourceCulture); }
        }

        internal static string txtY0
        {
            get { return ResourceManager.GetString("txtY0", resourceCulture); }
        }

        internal static string GridDir
        {
            get { return ResourceManager.GetString("GridDir", resourceCulture); }
        }

        internal static string CoordDir
        {
            get { return ResourceManager.GetString("CoordDir", resourceCulture); }
        }

        /// <summary>
        /// GridDir, CoordDir and DataIsExpired are read the same way as the labels, through the
        /// shared manager and culture.
        /// </summary>
        internal static string DataIsExpired
        {
            get { return ResourceManager.GetString("DataIsExpired", resourceCulture); }
        }
    }
}
