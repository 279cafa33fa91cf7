/*
 * Writes a processing report for one static baseline into a Word document and saves it to
 * outputPath. OutPutWordReport drives WordReportBuilder through a fixed sequence of sections:
 * header, reference station, rover, processing controls, tracking, the baseline solutions table,
 * and the ambiguity tables. Each section is written only when its cfg flag is set. After each
 * enabled section the method posts a progress step on Document.ProcessMain and returns at once if
 * KeepDataProcess has become false, in which case SaveWord is never reached and nothing is written
 * to disk. Station data come from the line's two observation files, and solution rows come from
 * SolveResultManage.StaticResultList.
 */
using System;
using System.Text;
using Microsoft.Office.Interop.Word;
using PostProcess;
using Graphic;
using QUADATIA.CoordLib;
using MELROTOR.Properties;
using GPSData;

namespace MELROTOR
{
    public partial class BaselineReportBuilder:iBuilder
    {
        /// <summary>
        /// Progress steps are numbered 1 to 6 out of N1, one per section, and only enabled sections
        /// post theirs. Title is appended directly after the localized report label in the header.
        /// </summary>
        public static void OutPutWordReport(string Title,StaticLine myline, BaselineReportConfig cfg, string outputPath)
        {
            // CreateWord has to run before any other builder call, because every later write,
            // table and the final save go to the document it creates.
            WordReportBuilder My_WordReportBulder = new WordReportBuilder();
            My_WordReportBulder.CreateWord();
            My_WordReportBulder.AddHeader(Resources.lbBaselineReport + Title);

               // N1 is the total sent with every progress message. The sections below post steps 1
               // to 6, so the last message from this method reports 6 of 8.
               int N1 = 8;

          #region --------参考站数据
            // Each line is a label padded with spaces to 40 characters, followed by the value, so
            // values start in the same column. A label that is already 40 characters or longer is
            // left as is, and its value follows it directly.
            if (cfg.Reference)
            {
                My_WordReportBulder.WriteTitleLine((Resources.lbReference).PadRight(40, ' '));
                My_WordReportBulder.WriteLine((Resources.lbMarkername).PadRight(40, ' ') + myline.RefObsfile.ObsStationName);
                My_WordReportBulder.WriteLine((Resources.lbMarkercode).PadRight(40, ' ') + myline.RefObsfile.OFileHeader.MarkerNumber);
                // The Cartesian WGS84 coordinates pass through Unit.Convert with key "m" and are
                // printed with four decimals. The label's unit suffix comes from Unit.GetLabel, so
                // label and value use the same unit key.
                My_WordReportBulder.WriteLine((Resources.lbWGS84X + Graphic.Unit.GetLabel("(m):")).PadRight(40, ' ') + Graphic.Unit.Convert("m", myline.RefObsfile.ObsStation.WGSSpatialPosition.x).ToString("f4"));
                My_WordReportBulder.WriteLine((Resources.lbWGS84Y + Graphic.Unit.GetLabel("(m):")).PadRight(40, ' ') + Graphic.Unit.Convert("m", myline.RefObsfile.ObsStation.WGSSpatialPosition.y).ToString("f4"));
                My_WordReportBulder.WriteLine((Resources.lbWGS84Z + Graphic.Unit.GetLabel("(m):")).PadRight(40, ' ') + Graphic.Unit.Convert("m", myline.RefObsfile.ObsStation.WGSSpatialPosition.z).ToString("f4"));
                // Latitude b and longitude l are held in radians and turned into a
                // degree-minute-second string by Coord.Radian2DMS. The two calls differ only in
                // their last flag.
                My_WordReportBulder.WriteLine((Resources.lbWGS84latitude).PadRight(40, ' ') + Coord.Radian2DMS(3, myline.RefObsfile.ObsStation.WGSGeoPosition.b, true, true));
                My_WordReportBulder.WriteLine((Resources.lbWGS84longitude).PadRight(40, ' ') + Coord.Radian2DMS(3, myline.RefObsfile.ObsStation.WGSGeoPosition.l, true, false));
                My_WordReportBulder.WriteLine((Resources.lbWGS84height + Graphic.Unit.GetLabel("(m):")).PadRight(40, ' ') + Graphic.Unit.Convert("m", myline.RefObsfile.ObsStation.WGSGeoPosition.h).ToString("f4"));
                // Receiver type and version come from the header's rover entry even in the
                // reference block, because the header of each observation file describes the
                // receiver that recorded it.
                My_WordReportBulder.WriteLine((Resources.lbReceivertype).PadRight(40, ' ') + myline.RefObsfile.OFileHeader.rover.ReceiverType);
                My_WordReportBulder.WriteLine((Resources.lbReceiverversion).PadRight(40, ' ') + myline.RefObsfile.OFileHeader.rover.Version);
                My_WordReportBulder.WriteLine((Resources.lbReceiverSN).PadRight(40, ' ') + myline.RefObsfile.OFileHeader.RoverID);
                My_WordReportBulder.WriteLine((Resources.lbAntennatype).PadRight(40, ' ') + myline.RefObsfile.OFileHeader.ant.TYPE.ToString());
                My_WordReportBulder.WriteLine((Resources.lbAntennaSN).PadRight(40, ' ') + myline.RefObsfile.OFileHeader.ant.SERIAL_No);
                My_WordReportBulder.WriteLine((Resources.lbAntennaheight + Graphic.Unit.GetLabel("(m)")).PadRight(40, ' ') + Graphic.Unit.Convert("m", myline.RefObsfile.OFileHeader.AntiHeight).ToString("f4"));
                // GetHTypeString turns the antenna height measurement type code into the text
                // shown here.
                My_WordReportBulder.WriteLine((Resources.lbMeasuredto).PadRight(40, ' ') + GetHTypeString(myline.RefObsfile.OFileHeader.AntHType));
                    // Step 1 of N1. If processing was stopped meanwhile, the method returns here
                    // and the Word document is left unsaved.
                    Document.ProcessMain.PostStepMsg(new ProStepEventArgs(1,1, N1, ""));
                    if (!Document.ProcessMain.KeepDataProcess)
                        return;
            }
            #endregion 

            #region ----------移动站数据
            // Move2End and a blank line run even when the rover section is turned off, so every
            // skipped section still leaves an empty line.
            My_WordReportBulder.Move2End();
            My_WordReportBulder.WriteLine(Environment.NewLine);
            // Same layout as the reference block, read from the rover's observation file instead.
            if (cfg.Rover)
            {
                My_WordReportBulder.WriteTitleLine((Resources.lbRover).PadRight(40, ' '));
                My_WordReportBulder.WriteLine((Resources.lbMarkername).PadRight(40, ' ') + myline.MovObsfile.ObsStationName);
                My_WordReportBulder.WriteLine((Resources.lbMarkercode).PadRight(40, ' ') + myline.MovObsfile.OFileHeader.MarkerNumber);
                My_WordReportBulder.WriteLine((Resources.lbWGS84X + Graphic.Unit.GetLabel("(m):")).PadRight(40, ' ') + Graphic.Unit.Convert("m", myline.MovObsfile.ObsStation.WGSSpatialPosition.x).ToString("f4"));
                My_WordReportBulder.WriteLine((Resources.lbWGS84Y + Graphic.Unit.GetLabel("(m):")).PadRight(40, ' ') + Graphic.Unit.Convert("m", myline.MovObsfile.ObsStation.WGSSpatialPosition.y).ToString("f4"));
                My_WordReportBulder.WriteLine((Resources.lbWGS84Z + Graphic.Unit.GetLabel("(m):")).PadRight(40, ' ') + Graphic.Unit.Convert("m", myline.MovObsfile.ObsStation.WGSSpatialPosition.z).ToString("f4"));
                My_WordReportBulder.WriteLine((Resources.lbWGS84latitude).PadRight(40, ' ') + Coord.Radian2DMS(3, myline.MovObsfile.ObsStation.WGSGeoPosition.b, true, true));
                My_WordReportBulder.WriteLine((Resources.lbWGS84longitude).PadRight(40, ' ') + Coord.Radian2DMS(3, myline.MovObsfile.ObsStation.WGSGeoPosition.l, true, false));
                My_WordReportBulder.WriteLine((Resources.lbWGS84height + Graphic.Unit.GetLabel("(m):")).PadRight(40, ' ') + Graphic.Unit.Convert("m", myline.MovObsfile.ObsStation.WGSGeoPosition.h).ToString("f4"));
                My_WordReportBulder.WriteLine((Resources.lbReceivertype).PadRight(40, ' ') + myline.MovObsfile.OFileHeader.rover.ReceiverType);
                My_WordReportBulder.WriteLine((Resources.lbReceiverversion).PadRight(40, ' ') + myline.MovObsfile.OFileHeader.rover.Version);
                My_WordReportBulder.WriteLine((Resources.lbReceiverSN).PadRight(40, ' ') + myline.MovObsfile.OFileHeader.RoverID);
                My_WordReportBulder.WriteLine((Resources.lbAntennatype).PadRight(40, ' ') + myline.MovObsfile.OFileHeader.ant.TYPE.ToString());
                My_WordReportBulder.WriteLine((Resources.lbAntennaSN).PadRight(40, ' ') + myline.MovObsfile.OFileHeader.ant.SERIAL_No);
                My_WordReportBulder.WriteLine((Resources.lbAntennaheight + Graphic.Unit.GetLabel("(m)")).PadRight(40, ' ') + Graphic.Unit.Convert("m", myline.MovObsfile.OFileHeader.AntiHeight).ToString("f4"));
                My_WordReportBulder.WriteLine((Resources.lbMeasuredto).PadRight(40, ' ') + GetHTypeString(myline.MovObsfile.OFileHeader.AntHType));
                    // Step 2, with the same early return as the reference section.
                    Document.ProcessMain.PostStepMsg(new ProStepEventArgs(1,2, N1, ""));
                    if (!Document.ProcessMain.KeepDataProcess)
                        return;
            }
            #endregion 

            #region --------处理控制--------
            My_WordReportBulder.Move2End();
            My_WordReportBulder.WriteLine(Environment.NewLine);
            if (cfg.Processingcontrols)
            {
                My_WordReportBulder.WriteTitleLine((Resources.lbProcessingcontrols).PadRight(40, ' '));
                // Start and stop times are converted by Document.GetLocalTime before printing with
                // default DateTime formatting.
                My_WordReportBulder.WriteLine((Resources.lbStarttime).PadRight(40, ' ') + Document.GetLocalTime(myline.StartTime.datetime).ToString());
                My_WordReportBulder.WriteLine((Resources.lbStoptime).PadRight(40, ' ') + Document.GetLocalTime(myline.EndTime.datetime).ToString());
                // Interval and solution type are SloveEpochGap and SloveMode, printed with their
                // own ToString and no fixed format.
                My_WordReportBulder.WriteLine((Resources.lbInterval).PadRight(40, ' ') + myline.SolveConfig.SloveEpochGap.ToString());
                My_WordReportBulder.WriteLine((Resources.lbRequiredsolutiontype).PadRight(40, ' ') + myline.SolveConfig.SloveMode.ToString());
                // The LC mask distance and, further down, the single-frequency fixed distance go
                // through Unit.Convert with key "m" but use default formatting, unlike the
                // four-decimal coordinates.
                My_WordReportBulder.WriteLine((Resources.lbLcmask + Graphic.Unit.GetLabel("[m]:")).PadRight(40, ' ') + Graphic.Unit.Convert("m", myline.SolveConfig.LcModeDistance).ToString());
                My_WordReportBulder.WriteLine((Resources.lbEditmultiplier).PadRight(40, ' ') + myline.SolveConfig.GrossErrorTolerance.ToString());
                My_WordReportBulder.WriteLine((Resources.lbMinimumratio).PadRight(40, ' ') + myline.SolveConfig.MinRatio.ToString());
                // eleLimit is held in radians and shown in degrees. For example, 0.2618 × 180 / π
                // gives about 15.0.
                My_WordReportBulder.WriteLine((Resources.lbElevationmask).PadRight(40, ' ') + (myline.SolveConfig.eleLimit / Math.PI * 180).ToString());
                My_WordReportBulder.WriteLine((Resources.lbTroposphericdelaymodel).PadRight(40, ' ') + myline.SolveConfig.TroptypeUsed.ToString());
                // OrbitType is stored as an int and compared with the Broadcast enum value. Any
                // other value prints the precise-orbit label.
                if (myline.SolveConfig.OrbitType == (int)OrbitType.Broadcast)
                    My_WordReportBulder.WriteLine((Resources.lbOrbittype).PadRight(40, ' ') + Resources.strBroadcast);
                else
                    My_WordReportBulder.WriteLine((Resources.lbOrbittype).PadRight(40, ' ') + Resources.strPrecise);
                My_WordReportBulder.WriteLine((Resources.lbSinglefrequencyfixedbaselinemask + Graphic.Unit.GetLabel("[m]:")).PadRight(40, ' ') + Graphic.Unit.Convert("m", myline.SolveConfig.L1FixedDistance).ToString());
                    Document.ProcessMain.PostStepMsg(new ProStepEventArgs(1,3, N1, ""));
                    if (!Document.ProcessMain.KeepDataProcess)
                        return;
            }
            #endregion 

            #region --------跟踪情况
            My_WordReportBulder.Move2End();
            My_WordReportBulder.WriteLine(Environment.NewLine);
            if (cfg.Tracking)
            {
                // The tracking section writes only its title line and then posts step 4. From here
                // on, titles are padded to 30 characters instead of 40.
                My_WordReportBulder.WriteTitleLine((Resources.strTracking).PadRight(30, ' '));
                Document.ProcessMain.PostStepMsg(new ProStepEventArgs(1,4, N1, ""));
                    if (!Document.ProcessMain.KeepDataProcess)
                        return;
            }
            #endregion 

            #region --------本质解情况
            My_WordReportBulder.Move2End();
            My_WordReportBulder.WriteLine(Environment.NewLine);
            if (cfg.Baselinesolutions)
            {
                My_WordReportBulder.WriteTitleLine(Resources.lbBaselinesolutions.PadRight(30, ' '));
                // The table gets one header row plus one row per result. Data rows are filled from
                // row 2 downward.
                int ResultCount = myline.SolveResultManage.StaticResultList.Count;
                Microsoft.Office.Interop.Word.Table myTable;
                // The eight columns match the eight header cells written below: label, DX, DY, DZ,
                // three standard deviations and RMS.
                myTable = My_WordReportBulder.InsertTable(ResultCount+1, 8);

                My_WordReportBulder.WriteTable(myTable, 1, 1, Resources.lbFrequency, 2);
                My_WordReportBulder.WriteTable(myTable, 1, 2, "DX(" + Unit.GetLabel("m") + ")", 2);
                My_WordReportBulder.WriteTable(myTable, 1, 3, "DY(" + Unit.GetLabel("m") + ")", 2);
                My_WordReportBulder.WriteTable(myTable, 1, 4, "DZ(" + Unit.GetLabel("m") + ")", 2);
                My_WordReportBulder.WriteTable(myTable, 1, 5, Resources.strStdDev + "_DX(" + Unit.GetLabel("mm") + ")", 2);
                My_WordReportBulder.WriteTable(myTable, 1, 6, Resources.strStdDev + "_DY(" + Unit.GetLabel("mm") + ")", 2);
                My_WordReportBulder.WriteTable(myTable, 1, 7, Resources.strStdDev + "_DZ(" + Unit.GetLabel("mm") + ")", 2);
                My_WordReportBulder.WriteTable(myTable, 1, 8, "RMS(" + Unit.GetLabel("mm") + ")", 2);
                // CurRow advances only for results that match one of the three types tested below.
                // A result of any other type leaves a blank row at the end of the table.
                int CurRow = 1;
                for (int i = 0; i < myline.SolveResultManage.StaticResultList.Count; i++)
                {
                    // The type tests run triple, float, fixed, and a result caught by an earlier
                    // test never reaches a later one. Components are printed with four decimals;
                    // standard deviations and RMS with one decimal.
                    if (myline.SolveResultManage.StaticResultList[i] is StaticSloveTriResult)
                    {
                        StaticSloveTriResult tri=myline.SolveResultManage.StaticResultList[i] as StaticSloveTriResult ;
                        CurRow++;
                        My_WordReportBulder.WriteTable(myTable, CurRow, 1,Resources.strTriple_ + tri.SolveMode.ToString() , 0);
                        My_WordReportBulder.WriteTable(myTable, CurRow, 2,Unit.Convert("m",tri.DX).ToString("f4") , 0);
                        My_WordReportBulder.WriteTable(myTable, CurRow, 3,Unit.Convert("m",tri.DY).ToString("f4"), 0);
                        My_WordReportBulder.WriteTable(myTable, CurRow, 4,Unit.Convert("m",tri.DZ).ToString("f4"), 0);
                        // DXYZ is read as the covariance of DX, DY and DZ: the square root of each
                        // diagonal term is that component's standard deviation. For example,
                        // 0.000004 gives 0.002 before Unit.Convert with key "mm".
                        My_WordReportBulder.WriteTable(myTable, CurRow, 5,Unit.Convert("mm",Math.Sqrt(tri.DXYZ[0,0])).ToString("f1"), 0);
                        My_WordReportBulder.WriteTable(myTable, CurRow, 6,Unit.Convert("mm",Math.Sqrt(tri.DXYZ[1,1])).ToString("f1"), 0);
                        My_WordReportBulder.WriteTable(myTable, CurRow, 7,Unit.Convert("mm",Math.Sqrt(tri.DXYZ[2,2])).ToString("f1"), 0);
                        My_WordReportBulder.WriteTable(myTable, CurRow, 8,Unit.Convert("mm",tri.Rms).ToString("f1"), 0);
                    }
                    else if (myline.SolveResultManage.StaticResultList[i] is StaticSloveFloatResult)
                    {
                        StaticSloveFloatResult flt = myline.SolveResultManage.StaticResultList[i] as StaticSloveFloatResult;
                        CurRow++;
                        My_WordReportBulder.WriteTable(myTable, CurRow, 1, Resources.strFloat_ + flt.SolveMode.ToString(), 0);
                        My_WordReportBulder.WriteTable(myTable, CurRow, 2, Unit.Convert("m", flt.DX).ToString("f4"), 0);
                        My_WordReportBulder.WriteTable(myTable, CurRow, 3, Unit.Convert("m", flt.DY).ToString("f4"), 0);
                        My_WordReportBulder.WriteTable(myTable, CurRow, 4, Unit.Convert("m", flt.DZ).ToString("f4"), 0);
                        My_WordReportBulder.WriteTable(myTable, CurRow, 5, Unit.Convert("mm", Math.Sqrt(flt.DXYZ[0, 0])).ToString("f1"), 0);
                        My_WordReportBulder.WriteTable(myTable, CurRow, 6, Unit.Convert("mm", Math.Sqrt(flt.DXYZ[1, 1])).ToString("f1"), 0);
                        My_WordReportBulder.WriteTable(myTable, CurRow, 7, Unit.Convert("mm", Math.Sqrt(flt.DXYZ[2, 2])).ToString("f1"), 0);
                        My_WordReportBulder.WriteTable(myTable, CurRow, 8, Unit.Convert("mm", flt.Rms).ToString("f1"),0);
                    }
                    else if (myline.SolveResultManage.StaticResultList[i] is StaticSloveFixedResult)
                    {
                         StaticSloveFixedResult fd = myline.SolveResultManage.StaticResultList[i] as StaticSloveFixedResult;
                       
                        CurRow++;
                        My_WordReportBulder.WriteTable(myTable, CurRow, 1, Resources.strFixed_ + fd.SolveMode.ToString(), 0);
                        My_WordReportBulder.WriteTable(myTable, CurRow, 2, Unit.Convert("m", fd.DX).ToString("f4"), 0);
                        My_WordReportBulder.WriteTable(myTable, CurRow, 3, Unit.Convert("m", fd.DY).ToString("f4"), 0);
                        My_WordReportBulder.WriteTable(myTable, CurRow, 4, Unit.Convert("m", fd.DZ).ToString("f4"), 0);
                        My_WordReportBulder.WriteTable(myTable, CurRow, 5, Unit.Convert("mm", Math.Sqrt(fd.DXYZ[0, 0])).ToString("f1"), 0);
                        My_WordReportBulder.WriteTable(myTable, CurRow, 6, Unit.Convert("mm", Math.Sqrt(fd.DXYZ[1, 1])).ToString("f1"), 0);
                        My_WordReportBulder.WriteTable(myTable, CurRow, 7, Unit.Convert("mm", Math.Sqrt(fd.DXYZ[2, 2])).ToString("f1"), 0);
                        My_WordReportBulder.WriteTable(myTable, CurRow, 8, Unit.Convert("mm", fd.Rms).ToString("f1"), 0);
                    }
                }
                 // Step 5, posted once after the whole table is filled.
                 Document.ProcessMain.PostStepMsg(new ProStepEventArgs(1,5, N1, ""));
                    if (!Document.ProcessMain.KeepDataProcess)
                        return;
            }
            #endregion

            #region  -------模糊度
            My_WordReportBulder.Move2End();
            My_WordReportBulder.WriteLine(Environment.NewLine);
           
            // The blank line above is written whether or not this section is enabled.
            if (cfg.Ambiguities)
            {
                My_WordReportBulder.WriteTitleLine(Resources.lbAmbiguities.PadRight(30, ' '));
                

                #region -------显示模糊度
                // sys and Amprn are reset for every ambiguity row, so a PRN that matches no branch
                // is printed with an empty system and -1.
                string sys=string.Empty;
                int Amprn;


                #region ------------显示浮点
                // Walks the same result list as the solution table and writes one titled table for
                // each float or fixed result, in list order. Triple results, and any other type,
                // produce no ambiguity table.
                for (int i = 0; i < myline.SolveResultManage.StaticResultList.Count; i++)
                {
                    if (myline.SolveResultManage.StaticResultList[i] is StaticSloveFloatResult)
                    {
                        StaticSloveFloatResult flt= myline.SolveResultManage.StaticResultList[i] as StaticSloveFloatResult;
                        // Move2End before each title puts the new title and its table after
                        // whatever was written last, including a table inserted in an earlier
                        // pass.
                        My_WordReportBulder.Move2End();
                        My_WordReportBulder.WriteTitleLine((Resources.lbfloatambiguitysummary + "(" + flt.SolveMode.ToString() + ")").PadRight(30, ' '));
                    
                        int AmRowCount=flt.AmFloatList.Count;
                        Microsoft.Office.Interop.Word.Table myTable;
                        // Ten columns: row 1 holds the headers and ambiguity j goes in row j+2.
                        myTable = My_WordReportBulder.InsertTable(AmRowCount + 1, 10);
                        My_WordReportBulder.WriteTable(myTable, 1, 1, Resources.strSystem, 2);
                        My_WordReportBulder.WriteTable(myTable, 1, 2, Resources.strSVID, 2);
                        My_WordReportBulder.WriteTable(myTable, 1, 3, "Week", 2);
                        My_WordReportBulder.WriteTable(myTable, 1, 4, "Seconds", 2);
                        My_WordReportBulder.WriteTable(myTable, 1, 5, Resources.strInterval, 2);
                        My_WordReportBulder.WriteTable(myTable, 1, 6, Resources.strFloat, 2);
                        My_WordReportBulder.WriteTable(myTable, 1, 7, Resources.strErrorStd, 2);
                        My_WordReportBulder.WriteTable(myTable, 1, 8, Resources.strUsed, 2);
                        My_WordReportBulder.WriteTable(myTable, 1, 9, Resources.strRejected, 2);
                        My_WordReportBulder.WriteTable(myTable, 1, 10, "RMS", 2);
                        int CurRow = 1;
                        for (int j = 0; j < flt.AmFloatList.Count; j++)
                        {
                            AmresultInfo AmInfo = flt.AmFloatList[j];
                            sys = "";
                            Amprn = -1;
                            // Float rows split the combined PRN into system and number by fixed
                            // ranges. Below 35 is GPS, kept as is. 36 to 66 is GLO minus 35, so 40
                            // gives GLO 5. 68 to 103 is CMP minus 67, so 70 gives CMP 3. Above 103
                            // is GAL minus 103, so 110 gives GAL 7. PRN 35 and 67 match no range
                            // and keep the reset values.
                            if (AmInfo.Prn < 35)
                            {
                                sys = "GPS";
                                Amprn = AmInfo.Prn;
                            }
                            else if (AmInfo.Prn > 35 && AmInfo.Prn < 67)
                            {
                                sys = "GLO";
                                Amprn = AmInfo.Prn - 35;
                            }
                            else if (AmInfo.Prn > 67 && AmInfo.Prn <= 103)
                            {
                                sys = "CMP";
                                Amprn = AmInfo.Prn - 67;
                            }
                            else if (AmInfo.Prn > 103)
                            {
                                sys = "GAL";
                                Amprn = AmInfo.Prn -103 ;
                            }

                            CurRow = j + 2;
                            My_WordReportBulder.WriteTable(myTable, CurRow, 1, sys, 0);
                            My_WordReportBulder.WriteTable(myTable, CurRow, 2, Amprn.ToString(), 0);
                            My_WordReportBulder.WriteTable(myTable, CurRow, 3, AmInfo.StartGpsTime.Week.ToString(), 0);
                            My_WordReportBulder.WriteTable(myTable, CurRow, 4, AmInfo.StartGpsTime.Second.ToString(), 0);
                            // The interval column is the end time minus the start time, printed
                            // with that difference's own ToString.
                            My_WordReportBulder.WriteTable(myTable, CurRow, 5, (AmInfo.EndGpsTime - AmInfo.StartGpsTime).ToString(), 0);
                            // NCombinCalued is printed with four decimals in the float table.
                            My_WordReportBulder.WriteTable(myTable, CurRow, 6, AmInfo.NCombinCalued.ToString("f4"),0);
                            // The error column is the square root of the j-th diagonal term of
                            // DAm, so DAm has to be ordered like AmFloatList. For example, a
                            // variance of 0.0025 prints 0.0500.
                            My_WordReportBulder.WriteTable(myTable, CurRow, 7, Math.Sqrt(flt.DAm[j,j]).ToString("f4"), 0);
                            My_WordReportBulder.WriteTable(myTable, CurRow, 8, AmInfo.RelatedCombinObsNum.ToString(), 0);
                            My_WordReportBulder.WriteTable(myTable, CurRow, 9, AmInfo.DeletedCombinObsNum.ToString(), 0);
                            My_WordReportBulder.WriteTable(myTable, CurRow, 10, AmInfo.CombinRms.ToString("f4"), 0);
                        }
                    }
                    else if (myline.SolveResultManage.StaticResultList[i] is StaticSloveFixedResult)
                    {
                        StaticSloveFixedResult fd = myline.SolveResultManage.StaticResultList[i] as StaticSloveFixedResult;
                        My_WordReportBulder.Move2End();
                        My_WordReportBulder.WriteTitleLine((Resources.lbfixedambiguitysummary + "(" + fd.SolveMode.ToString() + ")").PadRight(30, ' '));
                        // This table is laid out like the float one, except that columns 6 and 7
                        // hold the fixed value and the ratio instead of the float value and its
                        // error.
                        int AmRowCount = fd.AmFixedList.Count;
                        Microsoft.Office.Interop.Word.Table myTable;
                        myTable = My_WordReportBulder.InsertTable(AmRowCount + 1, 10);
                        My_WordReportBulder.WriteTable(myTable, 1, 1, Resources.strSystem, 2);
                        My_WordReportBulder.WriteTable(myTable, 1, 2, Resources.strSVID, 2);
                        My_WordReportBulder.WriteTable(myTable, 1, 3, "Week", 2);
                        My_WordReportBulder.WriteTable(myTable, 1, 4, "Seconds", 2);
                        My_WordReportBulder.WriteTable(myTable, 1, 5, Resources.strInterval, 2);
                        My_WordReportBulder.WriteTable(myTable, 1, 6, Resources.strFixed, 2);
                        My_WordReportBulder.WriteTable(myTable, 1, 7, "Ratio", 2);
                        My_WordReportBulder.WriteTable(myTable, 1, 8, Resources.strUsed, 2);
                        My_WordReportBulder.WriteTable(myTable, 1, 9, Resources.strRejected, 2);
                        My_WordReportBulder.WriteTable(myTable, 1, 10, "RMS", 2);
                        int CurRow = 1;
                        for (int j = 0; j < fd.AmFixedList.Count; j++)
                        {
                            AmresultInfo AmInfo = fd.AmFixedList[j];
                            CurRow = j + 2;
                            sys = "";
                            Amprn = -1;
                          // Fixed rows choose the system with GPSData.Constant.GetSatSys instead
                          // of fixed ranges, but subtract the same offsets as the float rows. The
                          // COMBINE value is labelled CMP. A PRN whose system is none of these
                          // four keeps an empty label and -1. GetSatSys is called again for each
                          // branch tested.
                          if (GPSData.Constant.GetSatSys(AmInfo.Prn) == Constant.SatSys.GPS)
                            {
                                sys = "GPS";
                                Amprn = AmInfo.Prn;
                            }
                            else if (GPSData.Constant.GetSatSys(AmInfo.Prn) == Constant.SatSys.GLO)
                            {
                                sys = "GLO";
                                Amprn = AmInfo.Prn - 35;
                            }
                            else if (GPSData.Constant.GetSatSys(AmInfo.Prn) == Constant.SatSys.COMBINE)
                            {
                                sys = "CMP";
                                Amprn = AmInfo.Prn - 67;
                            }
                            else if (GPSData.Constant.GetSatSys(AmInfo.Prn) == Constant.SatSys.GAL)
                            {
                                sys = "GAL";
                                Amprn = AmInfo.Prn - 103;
                            }

                            My_WordReportBulder.WriteTable(myTable, CurRow, 1, sys, 0);
                            My_WordReportBulder.WriteTable(myTable, CurRow, 2, Amprn.ToString(), 0);
                            My_WordReportBulder.WriteTable(myTable, CurRow, 3, AmInfo.StartGpsTime.Week.ToString(), 0);
                            My_WordReportBulder.WriteTable(myTable, CurRow, 4, AmInfo.StartGpsTime.Second.ToString(), 0);
                            My_WordReportBulder.WriteTable(myTable, CurRow, 5, (AmInfo.EndGpsTime - AmInfo.StartGpsTime).ToString(), 0);
                            // The fixed value is printed with default formatting, not the four
                            // decimals used in the float table.
                            My_WordReportBulder.WriteTable(myTable, CurRow, 6, AmInfo.NCombinCalued.ToString(), 0);
                            // Ratio belongs to the whole fixed solution, so every row of this
                            // table repeats the same value with one decimal.
                            My_WordReportBulder.WriteTable(myTable, CurRow, 7, fd.Ratio.ToString("f1"), 0);
                            My_WordReportBulder.WriteTable(myTable, CurRow, 8, AmInfo.RelatedCombinObsNum.ToString(), 0);
                            My_WordReportBulder.WriteTable(myTable, CurRow, 9, AmInfo.DeletedCombinObsNum.ToString(), 0);
                            My_WordReportBulder.WriteTable(myTable, CurRow, 10, AmInfo.CombinRms.ToString("f4"),0);
                        }
                    }
                    #endregion
                }
                // Step 6, posted once after all ambiguity tables rather than once per table.
                Document.ProcessMain.PostStepMsg(new ProStepEventArgs(1,6, N1, ""));
                    if (!Document.ProcessMain.KeepDataProcess)
                        return;
            }
            #endregion
            #endregion

            // Reached only when no section returned early. The finished document is written to
            // outputPath.
            My_WordReportBulder.SaveWord(outputPath); 
        }
    }
}
