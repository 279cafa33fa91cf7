/*
 * Holds shared physical, geodetic and GNSS signal constants as static readonly fields, plus
 * contiguous PRN ranges that number GPS, GLONASS and Compass satellites in one sequence. Derived
 * values are computed from the frequencies: each wavelength is SpeedOfLight divided by its
 * frequency, about 0.1903 m for GPS L1. The iono-free factors are f1²/(f1²−f2²) and f2²/(f1²−f2²),
 * which differ by 1 (about 2.546 and 1.546 for GPS). Static initializers run in textual order, so
 * a derived field must stay below the fields it reads, or it would read 0. GravityRatio equals
 * GpsFreqL1/GpsFreqL2, 1575.42/1227.6.
 */
using Algorithm;
using System;
using System.Runtime.CompilerServices;

namespace IonoMultipath
{
    /// <summary>
	/// 常量表
	/// </summary>
	public class Constant
    {
        /// <summary>Speed of light m/s</summary>
        /// <summary>光在真空中的速度,信号传播速度</summary>
        public static readonly double SpeedOfLight = 299792458.0;

        /// <summary>GPS L1与L2频率之比</summary>
		public static readonly double GravityRatio = 1.2833333333333334;

        /// <summary>地球引力常数</summary>
        public static readonly double EarthGravitationalParameter = 3.986004418E+14;

        /// <summary>地球二阶带谐系数</summary>
		public static readonly double J2Coefficient = -0.0010826257;

        /// <summary>SPP Gravitational constants(from GLOBK)
        /// Earth's gravitational constant 地球引力</summary>
        public static readonly double GravitationalParameterKm = 398600.44;

        /// <summary>地球赤道半径</summary>
        public static readonly double PZ90SemiMajorAxisKm = 6378.136;

        /// <summary>地球长半轴</summary>
		public static readonly double SemiMajorAxis = 6378137.0;

        /// <summary>地球扁率</summary>
		public static readonly double Flattening = 0.0033528106647474805;

        /// <summary>地球自转速率,单位：弧度/秒 (取值和PZ-90一样)</summary>
		public static readonly double EarthRotationRate = 7.2921151467E-05;

        /// <summary>频率1</summary>
		public static readonly double GpsFreqL1 = 1575420000.0;

        /// <summary>频率2</summary>
		public static readonly double GpsFreqL2 = 1227600000.0;

        /// <summary>频率3</summary>
        public static readonly double GpsFreqL3 = 1176450000.0;

        /// <summary>频率1</summary>
		public static readonly double CompassFreqL1 = 1561098000.0;

        /// <summary>频率2</summary>
		public static readonly double CompassFreqL2 = 1207140000.0;

        /// <summary>频率3</summary>
        public static readonly double CompassFreqL3 = 1268520000.0;

        /// <summary>
        /// 信号1波长
        /// </summary>
        public static readonly double GpsWavelengthL1 = SpeedOfLight / GpsFreqL1;

        /// <summary>
        /// 信号2波长
        /// </summary>
		public static readonly double GpsWavelengthL2 = SpeedOfLight / GpsFreqL2;

        /// <summary>
        /// 信号3波长
        /// </summary>
        public static readonly double GpsWavelengthL3 = SpeedOfLight / GpsFreqL3;

        /// <summary>
        /// 信号1波长
        /// </summary>
		public static readonly double CompassWavelengthL1 = SpeedOfLight / CompassFreqL1;

        /// <summary>
        /// 信号2波长
        /// </summary>
		public static readonly double CompassWavelengthL2 = SpeedOfLight / CompassFreqL2;

        /// <summary>
        /// 信号3波长
        /// </summary>
        public static readonly double CompassWavelengthL3 = SpeedOfLight / CompassFreqL3;

