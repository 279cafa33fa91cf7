/*
 * Builds two Word reports from one DynamicLine and the project settings in PostProjectDoc: one for
 * RTD results and one for Stop and Go results. Each method creates its own WordReportBuilder,
 * calls CreateWord, writes four sections in fixed order and calls SaveWord last. The first two
 * sections are the same in both methods: the reference station's header data, then the datum and
 * projection settings. Sections 3 and 4 walk line.SolveResultManage.DynamicResultList and keep
 * only entries of the method's result type. Each matching entry gets a header line, then one
 * fixed-width row per period, epoch or go result, so headers and rows must keep identical format
 * strings.
 */
using System;
using System.Drawing.Printing;

using MSWord = Microsoft.Office.Interop.Word;

using PostProcess;
using QUADATIA.CoordLib;


namespace MELROTOR
{
    public partial class BaselineReportBuilder:iBuilder
    {
        #region 动态后处理结果
        /// <summary>
        /// 动态数据基线报告 RTD
        /// </summary>
        public static void OutPutDynamicWordReportRTD(string Title, DynamicLine line, string outputPath, PostProjectDoc ProcessMain)
        {
            // A fresh builder per call means reports never share document state; CreateWord must
            // run before any Write call, and SaveWord at the end is the only step that writes
            // outputPath.
            WordReportBuilder Wb = new WordReportBuilder();
            Wb.CreateWord();
            // Section 1 describes the reference station from line.RefObsfile. Each label is padded
            // to 40 characters so values start in the same column; PadRight never truncates, so a
            // label longer than 40 characters pushes its value right instead.
            Wb.WriteTitleLine(Properties.Resources.lbReference.PadRight(40, ' '));
            Wb.WriteLine(Properties.Resources.lbMarkername.PadRight(40, ' ') + line.RefObsfile.ObsStationName);
            Wb.WriteLine(Properties.Resources.lbMarkercode.PadRight(40, ' ') + line.RefObsfile.OFileHeader.MarkerNumber);
            // The label gets the unit text from Graphic.Unit.GetLabel, and the value goes through
            // Graphic.Unit.Convert with "m" before "f4" formatting, so a result of 1234.5 prints
            // as "1234.5000".
            Wb.WriteLine((Properties.Resources.lbWGS84X + Graphic.Unit.GetLabel("(m):")).PadRight(40, ' ') + Graphic.Unit.Convert("m", line.RefObsfile.ObsStation.WGSSpatialPosition.x).ToString("f4"));
            Wb.WriteLine((Properties.Resources.lbWGS84Y + Graphic.Unit.GetLabel("(m):")).PadRight(40, ' ') + Graphic.Unit.Convert("m", line.RefObsfile.ObsStation.WGSSpatialPosition.y).ToString("f4"));
            Wb.WriteLine((Properties.Resources.lbWGS84Z + Graphic.Unit.GetLabel("(m):")).PadRight(40, ' ') + Graphic.Unit.Convert("m", line.RefObsfile.ObsStation.WGSSpatialPosition.z).ToString("f4"));
            // Latitude and longitude both go through Coord.Radian2DMS with 3 as the first
            // argument; only the last flag differs, true for latitude and false for longitude, so
            // keep each flag with its own axis.
            Wb.WriteLine(Properties.Resources.lbWGS84latitude.PadRight(40, ' ') + Coord.Radian2DMS(3, line.RefObsfile.ObsStation.WGSGeoPosition.b, true, true));
            Wb.WriteLine(Properties.Resources.lbWGS84longitude.PadRight(40, ' ') + Coord.Radian2DMS(3, line.RefObsfile.ObsStation.WGSGeoPosition.l, true, false));
            Wb.WriteLine((Properties.Resources.lbWGS84height + Graphic.Unit.GetLabel("(m):")).PadRight(40, ' ') + Graphic.Unit.Convert("m", line.RefObsfile.ObsStation.WGSGeoPosition.h).ToString("f4"));
            // North, east and up come from the station's LocalPlanePosition and use the same "m"
            // conversion and four-decimal format as the WGS84 values.
            Wb.WriteLine((Properties.Resources.lbNorth + Graphic.Unit.GetLabel("(m)")).PadRight(40, ' ') + Graphic.Unit.Convert("m", line.RefObsfile.ObsStation.LocalPlanePosition.n).ToString("f4"));
            Wb.WriteLine((Properties.Resources.lbEast + Graphic.Unit.GetLabel("(m)")).PadRight(40, ' ') + Graphic.Unit.Convert("m", line.RefObsfile.ObsStation.LocalPlanePosition.e).ToString("f4"));
            Wb.WriteLine((Properties.Resources.lbUp + Graphic.Unit.GetLabel("(m)")).PadRight(40, ' ') + Graphic.Unit.Convert("m", line.RefObsfile.ObsStation.LocalPlanePosition.u).ToString("f4"));
            // Receiver and antenna fields are copied as stored in OFileHeader; only the antenna
            // type goes through ToString and only the height is unit-converted.
            Wb.WriteLine(Properties.Resources.lbReceivertype.PadRight(40, ' ') + line.RefObsfile.OFileHeader.rover.ReceiverType);
            Wb.WriteLine(Properties.Resources.lbReceiverversion.PadRight(40, ' ') + line.RefObsfile.OFileHeader.rover.Version);
            Wb.WriteLine(Properties.Resources.lbReceiverSN.PadRight(40, ' ') + line.RefObsfile.OFileHeader.RoverID);
            Wb.WriteLine(Properties.Resources.lbAntennatype.PadRight(40, ' ') + line.RefObsfile.OFileHeader.ant.TYPE.ToString());
            Wb.WriteLine(Properties.Resources.lbAntennaSN.PadRight(40, ' ') + line.RefObsfile.OFileHeader.ant.SERIAL_No);
            Wb.WriteLine((Properties.Resources.lbAntennaheight + Graphic.Unit.GetLabel("(m)")).PadRight(40, ' ') + Graphic.Unit.Convert("m", line.RefObsfile.OFileHeader.AntiHeight).ToString("f4"));
            // GetHTypeString turns the stored antenna height type into the text shown after the
            // measured-to label.
            Wb.WriteLine(Properties.Resources.lbMeasuredto.PadRight(40, ' ') + GetHTypeString(line.RefObsfile.OFileHeader.AntHType));
            // After Move2End, a newline is written as the separator that ends section 1 before the
            // next numbered title.
            Wb.Move2End();
            Wb.WriteLine(Environment.NewLine);
            
            // Section 2 pads its labels with Tool.myPadLeft to width 30, not the 40 used in
            // section 1, so the two blocks do not share a value column.
            Wb.WriteTitleLine("2."+Properties.Resources.strCoordinateSetting);
            Wb.WriteLine(Tool.myPadLeft(Properties.Resources.strDatumName,30)+ProcessMain.ProInfo.datumName);
            // Name, major axis and inverse flattening all read the pEllipser entry chosen by
            // myDatumPar.LocalEllips, so the three lines always describe one ellipsoid.
            Wb.WriteLine(Tool.myPadLeft(Properties.Resources.strEllipsoid, 30) + ProcessMain.ProInfo.myTempPar.pEllipser[ProcessMain.ProInfo.myDatumPar.LocalEllips].Name);
            Wb.WriteLine(Tool.myPadLeft(Properties.Resources.strMajorAxis, 30) + ProcessMain.ProInfo.myTempPar.pEllipser[ProcessMain.ProInfo.myDatumPar.LocalEllips].A.ToString());
            Wb.WriteLine(Tool.myPadLeft(Properties.Resources.strInverseFlattenning, 30) + ProcessMain.ProInfo.myTempPar.pEllipser[ProcessMain.ProInfo.myDatumPar.LocalEllips].F.ToString());
            Wb.WriteLine(Tool.myPadLeft(Properties.Resources.strGridFile, 30) + ProcessMain.ProInfo.myDatumPar.HGridFile);
            Wb.WriteLine(Tool.myPadLeft(Properties.Resources.strProjectionMethod, 30) + ProcessMain.ProInfo.myDatumPar.GetProjectionInfo());
            Wb.WriteLine("");
            Wb.Move2End();
            Wb.WriteLine(Environment.NewLine);

            // The whole "3." title text plus the "Stop" suffix is padded to 40 characters here.
            Wb.WriteTitleLine(("3."+Properties.Resources.strRTDReport+"   Stop").PadRight(40, ' '));
            // Only DynamicSloveRTDResult entries are reported; other result types in the list are
            // skipped. If none match, the section is just its title.
            for (int i = 0; i < line.SolveResultManage.DynamicResultList.Count; i++)
            {
                if (line.SolveResultManage.DynamicResultList[i] is DynamicSloveRTDResult)
                {
                    DynamicSloveRTDResult rtdResult = line.SolveResultManage.DynamicResultList[i] as DynamicSloveRTDResult;
                    // Sixteen columns, indexes 0 to 15. Each {n,w} right-aligns to width w, and
                    // longer text widens the column without truncation. Row strings below use the
                    // same format so the columns line up; change both together.
                    string title = string.Format("{0,5} {1,10} {2,25} {3,20} {4,10} {5,10} " + "{6,10} {7,12} {8,15} {9,25} {10,25} {11,25} {12,25}" + " {13,15} {14,15} {15,15}",
                        "ID", Properties.Resources.strName, Properties.Resources.lbStarttime, Properties.Resources.strTimeSpan, Properties.Resources.strStatus,
                        Properties.Resources.strMode, "Ratio", "RMS[" + Graphic.Unit.GetLabel("mm") + "]",
                        Properties.Resources.strHorizontalstd + Graphic.Unit.GetLabel("(mm)"),
                        Properties.Resources.strVerticalStd + Graphic.Unit.GetLabel("(mm)"), 
                        "WGS84-B", "WGS84-L", "WGS84-H" + Graphic.Unit.GetLabel("(m)"),
                        "North" + Graphic.Unit.GetLabel("(m)"), "East" + Graphic.Unit.GetLabel("(m)"), "Up" + Graphic.Unit.GetLabel("(m)"));
                    // The header is written again for each matching result, so several RTD results
                    // produce several header-plus-rows blocks.
                    Wb.WriteLine(title, 10);

                    // One row per stop period; an empty PeriodResults list leaves the header with
                    // no rows.
                    for (int j = 0; j < rtdResult.PeriodResults.Count; j++)
                    {
                        OnePeriodResult rtdRes = rtdResult.PeriodResults[j];
                        double b = rtdRes.b, l = rtdRes.l, h = rtdRes.h, n = rtdRes.N, e = rtdRes.E, u = rtdRes.U;
                        // Status starts empty, so a ResultCk that matches none of the four checked
                        // values prints as blank padding in the status column.
                        string status = "";
                        if (rtdRes.ResultCk == (int)SloveResultCheck.NOTSLOVED)
                        {
                            status = Properties.Resources.strNotSolved;
                        }
                        else if (rtdRes.ResultCk == (int)SloveResultCheck.SLOVEFAILED)
                        {
                            status = Properties.Resources.strSolveFailed;
                        }
                        else if (rtdRes.ResultCk == (int)SloveResultCheck.FAILED)
                        {
                            status = Properties.Resources.strFailed;
                        }
                        else if (rtdRes.ResultCk == (int)SloveResultCheck.PASS)
                        {
                            status = Properties.Resources.strPassed;
                        }
                        // The ID column is j + 1 and restarts at 1 for each result block. The time
                        // span is EndTime minus StTime with one decimal. Ratio is divided by 10,
                        // so a stored 35 prints as "3.5". RMS and both standard deviations are
                        // divided by 10000 before the "mm" conversion, so a stored 25 is passed to
                        // Convert as 0.0025.
                        string item = string.Format("{0,5} {1,10} {2,25} {3,20} {4,10} {5,10} " + "{6,10} {7,12} {8,15} {9,25} {10,25} {11,25} {12,25}" + " {13,15} {14,15} {15,15}",
                            (j + 1).ToString(), rtdRes.PtName, 
                            Document.GetLocalTime(rtdRes.StTime.datetime).ToString(), 
                            (rtdRes.EndTime - rtdRes.StTime).ToString("0.0"),
                            status,
                            rtdRes.GetStrSolveStaus(), (rtdRes.Ratio / 10.0).ToString("0.0"),
                            Graphic.Unit.Convert("mm",rtdRes.Rms / 10000.0).ToString("f1"),
                            Graphic.Unit.Convert("mm", rtdRes.Std_Hori / 10000.0).ToString("f1"),
                            Graphic.Unit.Convert("mm", rtdRes.Std_Ver / 10000.0).ToString("f1"),
                            Coord.Radian2DMS(3, b, true, true), Coord.Radian2DMS(3, l, true, false),Graphic.Unit.Convert("m", h).ToString("f4"),Graphic.Unit.Convert("m", n).ToString("f4"),
                			Graphic.Unit.Convert("m", e).ToString("f4"), Graphic.Unit.Convert("m", u).ToString("f4"));
                        Wb.WriteLine(item, 10);
                    }
                }
            }

            // Section 4 walks the same list again with the same type filter, but reads each
            // result's EpochResults instead of its periods.
            Wb.WriteTitleLine(("4."+Properties.Resources.strRTDReport+"   Go").PadRight(40, ' '));
            for (int i = 0; i < line.SolveResultManage.DynamicResultList.Count; i++)
            {
                if (line.SolveResultManage.DynamicResultList[i] is DynamicSloveRTDResult)
                {
                    DynamicSloveRTDResult rtdResult = line.SolveResultManage.DynamicResultList[i] as DynamicSloveRTDResult;
                    // Twelve columns with no running ID: each row starts with the epoch's point
                    // name in a width-5 column, so longer names shift the rest of the row.
                    string title = string.Format("{0,5} {1,20} {2,5} {3,10} {4,10} {5,10} {6,20} {7,20} {8,10} {9,15} {10,15} {11,10}",
                        "Name", Properties.Resources.strTime, Properties.Resources.strSats,
                        "RMS[" + Graphic.Unit.GetLabel("mm") + "]",
                        Properties.Resources.strHorizontalstd + Graphic.Unit.GetLabel("(mm)"),
                        Properties.Resources.strVerticalStd + Graphic.Unit.GetLabel("(mm)"),
                        "WGS84-B", "WGS84-L", "WGS84-H" + Graphic.Unit.GetLabel("(m)"),
                        "North" + Graphic.Unit.GetLabel("(m)"), "East" + Graphic.Unit.GetLabel("(m)"), "Up" + Graphic.Unit.GetLabel("(m)"));
                    Wb.WriteLine(title, 10);

                    // One row per epoch, written in list order.
                    for (int j = 0; j < rtdResult.EpochResults.Count; j++)
                    {
                        OneEpochResult rtdRes = rtdResult.EpochResults[j];
                        // The time comes from the epoch's Gt through Document.GetLocalTime. SatNum
                        // is printed unscaled, while RMS and standard deviations get the same
                        // divide-by-10000 step as the Stop rows.
                        string item = string.Format("{0,5} {1,20} {2,5} {3,10} {4,10} {5,10} {6,20} {7,20} {8,10} {9,15} {10,15} {11,10}",rtdRes.ptName,
                            Document.GetLocalTime(rtdRes.Gt.datetime).ToString(), rtdRes.SatNum, Graphic.Unit.Convert("mm",rtdRes.Rms / 10000.0).ToString("f1"),
                            Graphic.Unit.Convert("mm",rtdRes.Std_Hori / 10000.0).ToString("f1"), Graphic.Unit.Convert("mm",rtdRes.Std_Ver / 10000.0).ToString("f1"),
                            Coord.Radian2DMS(3, rtdRes.b, true, true), Coord.Radian2DMS(3, rtdRes.l, true, false),Graphic.Unit.Convert("m",rtdRes.h).ToString("f4"),
                            Graphic.Unit.Convert("m",rtdRes.N).ToString("f4"), Graphic.Unit.Convert("m",rtdRes.E).ToString("f4"),Graphic.Unit.Convert("m",rtdRes.U).ToString("f4"));
                        Wb.WriteLine(item, 10);
                    }
                }
            }
            // Saving is the last step; an exception in any earlier write means SaveWord is never
            // reached.
            Wb.SaveWord(outputPath);
        }


