/*
 * Writes a single-point positioning result to a text report, overwriting any existing file at the
 * path. A header gives the source name, start and end times, epoch count and the enabled satellite
 * systems. The average position follows, then one row per epoch. Each position is held as geodetic
 * b, l, h and converted to spatial X, Y, Z before output. Lengths pass through Unit.Convert, and
 * their headings use Unit.GetLabel.
 */
using System;
using System.Text;
using System.IO;
using System.Data.Odbc;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using SideBar;
using System.IO.Ports;
using Position;
using Graphic;
namespace MELROTOR
{
    /// <summary>
    /// SPP工具生成报告说明文件的部分
    /// </summary>
    public class SPPReportBuilder
    {
        #region  生成单点定位的文档
        /// <summary>
        /// 输出定位运行结果
        /// </summary>
        public static void OutputLogFile(string path, string resource, GPSData.SinglePosResult sppre)
        {
            //开始的信息
            System.IO.StreamWriter sw = new StreamWriter(path, false);
            sw.WriteLine("             FileName: " + resource);
            sw.WriteLine("            StartTime: " + sppre.StartTime.datetime.ToString("yyyy/MM/dd HH:mm:ss"));
            sw.WriteLine("              EndTime: " + sppre.EndTime.datetime.ToString("yyyy/MM/dd HH:mm:ss"));
            sw.WriteLine("     Total Epochs num: " + sppre.EpochPosResultList.Count.ToString());

            string str;
            str = "";
            // UsedSystem is read as four flags in the order GPS, GLONASS, BDS, GALILEO, and only a
            // value of exactly 1 adds the name. If no flag is 1, str stays empty and the line ends
            // after its label.
            if (sppre.UsedSystem[0] == 1)
            {
                str = str + " GPS ";
            }
            if (sppre.UsedSystem[1] == 1)
            {
            	str = str + "  GLONASS ";
            }
            if (sppre.UsedSystem[2] == 1)
            {
            	str = str + "  BDS ";
            }
            if (sppre.UsedSystem[3] == 1)
            {
            	str = str + "  GALILEO ";
            }
            sw.WriteLine("         Used Systems: " + str);
            //平均位置
            GPSData.EpochPosResult ifp=sppre.AverageResult;
            // The average is stored geodetically, so it is turned into X, Y, Z here the same way
            // each epoch is in the loop below.
            SpatialPosition p = (new GeoPosition((double)ifp.b,
                (double)ifp.l, (double)ifp.h)).ConvertToSpatialPosition();
            sw.WriteLine("Average Position X(" + Unit.GetLabel("m") + "): "
                + Unit.Convert("m", p.x).ToString("f4").PadLeft(14));
            sw.WriteLine("Average Position Y(" + Unit.GetLabel("m") + "): "
                + Unit.Convert("m", p.y).ToString("f4").PadLeft(14));
            sw.WriteLine("Average Position Z(" + Unit.GetLabel("m") + "): "
                + Unit.Convert("m", p.z).ToString("f4").PadLeft(14));
            sw.WriteLine("");


            // The heading's spacing is meant to line up with the PadLeft widths used for each row.
            str = "   Time(GPS Time)      SateNum     PDOP            X" + Unit.GetLabel("(m)") +
                "          Y" + Unit.GetLabel("(m)") + "            Z" + Unit.GetLabel("(m)") +
                "          RovClk" + Unit.GetLabel("(m)") + " stdX" + Unit.GetLabel("(m)") +
                "  stdY" + Unit.GetLabel("(m)") + " stdZ" + Unit.GetLabel("(m)") + " stdClk" + Unit.GetLabel("(m)");
            sw.WriteLine(str);
            // Rows come out in the order EpochPosResultList enumerates its keys, and each key
            // supplies the row's time.
            foreach (GPSData.GPStime timeKey in sppre.EpochPosResultList.Keys)
            {
                ifp = sppre.EpochPosResultList[timeKey];
                p = (new GeoPosition((double)ifp.b, (double)ifp.l, (double)ifp.h)).ConvertToSpatialPosition();
                // PadLeft never truncates, so a wider value shifts later columns: a PDOP of 12.3
                // takes 4 characters against a width of 3. The "###.00" format drops the leading
                // zero, so 0.5 prints as ".50".
                sw.WriteLine(timeKey.datetime.ToString("yyyy/MM/dd HH:mm:ss") + "   " + ifp.usedNum.ToString().PadLeft(5)  
                    + "        " + ifp.PDOP.ToString("f1").PadLeft(3)
                    + "        " + Unit.Convert("m", p.x).ToString("f4").PadLeft(14) 
                    + Unit.Convert("m", p.y).ToString("f4").PadLeft(14)
                    + Unit.Convert("m", p.z).ToString("f4").PadLeft(14) 
                    + Unit.Convert("m", (double)ifp.clk).ToString("f1").PadLeft(14) 
                    + Unit.Convert("m", (double)ifp.StdX).ToString("###.00").PadLeft(8)
                    + Unit.Convert("m", (double)ifp.StdY).ToString("###.00").PadLeft(8) 
                    + Unit.Convert("m", (double)ifp.StdZ).ToString("###.00").PadLeft(8) 
                    + Unit.Convert("m", (double)ifp.StdClk).ToString("###.00").PadLeft(8));
            }           
            // Closing flushes the buffered text, and without it the last rows may never reach the
            // file.
            sw.Close();
        }
        #endregion
    }
}
