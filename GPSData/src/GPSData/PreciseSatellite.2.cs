/*
 * Loads SP3 precise orbit files into four static tables, for x, y, z and clock, each keyed by prn
 * and then epoch, and evaluates them at any epoch by 11-point Lagrange interpolation. LoadSp3File
 * takes the epoch from each '*' line and files the position lines that follow under it, so the
 * tables grow across loads and a repeated prn and epoch overwrites the old value.
 * GetPrecisePositionAndClk reads the clock table first and then each axis, failing as soon as a
 * table lacks the prn or the epoch lacks five samples on either side.
 */
using System;
using System.Collections.Generic;
using Position;
using System.IO;
using System.Windows.Forms;
using System.Runtime.Serialization;


namespace GPSData
{
    [Serializable]
    public class SP3List:ISerializable
    {
        public SP3List() { }
        public SP3List(SerializationInfo info, StreamingContext context)
        {
            datas = (SortedList<int, SortedList<GPStime, double>>)info.GetValue("datas", typeof(SortedList<int, SortedList<GPStime, double>>));
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("datas", datas);
        }

        public SortedList<int, SortedList<GPStime, double>> datas = new SortedList<int, SortedList<GPStime, double>>();
        /// <summary>
        /// Creates the prn's inner list on first use; a repeated epoch is removed and re-added, so
        /// the newest value wins instead of Add throwing ArgumentException.
        /// </summary>
        public void AddPrnValue(int prn, GPStime gt, double value)
        {
            if (!datas.Keys.Contains(prn))
            {
                SortedList<GPStime, double> GAS = new SortedList<GPStime, double>();
                datas.Add(prn, GAS);
            }
            if (datas[prn].ContainsKey(gt))
            {
                datas[prn].Remove(gt);
            }
            datas[prn].Add(gt.Clone(), value);
        }
    }
    //发现卫星轨道数据

    public class PreciseSatellite
    {
        public static SP3List xlist = new SP3List();
        public static SP3List ylist = new SP3List();
        public static SP3List zlist = new SP3List();
        public static SP3List clist = new SP3List();
        //读取精密星历数据并保存

        public static List<int> LoadSp3File(string fileName)
        {
            List<int> prnList = new List<int>();
            if (File.Exists(fileName))
            {
                try
                {
                    // FileShare.ReadWrite lets the file be read while another process holds it
                    // open; a missing file returns an empty list with no message.
                    FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1024, true);
                    StreamReader sr = new StreamReader(fs);
                    string readLineOfString = "";
                    DateTime dt=new DateTime();
                    // Any exception, including Substring on an empty or too short line, ends
                    // reading and shows a message box; the prns gathered so far are still
                    // returned.
                    while ((readLineOfString = sr.ReadLine()) != null)
                    {
                        if (readLineOfString.Substring(0, 1) == "*")
                        {
                            // The seconds field is split into whole seconds and truncated
                            // milliseconds: 12.3456 gives 12 s and 345 ms. dt carries over to
                            // every following P line, and P lines before any '*' line get the
                            // default DateTime.
                            double dt_second = double.Parse(readLineOfString.Substring(19, 12).Trim());
                            double dt_miliscond = (dt_second - (int)dt_second) * 1000;
                            dt = new DateTime(int.Parse(readLineOfString.Substring(1, 6).Trim()), int.Parse(readLineOfString.Substring(7, 3).Trim()), int.Parse(readLineOfString.Substring(10, 3).Trim()), int.Parse(readLineOfString.Substring(13, 3).Trim()), int.Parse(readLineOfString.Substring(16, 3).Trim()), (int)dt_second, (int)dt_miliscond);
                        }
                        // The tables are keyed by the GPS PRN that the callers ask for, so only GPS
                        // lines (letter G, or none as in SP3-a) are kept.
                        else if (readLineOfString.Substring(0, 1) == "P" && (readLineOfString[1] == 'G' || readLineOfString[1] == ' '))
                        {
                        // Columns 2 and 3 give the satellite number: "PG05" yields 5, and the
                        // modulo leaves numbers below 35 unchanged.
                        int PRN = int.Parse(readLineOfString.Substring(2, 2).Trim()) % 35;
                        if (!prnList.Contains(PRN)) prnList.Add(PRN);
                        // SP3 positions are in kilometres and clocks in microseconds, so they are
                        // converted here to metres and seconds.
                        double x = double.Parse(readLineOfString.Substring(4, 14).Trim()) * 1000;
                        double y = double.Parse(readLineOfString.Substring(18, 14).Trim()) * 1000;
                        double z = double.Parse(readLineOfString.Substring(32, 14).Trim()) * 1000;
                        double clk = double.Parse(readLineOfString.Substring(46, 14).Trim())/1e6;
                        GPStime gt = new GPStime(dt);
                        xlist.AddPrnValue(PRN,gt,x);
                        ylist.AddPrnValue(PRN, gt, y);
                        zlist.AddPrnValue(PRN, gt, z);
                        clist.AddPrnValue(PRN, gt, clk); 
                        }
                    }
                    sr.Close();
                    fs.Close();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Failed to Read SP3 File!" + ex.Message);
                }
            }
            return prnList;
        }
        /// <summary>
        /// On false, SatePos may be partly filled and SateClk may already be set, since the clock
        /// is interpolated before the three axes.
        /// </summary>
        public static bool GetPrecisePositionAndClk(GPStime epochTime, int prn, out SpatialPosition SatePos, out double SateClk)
        {
            SatePos = new SpatialPosition();
            SateClk = 0.0;
            if (!GetPreciseClk(epochTime, prn, ref SateClk)) return false;
            if (!GetPrecisePos(epochTime, prn, ref SatePos)) return false;
            return true;
        }

