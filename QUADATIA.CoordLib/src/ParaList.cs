/*
 * Declares the option catalogues for the partial Coord class. These include enums that select the
 * datum conversion, plane fitting, height fitting, height-fix and map projection methods.
 * Alongside them are string arrays whose entries label those choices by position, process-wide
 * static settings, and two small value structs: one for a named point and one for a four-parameter
 * set.
 */
namespace QUADATIA.CoordLib
{
    using System;
    using System.Windows.Forms;

    public partial class Coord
    {

        /// <summary>
        /// Each label array is read by position, so entry i labels the enum member whose integer
        /// value is i. Inserting or reordering entries on either side shifts every label after that
        /// point.
        /// </summary>
        public string[] ConvertEnumString = new string[] { "无", "布尔沙", "莫勒登斯基", "一步法", "地震面改正" };
        public string[] PaneEnumString = new string[] { "无", "四参数", "TGO", "格网", "FreeSurvey", "PolynomialFitting" };
        public string[] HighEnumString = new string[] { "无", "几何水准", "TGO", "格网", "FreeSurvey" };
        public string[] HFixEnumString = new string[] { "无", "固定差", "平面拟合", "二次曲面拟合" };
        /// <summary>
        /// These statics are shared by every Coord instance and the whole process, so a change made
        /// through one object is seen everywhere.
        /// </summary>
        public static string ReceiverID = "";
        public static int Now_Year = 2000;
        public static int Now_Month = 7;
        public static int Now_Day = 6;
        public static int IsEncrypted = 0;
        public static int helmertformula = 0;
        public static int e2formula = 0;
        public static int processingmode = 0;
        public static bool IsMsgBoxShowed = false;
        public enum ConvertEnum
        {
            None = 0,
            Bursa, //布尔沙七参数
            Modensky,//莫兰登斯基
            Onetouch, //一步法七参数
            PolynomialRegression, //地震面拟合
            Modenskyten, //莫洛金斯基十参数
        };
        public enum PaneEnum
        {
            None = 0,
            Four, //四参数
            TGO,
            Grid, //格网
            FreeSurvey, //自由设站
            PolynomialFitting, //地震面
        };
        public enum HighEnum
        {
            None = 0,
            HFix,
            TGO,
            Grid, //格网
            FreeSurvey, //自由设站
        };
        public enum HFixEnum
        {
            None = 0,
            /// <summary>
            /// Constant is pinned to 1 explicitly, and the members after it follow as Pane 2, Curve
            /// 3 and CurveLine 4.
            /// </summary>
            Constant = 1,
            Pane,
            Curve,
            CurveLine,
        };
        /// <summary>
        /// Unlike the other label arrays this one is static, so it can be read without a Coord
        /// instance. Position i names ProjectionEnum value i.
        /// </summary>
        public static string[] ProjectionEnumString =
			new string[] { "Guass 3", "Guass 6", "Guass ", "Mecator", "Transverse Mercator", "Transverse Mercator South",
							 "Lambert 1CCP", "Lambert 2CCP", "Oblique Stereographic", "Mecator Oblique",
							 "Mecator Hotine Oblique", "Double Stereographic", "Cassini Soldner" };
        public enum ProjectionEnum
        {
            /// <summary>
            /// Values are written out explicitly, keeping each member tied to the same position in
            /// ProjectionEnumString.
            /// </summary>
            Guas3 = 0,
            Guass6 = 1,
            Guass_Userdefine = 2,
            Mecator = 3,
            UTM = 4,
            TM_South = 5,
            Lambert_1CCP = 6,
            Lambert_2CCP = 7,
            Oblique_Stereo = 8,
            Mecator_Oblique = 9,
            Mecator_Hotine_Oblique = 10,
            Double_Stereographic = 11,
            CassiniSoldner = 12,
            Web_Mecator = 13
        };

        /// <summary>
        /// Created with new XY() or as an array element, Name starts as null and X and Y start at
        /// 0.
        /// </summary>
        public struct XY
        {
            public string Name;
            public double X, Y;
        }

        /// <summary>
        /// Being a struct, assigning a Para4 copies all four fields, so changing the copy leaves
        /// the source unchanged.
        /// </summary>
        public struct Para4
        {
            public double dX, dY, f, m;
        }
    }
}
