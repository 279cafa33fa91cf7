/*
 * Defines two satellite navigation records (NavData and GLONav) and GPStime, a time counted as a
 * week number plus seconds into that week from the 1980-01-06 midnight epoch. Both records
 * implement ISerializable by writing each field under a name equal to the field name. Their
 * deserialization constructors read the values back under those same names, so a renamed or added
 * field must change in both places. Each record embeds a GPStime referenceTime that is stored as a
 * nested object, which GPStime serializes itself. GPStime converts to and from DateTime and
 * calendar fields, folds seconds into whole weeks, and supplies arithmetic and comparison
 * operators.
 */
using System;
using System.Runtime.Serialization;

namespace GPSData
{
    [Serializable]
    public class NavData : ISerializable
    {
        /// <summary>
        /// Written with AddValue and read with GetValue as an object, so GPStime's own
        /// ISerializable members decide how it is stored.
        /// </summary>
        public GPStime referenceTime; /// 星历参考历元
        public double lToc;
        public long lWeek;
        public ulong ulPRN;
        public double dAf0;
        public double dAf1;
        public double dAf2;
        public int iIODE;
        public double dCrs;
        public double dDlta_N;
        public double dM0;
        public double dCuc;
        public double dE;
        public double dCus;
        public double dSqr_A;
        public double lToe;
        public double dCic;
        public double dOmega;
        public double dCis;
        public double dI;
        public double dCrc;
        public double dW;
        public double dOmegaDot;
        public double dIdot;
        public int iL2;
        public ulong ulRefWeek; /// 参考时刻的周数（与L1相关）,for GLONASS
        public int iL2p;
        public double dSatPrec; /// 卫星轨道误差,for GLONASS
        public int iSatHealth;
        public double dTGD; /// L1与L2时延
        public double dIODC;
        public double tom; /// message transfer time,for galileo
        public long Fit_Interval; /// fit interval in hour
        public NavData() { }

        #region ISerializable implement members
        //反序列化构造函数
        public NavData(SerializationInfo info, StreamingContext context)
        {
            // Each name and getter type must match what GetObjectData wrote, such as GetInt64 for
            // a long field; a name that is not in the stream makes SerializationInfo throw a
            // SerializationException.
            referenceTime = (GPStime)info.GetValue("referenceTime", typeof(GPStime));
            lToc = info.GetDouble("lToc");
            lWeek = info.GetInt64("lWeek");
            ulPRN = info.GetUInt64("ulPRN");
            dAf0 = info.GetDouble("dAf0");
            dAf1 = info.GetDouble("dAf1");
            dAf2 = info.GetDouble("dAf2");
            iIODE = info.GetInt32("iIODE");
            dCrs = info.GetDouble("dCrs");
            dDlta_N = info.GetDouble("dDlta_N");
            dM0 = info.GetDouble("dM0");
            dCuc = info.GetDouble("dCuc");
            dE = info.GetDouble("dE");
            dCus = info.GetDouble("dCus");
            dSqr_A = info.GetDouble("dSqr_A");
            lToe = info.GetDouble("lToe");
            dCic = info.GetDouble("dCic");
            dOmega = info.GetDouble("dOmega");
            dCis = info.GetDouble("dCis");
            dI = info.GetDouble("dI");
            dCrc = info.GetDouble("dCrc");
            dW = info.GetDouble("dW");
            dOmegaDot = info.GetDouble("dOmegaDot");
            dIdot = info.GetDouble("dIdot");
            iL2 = info.GetInt32("iL2");
            ulRefWeek = info.GetUInt64("ulRefWeek");
            iL2p = info.GetInt32("iL2p");
            dSatPrec = info.GetDouble("dSatPrec");
            iSatHealth = info.GetInt32("iSatHealth");
            dTGD = info.GetDouble("dTGD");
            dIODC = info.GetDouble("dIODC");
            tom = info.GetDouble("tom");
            Fit_Interval = info.GetInt64("Fit_Interval");
        }

