/*
 * Collects constants and helpers shared across the GNSS code: the speed of light, GPS and CMP
 * carrier frequencies with wavelengths derived as C divided by frequency, WGS-84 and PZ-90 earth
 * parameters, and GLONASS per-channel frequencies. Time helpers convert between GPS, UTC and
 * GLONASS-style seconds, and GetLeapSecond looks up the private leap table. A second group
 * computes chi-square, normal and t distribution values, and obtains the inverse functions by
 * handing those functions to fzero. Every member is static; the GLONASS frequency fields are
 * mutable statics.
 */
using System;
using CMathAligorithm;
using Position;


namespace GPSData
{
    /// <summary>
    /// 一些常数
    /// </summary>
    public partial class Constant
    {
        /// <summary>
        /// 光速
        /// </summary>
        public const double C = 299792458.0;
        public const double NZ = 1e-20;

        /// <summary>
        /// 卫星数
        /// </summary>

        public const int satelliteTotalNumber = 35;
        public const int GlosatelliteTotalNumber = 32;
        public const int CMPsatelliteTotalNumber = 36;
        /// <summary>
        /// 改进统一8位编码增加IGSO与NGSO
        /// </summary>
        public const int GNSSTotalNumber = 103;
        /// <summary>
        /// GPS中L1载波频率
        /// </summary>
        public const double F1 = 1575.42e6;
        /// <summary>
        /// GPS中L2载波频率
        /// </summary>
        public const double F2 = 1227.6e6;
        /// <summary>
        /// GPS中L5载波频率
        /// </summary>
        public const double F5 = 1176.45e6;
        /// <summary>
        /// GPS中L1载波波长
        /// </summary>
        public const double B1 = C / F1;//0.190;		
        /// <summary>
        /// GPS中L2载波波长
        /// </summary>
        public const double B2 = C / F2;//0.244;
        /// <summary>
        /// GPS中L5载波波长
        /// </summary>
        public const double B5 = C / F5;//0.255;
        /// <summary>
        /// CMP中L1载波频率
        /// </summary>
        public const double F1_CMP = 1561.098e6;
        /// <summary>
        /// CMP中L2载波频率
        /// </summary>
        public const double F2_CMP = 1207.14e6;
        /// <summary>
        /// CMP中L5载波频率
        /// </summary>
        public const double F5_CMP = 1268.52e6;
        /// <summary>
        /// CMP中L1载波波长
        /// </summary>
        public const double B1_CMP = C / F1_CMP;//0.192
        /// <summary>
        /// CMP中L2载波波长
        /// </summary>
        public const double B2_CMP = C / F2_CMP;//0.248
        /// <summary>
        /// CMP中L5载波波长
        /// </summary>
        public const double B5_CMP = C / F5_CMP;//0.236
        /// <summary>
        /// 机器延时
        /// </summary>
        public const double machineDelay = 0.0;
        /// <summary>
        /// 一周的秒数
        /// </summary>
        public const int secondsNumberOfAWeek = 60 * 60 * 24 * 7;
        /// <summary>
        /// 一天的秒数
        /// </summary>
        public const int secondsNumberOfADay = 60 * 60 * 24;
        /// <summary>
        /// 一小时的秒数
        /// </summary>
        public const int secondsNumberOfAHour = 60 * 60;
        /// <summary>
        /// 一天的分钟数
        /// </summary>
        public const int minutesNumberOfADay = 60 * 24;
        /// <summary>
        /// 一天的小时数
        /// </summary>
        public const int hoursNumberOfADay = 24;
        /// <summary>
        /// WGS84坐标系--地球的引力常数
        /// </summary>
        public const double GM = 3986005e8;  //WGS-84地球引力常数   GM=地球质量*万有引力常数
        /// <summary>
        /// WGS84坐标系--地球自转角速度
        /// </summary>
        public const double we = 7.2921151467e-5; //WGS-84地球自转角速度
	    /// <summary>
        /// 地球引力场二阶带谐系数
        /// </summary>
        public const double C2 = -4.84166850000000E-004;
	    /// <summary>
        /// WGS84坐标系--地球扁率
        /// </summary>
        public const double f = 1/298.257223563;
	    /// <summary>
        /// WGS84坐标系--地球第一偏心率的平方
        /// </summary>
        public const double ee = (2 - f) * f;
        /// <summary>
        /// WGS84坐标系--地球半长轴长度
        /// </summary>
        public const double A = 6.378137e+6;
        /// <summary>
        /// 相对论效应的改正系数
        /// </summary>
        public const double FR = -4.442807633e-10;

