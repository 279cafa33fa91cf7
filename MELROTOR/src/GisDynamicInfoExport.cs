/*
 * Writes a line's dynamic solution results to a file in one of two layouts: a text listing with
 * one comma-separated line per epoch, or a binary record stream behind a one-line text header.
 * Both exporters branch on SolveResultManage.SolveMode and read only the first entry of
 * DynamicResultList, cast to the result type that mode expects. RTD mode reads EpochResults;
 * StopAndGo and PPK modes read GoResults. Neither exporter throws: any exception becomes a false
 * return.
 */
using System;
using System.IO;
using System.Text;
using PostProcess;

namespace MELROTOR
{
    //gis动态信息
    public class GisDynamicInfoExport
    {
        /// <summary>
        /// Returns true whenever no exception occurs, even when nothing but the "Ver:1.0" header
        /// was written.
        /// </summary>
        public static bool ExportDynamicInfo(string outputPath, DynamicLine line)
        {
            StreamWriter writer = null;
            try
            {
                // The false argument truncates any existing file at outputPath instead of
                // appending to it.
                writer = new StreamWriter(outputPath, false);
                //write version
                writer.WriteLine("Ver:1.0");
                // The mode checks and the Count > 0 guards mean an empty list, or a mode other
                // than these three, gives a file holding only the version line.
                if (line.SolveResultManage.SolveMode == DynamicSloveMode.RTD && line.SolveResultManage.DynamicResultList.Count > 0)
                {
                    // If the first entry is not of the RTD type, the "as" cast yields null and no
                    // epoch lines are written.
                    if (line.SolveResultManage.DynamicResultList[0] as DynamicSloveRTDResult != null)
                    {
                        DynamicSloveRTDResult rtdResults = line.SolveResultManage.DynamicResultList[0] as DynamicSloveRTDResult;
                        for(int i=0;i<rtdResults.EpochResults.Count;i++)
                        {
                            OneEpochResult epoch = rtdResults.EpochResults[i];
                            // Converts latitude from radians to degrees with eight decimals and a
                            // hemisphere letter, e.g. b = 0.5 gives "28.64788976N"; b of exactly 0
                            // takes the "S" branch because the test is strictly greater than zero.
                            string lat = (Math.Abs(epoch.b * 180 / Math.PI)).ToString("f8") + (epoch.b > 0 ? "N" : "S");
                            string lon = (Math.Abs(epoch.l * 180 / Math.PI)).ToString("f8") + (epoch.l > 0 ? "E" : "W");
                            // Line layout: the zero-based epoch index right-aligned in 5
                            // characters, ",yyyyMMdd,HHmmssff" (ff is hundredths of a second),
                            // then latitude and longitude each padded to 14, h to 8, N and E to
                            // 16, U to 8, all three decimals, and Rms divided by 10 and then by
                            // 1000, padded to 8; e.g. i = 7 starts the line with "    7". Each
                            // line ends with a trailing comma.
                            string str = i.ToString().PadLeft(5) + epoch.Gt.datetime.ToString(",yyyyMMdd,HHmmssff") + string.Format(",{0,14},{1,14},{2,8:f3},{3,16:f3},{4,16:f3},{5,8:f3},{6,8:f3},", lat, lon, epoch.h, epoch.N,epoch.E,epoch.U,epoch.Rms/10/1000);
                            writer.WriteLine(str);
                        }
                    }
                }
                else if (line.SolveResultManage.SolveMode == DynamicSloveMode.StopAndGo && line.SolveResultManage.DynamicResultList.Count > 0)
                {
                    // StopAndGo results come from GoResults rather than EpochResults, but each
                    // line uses the same layout as the RTD branch.
                    if (line.SolveResultManage.DynamicResultList[0] as DynamicSloveStopAndGoResult != null)
                    {
                        DynamicSloveStopAndGoResult rtdResults = line.SolveResultManage.DynamicResultList[0] as DynamicSloveStopAndGoResult;
                        for (int i = 0; i < rtdResults.GoResults.Count; i++)
                        {
                            OneRTKResult epoch = rtdResults.GoResults[i];
                            string lat = (Math.Abs(epoch.b * 180 / Math.PI)).ToString("f8") + (epoch.b > 0 ? "N" : "S");
                            string lon = (Math.Abs(epoch.l * 180 / Math.PI)).ToString("f8") + (epoch.l > 0 ? "E" : "W");
                            string str = i.ToString().PadLeft(5) + epoch.Gt.datetime.ToString(",yyyyMMdd,HHmmssff") + string.Format(",{0,14},{1,14},{2,8:f3},{3,16:f3},{4,16:f3},{5,8:f3},{6,8:f3},", lat, lon, epoch.h, epoch.N, epoch.E, epoch.U, epoch.Rms / 10 / 1000);
                            writer.WriteLine(str);
                        }
                    }
                }
                else if (line.SolveResultManage.SolveMode == DynamicSloveMode.PPK && line.SolveResultManage.DynamicResultList.Count > 0)
                {
                    // The PPK branch differs from StopAndGo only in its last column, which is
                    // built from the two standard deviations instead of Rms.
                    if (line.SolveResultManage.DynamicResultList[0] as DynamicSlovePPKResult != null)
                    {
                        DynamicSlovePPKResult rtdResults = line.SolveResultManage.DynamicResultList[0] as DynamicSlovePPKResult;
                        for (int i = 0; i < rtdResults.GoResults.Count; i++)
                        {
                            OneRTKResult epoch = rtdResults.GoResults[i];
                            string lat = (Math.Abs(epoch.b * 180 / Math.PI)).ToString("f8") + (epoch.b > 0 ? "N" : "S");
                            string lon = (Math.Abs(epoch.l * 180 / Math.PI)).ToString("f8") + (epoch.l > 0 ? "E" : "W");
                            // The last column is the root-sum-square of Std_Hori and Std_Ver,
                            // scaled the same way as Rms; e.g. 30 and 40 give 50, then 50 / 10 /
                            // 1000 = 0.005.
                            string str = i.ToString().PadLeft(5) + epoch.Gt.datetime.ToString(",yyyyMMdd,HHmmssff") + string.Format(",{0,14},{1,14},{2,8:f3},{3,16:f3},{4,16:f3},{5,8:f3},{6,8:f3},", 
                                lat, lon, epoch.h, epoch.N, epoch.E, epoch.U, Math.Sqrt((double)epoch.Std_Hori * (double)epoch.Std_Hori + (double)epoch.Std_Ver * (double)epoch.Std_Ver) / 10 / 1000);
                            writer.WriteLine(str);
                        }
                    }
                }
                // Close flushes the buffered text to disk; it is reached only when every write has
                // succeeded.
                writer.Close();
            }
            catch (System.Exception ex)
            {
                // Any failure, including a bad path or a null line or result property, is reported
                // only as a false return.
                return false;
            }
            return true;
        }
        /// <summary>
        /// Hi-RTK协议
        /// </summary>
        public static bool ExportDynamicInfoHiRTK(string outputPath, DynamicLine line)
        {
            // Writes a "Ver:1.1" text header followed by fixed-order binary records, one per
            // epoch, with no separators, record length or count, so a reader must know each
            // field's type and order.
            System.IO.StreamWriter writer = null;
            try
            {
                writer = new StreamWriter(outputPath, false);
                //write version
                writer.WriteLine("Ver:1.1");
                // The StreamWriter must be closed before File.Open, or the file would still be
                // held open by it and the reopen would fail.
                writer.Close();
                // Append mode places the binary records directly after the header line and its
                // newline.
                System.IO.FileStream fso = System.IO.File.Open(outputPath, System.IO.FileMode.Append);
                if (line.SolveResultManage.SolveMode == DynamicSloveMode.RTD && line.SolveResultManage.DynamicResultList.Count > 0)
                {
                    if (line.SolveResultManage.DynamicResultList[0] as DynamicSloveRTDResult != null)
                    {
                        DynamicSloveRTDResult rtdResults = line.SolveResultManage.DynamicResultList[0] as DynamicSloveRTDResult;
                        for (int i = 0; i < rtdResults.EpochResults.Count; i++)
                        {
                            byte[] bstr = new byte[0];
                            OneEpochResult epoch = rtdResults.EpochResults[i];
                            //Sloution
                            bstr = BitConverter.GetBytes((int)3);
                            fso.Write(bstr, 0, bstr.Length);
                            //Year
                            bstr = BitConverter.GetBytes(epoch.Gt.datetime.Year);
                            fso.Write(bstr, 0, bstr.Length);
                            //Month
                            bstr = BitConverter.GetBytes(epoch.Gt.datetime.Month);
                            fso.Write(bstr, 0, bstr.Length);
                            //Day
                            bstr = BitConverter.GetBytes(epoch.Gt.datetime.Day);
                            fso.Write(bstr, 0, bstr.Length);
                            //Hour
                            bstr = BitConverter.GetBytes(epoch.Gt.datetime.Hour);
                            fso.Write(bstr, 0, bstr.Length);
                            //Minute
                            bstr = BitConverter.GetBytes(epoch.Gt.datetime.Minute);
                            fso.Write(bstr, 0, bstr.Length);
                            //Second
                            bstr = BitConverter.GetBytes(epoch.Gt.datetime.Second);
                            fso.Write(bstr, 0, bstr.Length);
                            //Bl
                            bstr = BitConverter.GetBytes(epoch.b);
                            fso.Write(bstr, 0, bstr.Length);
                            //Ll
                            bstr = BitConverter.GetBytes(epoch.l);
                            fso.Write(bstr, 0, bstr.Length);
                            //H
                            bstr = BitConverter.GetBytes(epoch.h);
                            fso.Write(bstr, 0, bstr.Length);
                            //Dop
                            bstr = BitConverter.GetBytes((ushort)40);
                            fso.Write(bstr, 0, bstr.Length);
                            //SatellitesCount
                            byte b = 8;
                            // The byte constant is widened to short so the satellite count takes 2
                            // bytes, matching the StopAndGo and PPK records.
                            bstr = BitConverter.GetBytes((short)b);
                            fso.Write(bstr, 0, bstr.Length);
                            //std hor
                            bstr = BitConverter.GetBytes(epoch.Std_Hori);
                            fso.Write(bstr, 0, bstr.Length);
                            //std ver
                            bstr = BitConverter.GetBytes(epoch.Std_Ver);
                            fso.Write(bstr, 0, bstr.Length);
                        }
                    }
                }
                else if (line.SolveResultManage.SolveMode == DynamicSloveMode.StopAndGo && line.SolveResultManage.DynamicResultList.Count > 0)
                {
                    if (line.SolveResultManage.DynamicResultList[0] as DynamicSloveStopAndGoResult != null)
                    {
                        DynamicSloveStopAndGoResult rtdResults = line.SolveResultManage.DynamicResultList[0] as DynamicSloveStopAndGoResult;
                        for (int i = 0; i < rtdResults.GoResults.Count; i++)
                        {
                            byte[] bstr = new byte[0];
                            OneRTKResult epoch = rtdResults.GoResults[i];
                            //Sloution
                            bstr = BitConverter.GetBytes(GetHiRTKSloutionType(epoch.Status));
                            fso.Write(bstr, 0, bstr.Length);
                            //Year
                            bstr = BitConverter.GetBytes(epoch.Gt.datetime.Year);
                            fso.Write(bstr, 0, bstr.Length);
                            //Month
                            bstr = BitConverter.GetBytes(epoch.Gt.datetime.Month);
                            fso.Write(bstr, 0, bstr.Length);
                            //Day
                            bstr = BitConverter.GetBytes(epoch.Gt.datetime.Day);
                            fso.Write(bstr, 0, bstr.Length);
                            //Hour
                            bstr = BitConverter.GetBytes(epoch.Gt.datetime.Hour);
                            fso.Write(bstr, 0, bstr.Length);
                            //Minute
                            bstr = BitConverter.GetBytes(epoch.Gt.datetime.Minute);
                            fso.Write(bstr, 0, bstr.Length);
                            //Second
                            bstr = BitConverter.GetBytes(epoch.Gt.datetime.Second);
                            fso.Write(bstr, 0, bstr.Length);
                            //Bl
                            bstr = BitConverter.GetBytes(epoch.b);
                            fso.Write(bstr, 0, bstr.Length);
                            //Ll
                            bstr = BitConverter.GetBytes(epoch.l);
                            fso.Write(bstr, 0, bstr.Length);
                            //H
                            bstr = BitConverter.GetBytes(epoch.h);
                            fso.Write(bstr, 0, bstr.Length);
                            //Dop
                            bstr = BitConverter.GetBytes(epoch.Dop);
                            fso.Write(bstr, 0, bstr.Length);
                            //SatellitesCount
                            bstr = BitConverter.GetBytes((short)epoch.SateNum);
                            fso.Write(bstr, 0, bstr.Length);
                            //std hor
                            bstr = BitConverter.GetBytes(epoch.Std_Hori);
                            fso.Write(bstr, 0, bstr.Length);
                            //std ver
                            bstr = BitConverter.GetBytes(epoch.Std_Ver);
                            fso.Write(bstr, 0, bstr.Length);
                        }
                    }
                }
                else if (line.SolveResultManage.SolveMode == DynamicSloveMode.PPK && line.SolveResultManage.DynamicResultList.Count > 0)
                {
                    if (line.SolveResultManage.DynamicResultList[0] as DynamicSlovePPKResult != null)
                    {
                        DynamicSlovePPKResult rtdResults = line.SolveResultManage.DynamicResultList[0] as DynamicSlovePPKResult;
                        for (int i = 0; i < rtdResults.GoResults.Count; i++)
                        {
                            byte[] bstr = new byte[0];
                            OneRTKResult epoch = rtdResults.GoResults[i];
                            //Sloution
                            bstr = BitConverter.GetBytes(GetHiRTKSloutionType(epoch.Status));
                            fso.Write(bstr, 0, bstr.Length);
                            //Year
                            bstr = BitConverter.GetBytes(epoch.Gt.datetime.Year);
                            fso.Write(bstr, 0, bstr.Length);
                            //Month
                            bstr = BitConverter.GetBytes(epoch.Gt.datetime.Month);
                            fso.Write(bstr, 0, bstr.Length);
                            //Day
                            bstr = BitConverter.GetBytes(epoch.Gt.datetime.Day);
                            fso.Write(bstr, 0, bstr.Length);
                            //Hour
                            bstr = BitConverter.GetBytes(epoch.Gt.datetime.Hour);
                            fso.Write(bstr, 0, bstr.Length);
                            //Minute
                            bstr = BitConverter.GetBytes(epoch.Gt.datetime.Minute);
                            fso.Write(bstr, 0, bstr.Length);
                            //Second
                            bstr = BitConverter.GetBytes(epoch.Gt.datetime.Second);
                            fso.Write(bstr, 0, bstr.Length);
                            //Bl
                            bstr = BitConverter.GetBytes(epoch.b);
                            fso.Write(bstr, 0, bstr.Length);
                            //Ll
                            bstr = BitConverter.GetBytes(epoch.l);
                            fso.Write(bstr, 0, bstr.Length);
                            //H
                            bstr = BitConverter.GetBytes(epoch.h);
                            fso.Write(bstr, 0, bstr.Length);
                            //Dop
                            bstr = BitConverter.GetBytes(epoch.Dop);
                            fso.Write(bstr, 0, bstr.Length);
                            //SatellitesCount
                            bstr = BitConverter.GetBytes((short)epoch.SateNum);
                            fso.Write(bstr, 0, bstr.Length);
                            //std hor
                            bstr = BitConverter.GetBytes(epoch.Std_Hori);
                            fso.Write(bstr, 0, bstr.Length);
                            //std ver
                            bstr = BitConverter.GetBytes(epoch.Std_Ver);
                            fso.Write(bstr, 0, bstr.Length);
                        }
                    }
                }
                // Closing the stream flushes the appended records; this is reached only if no
                // write has thrown.
                fso.Close();
            }
            catch (System.Exception ex)
            {
                // On any exception the method returns false, and the file may hold the header plus
                // part of the records.
                return false;
            }
            return true;
        }
        /// <summary>
        /// 获取HiRTK协议中的解算类型
        /// </summary>
        static int GetHiRTKSloutionType(byte d)
        {
            if (d == 0)
                return 7;
            else if (d == 1)
                return 6;
            else if (d == 2)
                return 3;
            else if (d == 3)
                return 1;
            else if (d == 4)
                return 1;
            else if (d == 5)
                return 2;
            else
                return 6;
        }
    }
}
