/*
 * Gives typed access to localized strings. Each property looks up the resource whose key equals
 * the property name, through one shared ResourceManager and the Culture setting. The manager is
 * created on first use and reused. Lookups are not cached, so every property read queries the
 * manager again, and a change to Culture affects all later reads.
 */
namespace QUADATIA.CoordSetCE
{
    /// <summary>
    /// 坐标系统设置控件显示的字符串（Resource.resx）
    /// </summary>
    internal static class Resource
    {
        /// <summary>
        /// Backing field for ResourceManager; it stays null until the first lookup.
        /// </summary>
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The base name must match the full name of the embedded resource in this
                // assembly. If it does not, every GetString call throws
                // MissingManifestResourceException.
                if (resourceMan == null)
                    resourceMan = new System.Resources.ResourceManager("QUADATIA.CoordSetCE.Resource", typeof(Resource).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// Null by default, in which case GetString uses the current UI culture. A culture without
        /// its own entry falls back to its parent cultures and then to the neutral resources.
        /// </summary>
        internal static System.Globalization.CultureInfo Culture { get; set; }

        /// <summary>
        /// Each property passes its own name as the key. GetString returns null for a key that is
        /// absent from every fallback resource, so renaming a property or a resource entry without
        /// the other yields a null string rather than an exception.
        /// </summary>
        internal static string IDS_Convert_Bursa => ResourceManager.GetString("IDS_Convert_Bursa", Culture);
        internal static string IDS_Convert_Modensky => ResourceManager.GetString("IDS_Convert_Modensky", Culture);
        internal static string IDS_Convert_Modenskyten => ResourceManager.GetString("IDS_Convert_Modenskyten", Culture);
        internal static string IDS_Convert_Onetouch => ResourceManager.GetString("IDS_Convert_Onetouch", Culture);
        internal static string IDS_Convert_PolyRegression => ResourceManager.GetString("IDS_Convert_PolyRegression", Culture);
        internal static string IDS_ERR_DATFORMAT => ResourceManager.GetString("IDS_ERR_DATFORMAT", Culture);
        internal static string IDS_FILE_EXIST => ResourceManager.GetString("IDS_FILE_EXIST", Culture);
        internal static string IDS_FILE_Saved => ResourceManager.GetString("IDS_FILE_Saved", Culture);
        internal static string IDS_HFIX_CONSTANT => ResourceManager.GetString("IDS_HFIX_CONSTANT", Culture);
        internal static string IDS_HFIX_CURVE => ResourceManager.GetString("IDS_HFIX_CURVE", Culture);
        internal static string IDS_HFIX_CURVELine => ResourceManager.GetString("IDS_HFIX_CURVELine", Culture);
        internal static string IDS_HFIX_FREE => ResourceManager.GetString("IDS_HFIX_FREE", Culture);
        internal static string IDS_HFIX_FREE_B0 => ResourceManager.GetString("IDS_HFIX_FREE_B0", Culture);
        internal static string IDS_HFIX_FREE_H0 => ResourceManager.GetString("IDS_HFIX_FREE_H0", Culture);
        internal static string IDS_HFIX_FREE_Kb => ResourceManager.GetString("IDS_HFIX_FREE_Kb", Culture);
        internal static string IDS_HFIX_FREE_Kl => ResourceManager.GetString("IDS_HFIX_FREE_Kl", Culture);
        internal static string IDS_HFIX_FREE_L0 => ResourceManager.GetString("IDS_HFIX_FREE_L0", Culture);
        internal static string IDS_HFIX_PANE => ResourceManager.GetString("IDS_HFIX_PANE", Culture);
        internal static string IDS_HFIX_TGO => ResourceManager.GetString("IDS_HFIX_TGO", Culture);
        internal static string IDS_HFIX_TGO_E0 => ResourceManager.GetString("IDS_HFIX_TGO_E0", Culture);
        internal static string IDS_HFIX_TGO_H0 => ResourceManager.GetString("IDS_HFIX_TGO_H0", Culture);
        internal static string IDS_HFIX_TGO_Kb => ResourceManager.GetString("IDS_HFIX_TGO_Kb", Culture);
        internal static string IDS_HFIX_TGO_Kl => ResourceManager.GetString("IDS_HFIX_TGO_Kl", Culture);
        internal static string IDS_HFIX_TGO_N0 => ResourceManager.GetString("IDS_HFIX_TGO_N0", Culture);
        /// <summary>
        /// Keys are matched case-sensitively by default, so mixed forms such as IDS_HFix_Grid next
        /// to IDS_HFIX_CURVE must match the resource entries exactly.
        /// </summary>
        internal static string IDS_HFix_Grid => ResourceManager.GetString("IDS_HFix_Grid", Culture);
        internal static string IDS_HFix_Pars => ResourceManager.GetString("IDS_HFix_Pars", Culture);
        internal static string IDS_HGRID_DLA => ResourceManager.GetString("IDS_HGRID_DLA", Culture);
        internal static string IDS_HGRID_DLO => ResourceManager.GetString("IDS_HGRID_DLO", Culture);
        internal static string IDS_HGRID_GLAMN => ResourceManager.GetString("IDS_HGRID_GLAMN", Culture);
        internal static string IDS_HGRID_GLAMX => ResourceManager.GetString("IDS_HGRID_GLAMX", Culture);
        internal static string IDS_HGRID_GLOMN => ResourceManager.GetString("IDS_HGRID_GLOMN", Culture);
        internal static string IDS_HGRID_GLOMX => ResourceManager.GetString("IDS_HGRID_GLOMX", Culture);
        internal static string IDS_HGRID_NAME => ResourceManager.GetString("IDS_HGRID_NAME", Culture);
        internal static string IDS_HGRID_NLA => ResourceManager.GetString("IDS_HGRID_NLA", Culture);
        internal static string IDS_HGRID_NLO => ResourceManager.GetString("IDS_HGRID_NLO", Culture);
        internal static string IDS_NONE => ResourceManager.GetString("IDS_NONE", Culture);
        internal static string IDS_PANEGRID_DLA => ResourceManager.GetString("IDS_PANEGRID_DLA", Culture);
        internal static string IDS_PANEGRID_DLO => ResourceManager.GetString("IDS_PANEGRID_DLO", Culture);
        internal static string IDS_PANEGRID_GLAMN => ResourceManager.GetString("IDS_PANEGRID_GLAMN", Culture);
        internal static string IDS_PANEGRID_GLAMX => ResourceManager.GetString("IDS_PANEGRID_GLAMX", Culture);
        internal static string IDS_PANEGRID_GLOMN => ResourceManager.GetString("IDS_PANEGRID_GLOMN", Culture);
        internal static string IDS_PANEGRID_GLOMX => ResourceManager.GetString("IDS_PANEGRID_GLOMX", Culture);
        internal static string IDS_PANEGRID_NAME => ResourceManager.GetString("IDS_PANEGRID_NAME", Culture);
        internal static string IDS_PANEGRID_NLA => ResourceManager.GetString("IDS_PANEGRID_NLA", Culture);
        internal static string IDS_PANEGRID_NLO => ResourceManager.GetString("IDS_PANEGRID_NLO", Culture);
        internal static string IDS_PANEPAR_DX => ResourceManager.GetString("IDS_PANEPAR_DX", Culture);
        internal static string IDS_PANEPAR_DY => ResourceManager.GetString("IDS_PANEPAR_DY", Culture);
        internal static string IDS_PANEPAR_K => ResourceManager.GetString("IDS_PANEPAR_K", Culture);
        internal static string IDS_PANEPAR_T => ResourceManager.GetString("IDS_PANEPAR_T", Culture);
        internal static string IDS_PANE_FREEPANE => ResourceManager.GetString("IDS_PANE_FREEPANE", Culture);
        internal static string IDS_PANE_TGOPANE => ResourceManager.GetString("IDS_PANE_TGOPANE", Culture);
        internal static string IDS_PANE_TGOPANE_DX => ResourceManager.GetString("IDS_PANE_TGOPANE_DX", Culture);
        internal static string IDS_PANE_TGOPANE_DY => ResourceManager.GetString("IDS_PANE_TGOPANE_DY", Culture);
        internal static string IDS_PANE_TGOPANE_K => ResourceManager.GetString("IDS_PANE_TGOPANE_K", Culture);
        internal static string IDS_PANE_TGOPANE_T => ResourceManager.GetString("IDS_PANE_TGOPANE_T", Culture);
        internal static string IDS_PANE_TGOPANE_X0 => ResourceManager.GetString("IDS_PANE_TGOPANE_X0", Culture);
        internal static string IDS_PANE_TGOPANE_Y0 => ResourceManager.GetString("IDS_PANE_TGOPANE_Y0", Culture);
        internal static string IDS_PROJPAR_ADD => ResourceManager.GetString("IDS_PROJPAR_ADD", Culture);
        internal static string IDS_PROJPAR_B1 => ResourceManager.GetString("IDS_PROJPAR_B1", Culture);
        internal static string IDS_PROJPAR_B1_Oblique => ResourceManager.GetString("IDS_PROJPAR_B1_Oblique", Culture);
        internal static string IDS_PROJPAR_B2 => ResourceManager.GetString("IDS_PROJPAR_B2", Culture);
        internal static string IDS_PROJPAR_B2_Oblique => ResourceManager.GetString("IDS_PROJPAR_B2_Oblique", Culture);
        internal static string IDS_PROJPAR_BC => ResourceManager.GetString("IDS_PROJPAR_BC", Culture);
        internal static string IDS_PROJPAR_BO => ResourceManager.GetString("IDS_PROJPAR_BO", Culture);
        internal static string IDS_PROJPAR_EATH => ResourceManager.GetString("IDS_PROJPAR_EATH", Culture);
        internal static string IDS_PROJPAR_EF => ResourceManager.GetString("IDS_PROJPAR_EF", Culture);
        internal static string IDS_PROJPAR_KO => ResourceManager.GetString("IDS_PROJPAR_KO", Culture);
        internal static string IDS_PROJPAR_LO => ResourceManager.GetString("IDS_PROJPAR_LO", Culture);
        internal static string IDS_PROJPAR_NF => ResourceManager.GetString("IDS_PROJPAR_NF", Culture);
        internal static string IDS_PROJPAR_NORTH => ResourceManager.GetString("IDS_PROJPAR_NORTH", Culture);
        internal static string IDS_PROJPAR_PH => ResourceManager.GetString("IDS_PROJPAR_PH", Culture);
        internal static string IDS_Pane_Four => ResourceManager.GetString("IDS_Pane_Four", Culture);
        internal static string IDS_Pane_Grid => ResourceManager.GetString("IDS_Pane_Grid", Culture);
        internal static string IDS_Pane_PolyFit => ResourceManager.GetString("IDS_Pane_PolyFit", Culture);
        internal static string IDS_Project_CassiniSoldner => ResourceManager.GetString("IDS_Project_CassiniSoldner", Culture);
        internal static string IDS_Project_Gauss3 => ResourceManager.GetString("IDS_Project_Gauss3", Culture);
        internal static string IDS_Project_Gauss6 => ResourceManager.GetString("IDS_Project_Gauss6", Culture);
        internal static string IDS_Project_GaussUser => ResourceManager.GetString("IDS_Project_GaussUser", Culture);
        internal static string IDS_Project_Labert1CCP => ResourceManager.GetString("IDS_Project_Labert1CCP", Culture);
        internal static string IDS_Project_Labert2CCP => ResourceManager.GetString("IDS_Project_Labert2CCP", Culture);
        internal static string IDS_Project_Mecator => ResourceManager.GetString("IDS_Project_Mecator", Culture);
        internal static string IDS_Project_Mecator_HotineOblique => ResourceManager.GetString("IDS_Project_Mecator_HotineOblique", Culture);
        internal static string IDS_Project_Mecator_Oblique => ResourceManager.GetString("IDS_Project_Mecator_Oblique", Culture);
        internal static string IDS_Project_STM => ResourceManager.GetString("IDS_Project_STM", Culture);
        internal static string IDS_Project_Stero => ResourceManager.GetString("IDS_Project_Stero", Culture);
        internal static string IDS_Project_UTM => ResourceManager.GetString("IDS_Project_UTM", Culture);
        internal static string IDS_Project_Web_Mecator => ResourceManager.GetString("IDS_Project_Web_Mecator", Culture);
        internal static string IDS_Project_doubleStero => ResourceManager.GetString("IDS_Project_doubleStero", Culture);
        internal static string IDS_SAVE_FAIL => ResourceManager.GetString("IDS_SAVE_FAIL", Culture);
        internal static string IDS_SELECT_COUNTRY => ResourceManager.GetString("IDS_SELECT_COUNTRY", Culture);
        /// <summary>
        /// These last keys do not share the IDS_ prefix but are looked up the same way, by property
        /// name.
        /// </summary>
        internal static string Txt_DCEllipsoidNotFind => ResourceManager.GetString("Txt_DCEllipsoidNotFind", Culture);
        internal static string strFailed2Read => ResourceManager.GetString("strFailed2Read", Culture);
        internal static string strInvalidInput => ResourceManager.GetString("strInvalidInput", Culture);
        internal static string stroverwrite => ResourceManager.GetString("stroverwrite", Culture);
    }
}