        /// <summary>
        /// 动态后处理 Stop And Go
        /// </summary>
        public static void OutPutDynamicWordReportStopandGo(string Title, DynamicLine line, string outputPath, PostProjectDoc ProcessMain)
        {
            // Writes the same sections 1 and 2 as the RTD report, then Stop and Go sections that
            // read DynamicSloveStopAndGoResult entries instead.
            WordReportBuilder Wb = new WordReportBuilder();
            Wb.CreateWord();
            // Same reference-station block as the RTD method, line for line; keep the two in step
            // when fields are added or reformatted.
            Wb.WriteTitleLine(Properties.Resources.lbReference.PadRight(40, ' '));
            Wb.WriteLine(Properties.Resources.lbMarkername.PadRight(40, ' ') + line.RefObsfile.ObsStationName);
            Wb.WriteLine(Properties.Resources.lbMarkercode.PadRight(40, ' ') + line.RefObsfile.OFileHeader.MarkerNumber);
            Wb.WriteLine((Properties.Resources.lbWGS84X + Graphic.Unit.GetLabel("(m):")).PadRight(40, ' ') + Graphic.Unit.Convert("m", line.RefObsfile.ObsStation.WGSSpatialPosition.x).ToString("f4"));
            Wb.WriteLine((Properties.Resources.lbWGS84Y + Graphic.Unit.GetLabel("(m):")).PadRight(40, ' ') + Graphic.Unit.Convert("m", line.RefObsfile.ObsStation.WGSSpatialPosition.y).ToString("f4"));
            Wb.WriteLine((Properties.Resources.lbWGS84Z + Graphic.Unit.GetLabel("(m):")).PadRight(40, ' ') + Graphic.Unit.Convert("m", line.RefObsfile.ObsStation.WGSSpatialPosition.z).ToString("f4"));
            Wb.WriteLine(Properties.Resources.lbWGS84latitude.PadRight(40, ' ') + Coord.Radian2DMS(3, line.RefObsfile.ObsStation.WGSGeoPosition.b, true, true));
            Wb.WriteLine(Properties.Resources.lbWGS84longitude.PadRight(40, ' ') + Coord.Radian2DMS(3, line.RefObsfile.ObsStation.WGSGeoPosition.l, true, false));
            Wb.WriteLine((Properties.Resources.lbWGS84height + Graphic.Unit.GetLabel("(m):")).PadRight(40, ' ') + Graphic.Unit.Convert("m", line.RefObsfile.ObsStation.WGSGeoPosition.h).ToString("f4"));
            Wb.WriteLine((Properties.Resources.lbNorth + Graphic.Unit.GetLabel("(m)")).PadRight(40, ' ') + Graphic.Unit.Convert("m", line.RefObsfile.ObsStation.LocalPlanePosition.n).ToString("f4"));
            Wb.WriteLine((Properties.Resources.lbEast + Graphic.Unit.GetLabel("(m)")).PadRight(40, ' ') + Graphic.Unit.Convert("m", line.RefObsfile.ObsStation.LocalPlanePosition.e).ToString("f4"));
            Wb.WriteLine((Properties.Resources.lbUp + Graphic.Unit.GetLabel("(m)")).PadRight(40, ' ') + Graphic.Unit.Convert("m", line.RefObsfile.ObsStation.LocalPlanePosition.u).ToString("f4"));
            Wb.WriteLine(Properties.Resources.lbReceivertype.PadRight(40, ' ') + line.RefObsfile.OFileHeader.rover.ReceiverType);
            Wb.WriteLine(Properties.Resources.lbReceiverversion.PadRight(40, ' ') + line.RefObsfile.OFileHeader.rover.Version);
            Wb.WriteLine(Properties.Resources.lbReceiverSN.PadRight(40, ' ') + line.RefObsfile.OFileHeader.RoverID);
            Wb.WriteLine(Properties.Resources.lbAntennatype.PadRight(40, ' ') + line.RefObsfile.OFileHeader.ant.TYPE.ToString());
            Wb.WriteLine(Properties.Resources.lbAntennaSN.PadRight(40, ' ') + line.RefObsfile.OFileHeader.ant.SERIAL_No);
            Wb.WriteLine((Properties.Resources.lbAntennaheight + Graphic.Unit.GetLabel("(m)")).PadRight(40, ' ') + Graphic.Unit.Convert("m", line.RefObsfile.OFileHeader.AntiHeight).ToString("f4"));
            Wb.WriteLine(Properties.Resources.lbMeasuredto.PadRight(40, ' ') + GetHTypeString(line.RefObsfile.OFileHeader.AntHType));
            Wb.Move2End();
            Wb.WriteLine(Environment.NewLine);

            // Same coordinate-setting block as the RTD method, again with width 30 and one shared
            // ellipsoid entry.
            Wb.WriteTitleLine("2."+Properties.Resources.strCoordinateSetting);
            Wb.WriteLine(Tool.myPadLeft(Properties.Resources.strDatumName, 30) + ProcessMain.ProInfo.datumName);
            Wb.WriteLine(Tool.myPadLeft(Properties.Resources.strEllipsoid, 30) + ProcessMain.ProInfo.myTempPar.pEllipser[ProcessMain.ProInfo.myDatumPar.LocalEllips].Name);
            Wb.WriteLine(Tool.myPadLeft(Properties.Resources.strMajorAxis, 30) + ProcessMain.ProInfo.myTempPar.pEllipser[ProcessMain.ProInfo.myDatumPar.LocalEllips].A.ToString());
            Wb.WriteLine(Tool.myPadLeft(Properties.Resources.strInverseFlattenning, 30) + ProcessMain.ProInfo.myTempPar.pEllipser[ProcessMain.ProInfo.myDatumPar.LocalEllips].F.ToString());
            Wb.WriteLine(Tool.myPadLeft(Properties.Resources.strGridFile, 30) + ProcessMain.ProInfo.myDatumPar.HGridFile);
            Wb.WriteLine(Tool.myPadLeft(Properties.Resources.strProjectionMethod, 30) + ProcessMain.ProInfo.myDatumPar.GetProjectionInfo());
            Wb.WriteLine("");
            Wb.Move2End();
            Wb.WriteLine(Environment.NewLine);

            // PadRight binds to the resource string alone, so here the padded width does not
            // include the "3." prefix, unlike the RTD title.
            Wb.WriteTitleLine("3."+Properties.Resources.strStopReport.PadRight(40,' '));
            for (int i = 0; i < line.SolveResultManage.DynamicResultList.Count; i++)
            {
                // RTD results in the list are ignored here, just as Stop and Go results are
                // ignored by the RTD method.
                if (line.SolveResultManage.DynamicResultList[i] is DynamicSloveStopAndGoResult)
                {
                    DynamicSloveStopAndGoResult item = line.SolveResultManage.DynamicResultList[i] as DynamicSloveStopAndGoResult;
                    // Same sixteen-column layout as the RTD Stop table.
                    string title = string.Format("{0,5} {1,10} {2,25} {3,20} {4,10} {5,10} {6,10} {7,12} {8,15} {9,25} {10,25} {11,25} {12,25} {13,15} {14,15} {15,15}",
                        "ID", Properties.Resources.strName, Properties.Resources.lbStarttime, Properties.Resources.strTimeSpan,
                        Properties.Resources.strStatus, Properties.Resources.strMode,
                        "Ratio", "RMS[" + Graphic.Unit.GetLabel("mm") + "]",
                        Properties.Resources.strHorizontalstd + Graphic.Unit.GetLabel("(mm)"),
                        Properties.Resources.strVerticalStd + Graphic.Unit.GetLabel("(mm)"), 
                        "WGS84-B", "WGS84-L", "WGS84-H" + Graphic.Unit.GetLabel("(m)"),
                        "North" + Graphic.Unit.GetLabel("(m)"), "East" + Graphic.Unit.GetLabel("(m)"), "Up" + Graphic.Unit.GetLabel("(m)"));
                    Wb.WriteLine(title, 10);

                    // Each stop period becomes one row, with IDs numbered from 1 within each
                    // result block.
                    for (int j = 0; j < item.PeriodResults.Count; j++)
                    {
                        OnePeriodResult staticRes = item.PeriodResults[j];
                        double b = staticRes.b, l = staticRes.l, h = staticRes.h, n = staticRes.N, e = staticRes.E, u = staticRes.U;
                        // The status text follows the same four-way mapping as the RTD rows, with
                        // blank text for any other ResultCk value.
                        string status = "";
                        if (staticRes.ResultCk == (int)SloveResultCheck.NOTSLOVED)
                        {
                            status = Properties.Resources.strNotSolved;
                        }
                        else if (staticRes.ResultCk == (int)SloveResultCheck.SLOVEFAILED)
                        {
                            status = Properties.Resources.strSolveFailed;
                        }
                        else if (staticRes.ResultCk == (int)SloveResultCheck.FAILED)
                        {
                            status = Properties.Resources.strFailed;
                        }
                        else if (staticRes.ResultCk == (int)SloveResultCheck.PASS)
                        {
                            status = Properties.Resources.strPassed;
                        }
                        // Same scaling as the RTD stop rows: ratio divided by 10, so a stored 20
                        // prints as "2.0"; RMS and standard deviations divided by 10000 before the
                        // "mm" conversion.
                        string row = string.Format("{0,5} {1,10} {2,25} {3,20} {4,10} {5,10} {6,10} {7,12} {8,15} {9,25} {10,25} {11,25} {12,25} {13,15} {14,15} {15,15}",
                            (j + 1).ToString(), staticRes.PtName,
                            Document.GetLocalTime(staticRes.StTime.datetime).ToString(),
                            (staticRes.EndTime - staticRes.StTime).ToString("0.0"),
                            status,
                            staticRes.GetStrSolveStaus(),
                            (staticRes.Ratio / 10.0).ToString("0.0"),
                            Graphic.Unit.Convert("mm",staticRes.Rms / 10000.0).ToString("f1"),
                            Graphic.Unit.Convert("mm",staticRes.Std_Hori / 10000.0).ToString("f1"),
                            Graphic.Unit.Convert("mm",staticRes.Std_Ver / 10000.0).ToString("f1"),
                            Coord.Radian2DMS(3, b, true, true), Coord.Radian2DMS(3, l, true, false),
                            Graphic.Unit.Convert("m", h).ToString("f4"),
                            Graphic.Unit.Convert("m", n).ToString("f4"),
                            Graphic.Unit.Convert("m", e).ToString("f4"),
                            Graphic.Unit.Convert("m", u).ToString("f4"));
                        Wb.WriteLine(row, 10);
                    }
                }
            }

            // The Go section walks the list a second time with the same type filter and reads
            // GoResults instead of PeriodResults.
            Wb.WriteTitleLine("4." + Properties.Resources.strGoReport.PadRight(40, ' '));
            for (int i = 0; i < line.SolveResultManage.DynamicResultList.Count; i++)
            {
                if (line.SolveResultManage.DynamicResultList[i] is DynamicSloveStopAndGoResult)
                {
                    DynamicSloveStopAndGoResult kinematicResult = line.SolveResultManage.DynamicResultList[i] as DynamicSloveStopAndGoResult;
                    // Seventeen columns, indexes 0 to 16. Compared with the Stop table it drops
                    // the time span and adds Sats and DOP, and the widths differ from column 3 on,
                    // so it needs its own header.
                    string title = string.Format("{0,5} {1,10} {2,25} {3,10} {4,10} {5,10} {6,10} {7,10} {8,10} {9,15} {10,25} {11,25} {12,25} {13,25} {14,15} {15,15} {16,15}",
                        "ID", Properties.Resources.strName, Properties.Resources.lbStarttime, 
                        Properties.Resources.strStatus, Properties.Resources.strMode,
                        "Ratio", Properties.Resources.strSats, "DOP", "RMS[" + Graphic.Unit.GetLabel("mm") + "]",
                        Properties.Resources.strHorizontalstd + Graphic.Unit.GetLabel("(mm)"),
                        Properties.Resources.strVerticalStd + Graphic.Unit.GetLabel("(mm)"), 
                        "WGS84-B", "WGS84-L", "WGS84-H" + Graphic.Unit.GetLabel("(m)"),
                        "North" + Graphic.Unit.GetLabel("(m)"), "East" + Graphic.Unit.GetLabel("(m)"), "Up" + Graphic.Unit.GetLabel("(m)"));
                    Wb.WriteLine(title, 10);

                    // One row per go result; IDs again restart at 1 for each result block.
                    for (int j = 0; j < kinematicResult.GoResults.Count; j++)
                    {
                        OneRTKResult rtkRes = kinematicResult.GoResults[j];
                        double b = rtkRes.b, l = rtkRes.l, h = rtkRes.h, n = rtkRes.N, e = rtkRes.E, u = rtkRes.U;
                        // Same four-way status mapping, with blank text when ResultCk matches none
                        // of the four values.
                        string status = "";
                        if (rtkRes.ResultCk == (int)SloveResultCheck.NOTSLOVED)
                        {
                            status = Properties.Resources.strNotSolved;
                        }
                        else if (rtkRes.ResultCk == (int)SloveResultCheck.SLOVEFAILED)
                        {
                            status = Properties.Resources.strSolveFailed;
                        }
                        else if (rtkRes.ResultCk == (int)SloveResultCheck.FAILED)
                        {
                            status = Properties.Resources.strFailed;
                        }
                        else if (rtkRes.ResultCk == (int)SloveResultCheck.PASS)
                        {
                            status = Properties.Resources.strPassed;
                        }

                        // DOP is scaled like Ratio, so a stored 18 prints as "1.8", and SateNum is
                        // printed as stored. RMS uses the "0.0" format where the standard
                        // deviations use "f1"; both give one decimal place.
                        string item = string.Format("{0,5} {1,10} {2,25} {3,10} {4,10} {5,10} {6,10} {7,10} {8,10} {9,15} {10,25} {11,25} {12,25} {13,25} {14,15} {15,15} {16,15}",
                            (j + 1).ToString(), rtkRes.PtName,
                            Document.GetLocalTime(rtkRes.Gt.datetime).ToString(),status,
                            rtkRes.GetStrSolveStaus(),
                            (rtkRes.Ratio / 10.0).ToString("0.0"),
                            rtkRes.SateNum.ToString(),
                            (rtkRes.Dop / 10.0).ToString("0.0"),
                            Graphic.Unit.Convert("mm", rtkRes.Rms / 10000.0).ToString("0.0"),
                            Graphic.Unit.Convert("mm",rtkRes.Std_Hori / 10000.0).ToString("f1"),
                            Graphic.Unit.Convert("mm",rtkRes.Std_Ver / 10000.0).ToString("f1"),
                            Coord.Radian2DMS(3, b, true, true), Coord.Radian2DMS(3, l, true, false),
                            Graphic.Unit.Convert("m",h).ToString("f4"),
                            Graphic.Unit.Convert("m",n).ToString("f4"), 
                            Graphic.Unit.Convert("m",e).ToString("f4"),
                            Graphic.Unit.Convert("m",u).ToString("f4"));
                        Wb.WriteLine(item, 10);
                    }
                }
            }

            // The report is written to outputPath only after both Stop and Go sections are
            // complete.
            Wb.SaveWord(outputPath);
        }

        #endregion
    }
}
