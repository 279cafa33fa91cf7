/*
 * Collects a single-point positioning run: its start and end time, epoch interval,
 * satellite-system flags and one EpochPosResult per epoch, kept in time order. CalculateStatistics
 * fills MinPDop, MaxPDop and AverageResult from the epoch list. OutputLogFile writes a
 * fixed-column text report that converts geodetic values to Cartesian. Call CalculateStatistics
 * before OutputLogFile, or the average position in the report stays at its defaults. The class
 * serializes through ISerializable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Position;
using System.IO;

namespace GPSData
{
    [Serializable]
    /// <summary>
    /// 单点定位结果
    /// </summary>
    public class SinglePosResult : ISerializable
    {
        public GPStime StartTime = new GPStime();//起始时间
        public GPStime EndTime = new GPStime();//终止时间
        public double Internal = 0;//历元间隔

        /// <summary>
        /// Positions 0, 1 and 2 are read by OutputLogFile as GPS, GLONASS and COMPASS; only GPS is
        /// on by default, and the other three slots are not read here.
        /// </summary>
        public int[] UsedSystem =new int[]{ 1, 0, 0, 0, 0, 0 };//对应的定位卫星系统
        public float MaxPDop = 0.0f; //最大PDOP值
        public float MinPDop = 0.0f;//最小PDOP值

        public EpochPosResult AverageResult = new EpochPosResult();//平均定位结果

        /// <summary>
        /// The SortedList keeps keys ordered by GPStime and allows only one result per epoch time.
        /// </summary>
        public SortedList<GPStime, EpochPosResult> EpochPosResultList = new SortedList<GPStime, EpochPosResult>();//每历元定位结果

        public SinglePosResult()
        { }

        /// <summary>
        /// Reads back the same eight keys that GetObjectData writes; GPStime, the array and the
        /// nested types are restored as objects.
        /// </summary>
        public SinglePosResult(SerializationInfo info, StreamingContext context)
        {
            StartTime = (GPStime)info.GetValue("StartTime", typeof(GPStime));
            EndTime = (GPStime)info.GetValue("EndTime", typeof(GPStime));
            Internal = info.GetDouble("Internal");
            UsedSystem = (int[])info.GetValue("UsedSystem", typeof(int[]));
            MaxPDop = info.GetSingle("MaxPDop");
            MinPDop = info.GetSingle("MinPDop");
            AverageResult = (EpochPosResult)info.GetValue("AverageResult", typeof(EpochPosResult));
            EpochPosResultList = (SortedList<GPStime, EpochPosResult>)info.GetValue("EpochPosResultList", typeof(SortedList<GPStime, EpochPosResult>));
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("StartTime", StartTime);
            info.AddValue("EndTime", EndTime);
            info.AddValue("Internal", Internal);
            info.AddValue("UsedSystem", UsedSystem);
            info.AddValue("MaxPDop", MaxPDop);
            info.AddValue("MinPDop", MinPDop);
            info.AddValue("AverageResult", AverageResult);
            info.AddValue("EpochPosResultList", EpochPosResultList);
        }

        /// <summary>
        /// 计算统计量， 最大最小PDOP，平均定位结果
        /// </summary>
        public void CalculateStatistics()
        {
            // With no epochs it returns early, leaving any earlier statistics untouched.
            if (EpochPosResultList.Count <= 0) return;
            // Starting the minimum at float.MaxValue and the maximum at 0 lets the first epoch set
            // both.
            MinPDop = float.MaxValue;
            MaxPDop = 0;
            // Each average is the sum over all epochs divided by the count. For example, PDOPs of
            // 1.2, 1.8 and 2.4 give an average of 1.8, a minimum of 1.2 and a maximum of 2.4.
            int sum = EpochPosResultList.Count;
            // Sums are accumulated in double and only the final quotient is narrowed to float.
            double sumb = 0, suml = 0, sumh = 0, sumpdop = 0,sumclk = 0;
            double sumstdx = 0, sumstdy = 0, sumstdh = 0, sumstdclk = 0;
            double sumstdX = 0, sumstdY = 0, sumstdZ = 0;

            foreach (EpochPosResult epochres in EpochPosResultList.Values)
            {
                if (epochres.PDOP < MinPDop)
                    MinPDop = epochres.PDOP;
                if (epochres.PDOP > MaxPDop)
                    MaxPDop = epochres.PDOP;
                sumb += epochres.b;
                suml += epochres.l;
                sumh += epochres.h;
                sumpdop += epochres.PDOP;
                sumclk += epochres.clk;
                sumstdx += epochres.Stdx;
                sumstdy += epochres.Stdy;
                sumstdh += epochres.Stdh;
                sumstdclk += epochres.StdClk;
                sumstdX += epochres.StdX;
                sumstdY += epochres.StdY;
                sumstdZ += epochres.StdZ;
            }
            // All averages are plain arithmetic means. usedNum is not averaged, so
            // AverageResult.usedNum keeps its previous value.
            AverageResult.b = (float)(sumb / sum);
            AverageResult.l = (float)(suml / sum);
            AverageResult.h = (float)(sumh / sum);
            AverageResult.clk = (float)(sumclk / sum);
            AverageResult.PDOP = (float)(sumpdop / sum);
            AverageResult.Stdx = (float)(sumstdx / sum);
            AverageResult.Stdy = (float)(sumstdy / sum);
            AverageResult.Stdh = (float)(sumstdh / sum);
            AverageResult.StdClk = (float)(sumstdclk / sum);
            AverageResult.StdX = (float)(sumstdX / sum);
            AverageResult.StdY = (float)(sumstdY / sum);
            AverageResult.StdZ = (float)(sumstdZ / sum);
        
        }

        /// <summary>
        /// 输出单点定位日志文件
        /// </summary>
        /// <param name="path"></param>
        /// <param name="resource"></param>
        public void OutputLogFile(string path, string resource)
        {
            // Opens with append set to false, so an existing file at the path is overwritten.
            StreamWriter sr = new StreamWriter(path, false);
            sr.WriteLine("             FileName: " + resource);
            sr.WriteLine("            StartTime: " + StartTime.datetime.ToString("yyyy/MM/dd HH:mm:ss"));
            sr.WriteLine("              EndTime: " + EndTime.datetime.ToString("yyyy/MM/dd HH:mm:ss"));
            sr.WriteLine("     Total Epochs num: " + EpochPosResultList.Count.ToString());
            string usedsys = "";
            // Only a flag equal to 1 names a system; if none is set, the Used Systems line is left
            // blank.
            if (UsedSystem[0] == 1)
            {
                usedsys += " GPS ";
            }
            if (UsedSystem[1] == 1)
            {
                usedsys += "  GLONASS ";
            }
            if (UsedSystem[2] == 1)
            {
                usedsys += "  COMPASS ";
            }
            sr.WriteLine("         Used Systems: " + usedsys);

            // The averaged latitude, longitude and height are converted to Cartesian X, Y and Z,
            // since the report lists Cartesian coordinates.
            SpatialPosition avgpos = new GeoPosition(AverageResult.b, AverageResult.l, AverageResult.h).ConvertToSpatialPosition();
            // Four decimals, right-aligned in 14 characters, so the values line up under each
            // other.
            sr.WriteLine("Average Position X(m): " + avgpos.x.ToString("##.0000").PadLeft(14));
            sr.WriteLine("Average Position Y(m): " + avgpos.y.ToString("##.0000").PadLeft(14));
            sr.WriteLine("Average Position Z(m): " + avgpos.z.ToString("##.0000").PadLeft(14));
            sr.WriteLine("");
            sr.WriteLine("   Time(GPS Time)      SateNum     PDOP            X(m)          Y(m)         Z(m)           RovClk(m)  stdX(m)  stdY(m) stdZ(m) stdClk(m) ");
            // Keys come out in ascending time order. Each row holds the time, satellite count,
            // PDOP to one decimal, converted X, Y and Z, clock, and the Cartesian and clock
            // standard deviations; the geodetic standard deviations are not written.
            foreach (GPStime gtime in EpochPosResultList.Keys)
            {
                EpochPosResult epochres = EpochPosResultList[gtime];
                SpatialPosition pos = new GeoPosition(epochres.b, epochres.l, epochres.h).ConvertToSpatialPosition();
                sr.WriteLine(gtime.datetime.ToString("yyyy/MM/dd HH:mm:ss") + "   " + epochres.usedNum.ToString().PadLeft(5) +
                    "        " + epochres.PDOP.ToString("f1").PadLeft(3) + "        " + pos.x.ToString("###.0000").PadLeft(14) + pos.y.ToString("###.0000").PadLeft(14)
                     + pos.z.ToString("###.0000").PadLeft(14) + epochres.clk.ToString("###.0").PadLeft(14) + epochres.StdX.ToString("###.00").PadLeft(8) +
                     epochres.StdY.ToString("###.00").PadLeft(8) + epochres.StdZ.ToString("###.00").PadLeft(8) + epochres.StdClk.ToString("###.00").PadLeft(8));
            }
            sr.Close();
        }
    }
}
