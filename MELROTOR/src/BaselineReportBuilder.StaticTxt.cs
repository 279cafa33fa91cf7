/*
 * Writes a static baseline's processing report as a UTF-8 text file, and flags in the config
 * choose which of six sections appear: reference station, rover station, processing controls,
 * tracking, baseline solutions and ambiguities. Those six always come in that fixed order. The two
 * station sections read the line's reference and rover observation files, and the controls section
 * reads its solve configuration. The solution and ambiguity sections both walk the same result
 * list and choose a row layout by each entry's runtime type. GetHTypeString turns the antenna
 * height measurement code into its label for both station blocks.
 */
using System;
using System.Text;
using PostProcess;
using QUADATIA.CoordLib;
using System.IO;
using Word = Microsoft.Office.Interop.Word;
using Graphic;

namespace MELROTOR
{
    /// <summary>
    /// 基线成果报告书生成类
    /// </summary>
    public partial class BaselineReportBuilder : iBuilder 
    {
        /// <summary>
        /// 导出txt格式的结果报表
        /// </summary>
        /// <param name="Title"></param>
        /// <param name="myline"></param>
        /// <param name="cfg"></param>
        /// <param name="outputPath"></param>
        public static void OutPutTxtReport(String Title, StaticLine myline, BaselineReportConfig cfg, String outputPath)
        {
            // Passing false for append truncates any existing file at outputPath, and
            // Encoding.UTF8 writes a byte-order mark first. The writer is only closed at the very
            // end, so the file is complete only after every enabled section has been written.
            StreamWriter sw = new StreamWriter(outputPath, false, Encoding.UTF8);
            // The title sits alone on the first line between four leading and five trailing
            // spaces; the sections follow directly.
            sw.WriteLine("    {0}     ", Title);
            // The reference block reads only myline.RefObsfile. Each value row passes a resource
            // label to Tool.myPadLeft with the shared width 30 and appends the value, so every row
            // in the block uses the same width.
            if (cfg.Reference)
            {
                sw.WriteLine(Properties.Resources.lbReference.PadRight(30, ' ')); //缩进30个字符
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbMarkername, 30) + myline.RefObsfile.ObsStationName);
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbMarkercode, 30) + myline.RefObsfile.OFileHeader.MarkerNumber);
                // Cartesian coordinates pass through Graphic.Unit.Convert with the "m" key and are
                // then fixed to four decimals, so a returned 1234567.89012 prints as 1234567.8901.
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbWGS84X + Graphic.Unit.GetLabel("(m):"), 30) + Graphic.Unit.Convert("m", myline.RefObsfile.ObsStation.WGSSpatialPosition.x).ToString("f4"));
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbWGS84Y + Graphic.Unit.GetLabel("(m):"), 30) + Graphic.Unit.Convert("m", myline.RefObsfile.ObsStation.WGSSpatialPosition.y).ToString("f4"));
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbWGS84Z + Graphic.Unit.GetLabel("(m):"), 30) + Graphic.Unit.Convert("m", myline.RefObsfile.ObsStation.WGSSpatialPosition.z).ToString("f4"));
                // Geodetic positions are held in radians and Coord.Radian2DMS renders them with 3
                // as its first argument; the last flag is true for latitude and false for
                // longitude.
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbWGS84latitude, 30) + Coord.Radian2DMS(3, myline.RefObsfile.ObsStation.WGSGeoPosition.b, true, true));
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbWGS84longitude, 30) + Coord.Radian2DMS(3, myline.RefObsfile.ObsStation.WGSGeoPosition.l, true, false));
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbWGS84height + Graphic.Unit.GetLabel("(m):"), 30) + Graphic.Unit.Convert("m", myline.RefObsfile.ObsStation.WGSGeoPosition.h).ToString("f4"));
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbReceivertype, 30) + myline.RefObsfile.OFileHeader.rover.ReceiverType);
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbReceiverversion, 30) + myline.RefObsfile.OFileHeader.rover.Version);
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbReceiverSN, 30) + myline.RefObsfile.OFileHeader.RoverID);
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbAntennatype, 30) + myline.RefObsfile.OFileHeader.ant.TYPE.ToString());
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbAntennaSN, 30) + myline.RefObsfile.OFileHeader.ant.SERIAL_No);
                // Antenna height comes from the observation file header rather than the station
                // position, and its label key is "(m)" without the colon used on the coordinate
                // rows.
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbAntennaheight + Graphic.Unit.GetLabel("(m)"), 30) + Graphic.Unit.Convert("m", myline.RefObsfile.OFileHeader.AntiHeight).ToString("f4"));
                // The integer measurement code is turned into text here; codes outside 0 to 4
                // print the error label instead of stopping the report.
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbMeasuredto, 30) + GetHTypeString(myline.RefObsfile.OFileHeader.AntHType));
            }
            // Writing Environment.NewLine through WriteLine emits two line breaks. These
            // separators are written whether or not the neighbouring section is enabled, so
            // disabled sections still leave blank lines behind.
            sw.WriteLine(System.Environment.NewLine);
            // The rover block repeats the reference rows in the same order but reads
            // myline.MovObsfile, so the two station blocks can be compared line for line.
            if (cfg.Rover)
            {
                sw.WriteLine(Properties.Resources.lbRover.PadRight(30, ' '));
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbMarkername, 30) + myline.MovObsfile.ObsStationName);
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbMarkercode, 30) + myline.MovObsfile.OFileHeader.MarkerNumber);
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbWGS84X + Graphic.Unit.GetLabel("(m):"), 30) + Graphic.Unit.Convert("m", myline.MovObsfile.ObsStation.WGSSpatialPosition.x).ToString("f4"));
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbWGS84Y + Graphic.Unit.GetLabel("(m):"), 30) + Graphic.Unit.Convert("m", myline.MovObsfile.ObsStation.WGSSpatialPosition.y).ToString("f4"));
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbWGS84Z + Graphic.Unit.GetLabel("(m):"), 30) + Graphic.Unit.Convert("m", myline.MovObsfile.ObsStation.WGSSpatialPosition.z).ToString("f4"));
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbWGS84latitude, 30) + Coord.Radian2DMS(3, myline.MovObsfile.ObsStation.WGSGeoPosition.b, true, true));
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbWGS84longitude, 30) + Coord.Radian2DMS(3, myline.MovObsfile.ObsStation.WGSGeoPosition.l, true, false));
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbWGS84height + Graphic.Unit.GetLabel("(m):"), 30).PadRight(30, ' ') + Graphic.Unit.Convert("m", myline.MovObsfile.ObsStation.WGSGeoPosition.h).ToString("f4"));
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbReceivertype, 30) + myline.MovObsfile.OFileHeader.rover.ReceiverType);
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbReceiverversion, 30) + myline.MovObsfile.OFileHeader.rover.Version);
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbReceiverSN, 30) + myline.MovObsfile.OFileHeader.RoverID);
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbAntennatype, 30) + myline.MovObsfile.OFileHeader.ant.TYPE.ToString());
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbAntennaSN, 30) + myline.MovObsfile.OFileHeader.ant.SERIAL_No);
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbAntennaheight + Graphic.Unit.GetLabel("(m)"), 30) + Graphic.Unit.Convert("m", myline.MovObsfile.OFileHeader.AntiHeight).ToString("f4"));
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbMeasuredto, 30) + GetHTypeString(myline.MovObsfile.OFileHeader.AntHType));
            }
            sw.WriteLine(System.Environment.NewLine);
            // The controls section reads only the line's start and end times and its SolveConfig.
            if (cfg.Processingcontrols)
            {
                sw.WriteLine(Properties.Resources.lbProcessingcontrols.PadRight(30, ' '));
                // Start and stop times go through Document.GetLocalTime and are printed with the
                // default ToString, so their format follows that method's return type.
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbStarttime, 30) + Document.GetLocalTime(myline.StartTime.datetime).ToString());
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbStoptime, 30) + Document.GetLocalTime(myline.EndTime.datetime).ToString());
                // The epoch interval, solution mode, gross-error tolerance and minimum ratio are
                // printed as they are, with no fixed number format.
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbInterval, 30) + myline.SolveConfig.SloveEpochGap.ToString());
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbRequiredsolutiontype, 30) + myline.SolveConfig.SloveMode);
                // Distance masks pass through Unit.Convert with "m" but use the default ToString,
                // so unlike the coordinates they are not fixed to four decimals.
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbLcmask + Graphic.Unit.GetLabel("[m]:"), 30) + Graphic.Unit.Convert("m", myline.SolveConfig.LcModeDistance).ToString());
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbEditmultiplier, 30) + myline.SolveConfig.GrossErrorTolerance.ToString());
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbMinimumratio, 30) + myline.SolveConfig.MinRatio.ToString());
                // The elevation mask is stored in radians; dividing by pi and multiplying by 180
                // gives degrees, so 0.2617994 prints as about 15.
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbElevationmask, 30) + (myline.SolveConfig.eleLimit / Math.PI * 180).ToString());
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbTroposphericdelaymodel, 30) + myline.SolveConfig.TroptypeUsed);
                // Only OrbitType.Broadcast prints the broadcast label; every other orbit type
                // prints the precise label.
                if (myline.SolveConfig.OrbitType == OrbitType.Broadcast)
                {
                    sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbOrbittype, 30) + Properties.Resources.strBroadcast);
                }
                else
                {
                    sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbOrbittype, 30) + Properties.Resources.strPrecise);
                }
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbSinglefrequencyfixedbaselinemask + Graphic.Unit.GetLabel("[m]:"), 30) + Graphic.Unit.Convert("m", myline.SolveConfig.L1FixedDistance).ToString());
            }
            sw.WriteLine(System.Environment.NewLine);
            // The tracking section writes one fixed resource string and reads nothing from myline.
            if (cfg.Tracking)
            {
                sw.WriteLine(Properties.Resources.strTracking);
            }
            sw.WriteLine(System.Environment.NewLine);
            if (cfg.Baselinesolutions)
            {
                sw.WriteLine(Properties.Resources.lbBaselinesolutions);
                // The header and each row below build eight columns via Tool.myPadCenter at width
                // 15. A column added here needs a matching one in all three row builders, or the
                // table goes out of step.
                string title = Tool.myPadCenter(Properties.Resources.strFrequency, 15) +
                    Tool.myPadCenter("DX(" + Graphic.Unit.GetLabel("m") + ")", 15) +
                    Tool.myPadCenter("DY(" + Graphic.Unit.GetLabel("m") + ")", 15) +
                    Tool.myPadCenter("DZ(" + Graphic.Unit.GetLabel("m") + ")", 15) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_DX(" + Graphic.Unit.GetLabel("mm") + ")", 15) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_DY(" + Graphic.Unit.GetLabel("mm") + ")", 15) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_DZ(" + Graphic.Unit.GetLabel("mm") + ")", 15) +
                    Tool.myPadCenter("RMS(" + Graphic.Unit.GetLabel("mm") + ")", 15);
                sw.WriteLine(title);
                // Rows follow StaticResultList order. The first type test that matches decides the
                // row layout, and entries of any other type are skipped without output.
                for (int i = 0; i < myline.SolveResultManage.StaticResultList.Count; i++)
                {
                    if (myline.SolveResultManage.StaticResultList[i] is StaticSloveTriResult)
                    {
                        StaticSloveTriResult res = myline.SolveResultManage.StaticResultList[i] as StaticSloveTriResult;
                        // Triple, float and fixed rows differ only in the resource prefix joined
                        // to SolveMode. The sigma columns take the square root of DXYZ's diagonal
                        // entries [0,0], [1,1] and [2,2], so 0.000004 gives 0.002. That value then
                        // passes through Unit.Convert with "mm" and is printed to one decimal.
                        string bl2 = Tool.myPadCenter(Properties.Resources.strTriple_ + res.SolveMode, 15) +
                        Tool.myPadCenter(Graphic.Unit.Convert("m", res.DX).ToString("f4"), 15) +
                        Tool.myPadCenter(Graphic.Unit.Convert("m", res.DY).ToString("f4"), 15) +
                        Tool.myPadCenter(Graphic.Unit.Convert("m", res.DZ).ToString("f4"), 15) +
                        Tool.myPadCenter(Graphic.Unit.Convert("mm", Math.Sqrt(res.DXYZ[0, 0])).ToString("f1"), 15) +
                        Tool.myPadCenter(Graphic.Unit.Convert("mm", Math.Sqrt(res.DXYZ[1, 1])).ToString("f1"), 15) +
                        Tool.myPadCenter(Graphic.Unit.Convert("mm", Math.Sqrt(res.DXYZ[2, 2])).ToString("f1"), 15) +
                        Tool.myPadCenter(Graphic.Unit.Convert("mm", res.Rms).ToString("f1"), 15);
                        sw.WriteLine(bl2);
                    }
                    else if (myline.SolveResultManage.StaticResultList[i] is StaticSloveFloatResult)
                    {
                        // Same layout as the triple row, labelled with the float prefix.
                        StaticSloveFloatResult res = myline.SolveResultManage.StaticResultList[i] as StaticSloveFloatResult;
                        string bl2 = Tool.myPadCenter(Properties.Resources.strFloat_ + res.SolveMode, 15) +
                        Tool.myPadCenter(Graphic.Unit.Convert("m", res.DX).ToString("f4"), 15) +
                        Tool.myPadCenter(Graphic.Unit.Convert("m", res.DY).ToString("f4"), 15) +
                        Tool.myPadCenter(Graphic.Unit.Convert("m", res.DZ).ToString("f4"), 15) +
                        Tool.myPadCenter(Graphic.Unit.Convert("mm", Math.Sqrt(res.DXYZ[0, 0])).ToString("f1"), 15) +
                        Tool.myPadCenter(Graphic.Unit.Convert("mm", Math.Sqrt(res.DXYZ[1, 1])).ToString("f1"), 15) +
                        Tool.myPadCenter(Graphic.Unit.Convert("mm", Math.Sqrt(res.DXYZ[2, 2])).ToString("f1"), 15) +
                        Tool.myPadCenter(Graphic.Unit.Convert("mm", res.Rms).ToString("f1"), 15);
                        sw.WriteLine(bl2);
                    }
                    else if (myline.SolveResultManage.StaticResultList[i] is StaticSloveFixedResult)
                    {
                        StaticSloveFixedResult res = myline.SolveResultManage.StaticResultList[i] as StaticSloveFixedResult;
                        // Same layout again, labelled with the fixed prefix.
                        string bl2 = Tool.myPadCenter(Properties.Resources.strFixed_ + res.SolveMode, 15) +
                        Tool.myPadCenter(Graphic.Unit.Convert("m", res.DX).ToString("f4"), 15) +
                        Tool.myPadCenter(Graphic.Unit.Convert("m", res.DY).ToString("f4"), 15) +
                        Tool.myPadCenter(Graphic.Unit.Convert("m", res.DZ).ToString("f4"), 15) +
                        Tool.myPadCenter(Graphic.Unit.Convert("mm", Math.Sqrt(res.DXYZ[0, 0])).ToString("f1"), 15) +
                        Tool.myPadCenter(Graphic.Unit.Convert("mm", Math.Sqrt(res.DXYZ[1, 1])).ToString("f1"), 15) +
                        Tool.myPadCenter(Graphic.Unit.Convert("mm", Math.Sqrt(res.DXYZ[2, 2])).ToString("f1"), 15) +
                        Tool.myPadCenter(Graphic.Unit.Convert("mm", res.Rms).ToString("f1"), 15);
                        sw.WriteLine(bl2);
                    }
                }
            }
            sw.WriteLine(System.Environment.NewLine);
            // Ambiguities are listed only for float and fixed results, each with its own heading,
            // header and rows; triple-difference entries add nothing to this section.
            if (cfg.Ambiguities)
            {
                sw.WriteLine(Properties.Resources.lbAmbiguities);
                for (int i = 0; i < myline.SolveResultManage.StaticResultList.Count; i++)
                {
                    if (myline.SolveResultManage.StaticResultList[i] is StaticSloveFloatResult)
                    {
                        StaticSloveFloatResult res = myline.SolveResultManage.StaticResultList[i] as StaticSloveFloatResult;
                        sw.WriteLine(Properties.Resources.lbfloatambiguitysummary + "(" + res.SolveMode + ")");
                        // The float header has ten columns, matching the ten cells built per
                        // ambiguity below.
                        string title = Tool.myPadCenter(Properties.Resources.strSystem, 15) +
                        Tool.myPadCenter(Properties.Resources.strSVID, 15) + Tool.myPadCenter(Properties.Resources.strWeek, 15) +
                        Tool.myPadCenter(Properties.Resources.strSecond, 15) + Tool.myPadCenter(Properties.Resources.strInterval, 15) +
                        Tool.myPadCenter(Properties.Resources.strFloat, 15) + Tool.myPadCenter(Properties.Resources.strErrorStd, 15) +
                        Tool.myPadCenter(Properties.Resources.strUsed, 15) + Tool.myPadCenter(Properties.Resources.strRejected, 15) +
                        Tool.myPadCenter("RMS", 15);
                        sw.WriteLine(title);
                        for (int j = 0; j < res.AmFloatList.Count; j++)
                        {
                            AmresultInfo amjj = res.AmFloatList[j];
                            // When GetSatSys returns a value other than 0 to 3, the empty system
                            // name and -1 stay in place, so such satellites still get a row.
                            String SatSysName = "";
                            int SatNumberinSat = -1;
                            // The Prn is renumbered within its system by subtracting a fixed
                            // offset per system code; code 0 keeps it unchanged. If code 1 is
                            // returned for Prn 40, the row shows 5.
                            if (GPSData.Constant.GetSatSys(amjj.Prn) == 0)
                            {
                                SatSysName = "GPS";
                                SatNumberinSat = amjj.Prn;
                            }
                            else if (GPSData.Constant.GetSatSys(amjj.Prn) == 1)
                            {
                                SatSysName = "GLO";
                                SatNumberinSat = amjj.Prn - 35;
                            }
                            else if (GPSData.Constant.GetSatSys(amjj.Prn) == 2)
                            {
                                SatSysName = "CMP";
                                SatNumberinSat = amjj.Prn - 67;
                            }
                            else if (GPSData.Constant.GetSatSys(amjj.Prn) == 3)
                            {
                                SatSysName = "GAL";
                                SatNumberinSat = amjj.Prn - 103;
                            }
                            // Only the system name goes through myPadLeft; the other cells are
                            // centred. The interval cell is the end GPS time minus the start GPS
                            // time. The error cell is the square root of DAm[j, j], so the j-th
                            // list entry must match the j-th diagonal of DAm.
                            string strl = Tool.myPadLeft(SatSysName, 15)
                            + Tool.myPadCenter(SatNumberinSat.ToString(), 15) + Tool.myPadCenter(amjj.StartGpsTime.Week.ToString(), 15)
                            + Tool.myPadCenter(amjj.StartGpsTime.Second.ToString(), 15) + Tool.myPadCenter((amjj.EndGpsTime - amjj.StartGpsTime).ToString(), 15)
                            + Tool.myPadCenter(amjj.NCombinCalued.ToString("f4"), 15)
                            + Tool.myPadCenter(Math.Sqrt(res.DAm[j, j]).ToString("f4"), 15)
                            + Tool.myPadCenter(amjj.RelatedCombinObsNum.ToString(), 15) + Tool.myPadCenter(amjj.DeletedCombinObsNum.ToString(), 15)
                            + Tool.myPadCenter(amjj.CombinRms.ToString("f4"), 15);
                            sw.WriteLine(strl);
                        }
                    }
                    else if (myline.SolveResultManage.StaticResultList[i] is StaticSloveFixedResult)
                    {

                        StaticSloveFixedResult res = myline.SolveResultManage.StaticResultList[i] as StaticSloveFixedResult;
                        // The fixed heading also carries SolveMode, so several fixed results in
                        // the list stay distinguishable.
                        sw.WriteLine(Properties.Resources.lbfixedambiguitysummary + "(" + res.SolveMode + ")");
                        // Unlike the float header, the week and seconds columns here use literal
                        // English text rather than resource strings.
                        string title = Tool.myPadCenter(Properties.Resources.strSystem, 15) +
                        Tool.myPadCenter(Properties.Resources.strSVID, 15) + Tool.myPadCenter("Week", 15) +
                        Tool.myPadCenter("Seconds", 15) + Tool.myPadCenter(Properties.Resources.strInterval, 15) +
                        Tool.myPadCenter(Properties.Resources.strFixed, 15) + Tool.myPadCenter(Properties.Resources.strRatio, 15) +
                        Tool.myPadCenter(Properties.Resources.strUsed, 15) + Tool.myPadCenter(Properties.Resources.strRejected, 15) +
                        Tool.myPadCenter("RMS", 15);
                        sw.WriteLine(title);
                        // Fixed rows repeat the per-system renumbering of the float table, so a
                        // change to one mapping needs the same change in the other.
                        for (int j = 0; j < res.AmFixedList.Count; j++)
                        {
                            AmresultInfo amjj = res.AmFixedList[j];
                            String SatSysName = "";
                            int SatNumberinSat = -1;
                            if (GPSData.Constant.GetSatSys(amjj.Prn) == 0)
                            {
                                SatSysName = "GPS";
                                SatNumberinSat = amjj.Prn;
                            }
                            else if (GPSData.Constant.GetSatSys(amjj.Prn) == 1)
                            {
                                SatSysName = "GLO";
                                SatNumberinSat = amjj.Prn-35 ;
                            }
                            else if (GPSData.Constant.GetSatSys(amjj.Prn) == 2)
                            {
                                SatSysName = "CMP";
                                SatNumberinSat = amjj.Prn - 67;
                            }
                            else if (GPSData.Constant.GetSatSys(amjj.Prn) == 3)
                            {
                                SatSysName = "GAL";
                                SatNumberinSat = amjj.Prn - 103;
                            }
                            // The fixed ambiguity value is printed without a number format. The
                            // ratio cell repeats the result-wide res.Ratio at one decimal on every
                            // row.
                            string strl = Tool.myPadLeft(SatSysName, 15)
                            + Tool.myPadCenter(SatNumberinSat.ToString(), 15) + Tool.myPadCenter(amjj.StartGpsTime.Week.ToString(), 15)
                            + Tool.myPadCenter(amjj.StartGpsTime.Second.ToString(), 15) + Tool.myPadCenter((amjj.EndGpsTime - amjj.StartGpsTime).ToString(), 15)
                            + Tool.myPadCenter(amjj.NCombinCalued.ToString(), 15)
                            + Tool.myPadCenter(res.Ratio.ToString("f1"), 15)
                            + Tool.myPadCenter(amjj.RelatedCombinObsNum.ToString(), 15) + Tool.myPadCenter(amjj.DeletedCombinObsNum.ToString(), 15)
                            + Tool.myPadCenter(amjj.CombinRms.ToString("f4"), 15);
                            sw.WriteLine(strl);
                        }
                    }
                }
            }
            // Close flushes the buffered text to outputPath and releases the file.
            sw.Close();
        }
        /// <summary>
        /// 获取天线高量取方式对应的string
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        static string GetHTypeString(int i)
        {
            // Codes 0 to 4 map to the five height-measurement labels. Any other value, including a
            // negative one, returns the error label, which both station blocks then print as is.
            switch (i)
            {
                case 0:
                    return Properties.Resources.strVerticalHeight;
                case 1:
                    return Properties.Resources.strSlantHeight;
                case 2:
                    return Properties.Resources.strReceiverBottomHeight;
                case 3:
                    return Properties.Resources.strAnttenaBottomHeight;
                case 4:
                    return Properties.Resources.strPhaseCenterHeight;
                default:
                    return Properties.Resources.strError;
            }
        }       
    }
}