        /// <summary>
        /// PZ-90坐标系--格洛纳斯--地球的引力常数
        /// </summary>
        public const double GLO_GM = 398600.44;
        /// <summary>
        /// PZ-90坐标系--格洛纳斯--地球半长轴长度
        /// </summary>
        public const double GLO_Ae = 6378.136;
        /// <summary>
        /// PZ-90坐标系--格洛纳斯--地球自转角速度
        /// </summary>
        public const double GLO_We = 7.292115e-5;

        /// <summary>
        /// 格洛纳斯--地球引力场二阶带谐系数
        /// </summary>
        public const double GLO_C2 = -1.0826300000000E-003;

        /// <summary>
        /// Channel k has an L1 frequency of base + k × step and an L2 frequency of base + k × step;
        /// GetGloL1Fre and GetGloL2Fre use the literal steps 9/16 MHz and 7/16 MHz instead of these
        /// fields, so changing the fields does not change their results.
        /// </summary>
        public static double GLO_FREQU_L1_BASE = 1602.0e6;
        public static double GLO_FREQU_L2_BASE = 1246.0e6;
        public static double GLO_FREQU_L1_STEP = 0.5625e6;
        public static double GLO_FREQU_L2_STEP = 0.4375e6;

        /// <summary>
        /// Float copies of the L1 base, L2 base, L1 step and L2 step; static initializers run in
        /// textual order, so both step fields are already set when this array is built.
        /// </summary>
        public static float[] F = { (float)1602e6f,(float)1246e6f,(float)GLO_FREQU_L1_STEP,(float)GLO_FREQU_L2_STEP};

        //根据IERS TECH NOTE 36
        //1980年1月6日UTC0时刻开始至今的所有闰秒
        private static leapseconds[] leap = {/*YEAR MON DAY HH:MM:SS.SSSSS JD*/
              new leapseconds( 1980, 1,  1,  0, 0, 0.00000000, 2444239.500000000f, 0),
              new leapseconds( 1981, 7,  1,  0, 0, 0.00000000, 2444786.500000000f, 1),
              new leapseconds( 1982, 7,  1,  0, 0, 0.00000000, 2445151.500000000f, 2),
              new leapseconds( 1983, 7,  1,  0, 0, 0.00000000, 2445516.500000000f, 3),
              new leapseconds( 1985, 7,  1,  0, 0, 0.00000000, 2446247.500000000f, 4),
              new leapseconds( 1988, 1,  1,  0, 0, 0.00000000, 2447161.500000000f, 5),
              new leapseconds( 1990, 1,  1,  0, 0, 0.00000000, 2447892.500000000f, 6),
              new leapseconds( 1991, 1,  1,  0, 0, 0.00000000, 2448257.500000000f, 7),
              new leapseconds( 1992, 7,  1,  0, 0, 0.00000000, 2448804.500000000f, 8),
              new leapseconds( 1993, 7,  1,  0, 0, 0.00000000, 2449169.500000000f, 9), 
              new leapseconds( 1994, 7,  1,  0, 0, 0.00000000, 2449534.500000000f, 10), 
              new leapseconds( 1996, 1,  1,  0, 0, 0.00000000, 2450083.500000000f, 11), 
              new leapseconds( 1997, 7,  1,  0, 0, 0.00000000, 2450630.500000000f, 12), 
              new leapseconds( 1999, 1,  1,  0, 0, 0.00000000, 2451179.500000000f, 13), 
              new leapseconds( 2006, 1,  1,  0, 0, 0.00000000, 2453736.500000000f, 14), 
              new leapseconds( 2009, 1,  1,  0, 0, 0.00000000, 2454832.500000000f, 15), 
              new leapseconds( 2012, 7,  1,  0, 0, 0.00000000, 2456110.500000000f, 16), 
              new leapseconds( 2015, 7,  1,  0, 0, 0.00000000, 2457204.500000000f, 17), 
              new leapseconds( 2017, 1,  1,  0, 0, 0.00000000, 2457753.500000000f, 18), 
              new leapseconds( 2020, 1,  1,  0, 0, 0.00000000, 2458849.500000000f, 18),
            };



        public static double GetGloL1Fre(int chel)
        {
            // Example: chel = -7 gives 1602e6 - 7 × 0.5625e6 = 1598.0625 MHz, and chel = 6 gives
            // 1605.375 MHz.
            return GLO_FREQU_L1_BASE + chel * 9.0 / 16.0 * 1e6;
        }

        public static double GetGloL2Fre(int chel)
        {
            // Example: chel = 1 gives 1246e6 + 0.4375e6 = 1246.4375 MHz.
            return GLO_FREQU_L2_BASE + chel * 7.0 / 16.0 * 1e6;
        }