        /// <summary>
        /// Writes every field under its own name; the deserialization constructor above must read
        /// back the same set of names.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("referenceTime", referenceTime);
            info.AddValue("lToc", lToc);
            info.AddValue("lWeek", lWeek);
            info.AddValue("ulPRN", ulPRN);
            info.AddValue("dAf0", dAf0);
            info.AddValue("dAf1", dAf1);
            info.AddValue("dAf2", dAf2);
            info.AddValue("iIODE", iIODE);
            info.AddValue("dCrs", dCrs);
            info.AddValue("dDlta_N", dDlta_N);
            info.AddValue("dM0", dM0);
            info.AddValue("dCuc", dCuc);
            info.AddValue("dE", dE);
            info.AddValue("dCus", dCus);
            info.AddValue("dSqr_A", dSqr_A);
            info.AddValue("lToe", lToe);
            info.AddValue("dCic", dCic);
            info.AddValue("dOmega", dOmega);
            info.AddValue("dCis", dCis);
            info.AddValue("dI", dI);
            info.AddValue("dCrc", dCrc);
            info.AddValue("dW", dW);
            info.AddValue("dOmegaDot", dOmegaDot);
            info.AddValue("dIdot", dIdot);
            info.AddValue("iL2", iL2);
            info.AddValue("ulRefWeek", ulRefWeek);
            info.AddValue("iL2p", iL2p);
            info.AddValue("dSatPrec", dSatPrec);
            info.AddValue("iSatHealth", iSatHealth);
            info.AddValue("dTGD", dTGD);
            info.AddValue("dIODC", dIODC);
            info.AddValue("tom", tom);
            info.AddValue("Fit_Interval", Fit_Interval); /// fit interval in hour
        }
        #endregion

    }

    /// <summary>
    /// Uses the same name-for-name serialization pattern as NavData, with its own field set.
    /// </summary>
    [Serializable]    public class GLONav : ISerializable
    {
        public int prn;
        public GPStime referenceTime;
        public double Tb;
        public double TauN;
        public double GammaN;
        public double Tk;
        public int leapseconds;
        public double x;
        public double u;
        public double xls;
        public int status;
        public double y;
        public double v;
        public double yls;
        public int channel;
        public double z;
        public double w;
        public double  zls;
        public int rundays;

        #region ISerializable implement members
        /// <summary>
        /// Leaves every field at its default value, so referenceTime starts as null until a caller
        /// sets it.
        /// </summary>
        public GLONav() { }
        //反序列化构造函数
        public GLONav(SerializationInfo info, StreamingContext context)
        {
            // Read names must match those written by GetObjectData below.
            prn = info.GetInt32("prn");
            referenceTime = (GPStime)info.GetValue("referenceTime", typeof(GPStime));
            Tb = info.GetDouble("Tb");
            TauN = info.GetDouble("TauN");
            GammaN = info.GetDouble("GammaN");
            Tk = info.GetDouble("Tk");
            leapseconds = info.GetInt32("leapseconds");
            x = info.GetDouble("x");
            u = info.GetDouble("u");
            xls = info.GetDouble("xls");
            status = info.GetInt32("status");
            y = info.GetDouble("y");
            v = info.GetDouble("v");
            yls = info.GetDouble("yls");
            channel = info.GetInt32("channel");
            z = info.GetDouble("z");
            w = info.GetDouble("w");
            zls = info.GetDouble("zls");
            rundays = info.GetInt32("rundays");
        }

        /// <summary>
        /// Writes each GLONav field under its own name, mirroring the constructor above.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("prn", prn);
            info.AddValue("referenceTime", referenceTime);
            info.AddValue("Tb", Tb);
            info.AddValue("TauN", TauN);
            info.AddValue("GammaN", GammaN);
            info.AddValue("Tk", Tk);
            info.AddValue("leapseconds", leapseconds);
            info.AddValue("x", x);
            info.AddValue("u", u);
            info.AddValue("xls", xls);
            info.AddValue("status", status);
            info.AddValue("y", y);
            info.AddValue("v", v);
            info.AddValue("yls", yls);
            info.AddValue("channel", channel);
            info.AddValue("z", z);
            info.AddValue("w", w);
            info.AddValue("zls", zls);
            info.AddValue("rundays", rundays);
        }
        #endregion
    }

    /// <summary>
    /// GPS时间
    /// 周内秒毫秒可能会出现一些误差，比如 Second比实际小1E-8
    /// 请勿依赖Second进行判断GPStime的大小。使用float可降低该误差
    /// </summary>
    [Serializable]public class GPStime : IComparable, ISerializable
    {
        /// <summary>
        /// GPS周
        /// </summary>
        public int Week;
        /// <summary>
        /// 当前周的周内秒
        /// </summary>
        public double Second;

        /// <summary>
        /// Adds Week*604800 + Second seconds to the epoch, e.g. Week 1, Second 3600 gives
        /// 1980-01-13 01:00. The week product is computed in int, so it stays in range only up to
        /// week 3550.
        /// </summary>
        public DateTime ConvertToDatetime()
        {
            DateTime t0 = Convert.ToDateTime("1980/1/6 0:0:0");
            // A NaN Second yields the epoch itself rather than an invalid DateTime.
            if (double.IsNaN(this.Second) || double.IsNaN(this.Week))
            {
                return t0.AddSeconds(0.0);
            }
            return t0.AddSeconds((Week * 7 * 24 * 3600) + this.Second);
        }

        /// <summary>
        /// 转换到datetime，返回的时间会忽略毫秒
        /// </summary>
        /// <param name="resSecond">毫秒</param>
        public DateTime ConvertToDatetime(out double resSecond)
        {

            resSecond = 0.0;
            DateTime t0 = Convert.ToDateTime("1980/1/6 0:0:0");
            if (double.IsNaN(this.Second) || double.IsNaN(this.Week))
            {
                return t0.AddSeconds(0.0);
            }

            // The cast truncates toward zero, so Second 12.75 gives 12 whole seconds in the
            // DateTime and 0.75 in resSecond.
            int secondint = (int)(Second);

            DateTime dt = t0.AddSeconds((Week * 7 * 24 * 3600) + secondint);
            resSecond = Second - secondint;
            return dt;
        }

        /// <summary>
        /// 返回d表示周内第几天
        /// </summary>
        public int GetDayofWeek()
        {
            // Whole days elapsed in the week, with 0 as the week's first day, e.g. Second 90000 /
            // 86400 = 1.04, which gives 1.
            return (int)(Second / 3600.0 / 24.0);
        }

        public DateTime datetime
        {
            set
            {
                DateTime t0 = Convert.ToDateTime("1980/1/6 0:0:0");
                double sum = (value - t0).TotalSeconds;

                // Total seconds are cast to int before the division, while the double modulo keeps
                // the fraction, e.g. sum 1209600.5 gives Week 2, Second 0.5.
                this.Week = (int)sum / (7 * 24 * 3600);
                this.Second = sum % (7.0 * 24.0 * 3600.0);
            }
            get
            {
                return this.ConvertToDatetime();
            }
        }
        /// <summary>
        /// 周和秒都完全相同时认为是相等
        /// </summary>
        public bool Equals(GPStime gt)
        {
            // Uses exact double equality on Second, so times that differ only by the rounding
            // noted in the class summary are not equal.
            if (Week == gt.Week && Second == gt.Second)
            {
                return true;
            }
            return false;
        }
        public static bool operator <=(GPStime t1, GPStime t2)
        {
            // Compares both times in fractional days, Week*7 + Second/86400; the >= operator below
            // uses the same scale.
            if (t1.Week * 7 + t1.Second / 3600.0 / 24.0 <= t2.Week * 7 + t2.Second / 3600.0 / 24.0)
            {
                return true;
            }
            return false;
        }
        public static bool operator >=(GPStime t1, GPStime t2)
        {
            if (t1.Week * 7 + t1.Second / 3600.0 / 24.0 >= t2.Week * 7 + t2.Second / 3600.0 / 24.0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// <para>计算两个时间之间的差值</para>
        /// <para>t1-t2,返回正值表示t1在t2右边</para>
        /// <para>返回值单位为秒</para>
        /// </summary>
        public static double operator -(GPStime t1, GPStime t2)
        {
            double second = 0.0;
            // Example: t1 = (2, 10) and t2 = (1, 604790) give 604800 + 10 - 604790 = 20 seconds.
            second = (t1.Week - t2.Week) * 7 * 24 * 3600 + t1.Second - t2.Second;
            return second;
        }
        /// <summary>
        /// 返回差second后的gpstime
        /// </summary>
        public static GPStime operator -(GPStime t1, double second)
        {
            // Works on a clone so t1 is unchanged, then folds Second back into [0, 604800) by
            // moving whole weeks.
            GPStime t = t1.Clone();
            t.Second -= second;
            int week = 0;
            if (t.Second < 0.0)
            {
                // Borrows enough weeks to make Second non-negative, e.g. -10 gives 0 + 1 = 1 week,
                // so Week drops by one and Second becomes 604790. For exactly -604800 it borrows 2
                // weeks and leaves 604800, which the next branch then carries back.
                week = -1 * (int)(t.Second) / 604800 + 1;//604800=7*24*3600
                t.Week = t.Week - week;
                t.Second = t.Second + 604800 * week;
            }
            if (t.Second >= 7 * 24 * 3600)
            {
                // Carries whole weeks out, e.g. Second 1209601 gives 2 weeks and leaves Second 1.
                week = (int)(t.Second) / 604800;
                t.Week = t.Week + week;
                t.Second = t.Second - 604800 * week;
            }
            return t;
        }
        /// <summary>
        /// 返回t1之后+second后的gpstime
        /// </summary>
        public static GPStime operator +(GPStime t1, double second)
        {
            // Adding is done as subtracting the negated amount, so it shares the week folding
            // above; the result is then copied into a new instance.
            double temp = -second;
            return new GPStime(t1 - temp);
        }
        public GPStime(DateTime dt)
        {
            // Splits the offset from the epoch the same way as the datetime setter.
            DateTime t0 = Convert.ToDateTime("1980/1/6 0:0:0");
            double sum = (dt - t0).TotalSeconds;
            this.Week = (int)sum / (7 * 24 * 3600);
            this.Second = sum % (7.0 * 24.0 * 3600.0);
        }
        public GPStime()
        {
            this.Week = 0;
            this.Second = 0.0;
        }
        public GPStime(GPStime gt)
        {
            Week = gt.Week;
            Second = gt.Second;
        }
        public GPStime(int week, double second)
        {
            // Folds whole weeks out of second, e.g. (10, 605000) gives Week 11, Second 200.
            // Truncation toward zero leaves a negative second above -604800 unchanged.
            int temp = (int)(second / (24 * 3600 * 7));
            Week = week + temp;
            Second = second - temp * (24 * 3600 * 7);
        }
        /// <summary>
        /// Takes calendar fields, where a year below 100 is a two-digit year, and carries each
        /// overflowing field at most once, e.g. second 60.5 becomes minute + 1 and 0.5 seconds.
        /// </summary>
        public GPStime(int year, int month, int day, int hour, int minute, double second)
        {
            //将秒，分钟归位
            int second_beforedot = (int)second;
            double second_afterdot = second - second_beforedot;
            if (second_beforedot >= 60)
            {
                minute += 1;
                second_beforedot -= 60;
            }
            if (minute >= 60)
            {
                hour += 1;
                minute -= 60;
            }
            if (hour >= 24)
            {
                day += 1;
                hour -= 24;
            }
            // Checked after the carries; for seconds the original argument is tested, not the
            // carried whole part.
            if (second < 0 || minute < 0 || hour < 0 || day < 0 || month < 0 || year < 0)
            {
                throw new ArgumentOutOfRangeException();
            }
            // A two-digit year below 80 is taken as 20xx. Years 80 to 99 are taken as 19xx.
            if (year < 80)
            {
                year += 2000;
            }
            else if (year < 100)
            {
                year += 1900;
            }
            // Built from whole seconds only; the fraction is added back after the week split, so
            // it does not pass through the int cast of sum.
            DateTime dt = new DateTime(year, month, day, hour, minute, second_beforedot);
            DateTime t0 = Convert.ToDateTime("1980/1/6 0:0:0");
            double sum = (dt - t0).TotalSeconds;

            this.Week = (int)sum / (7 * 24 * 3600);
            this.Second = sum % (7.0 * 24.0 * 3600.0);
            this.Second += second_afterdot;
            // Dates before the epoch give a negative remainder, e.g. 1980-01-05 23:59:59 gives sum
            // -1, Week 0, Second -1, which this branch turns into Week -1, Second 604799.
            int week = 0;
            if (Second < 0.0)
            {
                week = -1 * (int)(Second) / 604800 + 1;//604800=7*24*3600
                Week = Week - week;
                Second = Second + 604800 * week;
            }
            if (Second >= 7 * 24 * 3600)
            {
                week = (int)(Second) / 604800;
                Week = Week + week;
                Second = Second - 604800 * week;
            }
        }
        public override string ToString()
        {
            // Seconds are shown with three decimals, so differences below a millisecond do not
            // show.
            return string.Format("GPSWeek={0},GPSSecond={1:F3}", Week, Second);
        }
        /// <summary>
        /// 保证深度复制
        /// </summary>
        public GPStime Clone()
        {
            // Goes through the (week, second) constructor, so a Second of 604800 or more is folded
            // into Week in the copy.
            GPStime gt = new GPStime(this.Week, this.Second);
            return gt;
        }

        #region IComparable 成员
        /// <summary>
        /// 为了提高计算精度，函数内部会把时间全部转化成s来比较,这个方法请用CompareTo(GPStime gt)
        /// </summary>
        public int CompareTo(Object obj)
        {
            // Any other argument, null included, throws System.Exception.
            if (obj is GPStime)
            {
                GPStime _gt = (GPStime)obj;
                // Compares total seconds; the week product is int arithmetic, as in
                // ConvertToDatetime.
                double t1 = this.Week * 7 * 24 * 3600 + this.Second;
                double t2 = _gt.Week * 7 * 24 * 3600 + _gt.Second;
                return t1.CompareTo(t2);
            }
            else
                throw new System.Exception("The method or operation is not implemented.");
        }


        /// <summary>
        /// 为了提高计算精度，函数内部会把时间全部转化成s来比较
        /// </summary>
        public int CompareTo(GPStime gt)
        {
            // Same total-seconds comparison without the type check; the result is negative, zero
            // or positive as this time is earlier, equal or later.
            double t1 = this.Week * 7 * 24 * 3600 + this.Second;
            double t2 = gt.Week * 7 * 24 * 3600 + gt.Second;
            return t1.CompareTo(t2);
        }

        #endregion

        #region ISerializable implement members
        //反序列化构造函数
        public GPStime(SerializationInfo info, StreamingContext context)
        {
            // Names must match those written by GetObjectData below.
            Week = info.GetInt32("Week");
            Second = info.GetDouble("Second");
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Week", Week);
            info.AddValue("Second", Second);
        }
        #endregion
    }
}