        private static bool GetPreciseClk(GPStime epochTime, int prn, ref double SateClk)
        {
            if (clist.datas.Keys.Contains(prn))
            {
                if (!InterPolate(clist.datas[prn], epochTime, ref SateClk))
                    return false;
            }
            else
            {
                return false;
            }
            return true;
        }

        private static bool GetPrecisePos(GPStime epochTime, int prn, ref SpatialPosition pos)
        {
            if (xlist.datas.Keys.Contains(prn))
            {
                if (!InterPolate(xlist.datas[prn], epochTime, ref pos.x))
                    return false;
            }
            else
            {
                return false;
            }
            if (ylist.datas.Keys.Contains(prn))
            {
                if (!InterPolate(ylist.datas[prn], epochTime, ref pos.y))
                    return false;
            }
            else
            {
                return false;
            }
            if (zlist.datas.Keys.Contains(prn))
            {
                if (!InterPolate(zlist.datas[prn], epochTime, ref pos.z))
                    return false;
            }
            else
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Finds m, the first epoch not earlier than gt, so gt lies in (key m-1, key m]. The
        /// samples m-5..m+5 must all exist: with 96 epochs, m must be 5..90. Otherwise, or when gt
        /// is after the last epoch, false is returned and re is left unchanged.
        /// </summary>
        private static bool InterPolate(SortedList<GPStime, double> dat, GPStime gt, ref double re)
        {
          
            double[] dt = new double[11];
            double[] X = new double[11];

            for (int m = 0; m < dat.Keys.Count; m++)
            {
                if (gt <= dat.Keys[m])
                {
                    if (m < 5 || m > dat.Keys.Count - 6)
                    {
                        return false;
                    }
                    dt[0] = GetJD(dat.Keys[m - 5]);
                    dt[1] = GetJD(dat.Keys[m - 4]);
                    dt[2] = GetJD(dat.Keys[m - 3]);
                    dt[3] = GetJD(dat.Keys[m - 2]);
                    dt[4] = GetJD(dat.Keys[m - 1]);
                    dt[5] = GetJD(dat.Keys[m]);
                    dt[6] = GetJD(dat.Keys[m + 1]);
                    dt[7] = GetJD(dat.Keys[m + 2]);
                    dt[8] = GetJD(dat.Keys[m + 3]);
                    dt[9] = GetJD(dat.Keys[m + 4]);
                    dt[10] = GetJD(dat.Keys[m + 5]);

                    X[0] = dat[dat.Keys[m - 5]];
                    X[1] = dat[dat.Keys[m - 4]];
                    X[2] = dat[dat.Keys[m - 3]];
                    X[3] = dat[dat.Keys[m - 2]];
                    X[4] = dat[dat.Keys[m - 1]];
                    X[5] = dat[dat.Keys[m]];
                    X[6] = dat[dat.Keys[m + 1]];
                    X[7] = dat[dat.Keys[m + 2]];
                    X[8] = dat[dat.Keys[m + 3]];
                    X[9] = dat[dat.Keys[m + 4]];
                    X[10] = dat[dat.Keys[m + 5]];
                    re = GetValueLagrange(11, dt, X, GetJD(gt));
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// A continuous day count built from the week and the seconds of the week: week 2000,
        /// second 43200 gives 14000.5.
        /// </summary>
        private static double GetJD(GPStime g)
        {
            return g.Week * 7 + g.Second / 3600.0 / 24.0;
        }
        /// <summary>
        /// For n of 3 or more, k becomes the first x not below t, and the window k-5..k+5 is
        /// clipped to the array. Called from InterPolate, t lies in (x[4], x[5]], so k is 5 and all
        /// 11 points feed a degree-10 polynomial.
        /// </summary>
        private static double GetValueLagrange(int n, double[] x, double[] y, double t)
        {
            int k, j;
            int m1;
            int m2;
            double re = 0.0;
            double kernel;
            if (n < 1) return re;
            else if (n == 1)
            {
                re = y[0];
                return re;
            }
            else if (n == 2)
            {
                re = (y[0] * (t - x[1]) - y[1] * (t - x[0])) / (x[0] - x[1]);
                return re;
            }

            else
            {
                k = 0;
                while (x[k] < t && k < n) k++;
                m1 = k - 5; if (m1 < 0) m1 = 0;
                m2 = k + 5; if (m2 > n - 1) m2 = n - 1;
                for (k = m1; k <= m2; k++)
                {
                    // kernel is the Lagrange basis polynomial for point k, equal to 1 at x[k] and
                    // 0 at every other x in the window.
                    kernel = 1.0;
                    for (j = m1; j <= m2; j++)
                        if (j != k) kernel = kernel * (t - x[j]) / (x[k] - x[j]);
                    re += kernel * y[k];
                }
                return re;
            }
        }
    }
}