        public static double GetGloL1B1(int chel)
        {
            // Wavelength in metres; chel = 0 gives 299792458 / 1.602e9 ≈ 0.18714 m.
            return (C / GetGloL1Fre(chel));
        }
        public static double GetGloL2B2(int chel)
        {
            return ((double)C / GetGloL2Fre(chel));
        }
        /// <summary>
        /// 从从GPS系统时间转换到格洛纳斯系统时间
        /// </summary>
        /// <param name="gt"></param>
        /// <param name="UTCleap"></param>
        /// <returns></returns>
        public static double GetTKFromGT(GPStime gt, int UTCleap)
        {
            // Adds UTCleap and Get_DT_C_UTC() to the GPS seconds of week without wrapping, so a
            // result near the end of the week can exceed 604800.
            double dsec = Get_DT_C_UTC() + UTCleap;
            double tk = gt.secsOfWeek + dsec;
            return tk;
        }
        /// <summary>
        /// 从UTC系统时刻转化成GLO系统时刻
        /// </summary>
        /// <param name="utcTime"></param>
        /// <returns></returns>
        public static double GetTKFromUTC(GPStime utcTime)
        {

            // Applies the same Get_DT_C_UTC() offset to the seconds of day, again without wrapping
            // past 86400.
            return utcTime.SecOfDay + Get_DT_C_UTC();
        }

        /// <summary>
        /// GLONASS系统 从标准时间转化成每周秒
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public static double DateTimeToGloSecond(DateTime t)
        {

            // Counts the week from Saturday: Saturday adds nothing and Sunday through Friday add
            // one to six days. For example, Monday 01:00:00.250 gives 3600.25 + 2 × 86400 =
            // 176400.25, and every result lies in [0, 604800).
            double dSecond = t.Hour * 3600 + t.Minute * 60 + t.Second + t.Millisecond / 1000.0;
            if (t.DayOfWeek == DayOfWeek.Sunday)
            {
                dSecond += 1.0 * 24 * 3600;
            }
            if (t.DayOfWeek == DayOfWeek.Monday)
            {
                dSecond += 2.0 * 24 * 3600;
            }
            if (t.DayOfWeek == DayOfWeek.Tuesday)
            {
                dSecond += 3.0 * 24 * 3600;
            }
            if (t.DayOfWeek == DayOfWeek.Wednesday)
            {
                dSecond += 4.0 * 24 * 3600;
            }
            if (t.DayOfWeek == DayOfWeek.Thursday)
            {
                dSecond += 5.0 * 24 * 3600;
            }
            if (t.DayOfWeek == DayOfWeek.Friday)
            {
                dSecond += 6.0 * 24 * 3600;
            }
            return dSecond;
        }

        /// <summary>
        /// 从当前的GPS系统时间得到UTC时间
        /// </summary>
        /// <param name="gpstime"></param>
        /// <param name="tk"></param>
        /// <returns></returns>
        public static int GetUTCSecond(GPStime gpstime, double tk)
        {
            long ltotalSecond;
            DateTime t = gpstime.ToDateTime(), t3;
            TimeSpan t1, t2;
            // The offset tk - Get_DT_C_UTC() is cut toward zero to whole seconds and one more
            // second is added, so 10.7 s becomes 11 s; only the time of day of the shifted moment
            // is returned, so the date and milliseconds are dropped and the result lies in [0,
            // 86399].
            t1 = new TimeSpan(0, 0, 0, (int)(tk - Get_DT_C_UTC()), 0);
            t2 = new TimeSpan(0, 0, 0, 1, 0);

            t3 = t + t1 + t2;
            ltotalSecond = t3.Hour * 3600 + (t3.Minute) * 60 + (t3.Second);

            return (int)ltotalSecond;
        }
        /// <summary>
        /// 得到方位角（弧度）
        /// </summary>
        /// <param name="n"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public static double GetAziRad(double n, double e)
        {
            double azi;
            // Zero components are nudged to 1e-16 so the quadrant tests always see nonzero signs;
            // n = 0, e = 1 becomes atan(1e16) ≈ π/2.
            if (n == 0)
            {
                n = 1e-16;
            }
            if (e == 0)
            {
                e = 1e-16;
            }
            // Azimuth runs clockwise from north in [0, 2π): n = 1, e = -1 gives -π/4 + 2π = 7π/4,
            // and n = -1, e = -1 gives π/4 + π = 5π/4; only NaN inputs reach the final 0.0.
            if (n > 0 && e > 0)
                azi = Math.Atan(e / n);
            else if (n > 0 && e < 0)
                azi = Math.Atan(e / n) + Math.PI * 2.0;
            else if (n < 0 && e > 0)
                azi = Math.Atan(e / n) + Math.PI;
            else if (n < 0 && e < 0)
                azi = Math.Atan(e / n) + Math.PI;
            else
                azi = 0.0;
            return azi;
        }