        /// <summary>iono free combination factor</summary>
        public static readonly double GpsCoefficient1 = Math.Pow(GpsFreqL1, 2.0) / (Math.Pow(GpsFreqL1, 2.0) - Math.Pow(GpsFreqL2, 2.0));
        /// <summary>iono free combination factor</summary>
        public static readonly double GpsCoefficient2 = Math.Pow(GpsFreqL2, 2.0) / (Math.Pow(GpsFreqL1, 2.0) - Math.Pow(GpsFreqL2, 2.0));
        /// <summary>iono free combination factor</summary>
        public static readonly double CompassCoefficient1 = Math.Pow(CompassFreqL1, 2.0) / (Math.Pow(CompassFreqL1, 2.0) - Math.Pow(CompassFreqL2, 2.0));
        /// <summary>iono free combination factor</summary>
        public static readonly double CompassCoefficient2 = Math.Pow(CompassFreqL2, 2.0) / (Math.Pow(CompassFreqL1, 2.0) - Math.Pow(CompassFreqL2, 2.0));
        /// <summary>GPS 频率1与频率2的平方比</summary>
        public static readonly double galpha = Math.Pow(GpsFreqL1, 2.0) / Math.Pow(GpsFreqL2, 2.0);
        /// <summary>Compass 频率1与频率2的平方比</summary>
        public static readonly double balpha = Math.Pow(CompassFreqL1, 2.0) / Math.Pow(CompassFreqL2, 2.0);
        /// <summary>GPS 频率1与频率3的平方比</summary>
        public static readonly double galpha2 = Math.Pow(GpsFreqL1, 2.0) / Math.Pow(GpsFreqL3, 2.0);
        /// <summary>Compass 频率1与频率3的平方比</summary>
        public static readonly double balpha2 = Math.Pow(CompassFreqL1, 2.0) / Math.Pow(CompassFreqL3, 2.0);

        /// <summary>
        /// GLONASS星座L1信号基本频率
        /// </summary>
        public static readonly double GLO_FREQU_L1_BASE = 1602000000.0;

        /// <summary>
        /// GLONASS星座L2信号基本频率
        /// </summary>
		public static readonly double GLO_FREQU_L2_BASE = 1246000000.0;

        /// <summary>
        /// GLONASS星座L1信号频率差（单位：Hz）
        /// </summary>
		public static readonly double GLO_FREQU_L1_STEP = 562500.0;

        /// <summary>
        /// GLONASS星座L2信号频率差（单位：Hz）
        /// </summary>
        public static readonly double GLO_FREQU_L2_STEP = 437500.0;

        #region 系统常量

        /// <summary>
        /// Equal to PRN_COMPASS_END, the highest PRN across the three ranges.
        /// </summary>
        public static readonly int GNSS_MAXSATS = 97;

        /// <summary>
        /// GPS PRNs run 1 to 32, 32 satellites; GnssDataCompleteness writes these bounds as the
        /// literals 1 and 32.
        /// </summary>
        public static readonly int PRN_GPS_START = 1;

        /// <summary>
        /// Inclusive upper bound, like every END value here.
        /// </summary>
        public static readonly int PRN_GPS_END = 32;

        /// <summary>
        /// GLONASS takes the 30 numbers 33 to 62, starting one past the last GPS PRN.
        /// </summary>
        public static readonly int PRN_GLONASS_START = 33;

        public static readonly int PRN_GLONASS_END = 62;

        /// <summary>
        /// Compass takes the 35 numbers 63 to 97, one past the last GLONASS PRN; the ranges do not
        /// overlap, so a PRN identifies its system.
        /// </summary>
        public static readonly int PRN_COMPASS_START = 63;

        /// <summary>
        /// Inclusive bound: the Compass loops in GnssDataCompleteness run while the PRN is &lt;=
        /// this value.
        /// </summary>
        public static readonly int PRN_COMPASS_END = 97;

        #endregion
        /// <summary>
        /// All members are static, so an instance carries no state and this constructor does
        /// nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Constant() {
        }
    }
}
