/*
 * Holds shared numeric constants for satellite positioning, used through static members without an
 * instance: the speed of light, GPS and CMP carrier frequencies with wavelengths C/F, time units,
 * and ellipsoid and gravity parameters. GLONASS carrier frequencies and wavelengths are built from
 * a base frequency plus a channel number times a step. The time helpers turn a DateTime into
 * seconds of day after a three-hour shift. The statistics helpers form two inverse chains: re_chi2
 * starts from re_norm and refines by Newton steps on chi2, which calls norm for odd degrees of
 * freedom, while re_t does the same with t, which rests on B.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace GPSData
{
    /// <summary>
    /// 常量类
    /// </summary>
    public partial class Constant
    {
        #region 常量

        /// <summary>
        /// 光速
        /// </summary>
        public const double C = 0.299792458E9;
        /// <summary>
        /// 误差值
        /// </summary>
        public const double NZ = 1e-20;
        /// <summary>
        /// GPS卫星总个数
        /// </summary>
        public const int satelliteTotalNumber = 35;

        /// <summary>
        /// Glonass卫星总个数
        /// </summary>
        public const int GlosatelliteTotalNumber = 32;

        /// <summary>
        /// CMP卫星总个数
        /// </summary>
        public const int CMPsatelliteTotalNumber = 36;

        /// <summary>
        /// 星座系统总数
        /// </summary>
        public const int GNSSTotalNumber = 103;

        /// <summary>
        /// GPS第一个频率
        /// </summary>
        public const double F1 = 1575.42E6;
        /// <summary>
        /// GPS第二个频率
        /// </summary>
        public const double F2 = 1227.6E6;
        /// <summary>
        /// GPS第三个频率
        /// </summary>
        public const double F5 = 1176.45E6;
        /// <summary>
        /// GPS第一波长
        /// </summary>
        public const double B1 = C / F1;
        /// <summary>
        /// GPS第二波长
        /// </summary>
        public const double B2 = C / F2;
        /// <summary>
        /// GPS第三波长
        /// </summary>
        public const double B5 = C / F5;

        /// <summary>
        /// CMP第一个频率
        /// </summary>
        public const double F1_CMP = 1561.098E6;
        /// <summary>
        /// CMP第二个频率
        /// </summary>
        public const double F2_CMP = 1207.14E6;
        /// <summary>
        /// CMP第三个频率
        /// </summary>
        public const double F5_CMP = 1268.52E6;
        /// <summary>
        /// CMP第一波长
        /// </summary>
        public const double B1_CMP = C / F1_CMP;
        /// <summary>
        /// CMP第二波长
        /// </summary>
        public const double B2_CMP = C / F2_CMP;
        /// <summary>
        /// CMP第三波长
        /// </summary>
        public const double B5_CMP = C / F5_CMP;
        /// <summary>
        /// 固定的仪器码偏差
        /// </summary>
        public const double machineDelay = 0d;

        /// <summary>
        /// 一周总共的秒数
        /// </summary>
        public const int secondsNumberOfAWeek = 604800;
        /// <summary>
        /// 一天总共的秒数
        /// </summary>
        public const int secondsNumberOfADay = 86400;
        /// <summary>
        /// 一小时总共的秒数
        /// </summary>
        public const int secondsNumberOfAHour = 3600;
        /// <summary>
        /// 一天总共的分钟数
        /// </summary>
        public const int minutesNumberOfADay = 1440;
        /// <summary>
        /// 一天总共的小时数
        /// </summary>
        public const int hoursNumberOfADay = 24;

        ////GLONASS双码频率[MHz]
        public static double GLO_FREQU_L1_BASE = 1602.0E6;  //基于L1载波的基准频[MHz]
        /// <summary>
        /// Static fields rather than const, so any code can reassign them; every GetGlo* method
        /// reads them at call time.
        /// </summary>
        public static double GLO_FREQU_L2_BASE = 1246.0E6;  //基于L2载波的基准频率[MHz]
        /// <summary>
        /// Each channel number moves the L1 carrier by this step: channel −7 gives 1602 − 7·0.5625
        /// = 1598.0625 MHz, channel 6 gives 1605.375 MHz.
        /// </summary>
        public static double GLO_FREQU_L1_STEP = 0.5625E6;  //基于L1载波的波道间隔
        /// <summary>
        /// L2 has its own smaller step, so channel 1 gives 1246.4375 MHz; the L2/L1 ratio is 7/9
        /// for every channel because 1246/1602 and 0.4375/0.5625 both equal 7/9.
        /// </summary>
        public static double GLO_FREQU_L2_STEP = 0.4375E6;  //基于L2载波的波道间隔

        public static float[] F = new float[] {
            8.9f, 8.59f, 8.31f, 8.05f, 7.81f, 7.59f, 7.38f, 7.18f, 7f, 6.83f, 6.67f, 6.52f, 6.37f, 6.24f, 6.11f, 5.99f, 5.87f, 5.76f, 5.66f, 5.56f,
            5.47f, 5.38f, 5.29f, 5.21f, 5.13f, 5.05f, 4.98f, 4.91f, 4.85f, 4.78f, 4.72f, 4.66f, 4.6f, 4.55f, 4.49f, 4.44f, 4.39f, 4.34f, 4.3f, 4.25f,
            4.21f, 4.17f, 4.12f, 4.08f, 4.05f, 4.01f, 3.97f, 3.94f, 3.9f, 3.87f, 3.84f, 3.8f, 3.77f, 3.74f, 3.71f, 3.69f, 3.66f, 3.63f, 3.6f, 3.58f,
            3.55f, 3.53f, 3.5f, 3.48f, 3.46f, 3.43f, 3.41f, 3.39f, 3.37f, 3.35f, 3.33f, 3.31f, 3.29f, 3.27f, 3.25f, 3.23f, 3.22f, 3.2f, 3.18f, 3.16f,
            3.15f, 3.13f, 3.12f, 3.1f, 3.09f, 3.07f, 3.06f, 3.04f, 3.03f, 3.01f, 3f, 2.99f, 2.97f, 2.96f, 2.95f, 2.93f, 2.92f, 2.91f, 2.9f, 2.88f,
            2.87f, 2.86f, 2.85f, 2.84f, 2.83f, 2.82f, 2.81f, 2.8f, 2.78f, 2.77f, 2.76f, 2.75f, 2.74f, 2.74f, 2.73f, 2.72f, 2.71f, 2.7f, 2.69f, 2.68f,
            2.67f, 2.66f, 2.65f, 2.65f, 2.64f, 2.63f, 2.62f, 2.61f, 2.6f, 2.6f, 2.59f, 2.58f, 2.57f, 2.57f, 2.56f, 2.55f, 2.54f, 2.54f, 2.53f, 2.52f,
            2.52f, 2.51f, 2.5f, 2.5f, 2.49f, 2.48f, 2.48f, 2.47f, 2.46f, 2.46f, 2.45f, 2.45f, 2.44f, 2.43f, 2.43f, 2.42f, 2.42f, 2.41f, 2.41f, 2.4f,
            2.39f, 2.39f, 2.38f, 2.38f, 2.37f, 2.37f, 2.36f, 2.36f, 2.35f, 2.35f, 2.34f, 2.34f, 2.33f, 2.33f, 2.32f, 2.32f, 2.31f, 2.31f, 2.3f, 2.3f,
            2.29f, 2.29f, 2.29f, 2.28f, 2.28f, 2.27f, 2.27f, 2.26f, 2.26f, 2.26f, 2.25f, 2.25f, 2.24f, 2.24f, 2.24f, 2.23f, 2.23f, 2.22f, 2.22f, 2.22f,
            2.21f, 2.21f, 2.2f, 2.2f, 2.2f, 2.19f, 2.19f, 2.19f, 2.18f, 2.18f, 2.18f, 2.17f, 2.17f, 2.17f, 2.16f, 2.16f, 2.15f, 2.15f, 2.15f, 2.15f,
            2.14f, 2.14f, 2.14f, 2.13f, 2.13f, 2.13f, 2.12f, 2.12f, 2.12f, 2.11f, 2.11f, 2.11f, 2.1f, 2.1f, 2.1f, 2.1f, 2.09f, 2.09f, 2.09f, 2.08f,
            2.08f, 2.08f, 2.08f, 2.07f, 2.07f, 2.07f, 2.06f, 2.06f, 2.06f, 2.06f, 2.05f, 2.05f, 2.05f, 2.05f, 2.04f, 2.04f, 2.04f, 2.04f, 2.03f, 2.03f,
            2.03f, 2.03f, 2.02f, 2.02f, 2.02f, 2.02f, 2.01f, 2.01f, 2.01f, 2.01f, 2f, 2f, 2f, 2f, 2f, 1.99f, 1.99f, 1.99f, 1.99f, 1.98f,
            1.98f, 1.98f, 1.98f, 1.98f, 1.97f, 1.97f, 1.97f, 1.97f, 1.97f, 1.96f, 1.96f, 1.96f, 1.96f, 1.96f, 1.95f, 1.95f, 1.95f, 1.95f, 1.95f, 1.94f,
            1.94f, 1.94f, 1.94f, 1.94f, 1.93f, 1.93f, 1.93f, 1.93f, 1.93f, 1.92f, 1.92f, 1.92f, 1.92f, 1.92f, 1.92f, 1.91f, 1.91f, 1.91f, 1.91f, 1.91f,
            1.9f, 1.9f, 1.9f, 1.9f, 1.9f, 1.9f,
            1.89f, 1.89f, 1.89f, 1.89f, 1.89f, 1.89f,
            1.88f, 1.88f, 1.88f, 1.88f, 1.88f, 1.88f,
            1.87f, 1.87f, 1.87f, 1.87f, 1.87f, 1.87f, 1.87f,
            1.86f, 1.86f, 1.86f, 1.86f, 1.86f, 1.86f,
            1.85f, 1.85f, 1.85f, 1.85f, 1.85f, 1.85f, 1.85f,
            1.84f, 1.84f, 1.84f, 1.84f, 1.84f, 1.84f, 1.84f,
            1.83f, 1.83f, 1.83f, 1.83f, 1.83f, 1.83f, 1.83f,
            1.82f, 1.82f, 1.82f, 1.82f, 1.82f, 1.82f, 1.82f, 1.82f,
            1.81f, 1.81f, 1.81f, 1.81f, 1.81f, 1.81f, 1.81f,
            1.8f, 1.8f, 1.8f, 1.8f, 1.8f, 1.8f, 1.8f, 1.8f,
            1.79f, 1.79f, 1.79f, 1.79f, 1.79f, 1.79f, 1.79f, 1.79f, 1.79f,
            1.78f, 1.78f, 1.78f, 1.78f, 1.78f, 1.78f, 1.78f, 1.78f,
            1.77f, 1.77f, 1.77f, 1.77f, 1.77f, 1.77f, 1.77f, 1.77f, 1.77f,
            1.76f, 1.76f, 1.76f, 1.76f, 1.76f, 1.76f, 1.76f, 1.76f, 1.76f,
            1.75f, 1.75f, 1.75f, 1.75f, 1.75f, 1.75f, 1.75f, 1.75f, 1.75f, 1.75f,
            1.74f, 1.74f, 1.74f, 1.74f, 1.74f, 1.74f, 1.74f, 1.74f, 1.74f, 1.74f,
            1.73f, 1.73f, 1.73f, 1.73f, 1.73f, 1.73f, 1.73f, 1.73f, 1.73f, 1.73f,
            1.72f, 1.72f, 1.72f, 1.72f, 1.72f, 1.72f, 1.72f, 1.72f, 1.72f, 1.72f, 1.72f,
            1.71f, 1.71f, 1.71f, 1.71f, 1.71f, 1.71f, 1.71f, 1.71f, 1.71f, 1.71f, 1.71f,
            1.7f, 1.7f, 1.7f, 1.7f, 1.7f, 1.7f, 1.7f, 1.7f, 1.7f, 1.7f, 1.7f, 1.7f,
            1.69f, 1.69f, 1.69f, 1.69f, 1.69f, 1.69f, 1.69f, 1.69f, 1.69f, 1.69f, 1.69f, 1.69f,
            1.68f, 1.68f, 1.68f, 1.68f, 1.68f, 1.68f, 1.68f, 1.68f, 1.68f, 1.68f, 1.68f, 1.68f,
            1.67f, 1.67f, 1.67f, 1.67f, 1.67f, 1.67f, 1.67f, 1.67f, 1.67f, 1.67f, 1.67f, 1.67f, 1.67f,
            1.66f, 1.66f, 1.66f, 1.66f, 1.66f, 1.66f, 1.66f, 1.66f, 1.66f, 1.66f, 1.66f, 1.66f, 1.66f, 1.66f,
            1.65f, 1.65f, 1.65f, 1.65f, 1.65f, 1.65f, 1.65f, 1.65f, 1.65f, 1.65f, 1.65f, 1.65f, 1.65f, 1.65f,
            1.64f, 1.64f, 1.64f, 1.64f, 1.64f, 1.64f, 1.64f, 1.64f, 1.64f, 1.64f, 1.64f, 1.64f, 1.64f, 1.64f, 1.64f,
            1.63f, 1.63f, 1.63f, 1.63f, 1.63f, 1.63f, 1.63f, 1.63f, 1.63f, 1.63f, 1.63f, 1.63f, 1.63f, 1.63f, 1.63f,
            1.62f, 1.62f, 1.62f, 1.62f, 1.62f, 1.62f, 1.62f, 1.62f, 1.62f, 1.62f, 1.62f, 1.62f, 1.62f, 1.62f, 1.62f, 1.62f,
            1.61f, 1.61f, 1.61f, 1.61f, 1.61f, 1.61f, 1.61f, 1.61f, 1.61f, 1.61f, 1.61f, 1.61f, 1.61f, 1.61f, 1.61f, 1.61f, 1.61f,
            1.6f, 1.6f, 1.6f, 1.6f, 1.6f, 1.6f, 1.6f, 1.6f, 1.6f, 1.6f, 1.6f, 1.6f, 1.6f, 1.6f, 1.6f, 1.6f, 1.6f, 1.6f,
            1.59f, 1.59f, 1.59f, 1.59f, 1.59f, 1.59f, 1.59f, 1.59f, 1.59f, 1.59f, 1.59f, 1.59f, 1.59f, 1.59f, 1.59f, 1.59f, 1.59f, 1.59f, 1.59f,
            1.58f, 1.58f, 1.58f, 1.58f, 1.58f, 1.58f, 1.58f, 1.58f, 1.58f, 1.58f, 1.58f, 1.58f, 1.58f, 1.58f, 1.58f, 1.58f, 1.58f, 1.58f, 1.58f,
            1.57f, 1.57f, 1.57f, 1.57f, 1.57f, 1.57f, 1.57f, 1.57f, 1.57f, 1.57f, 1.57f, 1.57f, 1.57f, 1.57f, 1.57f, 1.57f, 1.57f, 1.57f, 1.57f, 1.57f, 1.57f,
            1.56f
        };

        /// <summary>
        /// Returns the L1 carrier in Hz for a signed channel number; there is no range check, and
        /// negative channels give frequencies below the base.
        /// </summary>
        public static double GetGloL1Fre(int chel)
        {
            int i = (int)chel;
            return GLO_FREQU_L1_BASE + i * GLO_FREQU_L1_STEP;
        }
        public static double GetGloL2Fre(int chel)
        {
            int i = (int)chel;
            return GLO_FREQU_L2_BASE + i * GLO_FREQU_L2_STEP;
        }
        /// <summary>
        /// Wavelength in metres is C over the same channel frequency GetGloL1Fre returns, computed
        /// inline; channel 0 gives 0.299792458e9 / 1602e6 ≈ 0.18714 m.
        /// </summary>
        public static double GetGloL1B1(int chel)
        {
            int i = (int)chel;
            return C / (GLO_FREQU_L1_BASE + i * GLO_FREQU_L1_STEP);
        }
        /// <summary>
        /// L2 counterpart of GetGloL1B1; channel 0 gives 0.299792458e9 / 1246e6 ≈ 0.24060 m.
        /// </summary>
        public static double GetGloL2B2(int chel)
        {
            int i = (int)chel;
            return C / (GLO_FREQU_L2_BASE + i * GLO_FREQU_L2_STEP);
        }
        /// <summary>
        /// Converts a GPS-scale DateTime to seconds of day on a scale three hours ahead of UTC:
        /// UTCleap seconds are removed and 3 h added, then multiplied by 1e7 into 100-ns ticks.
        /// With UTCleap = 18 the shift is 10782 s, so 22:00:00 becomes 00:59:42 of the next day and
        /// the result is 3582.
        /// </summary>
        public static double GetTKFromGT(GPStime gt, int UTCleap)
        {
            //Get TK as second in day from GPS time
            DateTime glonassT = gt.datetime + new TimeSpan((long)((-UTCleap + 3 * secondsNumberOfAHour) * 1e7));
            // The date part is dropped in the conversion, so results wrap at midnight into the
            // range 0 to 86400.
            return DateTimeToGloSecond(glonassT);
        }
        /// <summary>
        /// Same three-hour shift as GetTKFromGT but with no leap-second term, for inputs already on
        /// UTC.
        /// </summary>
        public static double GetTKFromUTC(GPStime utcTime)
        {
            // 3 · 3600 · 10000000L = 108 000 000 000 ticks, three hours in 100-ns units; the long
            // literal keeps the product in 64-bit arithmetic.
            DateTime UTC3H = utcTime.datetime + new TimeSpan(3 * Constant.secondsNumberOfAHour * 10000000L);
            return DateTimeToGloSecond(UTC3H);
        }
        /// <summary>
        /// Reads only hour, minute, second and millisecond, so the date and any sub-millisecond
        /// ticks are discarded; 13:45:30.250 gives 46800 + 2700 + 30 + 0.25 = 49530.25.
        /// </summary>
        public static double DateTimeToGloSecond(DateTime t)
        {
            double second = t.Hour * secondsNumberOfAHour + t.Minute * 60 + t.Second + (double)t.Millisecond / (double)1e3;
            return second;
        }
        /// <summary>
        /// Returns whole seconds from tk to the receiver time, both as seconds of day on the
        /// three-hour-shifted scale; gpstime gets only the three-hour shift, as in GetTKFromUTC.
        /// </summary>
        public static int GetUTCSecond(GPStime gpstime, double tk) //从当前时间与卫星信号发射时间差
        {
            double dt = Constant.DateTimeToGloSecond(gpstime.datetime + new TimeSpan(3 * Constant.secondsNumberOfAHour * 10000000L))
                        - tk;
            // A difference below minus twelve hours means tk lies on the previous day: receiving
            // 10 s after midnight with tk = 86390 gives −86380, then +86400 = 20.
            if (dt < -12 * Constant.secondsNumberOfAHour)
            {
                dt += 24 * Constant.secondsNumberOfAHour;       //接受时刻转到前一天
            }
            // The cast truncates toward zero, so 20.9 becomes 20 and −0.5 becomes 0.
            return (int)dt;
        }

        //全球大地坐标系(JGS-84)
        /// <summary>
        /// 地心引力常数(m^3/s^2)
        /// </summary>
        public const double GM = 3.986005E14;         //m3/s2
        /// <summary>
        /// 地球自转角速度   地球自转周期(86166.41942)
        /// </summary>
        public const double we = 7.2921151467e-5;	//rad/s
        /// <summary>
        /// 地球重力二阶带谐系数
        /// </summary>
        public const double C2 = -0.00048416685;  //地球重力位系数
        /// <summary>
        /// 椭球参考系的扁率(1/298.257223563)
        /// </summary>
        public const double f = 0.0033528106647474805;   //椭球参考系的扁率   
        /// <summary>
        /// The value equals 2f − f² for the flattening f above, that is, the squared first
        /// eccentricity of the ellipsoid.
        /// </summary>
        public const double ee = 0.0066943799901413165; //第一偏心率 
        /// <summary>
        /// Semi-major axis in metres; GLO_Ae below holds the GLONASS value in kilometres.
        /// </summary>
        public const double A = 6378137.0;    //椭球参考系的长半径

        /// <summary>
        /// 天文-大地坐标变化的修正值
        /// </summary>
        public const double FR = -4.442807633E-010; //天文-大地坐标变化的修正值	FR=-2*SQRT(GMa)/C

        //GLONASS信号的参数(类比GPS)
        /// <summary>
        /// 地心引力常数
        /// </summary>
        public const double GLO_GM = 0.39860044E+6;  //地心引力常数(km^3/s^2)
        /// <summary>
        /// 地球长半径
        /// </summary>
        public const double GLO_Ae = 6378.136; //地球长半径(km)
        /// <summary>
        /// 地球自传速率
        /// </summary>
        public const double GLO_We = 7.292115E-05; //地球自传速率(rad/s)
        /// <summary>
        /// 地球重力场的第一带谐系数
        /// </summary>
        public const double GLO_C2 = -1082.63E-6; //地球重力场的第一带谐系数
        #endregion

        #region 二级方法
        /// <summary>
        /// 根据方位角n和e计算出方位角
        /// </summary>
        /// <param name="n">正北偏移</param>
        /// <param name="e">正东偏移</param>
        /// <returns>方位角度数</returns>
        public static double GetAziRad(double n, double e)
        {
            // Azimuth in radians clockwise from north toward east, in [0, 2π); this zero start
            // value is returned when both offsets are zero.
            double a = 0;
            if (n != 0 && e != 0)
            {
                // Atan only spans (−π/2, π/2), so the two corrections below move the angle to its
                // quadrant: n = −1, e = −1 gives π/4 + π = 5π/4; n = 1, e = −1 gives −π/4 + 2π =
                // 7π/4; n = −1, e = 1 gives −π/4 + π = 3π/4.
                a = Math.Atan(e / n);
                if (n < 0)
                    a += Math.PI;
                if (n > 0 && e < 0)
                    a += 2 * Math.PI;
            }

            // The block above skips any zero offset, so points on an axis are assigned here
            // without dividing by n: due east is π/2, due west 3π/2.
            if (n == 0 && e > 0)
                a = Math.PI / 2;

            if (n == 0 && e < 0)
                a = 3 * Math.PI / 2;

            if (n > 0 && e == 0)
                a = 0;

            if (n < 0 && e == 0)
                a = Math.PI;

            if (n == 0 && e == 0)
                a = 0;

            return a;
        }


        /// <summary>
        /// 自加权计算
        /// </summary>
        /// <param name="VStd">中误差</param>
        /// <param name="k0">阈值0</param>
        /// <param name="k1">阈值1</param>
        /// <returns>权</returns>
        public static double CalPxishu_Yang(double VStd, double k0, double k1)
        {
            // Piecewise weight factor on the magnitude of VStd, so ±2 get the same weight: full
            // weight up to k0, a factor falling from 1 at k0 to 0 at k1, and zero beyond k1.
            if (Math.Abs(VStd) <= k0)
            {
                return 1.0;
            }
            else if (Math.Abs(VStd) > k0 && Math.Abs(VStd) <= k1)
            {
                // With k0 = 1.5, k1 = 3 and |VStd| = 2: 1.5/2 · ((3 − 2)/1.5)² = 0.75 · 0.444 ≈
                // 0.333. This branch runs only when k0 < |VStd| ≤ k1, so k1 − k0 is positive here.
                return 1.0 * k0 / Math.Abs(VStd) * Math.Pow((k1 - Math.Abs(VStd)) / (k1 - k0), 2.0);
            }
            else if (Math.Abs(VStd) > k1)
            {
                return 0.0;
            }
            // Reached only when VStd is NaN, since every comparison above is then false; such
            // input gets full weight.
            return 1;
        }

        /// <summary>
        /// 获取成功的卡方检验的双侧分位点
        /// </summary>
        /// <param name="n">自由度</param>
        /// <param name="x975">0.975处的卡方分位点</param>
        /// <param name="x025">0.025处的卡方分位点</param>
        public static void ChiSquare(int n, out double x975, out double x025)
        {
            // Both outputs stay 0 when n is zero or negative.
            x975 = 0;
            x025 = 0;
            // The table holds one pair per degree of freedom from 1 to 45, hence 2·m = 90 entries.
            const int m = 45;
            double[] a = new double[2 * m] { 
                0.001, 5.024, 
                0.051, 7.378, 
                0.216, 9.348, 
                0.484, 11.143, 
                0.831, 12.833, 
                1.237, 14.449, 
                1.690, 16.013, 
                2.180, 17.535, 
                2.700, 19.023, 
                3.247, 20.483, 
                3.816, 21.920, 
                4.404, 23.337, 
                5.009, 24.736, 
                5.629, 26.119, 
                6.262, 27.488, 
                6.908, 28.845, 
                7.564, 30.191, 
                8.231, 31.526, 
                8.907, 32.852, 
                9.591, 34.170, 
                10.283, 35.479, 
                10.982, 36.781, 
                11.689, 38.076, 
                12.401, 39.364, 
                13.120, 40.646, 
                13.844, 41.923, 
                14.573, 43.194, 
                15.308, 44.461, 
                16.047, 45.722, 
                16.791, 46.979,
                17.539, 48.232, 
                18.291, 49.480, 
                19.047, 50.725, 
                19.806, 51.966, 
                20.569, 53.203, 
                21.336, 54.437, 
                22.106, 55.668,
                22.878, 56.896, 
                23.654, 58.120, 
                24.433, 59.342, 
                25.215, 60.561, 
                25.999, 61.777, 
                26.785, 62.990, 
                27.575, 64.201, 
                28.366, 65.410
            };

            if (n > 0 && n <= 45)
            {
                // Pair n starts at index 2n − 2: n = 1 reads 0.001 and 5.024, n = 45 reads indices
                // 88 and 89.
                x975 = a[2 * n - 2];
                x025 = a[2 * n - 1];
            }
            else if (n > 45)
            {
                // Past the table the values are approximated as ½(√(2n − 1) ∓ 1.96)²; for n = 50,
                // √99 ≈ 9.950 gives x975 ≈ ½·7.990² ≈ 31.92 and x025 ≈ ½·11.910² ≈ 70.93.
                x975 = 0.5 * Math.Pow(-1.96 + Math.Sqrt(2 * n - 1), 2);
                x025 = 0.5 * Math.Pow(1.96 + Math.Sqrt(2 * n - 1), 2);
            }
        }


        /// <summary>
        /// 卡方分布。自由度为n的随机变量x的分布密度记作fn(x),则卡方分布为Fn(x)
        /// </summary>
        /// <param name="n">自由度</param>
        /// <param name="x">自变量大于0</param>
        /// <param name="f">x处的卡方分布的密度</param>
        /// <returns>卡方分布。Fn(x)</returns>
        public static double chi2(int n, double x, out double f)
        {
            double h, U, s;
            double Pi = 3.141592653589793;

            // y = x/2 is the argument of every exponential and power below.
            double y = x * 0.5;
            // Odd n starts from one degree of freedom, whose CDF is 2·norm(√x) − 1; even n starts
            // from two, whose CDF is 1 − e^(−y). h is half the degrees of freedom reached so far.
            if (n % 2 != 0)
            {
                f = Math.Sqrt(y / Pi) * Math.Exp(-y);
                U = 2.0 * norm(Math.Sqrt(x)) - 1.0;
                h = 0.5;
            }
            else
            {
                f = y * Math.Exp(-y);
                U = 1.0 - Math.Exp(-y);
                h = 1.0;
            }
            // Each pass adds two degrees of freedom: U drops by f/h and f is multiplied by y/h.
            // Halves and whole numbers are exact in double, so the test is met when n ≥ 1; n must
            // be at least 1 since h only grows from 0.5 or 1.
            while (h != 0.5 * n)
            {
                U = U - f / h;
                f = f * y / h;
                h = h + 1.0;
            }
            // Until here f holds x times the density, so dividing by x yields the density and x
            // must be nonzero. For n = 3, x = 2: start U ≈ 0.8427, f ≈ 0.2076; one pass gives U ≈
            // 0.4276, f ≈ 0.4151; then f/x ≈ 0.2076.
            f = f / x;
            return U;
        }

        /// <summary>
        /// 求出一定第一类错误概率下的卡方分布，f(x)都大于等于零p，不是求出卡方分布下的x，而是求出p,
        /// 从而推算出x在哪一个区间，能够使卡方小于x的概率=1-p
        /// </summary>
        /// <param name="n">自由度</param>
        /// <param name="p">卡方分布的概率</param>
        /// <returns>x在区间内的概率（0或1）</returns>
        public static double re_chi2(int n, double p)
        {
            // Inverts chi2: returns the x at which the CDF with n degrees of freedom reaches p.
            double u, f, x;
            // Capping p keeps 1 − p above zero for the logarithm and normal quantile below.
            if (p > 0.9999999) p = 0.9999999;
            // For one degree of freedom P(X < x) = 2Φ(√x) − 1, so √x is the normal quantile at (1
            // + p)/2; the quantile at (1 − p)/2 differs only in sign and squaring removes it. p =
            // 0.95 gives about (−1.96)² ≈ 3.84.
            if (n == 1)
            {

                u = re_norm((1 - p) / 2);  //公式中Pi等价于（1-0.95），如果显著水平为0.01，那么概率求出为0.995.大于0.995的概率假设检验只有0.01
                return u * u;
            }
            // The two-degree CDF 1 − e^(−x/2) is inverted exactly: p = 0.95 gives −2·ln 0.05 ≈
            // 5.99.
            if (n == 2) return -2 * Math.Log(1 - p);
            u = re_norm(p);
            // The start value n·(1 − f + u√f)³ with f = 2/(9n) cubes a scaled normal quantile to
            // land near the answer before Newton steps; f is then reused for the density chi2
            // returns.
            f = 2.0 / (9 * n);
            x = 1 - f + u * Math.Sqrt(f);
            x = n * x * x * x;
            double c, d;
            // No iteration cap: the loop ends only through one of the two returns below.
            while (true)
            {
                c = chi2(n, x, out f);
                // When the density is too small to change 1.0, a Newton step would divide by
                // almost nothing, so the current x is returned.
                if (f + 1.0 == 1.0) return x;
                // Newton step on F(x) − p with the density as slope; once a step moves x by under
                // 0.001 the new value is returned.
                d = x - (c - p) / f;
                if (Math.Abs(x - d) < 0.001) return d;
                x = d;
            }
        }

        /// <summary>
        /// A&S 26.2.17: Hart et al. 5670
        /// </summary>
        /// <param name="u">不知什么值</param>
        /// <returns>返回正态曲线下的概率</returns>
        public static double norm(double u)
        {
            // Approximates the standard normal CDF Φ(u) through erf(|u|/√2) ≈ 1 − (1 + a₁z + … +
            // a₆z⁶)^(−16), then applies the sign of u by symmetry.
            double p, z;
            // Beyond ±5 the result is clamped to 0 or 1, matching the ±5 limits re_norm returns.
            if (u < -5.0) return 0.0;
            if (u > 5.0) return 1.0;
            z = Math.Abs(u) / Math.Sqrt(2);
            p = 1.0 + z * (0.0705230784 + z * (0.0422820123 + z * (0.0092705272 + z * (0.0001520143 + z * (0.0002765672 + z * 0.0000430638)))));
            // At this point p is erf(z), the probability of lying within |u| of the mean.
            p = 1 - Math.Pow(p, -16);  //2^16=65536
            // Half of that mass lies on each side of 0.5: u = 1.96 gives about 0.5 + 0.5·0.95 =
            // 0.975, u = −1.96 about 0.025.
            p = u < 0.0 ? 0.5 - 0.5 * p : 0.5 + 0.5 * p;
            return p;
        }
        /// <summary>
        /// A&S 26.2.23: 方法与chi2一样
        /// </summary>
        /// <param name="p">还是在求卡方分布的第一类错误概率</param>
        /// <returns>返回自变量</returns>
        public static double re_norm(double p)
        {
            // Inverse of norm: returns u with Φ(u) = p, exactly 0 at the median.
            if (p == 0.5) return 0;
            // Probabilities outside about (3·10⁻⁷, 1 − 3·10⁻⁷), including any p ≤ 0 or p ≥ 1,
            // return ±5, so the logarithm below only sees positive arguments.
            if (p > 0.9999997) return 5.0; //10^-7
            if (p < 0.0000003) return -5.0;
            // Lower-half probabilities are mirrored: p = 0.025 returns −re_norm(0.975).
            if (p < 0.5) return -re_norm(1.0 - p);
            // For p in (0.5, 1), −ln(4p(1 − p)) is positive and grows as p nears 1; the polynomial
            // maps it to u², and the positive square root is right because p > 0.5 here.
            double x = -Math.Log(4.0 * p * (1 - p));
            x = x * (1.570796288 + x * (0.03706987906 + x * (-0.0008364353589 + x * (-0.0002250947176 + x * (0.000006841218299 + x * (0.000005824238515
                        + x * (-0.00000104527497 + x * (0.00000008360937017 + x * (-0.000000003231081277 + x * (0.00000000003657763036 + x * (0.0000000000006936233982)))))))))));
            return Math.Sqrt(x);
        }

        /// <summary>
        /// 贝塔分布
        /// </summary>
        /// <param name="n1">n1对应于分子得自由度,为随机变量X的分子的自由度</param>
        /// <param name="n2">n2为随机变量Y的分母的自由度</param>
        /// <param name="x">大于0的某处x对应的贝塔分布</param>
        /// <param name="Ux">贝塔计算的中间值</param>
        /// <returns>贝塔分布</returns>
        public static double B(int n1, int n2, double x, ref double Ux)
        {
            // Returns the incomplete beta ratio with parameters n1/2 and n2/2 at x, and leaves in
            // Ux the term callers turn into a density; j1 and j2 track the degrees reached,
            // starting at 1 or 2 by parity.
            int j1 = 0;
            int j2 = 0;
            double BB = 0;
            double Pi = 3.141592653589793;
            // Exactly one of the four parity blocks runs, since their tests are disjoint and cover
            // every pair of parities; the odd-odd start equals (2/π)·arcsin(√x).
            if (n1 % 2 != 0 && n2 % 2 != 0)
            {
                Ux = Math.Sqrt(x * (1 - x)) / Pi;
                BB = 1 - 2 * Math.Atan(Math.Sqrt((1 - x) / x)) / Pi;
                j1 = j2 = 1;
            }
            if (n1 % 2 != 0 && n2 % 2 == 0)
            {
                Ux = Math.Sqrt(x) * (1 - x) / 2;
                BB = Math.Sqrt(x);
                j1 = 1;
                j2 = 2;
            }
            if (n1 % 2 == 0 && n2 % 2 != 0)
            {
                Ux = x * Math.Sqrt(1 - x) / 2;
                BB = 1 - Math.Sqrt(1 - x);
                j1 = 2;
                j2 = 1;
            }
            if (n1 % 2 == 0 && n2 % 2 == 0)
            {
                Ux = x * (1 - x);
                BB = x;
                j1 = j2 = 2;
            }

            // The second parameter is raised two at a time to n2, adding to BB, then the first to
            // n1, subtracting; each loop ends only if its target is positive and has the start's
            // parity, so n1 and n2 must be at least 1.
            while (j2 != n2)
            {
                BB = BB + 2 * Ux / j2;
                Ux = Ux * (1 + j1 / (j2 + 0.0)) * (1 - x);
                j2 = j2 + 2;
            }
            while (j1 != n1)
            {
                BB = BB - 2 * Ux / j1;
                Ux = Ux * (1 + j2 / (0.0 + j1)) * x;
                j1 = j1 + 2;
            }
            return BB;
        }
        /// <summary>
        /// t分布
        /// </summary>
        /// <param name="nn">自由度</param>
        /// <param name="t">自变量</param>
        /// <param name="f">分布密度</param>
        /// <returns>较小比例边缘区域面积，超过置信水平</returns>
        public static double t(int nn, double t, ref double f)
        {
            // Near t = 0 the CDF is 0.5 and f is left as passed in.
            if (t + 1.0 == 1.0) return 0.5;
            // x = t²/(nn + t²) lies in [0, 1), the point where B(1, nn) gives P(|T| < |t|).
            double x = t * t / (nn + t * t);
            // Half of B is the area between 0 and |t|: the sign of t decides the side.
            double bb = 0.5 * B(1, nn, x, ref f);
            if (t < 0.0) bb = 0.5 - bb;
            else bb = 0.5 + bb;
            // B leaves in f a term that, divided by |t|, is the t density: nn = 1, t = 1 gives x =
            // 0.5, B = 0.5, result 0.75 and f ≈ 0.159, which is 1/(2π).
            f = f / Math.Abs(t);
            return bb;
        }

        /// <summary>
        /// t分布求自由度为n,概率为p的临界值
        /// </summary>
        /// <param name="n">自由度</param>
        /// <param name="p">概率</param>
        /// <returns>自由度为n,概率为p的临界值，超出置信水平</returns>
        public static double re_t(int n, double p)
        {
            // Returns the t value whose CDF with n degrees of freedom equals p.
            double u, f, t;
            // The distribution is symmetric, so a lower-tail p is answered by negating the
            // quantile at 1 − p.
            if (p < 0.5) return -re_t(n, 1 - p);
            double Pi = 3.141592653589793;
            if (n == 1)
            {
                // With one degree of freedom the CDF is 0.5 + arctan(u)/π, inverted directly: p =
                // 0.75 gives tan(π/4) = 1.
                u = Math.Tan(Pi * (p - 0.5));
            }
            else if (n == 2)
            { // see Hart et al. 3544
                // With two degrees of freedom 2p − 1 = u/√(2 + u²), so u² = 2w/(1 − w) with w =
                // (2p − 1)²; p = 0.975 gives w = 0.9025 and u ≈ 4.303.
                u = 2.0 * p - 1;
                u = u * u;
                u = Math.Sqrt(2 * u / (1 - u));
            }
            else
            { // Cooke, Craven & Clarke [A3.3] formulae
                // The start value is the normal quantile scaled by sqrt(n/(n-2)), the t standard
                // deviation. The loop stops once the Newton step is under 0.001.
                u = re_norm(p) * Math.Sqrt(n / (n - 2.0));
                while (true)
                {
                    // f is reset before each call so t writes a fresh density, which the step uses
                    // as the slope of the CDF.
                    f = 0;
                    t = Constant.t(n, u, ref f);
                    double step = (t - p) / f;
                    u = u - step;
                    if (Math.Abs(step) < 0.001) break;
                }
            }
            return u;
        }
        #endregion
    }

    /// <summary>
    /// 观测文件类型
    /// </summary>
    public enum ObsFileType
    {
        /// <summary>
        /// 只有基站解算文件
        /// </summary>
        QUADATIA_FORMAT,
        /// <summary>
        /// RINEX文件格式
        /// </summary>
        RINEX_FORMAT,
        /// <summary>
        /// SP3文件格式
        /// </summary>
        SP3_FORMAT,
        /// <summary>
        /// 变形等高精度下的观测文件格式
        /// </summary>
        HDH_FORMAT,
        /// <summary>
        /// Trimble文件格式
        /// </summary>
        TRIMBLE_FORMAT,
        /// <summary>
        /// Ashtech文件格式
        /// </summary>
        ASHTECH_FORMAT,
        /// <summary>
        /// 南方文件格式
        /// </summary>
        SOUTH_FORMAT,
        /// <summary>
        /// 徕卡LB2文件格式
        /// </summary>
        LEICA_LB2_FORMAT,
        /// <summary>
        /// 徕卡DS文件格式
        /// </summary>
        LEICA_DS_FORMAT,
        /// <summary>
        /// 中科仪文件格式
        /// </summary>
        NAVCOM_FORMAT,
        /// <summary>
        /// 塞瑟文件格式
        /// </summary>
        SERCEL_FORMAT,
        /// <summary>
        /// Declared without values, so this member is 11 and StaticType 12 by position; inserting a
        /// member above shifts both wherever the enum is stored or cast to an integer.
        /// </summary>
        RNEX_GLONASS,
        StaticType,
    }
}