        public static double CalPxishu_Yang(double VStd, double k0, double k1)
        {
            return 0;
        }

        /// <summary>
        /// 输入显著性水平和自由度后 得到双向检验的上下界
        /// </summary>
        /// <param name="n"></param>
        /// <param name="x975"></param>
        /// <param name="x025"></param>
        public static void ChiSquare(int n, out double x975, out double x025)
        {
            double  p;
           
            // With p = 0.9745, the two probabilities passed to re_chi2 are (1 + p)/2 = 0.98725 and
            // (1 - p)/2 = 0.01275.
            p = 0.9745;
            x975 = re_chi2(n, (1 + p) / 2);
            x025 = re_chi2(n, (1 - p) / 2);
        }

        /// <summary>
        /// 计算卡方分布值
        /// </summary>
        /// <param name="n">自由度</param>
        /// <param name="x">上尾概率</param>
        /// <param name="f">概率密度</param>
        public static double chi2(int n, double x, out double f)
        {
            int i, m;
            double z, y;
            double temp;
            // For odd n, uu is indexed at n - 1, so odd degrees of freedom must be at most 150.
            double[] uu = new double[150];
            y = 1.0;
            z = x / 2.0;
            m = n / 2;
            // Values of x within 2e-7 of 0 or 1 are clamped: near 0 the return is n + 2√n, near 1
            // it is 0, and f is set to 0 in both cases.
            if (x <= 0.2e-6)
            {
                f = 0;
                return n + 2 * Math.Sqrt(n);
            }
            if (x >= 1 - 0.2e-6)
            {
                f = 0;
                return 0.0;
            }

            // Two degrees of freedom use the closed form -2 ln x, so x = 0.05 gives about 5.991,
            // with f = e^(-x/2).
            if (n == 2)
            {
                f = Math.Exp(-z);
                return -2 * Math.Log(x);
            }
            // For odd n, the start values come from B and the normal density; for even n, y and f
            // both start at e^(-z).
            if (n % 2 == 1)
            {
                uu[0] = Math.Exp(-z) / Math.Sqrt(2 * Math.PI * z);
                uu[1] = Math.Exp(-z) * Math.Sqrt(2 * z) / Math.Sqrt(Math.PI);
                temp = B(1, n, x, ref uu[n - 1]);
                if (temp == 0)
                {
                    f = 0.0;
                    return Math.Exp((Math.Log(n) - Math.Log(20) + re_norm(x)) * 0.6667) + 2 / 9 - n;
                }
                uu[n - 1] = uu[n - 1] / temp;
                y = norm(u(x, n, uu[n - 1]));
                f = uu[n - 1];
            }
            else
            {
                y = Math.Exp(-z);
                f = Math.Exp(-z);
            }
            // The recurrence y = 2(m + 1 - i)/z · y - 1 runs for i = 2 up to n/2 and multiplies f
            // by each new y; for n = 3 (m = 1) it does not run.
            for (i = 2; i <= m; i++)
            {
                y = 2.0 * (m + 1 - i) / z * y - 1.0;
                f = y * f;
            }
            return u(x, n, f);
        }
        /// <summary>
        /// 卡方分布的反函数
        /// </summary>
        /// <param name="n"></param>
        /// <param name="p"></param>
        /// <returns></returns>
        public static double re_chi2(int n, double p)
        {
            return fzero(chi2, n, 1 - p, 1e-5);
        }
        /// <summary>
        /// 概率密度函数
        /// </summary>
        /// <param name="u"></param>
        /// <returns></returns>
        public static double norm(double u)
        {
            // Standard normal density with π written as 3.1415926; norm(0) ≈ 0.39894.
            return Math.Exp(-u * u / 2) / Math.Sqrt(2.0 * 3.1415926);
        }

