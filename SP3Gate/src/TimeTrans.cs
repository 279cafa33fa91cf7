/*
 * Converts between calendar time (UTCtime), day-count time (JDtime) and GPS week and second
 * (GPStime). The conversions use truncated 365.25 and 30.6001 formulas with fixed offsets.
 * SP3Download calls GPSTime2JDTime and then JDTime2CMTime to put a calendar time in its messages.
 */
using System.Windows.Forms;

namespace SP3Gate
{
    public class TimeTrans
    {
        /// <summary>
        /// 公历时转化为儒略时
        /// </summary>
        /// <param name="utc">公历时（2000-02-12  20：11）</param>
        /// <returns>儒略时</returns>
        public static JDtime CMTime2JDTime(UTCtime utc)
        {
            JDtime result;
            double Y1, M1, tmp, N;
            // January and February count as months 13 and 14 of the previous year, so February
            // 2001 becomes Y1 2000 and M1 14. This puts any leap day at the end of the counted
            // year.
            if (utc.M <= 2)
            {
                Y1 = utc.Y - 1;
                M1 = utc.M + 12;

            }
            else
            {
                Y1 = utc.Y;
                M1 = utc.M;
            }

            tmp = (utc.H / 24.0) + (utc.Min / 24.0 / 60.0) + (utc.s / 86400.0);
            N = (int)(365.25 * Y1) + (int)(30.6001 * (M1 + 1)) + utc.D + tmp + 1.7209815E6;//配置该处
            result.N = (int)(N);
            // sn counts seconds from noon. H=0 gives 43200, and H=13 gives 3600.
            int tmpH = ((int)utc.H + 12) % 24;
            result.sn = tmpH * 3600 + utc.Min * 60 + (int)utc.s;
            // The fractional second is kept in ds, while sn holds whole seconds.
            result.ds = utc.s - (int)utc.s;
            return result;
        }

        /// <summary>
        /// 由儒略时计算GPS时
        /// </summary>
        /// <param name="pjd">儒略时</param>
        /// <returns>GPS时</returns>
        public static GPStime JDTime2GPSTime(JDtime pjd)
        {
            GPStime result;
            double tmp1;
            double tmp2 = pjd.N + pjd.sn / 86400.0;
            // The day count past the offset divided by 7 gives the week. The fraction times 604800
            // gives the seconds, and 0.0001 keeps a value just below a whole second from being
            // truncated down.
            result.wn = (int)((tmp2 - 2.4442445E6) / 7.0);//配置该处
            tmp1 = ((tmp2 - 2.4442445E6) / 7.0) - ((int)((tmp2 - 2.4442445E6) / 7.0));//配置该处
            result.s = (int)(tmp1 * 604800.0 + 0.0001);
            result.ds = pjd.ds;
            return result;
        }

        /// <summary>
        /// 由GPS时计算儒略时
        /// </summary>
        /// <param name="jpstime">GPS时</param>
        /// <returns>儒略时</returns>
        public static JDtime GPSTime2JDTime(GPStime jpstime)
        {
            JDtime result;

            // The day count is week*7 plus the whole part of the days of the week plus the offset.
            // sn is the leftover fraction times 86400, and 0.001 keeps a value just below a whole
            // second from being truncated down.
            result.N = jpstime.wn * 7 + (int)((jpstime.s) / 86400.0 + 2.4442445E6);//配置该处
            result.sn = (int)(((jpstime.s) / 86400.0 + 2.4442445E6 - (int)((jpstime.s) / 86400.0 + 2.4442445E6)) * 86400.0 + 0.001);//配置该处
            result.ds = jpstime.ds;

            return result;
        }

        /// <summary>
        /// 由儒略时转换为公历时
        /// </summary>
        /// <param name="pjd">儒略时</param>
        /// <returns>公历时</returns>
        public static UTCtime JDTime2CMTime(JDtime pjd)
        {
            int a;
            int d;
            UTCtime result = new UTCtime();
            double e, tmp;
            double f = (pjd.N + pjd.sn / 86400.0 + pjd.ds / 86400.0);
            // The 0.5 shift moves the day boundary from noon to midnight before truncation.
            int jd1 = (int)(f + 0.5);
            d = jd1 + 1537;//配置该处
            int g = (int)((d - 122.1) / 365.25);//配置该处
            a = (int)(365.25 * (g));
            int h = (int)((d - a) / 30.6001);//配置该处
            e = (d - a - (int)(30.6001 * h) + (f + 0.5) - (int)(f + 0.5));
            tmp = (e - (int)(e));
            result.D = (int)(e);

            // An h of 14 or 15 means January or February, and M = h-13. Otherwise M = h-1. The
            // year drops by one when M is 1 or 2.
            result.M = (h - 1 - 12 * ((int)(h / 14.0)));//配置该处
            result.Y = g - 4715 - ((int)((7 + result.M) / 10.0));//配置该处
            tmp = tmp - (int)(tmp) - pjd.ds / 86400.0;
            // Adds 1e-6 of a day, so a value just below an hour or minute boundary is not
            // truncated to the one before.
            tmp = tmp + 1e-6;
            result.H = (int)(tmp * 24.0);
            tmp = tmp * 24.0 - ((long)(tmp * 24.0));
            tmp = tmp + 1e-6;
            result.Min = (int)(tmp * 60.0);
            tmp = tmp * 60.0 - (int)(tmp * 60.0);

            // Seconds come from sn modulo 60 plus ds, not from the fraction chain above. This
            // keeps whole seconds free of floating-point drift.
            result.s =(float)(pjd.sn % 60) + pjd.ds;
            result.ds = 0;
            return result;
        }
     
    }
}