        public static double re_norm(double p)
        {
            return fzero(norm, 0, p, 1e-5, 1.5);
        }
        /// <summary>
        /// 带回斜率，输出函数值,
        ///解决某些特定情况下存在的数值计算不稳定的问题
        /// </summary>
        /// <param name="n1"></param>
        /// <param name="n2"></param>
        /// <param name="x"></param>
        /// <param name="Ux"></param>
        /// <returns></returns>
        public static double B(int n1, int n2, double x, ref double Ux)
        {
            double p, q, z;
            // With p = n1/2 - 1, q = n2/2 - 1 and z = x/(1 + x), Ux = z^(p-1)(1-z)^(q-1). If z ≤
            // 0, Ux is set to 1e128, and a magnitude at or below 1e-15 is raised to 1e-15. The
            // caller's ref slot receives Ux and the method returns 1/Ux; for example, n1 = 1 gives
            // p = -0.5 and a factor z^(-1.5).
            p = 0.5 * n1 - 1;
            q = 0.5 * n2 - 1;
            z = x / (1 + x);
            if (z <= 0)
                Ux = 1E+128;
            else
                Ux = Math.Pow(z, p - 1.0) * Math.Pow(1.0 - z, q - 1.0);
            if (Math.Abs(Ux) <= 1e-15)
            {
                Ux = 1e-15;
            }
            return 1 / Ux;

        }
        /// <summary>
        /// t分布函数
        /// </summary>
        /// <param name="nn"></param>
        /// <param name="t"></param>
        /// <param name="f"></param>
        /// <returns></returns>
        public static double t(int nn, double t, ref double f)
        {
            int n, i;
            double a, pp;
            double temp;
            double[] uu = new double[102];
            // Degrees of freedom above 100 are capped at 100, which keeps uu[n - 2] inside the
            // 102-element array.
            n = nn > 100 ? n = 100 : nn;
            if (t == 0)
            {
                f = 0.0;
                return 0;
            }
            // One degree of freedom is the Cauchy case: t = 1 returns 0.5 + (π/4)/π = 0.75.
            if (n == 1)
            {
                f = 1.0 / Math.PI / (1.0 + t * t);
                return 0.5 + Math.Atan(t) / Math.PI;
            }
            a = Math.Sqrt((double)n);
            // Two degrees of freedom use 0.5 + t / (2√(2 + t²)), so t = 1 returns about 0.7887.
            if (n == 2)
            {
                pp = t / Math.Sqrt(2.0 + t * t);
                f = 2.0 / Math.Pow(1.0 + t * t, 1.5);
                return (0.5 + pp / 2.0);
            }
            // f starts at 1/(√n·π) and is multiplied by (n - i + 1)/(n - i + 2) for i = 3, 5, … up
            // to n.
            f = 1.0 / a / 3.1415926;
            for (i = 3; i <= n; i += 2)
            {
                f = f * (n - i + 1) / (n - i + 2);
            }
            if (n % 2 == 1)
            {
                uu[0] = 1.0 / a / 3.1415926;
                temp = B(1, n, (1 + t * t), ref uu[n - 2]);
                if (temp == 0)
                {
                    f = 0.0;
                    return Math.Exp((Math.Log(20) - Math.Log(n) + re_norm(t)) * 0.75);
                }
                uu[n - 2] = uu[0] / temp;
                pp = u(t, n - 2, uu[n - 2]);
                f = uu[n - 2];
            }
            else
            {
                // For even n the returned value is 0.5 + t / (2√(n + t²)).
                pp = t / Math.Sqrt((double)n + t * t);
            }
            return (0.5 + pp / 2);
        }
        public static double re_t(int n, double p)
        {
            // The sign of p - 0.5 picks the side, so p = 0.5 returns 0 and p < 0.5 negates the
            // fzero result.
            return Math.Sign(p - 0.5) * fzero(t, n, Math.Abs(1 - 2 * p), 1e-6);
        }


        /// <summary>
        /// 得到date时刻的闰秒,并将闰秒的信息写入leapsec中
        /// </summary>
        /// <param name="date"></param>
        /// <param name="leapsec"></param>
        /// <returns></returns>
        public static int GetLeapSecond(GPStime date, ref int leapsec)
        {
            leapsec = 0;
            DateTime utc;
            //首先将GPS时间转换成utc时间
            utc = date.ToStandardTime();
            // Linear scan with a strict < against the next entry's start: 2016-12-31 23:59:59
            // gives 17 and 2017-01-01 00:00:00 gives 18. Times before 1981-07-01 give 0, and times
            // after the last start give that entry's count of 18.
            for (int i = 0; i < leap.GetLength(0) - 1; i++)
            {
                if (utc < leap[i + 1].convertTivmeToDateTime())
                {   //如果下一个闰秒时刻大于当前时刻，则当前闰秒是要得到的闰秒
                    leapsec = leap[i].leappoint;
                    return leapsec;
                }
            }
            leapsec = leap[leap.GetLength(0) - 1].leappoint;
            return leapsec;
        }

        public static int GetGloChannel(int prn)
        {
            return 0;
        }

    }
}
