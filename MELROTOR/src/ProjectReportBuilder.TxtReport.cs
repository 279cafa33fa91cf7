/*
 * Builds the project's plain-text quality report from a post-processing document and a
 * network-adjustment result, and writes it line by line to a UTF-8 file. One static method reads
 * the project settings and counts the check outcomes in one pass. It then writes fixed-width
 * tables for observation files, baseline solutions, repeated baselines, synchronous and
 * asynchronous closures, and up to four adjustment results. FindWorstRepeatBaseline,
 * FindWorstSynLoop, FindWorstASynLoop, GetBoolStr, GetRtvStr and PrintWeakestBaselineAndPoint are
 * called without a class prefix and help with marking and formatting. The static worst-baseline
 * and worst-point fields are refilled by AdjustReportBuilder before each adjustment section prints
 * them. Every table row is built by joining padded cells whose widths must match the header
 * written just before it.
 */
using System;
using System.Text;

using Graphic;
using System.IO;
namespace MELROTOR
{
    /// <summary>
    /// 工程文本报告创建类
    /// </summary>
    public partial class ProjectReportBuilder:iBuilder
    {
        #region 输出文本报告
        /// <summary>
        /// Writes the whole text report in one pass and overwrites outputPath. Sections come in a
        /// fixed order: project settings, data summary, observation files, baselines, repeated
        /// baselines, synchronous loops, asynchronous loops, then the four adjustments. An
        /// adjustment whose result object is null keeps only its heading.
        /// </summary>
        public static void OutPutTxtReport(string Title, PostProcess.PostProjectDoc ProcessMain, NetAdjust.NetAdjustMain AjustMain, string outputPath, NetAdjust.NetAdjustConfig adjcfg)
        {
            // s1 and s2 are scratch buffers reused from start to finish. s1 usually holds the line
            // about to be written, and s2 holds a cell prefix or a value carried forward. Each is
            // overwritten before use, except where a comment says a value is carried, such as the
            // QC precision kept in s2 across the per-baseline header.
            string s1, s2;
            //打开文件
            StreamWriter sw = new StreamWriter(outputPath,false,Encoding.UTF8);
            // The writer opens with append set to false, so any existing file at outputPath is
            // truncated. Encoding.UTF8 also makes the writer emit a byte-order mark at the start.
            // The title is the only heading without a section number; every later heading starts
            // with its number and a caption from the resources.
            sw.WriteLine("    {0}     ",Title);
            //工程基本信息
            sw.WriteLine("1 " + Properties.Resources.strProjectInfo);
            // Project-info rows read straight from ProInfo. String concatenation turns a null
            // field into an empty string, so a missing value prints as nothing after the label.
            sw.WriteLine(Tool.myPadLeft(Properties.Resources.strProjectName, 30) + ProcessMain.ProInfo.ProName);
            sw.WriteLine(Tool.myPadLeft(Properties.Resources.strConstruction, 30) + ProcessMain.ProInfo.m_szPName);
            sw.WriteLine(Tool.myPadLeft(Properties.Resources.strPrincipal, 30) + ProcessMain.ProInfo.m_szJName);
            // The start and end dates are printed exactly as stored in ProInfo. They do not pass
            // through the local-time conversion used for the observation files below.
            sw.WriteLine(Tool.myPadLeft(Properties.Resources.strStartDate, 30) + ProcessMain.ProInfo.m_szTimeStart);
            sw.WriteLine(Tool.myPadLeft(Properties.Resources.strEndDate, 30) + ProcessMain.ProInfo.m_szTimeEnd);
            sw.WriteLine(Tool.myPadLeft(Properties.Resources.strDescription, 30) + ProcessMain.ProInfo.m_szNote);
            sw.WriteLine("");
            sw.WriteLine("1.1 " + Properties.Resources.strCoordinateSetting);
            // Section 1.1 prints the datum name, then the ellipsoid chosen through the datum, its
            // axis and flattening, the grid file and the projection text.
            sw.WriteLine(Tool.myPadLeft(Properties.Resources.strDatumName, 30) + ProcessMain.ProInfo.datumName);
            // The ellipsoid is looked up by the datum's LocalEllips index. The same entry supplies
            // the axis and flattening printed below and the values used for the scale factors in
            // section 4.4.3.
            sw.WriteLine(Tool.myPadLeft(Properties.Resources.strEllipsoid, 30) + ProcessMain.ProInfo.myTempPar.pEllipser[ProcessMain.ProInfo.myDatumPar.LocalEllips].Name);
            // The axis and inverse flattening use double.ToString with no format. They print in
            // the current culture's default precision and decimal separator, unlike the fixed "f"
            // formats in the tables.
            sw.WriteLine(Tool.myPadLeft(Properties.Resources.strMajorAxis, 30) + ProcessMain.ProInfo.myTempPar.pEllipser[ProcessMain.ProInfo.myDatumPar.LocalEllips].A.ToString());
            sw.WriteLine(Tool.myPadLeft(Properties.Resources.strInverseFlattenning, 30) + ProcessMain.ProInfo.myTempPar.pEllipser[ProcessMain.ProInfo.myDatumPar.LocalEllips].F.ToString());
            // HGridFile is printed as a raw string. If no grid is set, the label is followed by
            // nothing.
            sw.WriteLine(Tool.myPadLeft(Properties.Resources.strGridFile, 30) + ProcessMain.ProInfo.myDatumPar.HGridFile);
            // GetProjectionInfo supplies the whole projection description as one string, so its
            // wording and layout are decided by the datum parameters, not here.
            sw.WriteLine(Tool.myPadLeft(Properties.Resources.strProjectionMethod, 30) + ProcessMain.ProInfo.myDatumPar.GetProjectionInfo());
            sw.WriteLine("");

            // The projection model is read once here. It is used only at the end, where the value
            // 4 adds three scale-factor columns to the 2D adjustment table.
            int PJMethod = ProcessMain.ProInfo.myDatumPar.ProjModel;  //投影方式
            // The axis and inverse flattening are read again from the same ellipsoid entry printed
            // above. The numbers used for the minor axis and e'² therefore come from the same
            // source as the printed ones.
            double majorAxis = ProcessMain.ProInfo.myTempPar.pEllipser[ProcessMain.ProInfo.myDatumPar.LocalEllips].A;          // a ：长轴
            double invFlatering = ProcessMain.ProInfo.myTempPar.pEllipser[ProcessMain.ProInfo.myDatumPar.LocalEllips].F;         // 扁率倒数
            // Minor axis b = a(1 − 1/f). For example, a = 6378137 and 1/f = 298.257223563 give b ≈
            // 6356752.314 m. An inverse flattening of zero would make this infinite.
            double minorAxis = majorAxis * (1.0 - 1.0 / invFlatering);  //  短轴
            // Second eccentricity squared e'² = (a² − b²)/b². For the axes in the example above,
            // it is about 0.0067395.
            double e2 = (majorAxis * majorAxis - minorAxis * minorAxis) / (minorAxis * minorAxis);//第二偏心率的平方
            // The central meridian is in radians. It is passed only to the UTM scale-factor call,
            // together with e2.
            double L0 = ProcessMain.ProInfo.myDatumPar.PPs.Lo;//中央子午线弧度
            //数据摘要
            sw.WriteLine("1.2 " + Properties.Resources.strDataSummary);
            // Repeated baselines are counted by their IsOK flag. Passed plus failed always equals
            // the list count.
            int numOfBsRepeat = ProcessMain.BsRepeatList.Count;
            // Both counters start at zero, so an empty BsRepeatList gives a summary line of 0
            // total, 0 passed and 0 failed.
            int numOfCompliedBsRepeat = 0;
            int numOfNotComplyBsRepeat = 0;
            for (int i = 0; i < numOfBsRepeat; i++)
            {
                // IsOK is read as an outcome already decided. The tolerances behind it are not
                // evaluated in this method.
                if (ProcessMain.BsRepeatList[i].IsOK)
                {
                    numOfCompliedBsRepeat++;
                }
                else
                {
                    numOfNotComplyBsRepeat++;
                }
            }

            //检查同步环数目和成功失败率
            int cY = 0, allSynchFirstBs = 0, fY = 0;//环数，成功次数,失败次数
            // These counts are per closure cell (CelList entry), not per loop. A loop with three
            // cells adds three to the total, so the "loops" figure in the summary is a cell count.
            int cN = 0, allAsynchFirstBs = 0, fN = 0;//环数，成功次数,失败次数
            //同步环
            for (int i = 0, tmcount = ProcessMain.SynchLoopList.Count; i < tmcount; i++)
            {
                // Each loop adds one count per entry in its CelList. A loop with an empty CelList
                // adds nothing to any of the three counters.
                PostProcess.Loop SynchLoop = ProcessMain.SynchLoopList[i];
                for (int j = 0; j < SynchLoop.CelList.Count; j++)
                {
                    // allSynchFirstBs is the running total of cells, and cY and fY split it. For
                    // example, loops with 3 and 2 cells where one cell fails give a total of 5,
                    // with 4 passed and 1 failed.
                    allSynchFirstBs++;
                    if (SynchLoop.CelList[j].IsOK)
                    {
                        cY++;
                    }
                    else
                    {
                        fY++;
                    }
                }
            }
            //异步环
            for (int i = 0, tmcount = ProcessMain.AsynchLoopList.Count; i < tmcount; i++)
            {
                // The asynchronous pass repeats the synchronous count but keeps its own counters,
                // cN, fN and allAsynchFirstBs, so the two summary lines never mix.
                PostProcess.Loop ASynchLoop = ProcessMain.AsynchLoopList[i];
                for (int j = 0; j < ASynchLoop.CelList.Count; j++)
                {
                    allAsynchFirstBs++;
                    if (ASynchLoop.CelList[j].IsOK)
                    {
                        cN++;
                    }
                    else
                    {
                        fN++;
                    }
                }
            }

            // Each summary line is a label padded to 30 characters followed by the value. The
            // three check lines add a total, a passed count and a failed count.
            sw.WriteLine(Tool.myPadLeft(Properties.Resources.strNumofFiles, 30) + ProcessMain.ObsFileList.Count);
            // StationList and BaselineList counts include every entry. Section 3.1 prints only
            // StaticLine baselines, so this total can exceed the number of baseline blocks below.
            sw.WriteLine(Tool.myPadLeft(Properties.Resources.strNumofStations, 30) + ProcessMain.StationList.Count);
            sw.WriteLine(Tool.myPadLeft(Properties.Resources.strNumofBaselines, 30) + ProcessMain.BaselineList.Count);
            // The passed and failed counts follow the total on the same line after fixed runs of
            // spaces. For example, 5 repeated baselines with one failure read 5, then passed 4 and
            // failed 1.
            sw.WriteLine(Tool.myPadLeft(Properties.Resources.strNumofRepeatedBaselines, 30) + numOfBsRepeat+"         "+Properties.Resources.strPassed+": "+numOfCompliedBsRepeat+"   "+Properties.Resources.strFailed+": "+numOfNotComplyBsRepeat);
            sw.WriteLine(Tool.myPadLeft(Properties.Resources.strNumofSyncLoops, 30) + allSynchFirstBs + "         " + Properties.Resources.strPassed + ": " + cY + "   " + Properties.Resources.strFailed + ": " + fY); 
            sw.WriteLine(Tool.myPadLeft(Properties.Resources.strNumofASyncLoops, 30) + allAsynchFirstBs + "         " + Properties.Resources.strPassed + ": " + cN + "   " + Properties.Resources.strFailed + ": " + fN);
            sw.WriteLine("");

            //观测数据文件信息
            sw.WriteLine("2 " + Properties.Resources.strObservationFiles);
            // The report language decides the date order. A value of 0 gives year/month/day, and
            // any other value gives month/day/year.
            int tm = Document.lang;
            // The header cell widths are 20, 15, 25, 25, 15, 15, 15 and 15. The row builder inside
            // the loop repeats the same sequence, so a width change must be made in both places or
            // the columns drift.
            s1 = Tool.myPadCenter(Properties.Resources.strObservationFiles, 20) +
                                Tool.myPadCenter(Properties.Resources.strObsInterval, 15) +
                                Tool.myPadCenter(Properties.Resources.lbStarttime, 25) +
                                Tool.myPadCenter(Properties.Resources.lbStoptime, 25) +
                                Tool.myPadCenter(Properties.Resources.strTimeSpan2, 15) +
                                Tool.myPadCenter(Properties.Resources.lbStationName, 15) +
                                Tool.myPadCenter(Properties.Resources.lbAntennaheight + Unit.GetLabel("(m)"), 15) +
                                Tool.myPadCenter(Properties.Resources.lbReceiverSN, 15);
            sw.WriteLine(s1);
            // Files are listed in ObsFileList order, one row each with no filtering, so the row
            // count equals the file count printed in section 1.2.
            for (int i = 0; i < ProcessMain.ObsFileList.Count; i++)
            {
                PostProcess.ObsFile ofs = ProcessMain.ObsFileList[i];

                // Start and end times both go through the same local-time conversion, so the span
                // computed below does not depend on the zone.
                DateTime dt1 = Document.GetLocalTime(ofs.OFileHeader.startTime.datetime);
                // Month and day are not zero-padded, so single-digit months and days print as one
                // digit in either date order.
                if (tm == 0)
                    s2 = ("" + dt1.Year + "/" + dt1.Month + "/" + dt1.Day);
                else
                    s2 = ("" + dt1.Month + "/" + dt1.Day + "/" + dt1.Year);

                // The date is padded to 12 characters before the time. Hours, minutes and seconds
                // are not zero-padded, so 9:05:03 prints as 9:5:3.
                s2 = s2.PadRight(12) + dt1.Hour + ":" + dt1.Minute + ":" + dt1.Second;

                // The end time is built into s1, which at this point still holds the header or the
                // previous row. It is fully replaced here and then used as the end-time cell of
                // the row.
                DateTime dt2 = Document.GetLocalTime(ofs.OFileHeader.endTime.datetime);
                if (tm == 0)
                    s1 = ("" + dt2.Year + "/" + dt2.Month + "/" + dt2.Day);
                else
                    s1 = ("" + dt2.Month + "/" + dt2.Day + "/" + dt2.Year);
                s1 = s1.PadRight(12) + dt2.Hour + ":" + dt2.Minute + ":" + dt2.Second;

                // The span is printed with TimeSpan's default format, for example 02:30:00, or
                // 1.02:30:00 when it exceeds a day.
                TimeSpan dtSpan = dt2 - dt1;
                // The interval uses the custom format "###.##", which drops leading and trailing
                // zeros, so 1.0 prints as 1 and 0.5 prints as .5. The antenna height goes through
                // Unit.Convert with the "m" tag and prints with four decimals.
                s1 = Tool.myPadCenter(ofs.ObsBinName, 20) +
                    Tool.myPadCenter(ofs.OFileHeader.Internal.ToString("###.##"), 15) +
                                    Tool.myPadCenter(s2, 25) +
                                    Tool.myPadCenter(s1, 25) +
                                    Tool.myPadCenter(dtSpan.ToString(), 15) +
                                    Tool.myPadCenter(ofs.ObsStation.StationName, 15) +
                                    Tool.myPadCenter(Unit.Convert("m", ofs.OFileHeader.trueAntiHeight).ToString("f4"), 15) +
                                   Tool.myPadCenter( ofs.OFileHeader.RoverID,15);
                // Each file row is written as soon as it is built. Nothing is buffered across
                // files except inside the writer itself.
                sw.WriteLine(s1);
            }
            sw.WriteLine("3 " + Properties.Resources.strBaselinesSummary);
            // Section 3 has no table of its own. Subsection 3.1 follows its heading directly.
            sw.WriteLine("3.1 " + Properties.Resources.strBaselinesResult);

            // Only baselines that are StaticLine instances appear in section 3.1. Entries of any
            // other type are skipped without a row.
            for (int i = 0; i < ProcessMain.BaselineList.Count; i++)
            {
                if (ProcessMain.BaselineList[i] is PostProcess.StaticLine)
                {
                    // The as-cast follows a successful is-test, so line is never null here.
                    PostProcess.StaticLine line = ProcessMain.BaselineList[i] as PostProcess.StaticLine;

                    // The QC standard picks the precision column. s1 holds its caption and s2 its
                    // value. s2 survives the header build below and is printed only on the last
                    // result row. An unknown standard leaves both blank.
                    switch (ProcessMain.ProInfo.QcStandard)
                    {
                        // These five standards share the baseline-length precision column.
                        // StdLength goes through Unit.Convert with the "mm" tag and prints with
                        // one decimal.
                        case PostProcess.QcStandard.GPS_B: //国标
                        case PostProcess.QcStandard.GPS_C://城市GPS控制测量
                        case PostProcess.QcStandard.GPS_D://公路GPS控制测量
                        case PostProcess.QcStandard.GPS_E:
                        case PostProcess.QcStandard.GPS_G:
                            s1 = Properties.Resources.strBaselineLengthStd + Unit.GetLabel("(mm)");
                            s2 = Unit.Convert("mm", line.SolveResultManage.StdLength).ToString("f1");
                            break;

                        case PostProcess.QcStandard.GPS_A://A级
                        case PostProcess.QcStandard.GPS_F://铁科院标准
                            // Standards A and F print horizontal and vertical precision together
                            // in one cell, separated by three spaces, under a caption that joins
                            // both labels.
                            s1 = Properties.Resources.strBaselineHorizontalStd + " " + Properties.Resources.strBaselineVerticalStd + Unit.GetLabel("(mm)");
                            s2 = Unit.Convert("mm", line.SolveResultManage.StdposHorizontal).ToString("f1") + "   " + Unit.Convert("mm", line.SolveResultManage.StdposVertical).ToString("f1");
                            break;

                        // Frist_Order reports a single position precision taken from Stdpos, with
                        // one decimal after conversion with the "mm" tag.
                        case PostProcess.QcStandard.Frist_Order://精密工程测量
                            s1 = Properties.Resources.strPostionStd + Unit.GetLabel("(mm)");
                            s2 = Unit.Convert("mm", line.SolveResultManage.Stdpos).ToString("f1");
                            break;

                        default:
                            s1 = "";
                            s2 = "";
                            break;
                    }
                    // s1 is reused for the table header of this baseline. The caption chosen above
                    // becomes its last column, and the header is repeated for every baseline.
                    s1 = Tool.myPadCenter(line.LineName, 30) +
                                        Tool.myPadCenter("Ratio", 5) +
                                        Tool.myPadCenter("DX(" + Unit.GetLabel("m") + ")", 15) +
                                        Tool.myPadCenter("DY(" + Unit.GetLabel("m") + ")", 15) +
                                        Tool.myPadCenter("DZ(" + Unit.GetLabel("m") + ")", 15) +
                                        Tool.myPadCenter(Properties.Resources.strStdDev + "_DX(" + Unit.GetLabel("mm") + ")", 15) +
                                        Tool.myPadCenter(Properties.Resources.strStdDev + "_DY(" + Unit.GetLabel("mm") + ")", 15) +
                                        Tool.myPadCenter(Properties.Resources.strStdDev + "_DZ(" + Unit.GetLabel("mm") + ")", 15) +
                                        Tool.myPadCenter("RMS(" + Unit.GetLabel("mm") + ")", 15) +
                                        Tool.myPadCenter(s1, 15);

                    // The header is written inside the baseline loop, so each StaticLine gets its
                    // own block. The baseline name sits in the first header cell instead of a
                    // column caption.
                    sw.WriteLine(s1);
                    // Every stored solution (triple-difference, float, fixed) gets its own row in
                    // list order. The standard column is filled only on the final entry, which the
                    // report treats as the final solution.
                    for (int j = 0; j < line.SolveResultManage.StaticResultList.Count; j++)
                    {

                        // Each stored result is tested against the three known result types in
                        // turn. An entry of any other type matches no branch and produces no row,
                        // but it still counts toward the last-index test that decides where s2 is
                        // printed.
                        if (line.SolveResultManage.StaticResultList[j] is PostProcess.StaticSloveTriResult)
                        {
                            // The σ columns are square roots of the diagonal of DXYZ, so that
                            // matrix holds variances. For example, a diagonal entry of 0.0004
                            // gives 0.02 before Unit.Convert with the "mm" tag and the shared
                            // precision_mm format.
                            PostProcess.StaticSloveTriResult triResult = line.SolveResultManage.StaticResultList[j] as PostProcess.StaticSloveTriResult;

                            // Blank on every row except the last, so the QC precision appears once
                            // per baseline.
                            string lastStd = "";
                            if (j == (line.SolveResultManage.StaticResultList.Count - 1))
                            {
                                lastStd = s2;
                            }

                            // Triple-difference and float rows leave the Ratio column empty,
                            // because only fixed results carry a ratio.
                            s1 = Tool.myPadCenter(triResult.SolveMode + Properties.Resources.strTriple, 30) +
                                          Tool.myPadCenter("", 5) +
                              Tool.myPadCenter(Unit.Convert("m", triResult.DX).ToString("f4"), 15) +
                              Tool.myPadCenter(Unit.Convert("m", triResult.DY).ToString("f4"), 15) +
                              Tool.myPadCenter(Unit.Convert("m", triResult.DZ).ToString("f4"), 15) +
                              Tool.myPadCenter(Unit.Convert("mm", Math.Sqrt(triResult.DXYZ[0, 0])).ToString(precision_mm), 15) +
                              Tool.myPadCenter(Unit.Convert("mm", Math.Sqrt(triResult.DXYZ[1, 1])).ToString(precision_mm), 15) +
                              Tool.myPadCenter(Unit.Convert("mm", Math.Sqrt(triResult.DXYZ[2, 2])).ToString(precision_mm), 15) +
                              Tool.myPadCenter(Unit.Convert("mm", triResult.Rms).ToString(precision_mm), 15) +
                              Tool.myPadCenter(lastStd, 15);
                            sw.WriteLine(s1);

                        }
                        else if (line.SolveResultManage.StaticResultList[j] is PostProcess.StaticSloveFloatResult)
                        {
                            // Float rows are built exactly like triple-difference rows. Only the
                            // caption suffix differs: strFloat instead of strTriple.
                            PostProcess.StaticSloveFloatResult floatResult = line.SolveResultManage.StaticResultList[j] as PostProcess.StaticSloveFloatResult;

                            string lastStd = "";

                            if (j == (line.SolveResultManage.StaticResultList.Count - 1))
                            {
                                lastStd = s2;
                            }

                            s1 = Tool.myPadCenter(floatResult.SolveMode + Properties.Resources.strFloat, 30) +
                                          Tool.myPadCenter("", 5) +
                                      Tool.myPadCenter(Unit.Convert("m", floatResult.DX).ToString("f4"), 15) +
                                      Tool.myPadCenter(Unit.Convert("m", floatResult.DY).ToString("f4"), 15) +
                                      Tool.myPadCenter(Unit.Convert("m", floatResult.DZ).ToString("f4"), 15) +
                                      Tool.myPadCenter(Unit.Convert("mm", Math.Sqrt(floatResult.DXYZ[0, 0])).ToString(precision_mm), 15) +
                                      Tool.myPadCenter(Unit.Convert("mm", Math.Sqrt(floatResult.DXYZ[1, 1])).ToString(precision_mm), 15) +
                                      Tool.myPadCenter(Unit.Convert("mm", Math.Sqrt(floatResult.DXYZ[2, 2])).ToString(precision_mm), 15) +
                                      Tool.myPadCenter(Unit.Convert("mm", floatResult.Rms).ToString(precision_mm), 15) +
                                      Tool.myPadCenter(lastStd, 15);
                            sw.WriteLine(s1);

                        }
                        else if (line.SolveResultManage.StaticResultList[j] is PostProcess.StaticSloveFixedResult)
                        {
                            // Fixed rows are the only ones with a Ratio, printed with one decimal
                            // in a 5-wide cell. Their caption is SolveMode alone, with no suffix.
                            PostProcess.StaticSloveFixedResult fixedResult = line.SolveResultManage.StaticResultList[j] as PostProcess.StaticSloveFixedResult;

                            string lastStd = "";
                            if (j == (line.SolveResultManage.StaticResultList.Count - 1))
                            {
                                lastStd = s2;
                            }

                            s1 = Tool.myPadCenter(fixedResult.SolveMode.ToString(), 30) +
                                          Tool.myPadCenter(fixedResult.Ratio.ToString("f1"), 5) +
                          Tool.myPadCenter(Unit.Convert("m", fixedResult.DX).ToString("f4"), 15) +
                          Tool.myPadCenter(Unit.Convert("m", fixedResult.DY).ToString("f4"), 15) +
                          Tool.myPadCenter(Unit.Convert("m", fixedResult.DZ).ToString("f4"), 15) +
                          Tool.myPadCenter(Unit.Convert("mm", Math.Sqrt(fixedResult.DXYZ[0, 0])).ToString(precision_mm), 15) +
                          Tool.myPadCenter(Unit.Convert("mm", Math.Sqrt(fixedResult.DXYZ[1, 1])).ToString(precision_mm), 15) +
                          Tool.myPadCenter(Unit.Convert("mm", Math.Sqrt(fixedResult.DXYZ[2, 2])).ToString(precision_mm), 15) +
                          Tool.myPadCenter(Unit.Convert("mm", fixedResult.Rms).ToString(precision_mm), 15) +
                          Tool.myPadCenter(lastStd, 15);

                            sw.WriteLine(s1);

                        }
                    }
                }
            }
            // A blank line separates each numbered section from the next.
            sw.WriteLine("");
            // Section 3.2 uses a two-line header. The first line describes each repeated
            // baseline's summary row, and the second describes the detail rows of its member
            // baselines.
            sw.WriteLine("3.2 " + Properties.Resources.strRepeatedBaseline);
            //重复基线成果表表头
            s1 = Tool.myPadCenter(Properties.Resources.strName, 30) +
                                Tool.myPadCenter(Properties.Resources.strQualityChecks, 30) +
                                Tool.myPadCenter("dX(" + Unit.GetLabel("mm") + ")", 15) +
                                Tool.myPadCenter("dY(" + Unit.GetLabel("mm") + ")", 15) +
                                Tool.myPadCenter("dZ(" + Unit.GetLabel("mm") + ")", 15) +
                                Tool.myPadCenter(Properties.Resources.strDLenght + Unit.GetLabel("(m)"), 15) +
                                Tool.myPadCenter(Properties.Resources.strAvgLength + Unit.GetLabel("(m)"), 15) +
                                Tool.myPadCenter(Properties.Resources.strDlengthLimit + Unit.GetLabel("(mm)"), 15) +
                                Tool.myPadCenter(Properties.Resources.lbRtvError, 15);
            sw.WriteLine(s1);

            // The empty first cell of the second header line sits under the name column, matching
            // the blank first cell of every detail row.
            s1 = Tool.myPadCenter("", 30) +
                                Tool.myPadCenter(Properties.Resources.strBaselines, 30) +
                                Tool.myPadCenter("Ratio", 15) +
                                Tool.myPadCenter("RMS" + Unit.GetLabel("(m)"), 15) +
                                Tool.myPadCenter("DX" + Unit.GetLabel("(m)"), 15) +
                                Tool.myPadCenter("DY" + Unit.GetLabel("(m)"), 15) +
                                Tool.myPadCenter("DZ" + Unit.GetLabel("(m)"), 15) +
                                Tool.myPadCenter(Properties.Resources.strBslength + Unit.GetLabel("(m)"), 15) +
                                Tool.myPadCenter("", 15);
            sw.WriteLine(s1);

            // Gets the index of the worst repeated baseline. The row whose list index matches it
            // is tagged with the "worst" suffix. An index that matches no row tags nothing.
            int PlbBsRepeat = FindWorstRepeatBaseline(ProcessMain);
            // i is the same list index compared with PlbBsRepeat. The worst mark is correct only
            // if FindWorstRepeatBaseline returns an index into this BsRepeatList.
            for (int i = 0; i < ProcessMain.BsRepeatList.Count; i++)
            {
                // Each repeated baseline gives one summary row, followed by one detail row for
                // each member name that resolves to a baseline with at least one result.
                PostProcess.BaselineRepeat Bsrepeat = ProcessMain.BsRepeatList[i];

                // isok is assigned on both branches, so its empty initial value never reaches the
                // output.
                string isok = "";

                if (Bsrepeat.IsOK)
                {
                    isok = Properties.Resources.strPassed;
                }
                else
                {
                    isok = Properties.Resources.strFailed;
                }
                // plb stays empty except on the worst row, where strWorst is appended to the name
                // with no separator.
                string plb = "";

                if (i == PlbBsRepeat)
                {
                    plb = Properties.Resources.strWorst;

                }
                // Coordinate and length differences are printed in millimetres, while the mean
                // length is in metres.
                s1 = Tool.myPadCenter(Bsrepeat.BaselineRepeatName + plb, 30) +
                                   Tool.myPadCenter(isok, 30) +
                                   Tool.myPadCenter(Unit.Convert("mm", Bsrepeat.dX).ToString("f1"), 15) +
                                   Tool.myPadCenter(Unit.Convert("mm", Bsrepeat.dY).ToString("f1"), 15) +
                                   Tool.myPadCenter(Unit.Convert("mm", Bsrepeat.dZ).ToString("f1"), 15) +
                                   Tool.myPadCenter(Unit.Convert("mm", Bsrepeat.dLen).ToString("f1"), 15) +
                                   Tool.myPadCenter(Unit.Convert("m", Bsrepeat.avgLength).ToString("f4"), 15) +
                                   Tool.myPadCenter(Unit.Convert("mm", Bsrepeat.Lenglimt).ToString("f1"), 15) +
                                   Tool.myPadCenter(GetRtvStr(Bsrepeat.relativeError, Math.Abs(Bsrepeat.dLen)), 15);
                sw.WriteLine(s1);

                // Members are visited in RepeateBSNameList order, so detail rows follow that list,
                // not the baseline list of section 3.1.
                for (int j = 0; j < Bsrepeat.RepeateBSNameList.Count; j++)
                {
                    // Each listed name is looked up again and cast to StaticLine. Names that
                    // resolve to null are skipped silently, which leaves no detail row for that
                    // member.
                    PostProcess.StaticLine line = (PostProcess.StaticLine)ProcessMain.GetBaseLine(Bsrepeat.RepeateBSNameList[j]);
                    // The cast above is a direct cast, so a non-null baseline of another type
                    // would throw before this test. Only a null lookup is skipped here.
                    if (line != null)
                    {
                        // Only the last stored solution is shown for each member. A baseline with
                        // no results gives no row.
                        PostProcess.StaticSloveBaseResult lines = line.SolveResultManage.GetLastResult();
                        if(lines!=null)
                        {


                        double ratio = 0;
                        // Ratio stays 0 unless the last result is fixed, so float and
                        // triple-difference members show 0 here.
                        if (lines is PostProcess.StaticSloveFixedResult)
                            ratio = (lines as PostProcess.StaticSloveFixedResult).Ratio;
                        // Values are rounded and then printed with plain ToString, so trailing
                        // zeros are dropped. For example, 12.30 shows as 12.3, unlike the fixed
                        // "f" formats used elsewhere.
                        ratio = Math.Round(ratio, 1);
                        // Detail rows leave the first and last cells blank, so the member name
                        // lines up under the second header's baseline column.
                        s1 = Tool.myPadCenter("", 30) +
                                   Tool.myPadCenter(Bsrepeat.RepeateBSNameList[j], 30) +
                                   Tool.myPadCenter(ratio.ToString(), 15) +
                                   Tool.myPadCenter(Math.Round(Unit.Convert("m", lines.Rms), 4).ToString(), 15) +
                                   Tool.myPadCenter(Math.Round(Unit.Convert("m", lines.DX), 4).ToString(), 15) +
                                   Tool.myPadCenter(Math.Round(Unit.Convert("m", lines.DY), 4).ToString(), 15) +
                                   Tool.myPadCenter(Math.Round(Unit.Convert("m", lines.DZ), 4).ToString(), 15) +
                                   Tool.myPadCenter(Math.Round(Unit.Convert("m", lines.Linelength), 4).ToString(), 15) +
                                   Tool.myPadCenter("", 15);
                        sw.WriteLine(s1);
                        }
                    }
                }


            }
            sw.WriteLine("");
            // Section 3.3 follows the two-line header pattern of 3.2. The summary line holds the
            // closure components Wx, Wy, Wz and Ws, the loop length, two tolerances and a 10-wide
            // relative-error cell.
            sw.WriteLine("3.3 " + Properties.Resources.strSyncBSCheck);
            s1 = Tool.myPadCenter(Properties.Resources.strName, 30) +
                            Tool.myPadCenter(Properties.Resources.strQualityChecks, 30) +
                            Tool.myPadCenter("WX" + Unit.GetLabel("(mm)"), 15) +
                            Tool.myPadCenter("WY" + Unit.GetLabel("(mm)"), 15) +
                            Tool.myPadCenter("WZ" + Unit.GetLabel("(mm)"), 15) +
                            Tool.myPadCenter("WS" + Unit.GetLabel("(mm)"), 15) +
                            Tool.myPadCenter(Properties.Resources.strLoopTotalLength + Unit.GetLabel("(m)"), 15) +
                            Tool.myPadCenter(Properties.Resources.strXYZTolerance + Unit.GetLabel("(mm)"), 15) +
                            Tool.myPadCenter(Properties.Resources.strSTolerance + Unit.GetLabel("(mm)"), 15) +
                            Tool.myPadCenter(Properties.Resources.strLoopRelativeError, 10);
            sw.WriteLine(s1);
            s1 = Tool.myPadCenter("", 30) +
                            Tool.myPadCenter(Properties.Resources.strBaselines, 30) +
                            Tool.myPadCenter("Ratio", 15) +
                            Tool.myPadCenter("RMS" + Unit.GetLabel("(m)"), 15) +
                            Tool.myPadCenter("DX" + Unit.GetLabel("(m)"), 15) +
                            Tool.myPadCenter("DY" + Unit.GetLabel("(m)"), 15) +
                            Tool.myPadCenter("DZ" + Unit.GetLabel("(m)"), 15) +
                            Tool.myPadCenter(Properties.Resources.strBslength + Unit.GetLabel("(m)"), 15) +
                            Tool.myPadCenter("", 15);
            sw.WriteLine(s1);

            //同步环
            int plp = -1, plpt = -1;
            // plp and plpt receive the loop index and the cell index of the worst synchronous
            // closure. Both stay −1 if nothing is chosen, and then no row matches.
            FindWorstSynLoop(ProcessMain, ref plp, ref plpt);
            // Loops are visited in SynchLoopList order and cells in CelList order, the same order
            // used for the counts. Every cell counted in section 1.2 therefore gets exactly one
            // row here.
            for (int i = 0; i < ProcessMain.SynchLoopList.Count; i++)
            {
                PostProcess.Loop SynchLoop = ProcessMain.SynchLoopList[i];
                // isok is set on both branches for every cell before it is printed, so a cell
                // never shows the previous cell's outcome.
                string isok = "";
                for (int j = 0; j < SynchLoop.CelList.Count; j++)
                {
                    if (SynchLoop.CelList[j].IsOK)
                    {
                        isok = Properties.Resources.strPassed;
                    }
                    else
                    {
                        isok = Properties.Resources.strFailed;
                    }
                    // plb starts empty for each cell, so at most one cell in the whole table
                    // carries the worst mark.
                    string plb = "";
                    // A row is marked worst only when both the loop index and the cell index
                    // match.
                    if (i == plp && j == plpt)
                    {
                        plb = Properties.Resources.strWorst;
                    }
                    // The loop length is estimated as mean baseline length × number of baselines.
                    // For example, 1200 m × 3 gives 3600 m. It is not a sum of the actual lengths.
                    double slength = SynchLoop.CelList[j].avgLength * SynchLoop.CelList[j].ThreeBSNames.Count;
                    // Cells are numbered from 1 after the loop name, for example "L1-2".
                    s1 = Tool.myPadCenter(SynchLoop.LoopName + "-" + (j + 1) + plb, 30) +
                                          Tool.myPadCenter(isok, 30) +
                                          Tool.myPadCenter(Unit.Convert("mm", SynchLoop.CelList[j].Wx).ToString(precision_mm), 15) +
                                          Tool.myPadCenter(Unit.Convert("mm", SynchLoop.CelList[j].Wy).ToString(precision_mm), 15) +
                                          Tool.myPadCenter(Unit.Convert("mm", SynchLoop.CelList[j].Wz).ToString(precision_mm), 15) +
                                          Tool.myPadCenter(Unit.Convert("mm", SynchLoop.CelList[j].Ws).ToString(precision_mm), 15) +
                                          Tool.myPadCenter(Unit.Convert("m", slength).ToString("f2"), 15) +
                                          Tool.myPadCenter(Unit.Convert("mm", SynchLoop.CelList[j].WxyzLimit).ToString(precision_mm), 15) +
                                          Tool.myPadCenter(Unit.Convert("mm", SynchLoop.CelList[j].WsLimit).ToString(precision_mm), 15) +
                                          Tool.myPadCenter((SynchLoop.CelList[j].Ws / slength * 1e6).ToString("f2"), 10);
                    // The last cell of the row just built is Ws / slength × 1e6, a
                    // parts-per-million figure. For example, Ws = 0.006 and slength = 3600 give
                    // about 1.67. If avgLength or the name count is zero, slength is zero and the
                    // floating-point division prints an infinity or NaN text instead of throwing.
                    sw.WriteLine(s1);

                    //基线结果
                    for (int bs = 0; bs < SynchLoop.CelList[j].ThreeBSNames.Count; bs++)
                    {
                        // The member count comes from ThreeBSNames.Count, so a cell with any
                        // number of names is listed in full, one detail row per name.
                        string strBaselineName = SynchLoop.CelList[j].ThreeBSNames[bs];
                        PostProcess.StaticLine line = (PostProcess.StaticLine)ProcessMain.GetBaseLine(strBaselineName);
                        if (line != null)
                        {
                            PostProcess.StaticSloveBaseResult lines = line.SolveResultManage.GetLastResult();
                            if (lines != null)
                            {
                                // Math.Round uses round-half-to-even by default. A ratio exactly
                                // halfway between two tenths therefore goes to the even digit,
                                // here and in section 3.2.
                                double ratio = 0;
                                if (lines is PostProcess.StaticSloveFixedResult)
                                    ratio = (lines as PostProcess.StaticSloveFixedResult).Ratio;
                                s1 = Tool.myPadCenter("", 30) +
                                           Tool.myPadCenter(strBaselineName, 30) +
                                           Tool.myPadCenter(Math.Round(ratio, 1).ToString(), 15) +
                                           Tool.myPadCenter(Math.Round(Unit.Convert("m", lines.Rms), 4).ToString(), 15) +
                                           Tool.myPadCenter(Math.Round(Unit.Convert("m", lines.DX), 4).ToString(), 15) +
                                           Tool.myPadCenter(Math.Round(Unit.Convert("m", lines.DY), 4).ToString(), 15) +
                                           Tool.myPadCenter(Math.Round(Unit.Convert("m", lines.DZ), 4).ToString(), 15) +
                                           Tool.myPadCenter(Math.Round(Unit.Convert("m", lines.Linelength), 4).ToString(), 15) +
                                           Tool.myPadCenter("", 15);
                                sw.WriteLine(s1);
                            }
                        }
                    }
                }
            }
            sw.WriteLine("");
            // Section 3.4 repeats the 3.3 layout for asynchronous loops, with its own worst-cell
            // search and the same per-cell detail rows.
            sw.WriteLine("3.4 " + Properties.Resources.strASyncBSCheck);
            s1 = Tool.myPadCenter(Properties.Resources.strName, 30) +
                            Tool.myPadCenter(Properties.Resources.strQualityChecks, 30) +
                            Tool.myPadCenter("WX" + Unit.GetLabel("(mm)"), 15) +
                            Tool.myPadCenter("WY" + Unit.GetLabel("(mm)"), 15) +
                            Tool.myPadCenter("WZ" + Unit.GetLabel("(mm)"), 15) +
                            Tool.myPadCenter("WS" + Unit.GetLabel("(mm)"), 15) +
                            Tool.myPadCenter(Properties.Resources.strLoopTotalLength + Unit.GetLabel("(m)"), 15) +
                            Tool.myPadCenter(Properties.Resources.strXYZTolerance + Unit.GetLabel("(mm)"), 15) +
                            Tool.myPadCenter(Properties.Resources.strSTolerance + Unit.GetLabel("(mm)"), 15) +
                            Tool.myPadCenter(Properties.Resources.strLoopRelativeError, 10);
            sw.WriteLine(s1);
            s1 = Tool.myPadCenter("", 30) +
                            Tool.myPadCenter(Properties.Resources.strBaselines, 15) +
                            Tool.myPadCenter("Ratio", 15) +
                            Tool.myPadCenter("RMS" + Unit.GetLabel("(m)"), 15) +
                            Tool.myPadCenter("DX" + Unit.GetLabel("(m)"), 15) +
                            Tool.myPadCenter("DY" + Unit.GetLabel("(m)"), 15) +
                            Tool.myPadCenter("DZ" + Unit.GetLabel("(m)"), 15) +
                            Tool.myPadCenter(Properties.Resources.strBslength + Unit.GetLabel("(m)"), 15) +
                            Tool.myPadCenter("", 15);
            sw.WriteLine(s1);
            //异步环
            plp = -1; plpt = -1;
            // plp and plpt are reset to −1 before the search. A leftover synchronous result
            // therefore cannot mark an asynchronous row when this search chooses nothing.
            FindWorstASynLoop(ProcessMain, ref plp, ref plpt);
            for (int i = 0; i < ProcessMain.AsynchLoopList.Count; i++)
            {
                PostProcess.Loop ASynchLoop = ProcessMain.AsynchLoopList[i];
                // isok is declared per loop but reassigned for every cell before use, so each row
                // reflects its own cell.
                string isok = "";
                // Here the length and the worst mark are worked out before the pass/fail text.
                // This order has no effect on the row, because all three are used only when the
                // line is built.
                for (int j = 0; j < ASynchLoop.CelList.Count; j++)
                {
                    string plb = "";
                    // Same length estimate and ppm ratio as the synchronous table. For example, a
                    // mean of 800 m × 4 baselines gives 3200 m.
                    double slength = ASynchLoop.CelList[j].avgLength * ASynchLoop.CelList[j].ThreeBSNames.Count;
                    if (i == plp && j == plpt)
                    {
                        plb = Properties.Resources.strWorst;
                    }
                    if (ASynchLoop.CelList[j].IsOK)
                    {
                        isok = Properties.Resources.strPassed;
                    }
                    else
                    {
                        isok = Properties.Resources.strFailed;
                    }
                    // Cell labels are the loop name plus a 1-based index, as in 3.3, so the first
                    // cell of a loop named A2 reads A2-1.
                    s1 = Tool.myPadCenter(ASynchLoop.LoopName + "-" + (j + 1) + plb, 30) +
                                          Tool.myPadCenter(isok, 30) +
                                          Tool.myPadCenter(Unit.Convert("mm", ASynchLoop.CelList[j].Wx).ToString(precision_mm), 15) +
                                          Tool.myPadCenter(Unit.Convert("mm", ASynchLoop.CelList[j].Wy).ToString(precision_mm), 15) +
                                          Tool.myPadCenter(Unit.Convert("mm", ASynchLoop.CelList[j].Wz).ToString(precision_mm), 15) +
                                          Tool.myPadCenter(Unit.Convert("mm", ASynchLoop.CelList[j].Ws).ToString(precision_mm), 15) +
                                          Tool.myPadCenter(Unit.Convert("m", slength).ToString("f2"), 15) +
                                          Tool.myPadCenter(Unit.Convert("mm", ASynchLoop.CelList[j].WxyzLimit).ToString(precision_mm), 15) +
                                          Tool.myPadCenter(Unit.Convert("mm", ASynchLoop.CelList[j].WsLimit).ToString(precision_mm), 15) +
                                          Tool.myPadCenter((ASynchLoop.CelList[j].Ws / slength * 1e6).ToString("f2"), 10);
                    // The parts-per-million cell uses the same formula as 3.3. For example, Ws =
                    // 0.0048 over 3200 m gives 1.50.
                    sw.WriteLine(s1);

                    //基线结果
                    for (int bs = 0; bs < ASynchLoop.CelList[j].ThreeBSNames.Count; bs++)
                    {
                        string strBaselineName = ASynchLoop.CelList[j].ThreeBSNames[bs];
                        PostProcess.StaticLine line = (PostProcess.StaticLine)ProcessMain.GetBaseLine(strBaselineName);
                        if (line != null)
                        {
                            // Member rows show only each baseline's last solution. A baseline that
                            // belongs to several cells or loops is repeated under each of them.
                            PostProcess.StaticSloveBaseResult lines = line.SolveResultManage.GetLastResult();
                            if (lines != null)
                            {
                                double ratio = 0;
                                if (lines is PostProcess.StaticSloveFixedResult)
                                    ratio = (lines as PostProcess.StaticSloveFixedResult).Ratio;
                                s1 = Tool.myPadCenter("", 30) +
                                           Tool.myPadCenter(strBaselineName, 30) +
                                           Tool.myPadCenter(Math.Round(ratio, 1).ToString(), 15) +
                                           Tool.myPadCenter(Math.Round(Unit.Convert("m", lines.Rms), 4).ToString(), 15) +
                                           Tool.myPadCenter(Math.Round(Unit.Convert("m", lines.DX), 4).ToString(), 15) +
                                           Tool.myPadCenter(Math.Round(Unit.Convert("m", lines.DY), 4).ToString(), 15) +
                                           Tool.myPadCenter(Math.Round(Unit.Convert("m", lines.DZ), 4).ToString(), 15) +
                                           Tool.myPadCenter(Math.Round(Unit.Convert("m", lines.Linelength), 4).ToString(), 15) +
                                           Tool.myPadCenter("", 15);
                                sw.WriteLine(s1);
                            }
                        }
                    }
                }
            }
            sw.WriteLine("");
            // The four adjustment sections share one layout: a statistics block, an input-baseline
            // table, a residual table, a point table and the weakest-item summary. The differences
            // between them are noted where they occur.
            sw.WriteLine("4 " + Properties.Resources.strAdjust);
            //自由网在WGS84坐标系下的网平差
            NetAdjust.AdjustFreeResult adjResultFree = AjustMain.AdjustResultMa.AdjustResultFree;
            sw.WriteLine("4.1 " + Properties.Resources.strFreeAdjustInWGS84);
            // The heading is written before the null test, so it appears even when no free
            // adjustment result exists.
            if (adjResultFree != null)
            {
                // The Find calls overwrite the shared worst-baseline and worst-point fields.
                // PrintWeakestBaselineAndPoint at the end of each section reads them, so the find
                // must stay in the same section as its print and must come before it.
                AdjustReportBuilder.FindWeakestBaseline(adjResultFree, ref worstLineName, ref worstLine_xStd, ref worstLine_yStd, ref worstLine_zStd, ref worstLine_Std, ref worstLine_Ralative);
                AdjustReportBuilder.FindWeakestPoint(adjResultFree, ref worstPtName, ref worstPt_xStd, ref worstPt_yStd, ref worstPt_zStd, ref worstPt_Std);

                // The baseline and point counts include entries that did not join the adjustment
                // or are not connected. Those still get a labelled row in the tables below.
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.strNumberofGPSBaselines, 60) + adjResultFree.Lines.Count);
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.strNumberofAdjustedPoints, 60) + adjResultFree.Points.Count);
                // The confidence multiple and the tau-test significance come from the one config
                // object. All four sections print the same values.
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.strConfidencelevel, 60) + adjcfg.BSStdLoef.ToString("f2") + "σ");
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.strSignificanceLevelforTauTest, 60) + adjcfg.SignificaceLevel.ToString("f2") + "%");
                // FCB, the chi-square value and its limits print with four decimals. The test
                // outcome comes from IsX2checkEligible and is not found here by comparing the
                // value with the limits.
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.strRatioofStandardErrorofUnitWeight, 60) + adjResultFree.FCB.ToString("f4"));
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.strx2TestValue, 60) + adjResultFree.X2CheckValue.ToString("f4"));
                // The chi-square acceptance range is printed as lower − upper from X2CheckLimit[0]
                // and [1].
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.strx2TestRange, 60) + adjResultFree.X2CheckLimit[0].ToString("f4") + "  -   " + adjResultFree.X2CheckLimit[1].ToString("f4"));
                // The pass/fail flag is printed with bool.ToString, not through GetBoolStr, so it
                // reads True or False in every language.
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.strx2TestResult, 60) + adjResultFree.IsX2checkEligible);
                sw.WriteLine("");

                sw.WriteLine("4.1.1 " + Properties.Resources.strBaselinesInput);
                // Cell widths are 25 for the name, 15 for Tau and 20 for every other column. The
                // row builder below must keep the same sequence, including the two appended
                // columns.
                s1 = Tool.myPadCenter(Properties.Resources.lbBaselineName, 25) +
                    Tool.myPadCenter("Tau", 15) +
                    Tool.myPadCenter("DX" + Unit.GetLabel("(m)"), 20) +
                    Tool.myPadCenter("DY" + Unit.GetLabel("(m)"), 20) +
                    Tool.myPadCenter("DZ" + Unit.GetLabel("(m)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_DX" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_DY" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_DZ" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + Unit.GetLabel("(mm)"), 20);
                    // The length and relative-error columns are appended only to this input table,
                    // not to the residual table.
                    s1 += Tool.myPadCenter(Properties.Resources.strBslength + Unit.GetLabel("(m)"), 20);
                    s1 += Tool.myPadCenter(Properties.Resources.lbRtvError, 20);
                sw.WriteLine(s1);
                for (int i = 0; i < adjResultFree.Lines.Count; i++)
                {
                    // s2 holds the padded name, so both branches start with the same 25-wide cell.
                    s2 = Tool.myPadCenter(adjResultFree.Lines[i].LineName, 25);
                    // Baselines left out of the adjustment get only their name and a "not joined"
                    // label, and no numeric columns.
                    if (!adjResultFree.Lines[i].IsJoinAdjust)
                        s1 = s2 + Properties.Resources.lbNotJoinAdjust;
                    else
                    {
                        // The baseline standard deviation combines the three components as
                        // sqrt(σx² + σy² + σz²). For example, 3, 4 and 12 mm give 13 mm.
                        double stdDist = Math.Sqrt(adjResultFree.Lines[i].DX_Adjusted_STD * adjResultFree.Lines[i].DX_Adjusted_STD + adjResultFree.Lines[i].DY_Adjusted_STD * adjResultFree.Lines[i].DY_Adjusted_STD + adjResultFree.Lines[i].DZ_Adjusted_STD * adjResultFree.Lines[i].DZ_Adjusted_STD);
                        // Tau is printed through GetBoolStr of IsTauEigible. Length uses the
                        // precision_m format, and the relative-error cell comes from GetRtvStr
                        // with RalativeError and the combined σ just computed.
                        s1 = s2 +
                    Tool.myPadCenter(GetBoolStr(adjResultFree.Lines[i].IsTauEigible), 15) +
                    Tool.myPadCenter(Unit.Convert("m", adjResultFree.Lines[i].DX_Adjusted).ToString("f4"), 20) +
                    Tool.myPadCenter(Unit.Convert("m", adjResultFree.Lines[i].DY_Adjusted).ToString("f4"), 20) +
                    Tool.myPadCenter(Unit.Convert("m", adjResultFree.Lines[i].DZ_Adjusted).ToString("f4"), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", adjResultFree.Lines[i].DX_Adjusted_STD).ToString(precision_mm), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", adjResultFree.Lines[i].DY_Adjusted_STD).ToString(precision_mm), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", adjResultFree.Lines[i].DZ_Adjusted_STD).ToString(precision_mm), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", stdDist).ToString(precision_mm), 20) +
                    Tool.myPadCenter(Unit.Convert("m", adjResultFree.Lines[i].AdjustedLineLength).ToString(precision_m), 20) +
                    Tool.myPadCenter(GetRtvStr(adjResultFree.Lines[i].RalativeError, stdDist), 20);
                    }
                    // A not-joined row has only the name and a label, so it is shorter than the
                    // header. That is the intended shape for excluded baselines.
                    sw.WriteLine(s1);
                }
                sw.WriteLine("");
                sw.WriteLine("4.1.2 " + Properties.Resources.lbBaselineResiduals);
                s1 = Tool.myPadCenter(Properties.Resources.lbBaselineName, 25) +
                    Tool.myPadCenter("Tau", 15) +
                    Tool.myPadCenter("VDX" + Unit.GetLabel("(m)"), 20) +
                    Tool.myPadCenter("VDY" + Unit.GetLabel("(m)"), 20) +
                    Tool.myPadCenter("VDZ" + Unit.GetLabel("(m)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_VDX" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_VDY" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_VDZ" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + Unit.GetLabel("(mm)"), 20);
                sw.WriteLine(s1);
                for (int i = 0; i < adjResultFree.Lines.Count; i++)
                {
                    s2 = Tool.myPadCenter(adjResultFree.Lines[i].LineName, 25);
                    if (!adjResultFree.Lines[i].IsJoinAdjust)
                        s1 = s2 + Properties.Resources.lbNotJoinAdjust;
                    else
                    {
                        // The same root-sum-square as above, applied to the residual standard
                        // deviations.
                        double stdDist = Math.Sqrt(adjResultFree.Lines[i].DX_VV_STD * adjResultFree.Lines[i].DX_VV_STD + adjResultFree.Lines[i].DY_VV_STD * adjResultFree.Lines[i].DY_VV_STD + adjResultFree.Lines[i].DZ_VV_STD * adjResultFree.Lines[i].DZ_VV_STD);
                        // Residuals are computed here as adjusted minus observed component. For
                        // example, 12.3456 adjusted and 12.3420 observed give 0.0036, before
                        // Unit.Convert with the "m" tag and four decimals.
                        s1 = s2 +
                    Tool.myPadCenter(GetBoolStr(adjResultFree.Lines[i].IsTauEigible), 15) +
                    Tool.myPadCenter(Unit.Convert("m", adjResultFree.Lines[i].DX_Adjusted - adjResultFree.Lines[i].DX).ToString("f4"), 20) +
                    Tool.myPadCenter(Unit.Convert("m", adjResultFree.Lines[i].DY_Adjusted - adjResultFree.Lines[i].DY).ToString("f4"), 20) +
                    Tool.myPadCenter(Unit.Convert("m", adjResultFree.Lines[i].DZ_Adjusted - adjResultFree.Lines[i].DZ).ToString("f4"), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", adjResultFree.Lines[i].DX_VV_STD).ToString(precision_mm), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", adjResultFree.Lines[i].DY_VV_STD).ToString(precision_mm), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", adjResultFree.Lines[i].DZ_VV_STD).ToString(precision_mm), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", stdDist).ToString(precision_mm), 20);
                    }
                    sw.WriteLine(s1);
                }

                sw.WriteLine("");
                sw.WriteLine("4.1.3 " + Properties.Resources.strResultOfFreeAdjustInWGS84);
                s1 = Tool.myPadCenter(Properties.Resources.lbStationName, 20) +
                    Tool.myPadCenter("B.", 20) +
                    Tool.myPadCenter("L.", 20) +
                    Tool.myPadCenter("H(" + Unit.GetLabel("mm") + ")", 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_B" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_L" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_H" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + Unit.GetLabel("(mm)"), 20);
                sw.WriteLine(s1);
                // Points are printed in adjResultFree.Points order, one line each, connected or
                // not.
                for (int i = 0; i < adjResultFree.Points.Count; i++)
                {
                    s2 = Tool.myPadCenter(adjResultFree.Points[i].PName, 20);
                    // Points not connected to the network get only their name and a label.
                    if (!adjResultFree.Points[i].isConnected)
                        s1 = s2 + Properties.Resources.lbNotConnected;
                    else
                    {
                        // ConvertToGeoPosition gives b, l and h for the adjusted WGS84 position. b
                        // and l go to Radian2DMS as text, and h is printed as a number with four
                        // decimals.
                        Position.GeoPosition geo = adjResultFree.Points[i].WGS84PosAjusted.ConvertToGeoPosition();
                        // The first argument 3 is passed for both values. The final flag is true
                        // for latitude and false for longitude.
                        string b = QUADATIA.CoordLib.Coord.Radian2DMS(3, geo.b, true, true);
                        string l = QUADATIA.CoordLib.Coord.Radian2DMS(3, geo.l, true, false);
                        // Point error is sqrt of the trace of Dxyh. For example, variances of 4, 9
                        // and 36 mm² give 7 mm.
                        double ptErr = Math.Sqrt(adjResultFree.Points[i].Dxyh[0, 0] + adjResultFree.Points[i].Dxyh[1, 1] + adjResultFree.Points[i].Dxyh[2, 2]);
                        s1 = s2 +
                    Tool.myPadCenter(b, 20) +
                    Tool.myPadCenter(l, 20) +
                    Tool.myPadCenter(Unit.Convert("m", geo.h).ToString("f4"), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", Math.Sqrt(adjResultFree.Points[i].Dxyh[0, 0])).ToString(precision_mm), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", Math.Sqrt(adjResultFree.Points[i].Dxyh[1, 1])).ToString(precision_mm), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", Math.Sqrt(adjResultFree.Points[i].Dxyh[2, 2])).ToString(precision_mm), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", ptErr).ToString(precision_mm), 20);
                    }
                    sw.WriteLine(s1);
                }
                // false selects the print variant used for the three 3D sections. Only the 2D
                // section passes true.
                PrintWeakestBaselineAndPoint(sw, false);
            }
            sw.WriteLine("");
            //带约束在WGS84坐标系下的网平差
            NetAdjust.AdjustWGS84ConstrantResult adjResultWgs84 = AjustMain.AdjustResultMa.AdjustResult84Cont;
            // Section 4.2 repeats the 4.1 layout for the constrained WGS84 result. Its Find calls
            // replace the shared worst-item values left by 4.1.
            sw.WriteLine("4.2 " + Properties.Resources.strConstrantAdjustInWGS84);
            if (adjResultWgs84 != null)
            {
                AdjustReportBuilder.FindWeakestBaseline(adjResultWgs84, ref worstLineName, ref worstLine_xStd, ref worstLine_yStd, ref worstLine_zStd, ref worstLine_Std, ref worstLine_Ralative);
                AdjustReportBuilder.FindWeakestPoint(adjResultWgs84, ref worstPtName, ref worstPt_xStd, ref worstPt_yStd, ref worstPt_zStd, ref worstPt_Std);
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.strNumberofGPSBaselines, 60) + adjResultWgs84.Lines.Count);
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.strNumberofAdjustedPoints, 60) + adjResultWgs84.Points.Count);
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.strConfidencelevel, 60) + adjcfg.BSStdLoef.ToString("f2") + "σ");
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.strSignificanceLevelforTauTest, 60) + adjcfg.SignificaceLevel.ToString("f2") + "%");
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.strRatioofStandardErrorofUnitWeight, 60) + adjResultWgs84.FCB.ToString("f4"));
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.strx2TestValue, 60) + adjResultWgs84.X2CheckValue.ToString("f4"));
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.strx2TestRange, 60) + adjResultWgs84.X2CheckLimit[0].ToString("f4") + "  -   " + adjResultWgs84.X2CheckLimit[1].ToString("f4"));
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.strx2TestResult, 60) + adjResultWgs84.IsX2checkEligible);
                sw.WriteLine("");

                // The input table keeps the 4.1.1 columns and widths unchanged, including the
                // length and relative-error columns.
                sw.WriteLine("4.2.1 " + Properties.Resources.strBaselinesInputforconstrantwgs84);
                s1 = Tool.myPadCenter(Properties.Resources.lbBaselineName, 25) +
                    Tool.myPadCenter("Tau", 15) +
                    Tool.myPadCenter("DX" + Unit.GetLabel("(m)"), 20) +
                    Tool.myPadCenter("DY" + Unit.GetLabel("(m)"), 20) +
                    Tool.myPadCenter("DZ" + Unit.GetLabel("(m)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_DX" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_DY" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_DZ" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + Unit.GetLabel("(mm)"), 20);
                    s1 += Tool.myPadCenter(Properties.Resources.strBslength + Unit.GetLabel("(m)"), 20);
                    s1 += Tool.myPadCenter(Properties.Resources.lbRtvError, 20);
                sw.WriteLine(s1);
                for (int i = 0; i < adjResultWgs84.Lines.Count; i++)
                {
                    s2 = Tool.myPadCenter(adjResultWgs84.Lines[i].LineName, 25);
                    if (!adjResultWgs84.Lines[i].IsJoinAdjust)
                        s1 = s2 + Properties.Resources.lbNotJoinAdjust;
                    else
                    {
                        double stdDist = Math.Sqrt(adjResultWgs84.Lines[i].DX_Adjusted_STD * adjResultWgs84.Lines[i].DX_Adjusted_STD + adjResultWgs84.Lines[i].DY_Adjusted_STD * adjResultWgs84.Lines[i].DY_Adjusted_STD + adjResultWgs84.Lines[i].DZ_Adjusted_STD * adjResultWgs84.Lines[i].DZ_Adjusted_STD);
                        s1 = s2 +
                    Tool.myPadCenter(GetBoolStr(adjResultWgs84.Lines[i].IsTauEigible), 15) +
                    Tool.myPadCenter(Unit.Convert("m", adjResultWgs84.Lines[i].DX_Adjusted).ToString("f4"), 20) +
                    Tool.myPadCenter(Unit.Convert("m", adjResultWgs84.Lines[i].DY_Adjusted).ToString("f4"), 20) +
                    Tool.myPadCenter(Unit.Convert("m", adjResultWgs84.Lines[i].DZ_Adjusted).ToString("f4"), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", adjResultWgs84.Lines[i].DX_Adjusted_STD).ToString(precision_mm), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", adjResultWgs84.Lines[i].DY_Adjusted_STD).ToString(precision_mm), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", adjResultWgs84.Lines[i].DZ_Adjusted_STD).ToString(precision_mm), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", stdDist).ToString(precision_mm), 20) +
                    Tool.myPadCenter(Unit.Convert("m", adjResultWgs84.Lines[i].AdjustedLineLength).ToString(precision_m), 20) +
                    Tool.myPadCenter(GetRtvStr(adjResultWgs84.Lines[i].RalativeError, stdDist), 20);
                    }
                    sw.WriteLine(s1);
                }
                sw.WriteLine("");
                sw.WriteLine("4.2.2 " + Properties.Resources.lbBaselineResiduals);
                // This residual header has three extra dVD columns, eleven cells in all. The row
                // builder below adds the three matching values in the same order.
                s1 = Tool.myPadCenter(Properties.Resources.lbBaselineName, 25) +
                    Tool.myPadCenter("Tau", 15) +
                    Tool.myPadCenter("VDX" + Unit.GetLabel("(m)"), 20) +
                    Tool.myPadCenter("VDY" + Unit.GetLabel("(m)"), 20) +
                    Tool.myPadCenter("VDZ" + Unit.GetLabel("(m)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_VDX" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_VDY" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_VDZ" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter("dVDX" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter("dVDY" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter("dVDZ" + Unit.GetLabel("(mm)"), 20);
                sw.WriteLine(s1);
                for (int i = 0; i < adjResultWgs84.Lines.Count; i++)
                {
                    s2 = Tool.myPadCenter(adjResultWgs84.Lines[i].LineName, 25);
                    if (!adjResultWgs84.Lines[i].IsJoinAdjust)
                        s1 = s2 + Properties.Resources.lbNotJoinAdjust;
                    else
                    {
                        // Constrained sections add the dVd columns after the residual standard
                        // deviations. The free network table has no such columns.
                        s1 = s2 +
                    Tool.myPadCenter(GetBoolStr(adjResultWgs84.Lines[i].IsTauEigible), 15) +
                    Tool.myPadCenter(Unit.Convert("m", adjResultWgs84.Lines[i].DX_Adjusted - adjResultWgs84.Lines[i].DX).ToString("f4"), 20) +
                    Tool.myPadCenter(Unit.Convert("m", adjResultWgs84.Lines[i].DY_Adjusted - adjResultWgs84.Lines[i].DY).ToString("f4"), 20) +
                    Tool.myPadCenter(Unit.Convert("m", adjResultWgs84.Lines[i].DZ_Adjusted - adjResultWgs84.Lines[i].DZ).ToString("f4"), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", adjResultWgs84.Lines[i].DX_VV_STD).ToString(precision_mm), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", adjResultWgs84.Lines[i].DY_VV_STD).ToString(precision_mm), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", adjResultWgs84.Lines[i].DZ_VV_STD).ToString(precision_mm), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", adjResultWgs84.Lines[i].dVdX).ToString(precision_mm), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", adjResultWgs84.Lines[i].dVdY).ToString(precision_mm), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", adjResultWgs84.Lines[i].dVdZ).ToString(precision_mm), 20);
                    }
                    sw.WriteLine(s1);
                }
                sw.WriteLine("");
                sw.WriteLine("4.2.3 " + Properties.Resources.strResultOfConstrantAdjustInWGS84);
                // Unlike 4.1.3, this table has no total standard deviation column, so the header
                // and the rows both stop after σH.
                s1 = Tool.myPadCenter(Properties.Resources.lbStationName, 20) +
                    Tool.myPadCenter("B", 20) +
                    Tool.myPadCenter("L", 20) +
                    Tool.myPadCenter("H" + Unit.GetLabel("(m)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_B" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_L" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_H" + Unit.GetLabel("(mm)"), 20);
                sw.WriteLine(s1);
                for (int i = 0; i < adjResultWgs84.Points.Count; i++)
                {
                    s2 = Tool.myPadCenter(adjResultWgs84.Points[i].PName, 20);
                    if (!adjResultWgs84.Points[i].isConnected)
                        s1 = s2 + Properties.Resources.lbNotConnected;
                    else
                    {
                        // Latitude and longitude are formatted with the same Radian2DMS arguments
                        // as in 4.1.3.
                        Position.GeoPosition geo = adjResultWgs84.Points[i].WGS84PosAjusted.ConvertToGeoPosition();
                        string b = QUADATIA.CoordLib.Coord.Radian2DMS(3, geo.b, true, true);
                        string l = QUADATIA.CoordLib.Coord.Radian2DMS(3, geo.l, true, false);
                        s1 = s2 +
                    Tool.myPadCenter(b, 20) +
                    Tool.myPadCenter(l, 20) +
                    Tool.myPadCenter(Unit.Convert("m", geo.h).ToString("f4"), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", Math.Sqrt(adjResultWgs84.Points[i].Dxyh[0, 0])).ToString(precision_mm), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", Math.Sqrt(adjResultWgs84.Points[i].Dxyh[1, 1])).ToString(precision_mm), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", Math.Sqrt(adjResultWgs84.Points[i].Dxyh[2, 2])).ToString(precision_mm), 20);
                    }
                    sw.WriteLine(s1);
                }
                PrintWeakestBaselineAndPoint(sw, false);
            }
            sw.WriteLine("");
            //带约束的三维平面网平差
            NetAdjust.AdjustLocalConstrantResult adjResultLocalCont = AjustMain.AdjustResultMa.AdjustResultLocalCont;
            // Section 4.3 prints the local 3D constrained result, with N, E and U coordinates in
            // place of geographic ones.
            sw.WriteLine("4.3 " + Properties.Resources.str3DConstrantAdjustInLocal);
            if (adjResultLocalCont != null)
            {
                AdjustReportBuilder.FindWeakestBaseline(adjResultLocalCont, ref worstLineName, ref worstLine_xStd, ref worstLine_yStd, ref worstLine_zStd, ref worstLine_Std, ref worstLine_Ralative);
                AdjustReportBuilder.FindWeakestPoint(adjResultLocalCont, ref worstPtName, ref worstPt_xStd, ref worstPt_yStd, ref worstPt_zStd, ref worstPt_Std);
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.strNumberofGPSBaselines, 60) + adjResultLocalCont.Lines.Count);
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.strNumberofAdjustedPoints, 60) + adjResultLocalCont.Points.Count);
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.strConfidencelevel, 60) + adjcfg.BSStdLoef.ToString("f2") + "σ");
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.strSignificanceLevelforTauTest, 60) + adjcfg.SignificaceLevel.ToString("f2") + "%");
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.strRatioofStandardErrorofUnitWeight, 60) + adjResultLocalCont.FCB.ToString("f4"));
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.strx2TestValue, 60) + adjResultLocalCont.X2CheckValue.ToString("f4"));
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.strx2TestRange, 60) + adjResultLocalCont.X2CheckLimit[0].ToString("f4") + "  -   " + adjResultLocalCont.X2CheckLimit[1].ToString("f4"));
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.strx2TestResult, 60) + adjResultLocalCont.IsX2checkEligible);
                // The outer check already ensures the result is non-null. The seven parameters are
                // printed only when isCalcuedSevenParm is set.
                if (adjResultLocalCont != null)
                {
                    NetAdjust.AdjustLocalConstrantResult result = (NetAdjust.AdjustLocalConstrantResult)adjResultLocalCont;
                    if (result.isCalcuedSevenParm)
                    {
                        sw.WriteLine(Tool.myPadLeft(Properties.Resources.str3dherlmertpara, 60));
                        // newDatumPar.SPs.GetString supplies the whole seven-parameter text,
                        // written as its own line or lines after the caption.
                        sw.WriteLine(result.newDatumPar.SPs.GetString());
                    }
                }
                sw.WriteLine("");

                sw.WriteLine("4.3.1 " + Properties.Resources.strBaselinesInputfor3dconstrantlocal);
                s1 = Tool.myPadCenter(Properties.Resources.lbBaselineName, 25) +
                    Tool.myPadCenter("Tau", 15) +
                    Tool.myPadCenter("DX" + Unit.GetLabel("(m)"), 20) +
                    Tool.myPadCenter("DY" + Unit.GetLabel("(m)"), 20) +
                    Tool.myPadCenter("DZ" + Unit.GetLabel("(m)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_DX" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_DY" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_DZ" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + Unit.GetLabel("(mm)"), 20);
                    s1 += Tool.myPadCenter(Properties.Resources.strBslength + Unit.GetLabel("(m)"), 20);
                    s1 += Tool.myPadCenter(Properties.Resources.lbRtvError, 20);
                sw.WriteLine(s1);
                for (int i = 0; i < adjResultLocalCont.Lines.Count; i++)
                {
                    s2 = Tool.myPadCenter(adjResultLocalCont.Lines[i].LineName, 25);
                    if (!adjResultLocalCont.Lines[i].IsJoinAdjust)
                        s1 = s2 + Properties.Resources.lbNotJoinAdjust;
                    else
                    {
                        double stdDist = Math.Sqrt(adjResultLocalCont.Lines[i].DX_Adjusted_STD * adjResultLocalCont.Lines[i].DX_Adjusted_STD + adjResultLocalCont.Lines[i].DY_Adjusted_STD * adjResultLocalCont.Lines[i].DY_Adjusted_STD + adjResultLocalCont.Lines[i].DZ_Adjusted_STD * adjResultLocalCont.Lines[i].DZ_Adjusted_STD);
                        s1 = s2 +
                    Tool.myPadCenter(GetBoolStr(adjResultLocalCont.Lines[i].IsTauEigible), 15) +
                    Tool.myPadCenter(Unit.Convert("m", adjResultLocalCont.Lines[i].DX_Adjusted).ToString("f4"), 20) +
                    Tool.myPadCenter(Unit.Convert("m", adjResultLocalCont.Lines[i].DY_Adjusted).ToString("f4"), 20) +
                    Tool.myPadCenter(Unit.Convert("m", adjResultLocalCont.Lines[i].DZ_Adjusted).ToString("f4"), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", adjResultLocalCont.Lines[i].DX_Adjusted_STD).ToString(precision_mm), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", adjResultLocalCont.Lines[i].DY_Adjusted_STD).ToString(precision_mm), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", adjResultLocalCont.Lines[i].DZ_Adjusted_STD).ToString(precision_mm), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", stdDist).ToString(precision_mm), 20) +
                    Tool.myPadCenter(Unit.Convert("m", adjResultLocalCont.Lines[i].AdjustedLineLength).ToString(precision_m), 20) +
                    Tool.myPadCenter(GetRtvStr(adjResultLocalCont.Lines[i].RalativeError, stdDist), 20);
                    }
                    sw.WriteLine(s1);
                }
                sw.WriteLine("");
                sw.WriteLine("4.3.2 " + Properties.Resources.lbBaselineResiduals);
                // The residual table copies the 4.2.2 layout, including the three dVD columns.
                s1 = Tool.myPadCenter(Properties.Resources.lbBaselineName, 25) +
                    Tool.myPadCenter("Tau", 15) +
                    Tool.myPadCenter("VDX" + Unit.GetLabel("(m)"), 20) +
                    Tool.myPadCenter("VDY" + Unit.GetLabel("(m)"), 20) +
                    Tool.myPadCenter("VDZ" + Unit.GetLabel("(m)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_VDX" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_VDY" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_VDZ" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter("dVDX" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter("dVDY" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter("dVDZ" + Unit.GetLabel("(mm)"), 20);
                sw.WriteLine(s1);
                for (int i = 0; i < adjResultLocalCont.Lines.Count; i++)
                {
                    s2 = Tool.myPadCenter(adjResultLocalCont.Lines[i].LineName, 25);
                    if (!adjResultLocalCont.Lines[i].IsJoinAdjust)
                        s1 = s2 + Properties.Resources.lbNotJoinAdjust;
                    else
                    {
                        s1 = s2 +
                    Tool.myPadCenter(GetBoolStr(adjResultLocalCont.Lines[i].IsTauEigible), 15) +
                    Tool.myPadCenter(Unit.Convert("m", adjResultLocalCont.Lines[i].DX_Adjusted - adjResultLocalCont.Lines[i].DX).ToString("f4"), 20) +
                    Tool.myPadCenter(Unit.Convert("m", adjResultLocalCont.Lines[i].DY_Adjusted - adjResultLocalCont.Lines[i].DY).ToString("f4"), 20) +
                    Tool.myPadCenter(Unit.Convert("m", adjResultLocalCont.Lines[i].DZ_Adjusted - adjResultLocalCont.Lines[i].DZ).ToString("f4"), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", adjResultLocalCont.Lines[i].DX_VV_STD).ToString(precision_mm), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", adjResultLocalCont.Lines[i].DY_VV_STD).ToString(precision_mm), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", adjResultLocalCont.Lines[i].DZ_VV_STD).ToString(precision_mm), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", adjResultLocalCont.Lines[i].dVdX).ToString(precision_mm), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", adjResultLocalCont.Lines[i].dVdY).ToString(precision_mm), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", adjResultLocalCont.Lines[i].dVdZ).ToString(precision_mm), 20);
                    }
                    sw.WriteLine(s1);
                }
                sw.WriteLine("");
                sw.WriteLine("4.3.3 " + Properties.Resources.strResultOf3DConstrantAdjustInLocal);
                // The point table uses N, E and U in metres. The last caption joins strPtError
                // with strStdDev.
                s1 = Tool.myPadCenter(Properties.Resources.lbStationName, 20) +
                    Tool.myPadCenter("N" + Unit.GetLabel("(m)"), 20) +
                    Tool.myPadCenter("E" + Unit.GetLabel("(m)"), 20) +
                    Tool.myPadCenter("U" + Unit.GetLabel("(m)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_N" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_E" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_U" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strPtError + Properties.Resources.strStdDev + Unit.GetLabel("(mm)"), 20);
                sw.WriteLine(s1);
                for (int i = 0; i < adjResultLocalCont.Points.Count; i++)
                {
                    s2 = Tool.myPadCenter(adjResultLocalCont.Points[i].PName, 20);
                    if (!adjResultLocalCont.Points[i].isConnected)
                        s1 = s2 + Properties.Resources.lbNotConnected;
                    else
                    {
                        // Local coordinates are printed as N, E, U. The last column is sqrt of the
                        // full 3×3 trace, so height error is included.
                        s1 = s2 +
                    Tool.myPadCenter(Unit.Convert("m", adjResultLocalCont.Points[i].LocalPosAjusted.n).ToString("f4"), 20) +
                    Tool.myPadCenter(Unit.Convert("m", adjResultLocalCont.Points[i].LocalPosAjusted.e).ToString("f4"), 20) +
                    Tool.myPadCenter(Unit.Convert("m", adjResultLocalCont.Points[i].LocalPosAjusted.u).ToString("f4"), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", Math.Sqrt(adjResultLocalCont.Points[i].Dxyh[0, 0])).ToString(precision_mm), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", Math.Sqrt(adjResultLocalCont.Points[i].Dxyh[1, 1])).ToString(precision_mm), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", Math.Sqrt(adjResultLocalCont.Points[i].Dxyh[2, 2])).ToString(precision_mm), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", Math.Sqrt(adjResultLocalCont.Points[i].Dxyh[0, 0] + adjResultLocalCont.Points[i].Dxyh[1, 1] + adjResultLocalCont.Points[i].Dxyh[2, 2])).ToString(precision_mm), 20);
                    }
                    sw.WriteLine(s1);
                }
                PrintWeakestBaselineAndPoint(sw, false);
            }
            sw.WriteLine("");
            // Unlike the other three sections, the heading comes before the result is fetched. The
            // output is the same either way, because the fetch writes nothing.
            sw.WriteLine("4.4 " + Properties.Resources.str2DConstrantAdjustInLocal);
            //带约束的二维平面网平差
            NetAdjust.Adjust2DResult adjResult2D = AjustMain.AdjustResultMa.AdjustResult2D;
            if (adjResult2D != null)
            {
                AdjustReportBuilder.FindWeakestBaseline(adjResult2D, ref worstLineName, ref worstLine_xStd, ref worstLine_yStd, ref worstLine_zStd, ref worstLine_Std, ref worstLine_Ralative);
                AdjustReportBuilder.FindWeakestPoint(adjResult2D, ref worstPtName, ref worstPt_xStd, ref worstPt_yStd, ref worstPt_zStd, ref worstPt_Std);
                // The 2D result keeps its baselines in Ajust2DLines and counts points through
                // UsedPoints. The point table below iterates Points instead.
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.strNumberofGPSBaselines, 60) + adjResult2D.Ajust2DLines.Count);
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.strNumberofAdjustedPoints, 60) + adjResult2D.UsedPoints.Count);
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.strConfidencelevel, 60) + adjcfg.BSStdLoef.ToString("f2") + "σ");
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.strSignificanceLevelforTauTest, 60) + adjcfg.SignificaceLevel.ToString("f2") + "%");
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.strRatioofStandardErrorofUnitWeight, 60) + adjResult2D.FCB.ToString("f4"));
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.strx2TestValue, 60) + adjResult2D.X2CheckValue.ToString("f4"));
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.strx2TestRange, 60) + adjResult2D.X2CheckLimit[0].ToString("f4") + "  -   " + adjResult2D.X2CheckLimit[1].ToString("f4"));
                sw.WriteLine(Tool.myPadLeft(Properties.Resources.strx2TestResult, 60) + adjResult2D.IsX2checkEligible);


                // This is always true inside the enclosing block. The planar (FPs) and
                // height-fitting (HPs) parameters are printed every time for the 2D result.
                if (adjResult2D != null)
                {
                    NetAdjust.Adjust2DResult adj2Dresult = (NetAdjust.Adjust2DResult)adjResult2D;
                    sw.WriteLine(Tool.myPadLeft(Properties.Resources.str2dherlmertpara, 60));
                    // FPs and HPs are each printed as one GetString block after their own
                    // captions.
                    sw.WriteLine(adj2Dresult.newDatumPar.FPs.GetString());
                    sw.WriteLine(Tool.myPadLeft(Properties.Resources.strHeightFittingParameter, 60));
                    sw.WriteLine(adj2Dresult.newDatumPar.HPs.GetString());
                }
                sw.WriteLine("");
                sw.WriteLine("4.4.1 " + Properties.Resources.strBaselinesInputfor2dconstrantlocal);
                // The 2D input table has only N and E components: seven fixed cells plus length
                // and relative error, nine in all.
                s1 = Tool.myPadCenter(Properties.Resources.lbBaselineName, 25) +
                    Tool.myPadCenter("Tau", 15) +
                    Tool.myPadCenter("DN" + Unit.GetLabel("(m)"), 20) +
                    Tool.myPadCenter("DE" + Unit.GetLabel("(m)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_DN" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_DE" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + Unit.GetLabel("(mm)"), 20);
                    s1 += Tool.myPadCenter(Properties.Resources.strBslength + Unit.GetLabel("(m)"), 20);
                    s1 += Tool.myPadCenter(Properties.Resources.lbRtvError, 20);
                sw.WriteLine(s1);
                for (int i = 0; i < adjResult2D.Ajust2DLines.Count; i++)
                {
                    s2 = Tool.myPadCenter(adjResult2D.Ajust2DLines[i].LineName, 25);
                    if (!adjResult2D.Ajust2DLines[i].IsJoinAdjust)
                        s1 = s2 + Properties.Resources.lbNotJoinAdjust;
                    else
                    {
                        // Planar standard deviation = sqrt(σN² + σE²). For example, 6 and 8 mm
                        // give 10 mm.
                        double stdDist = Math.Sqrt(adjResult2D.Ajust2DLines[i].Dx_Adjusted_STD * adjResult2D.Ajust2DLines[i].Dx_Adjusted_STD + adjResult2D.Ajust2DLines[i].Dy_Adjusted_STD * adjResult2D.Ajust2DLines[i].Dy_Adjusted_STD);
                        s1 = s2 +
                    Tool.myPadCenter(GetBoolStr(adjResult2D.Ajust2DLines[i].IsTauEigible), 15) +
                    Tool.myPadCenter(Unit.Convert("m", adjResult2D.Ajust2DLines[i].Dx_Adjusted).ToString("f4"), 20) +
                    Tool.myPadCenter(Unit.Convert("m", adjResult2D.Ajust2DLines[i].Dy_Adjusted).ToString("f4"), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", adjResult2D.Ajust2DLines[i].Dx_Adjusted_STD).ToString(precision_mm), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", adjResult2D.Ajust2DLines[i].Dy_Adjusted_STD).ToString(precision_mm), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", stdDist).ToString(precision_mm), 20) +
                    Tool.myPadCenter(Unit.Convert("m", adjResult2D.Ajust2DLines[i].AdjustedLineLength).ToString(precision_m), 20) +
                    Tool.myPadCenter(GetRtvStr(adjResult2D.Ajust2DLines[i].RalativeError, stdDist), 20);
                    }
                    sw.WriteLine(s1);
                }
                sw.WriteLine("");
                sw.WriteLine("4.4.2 " + Properties.Resources.lbBaselineResiduals);
                s1 = Tool.myPadCenter(Properties.Resources.lbBaselineName, 25) +
                    Tool.myPadCenter("Tau", 15) +
                    Tool.myPadCenter("VDN" + Unit.GetLabel("(m)"), 20) +
                    Tool.myPadCenter("VDE" + Unit.GetLabel("(m)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_VDN" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_VDE" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter("dVDN" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter("dVDE" + Unit.GetLabel("(mm)"), 20);
                sw.WriteLine(s1);
                for (int i = 0; i < adjResult2D.Ajust2DLines.Count; i++)
                {
                    s2 = Tool.myPadCenter(adjResult2D.Ajust2DLines[i].LineName, 25);
                    if (!adjResult2D.Ajust2DLines[i].IsJoinAdjust)
                        s1 = s2 + Properties.Resources.lbNotJoinAdjust;
                    else
                    {
                        // Residuals are Dx_Adjusted − Dx and Dy_Adjusted − Dy, printed under the
                        // DN and DE headers. The table has no combined σ column, so rows and
                        // header both have eight cells.
                        s1 = s2 +
                    Tool.myPadCenter(GetBoolStr(adjResult2D.Ajust2DLines[i].IsTauEigible), 15) +
                    Tool.myPadCenter(Unit.Convert("m", adjResult2D.Ajust2DLines[i].Dx_Adjusted - adjResult2D.Ajust2DLines[i].Dx).ToString("f4"), 20) +
                    Tool.myPadCenter(Unit.Convert("m", adjResult2D.Ajust2DLines[i].Dy_Adjusted - adjResult2D.Ajust2DLines[i].Dy).ToString("f4"), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", adjResult2D.Ajust2DLines[i].Dx_VV_STD).ToString(precision_mm), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", adjResult2D.Ajust2DLines[i].Dy_VV_STD).ToString(precision_mm), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", adjResult2D.Ajust2DLines[i].dVdN).ToString(precision_mm), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", adjResult2D.Ajust2DLines[i].dVdE).ToString(precision_mm), 20);
                    }
                    sw.WriteLine(s1);
                }
                sw.WriteLine("");
                sw.WriteLine("4.4.3 " + Properties.Resources.strResultOf2DConstrantAdjustInLocal);
                // The header lists U and σU for the 2D result. The rows fill them from
                // LocalPosAjusted.u and Dxyh[2,2].
                s1 = Tool.myPadCenter(Properties.Resources.lbStationName, 20) +
                    Tool.myPadCenter("N" + Unit.GetLabel("(m)"), 20) +
                    Tool.myPadCenter("E" + Unit.GetLabel("(m)"), 20) +
                    Tool.myPadCenter("U" + Unit.GetLabel("(m)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_N" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_E" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_U" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strPtError + Properties.Resources.strStdDev + Unit.GetLabel("(mm)"), 20);
                // Model 4 adds three scale columns to the header. The rows use the same test, so
                // header and data stay aligned, and both must change together.
                if (PJMethod == 4)
                {
                    s1 += Tool.myPadCenter(Properties.Resources.strScale, 20);
                    s1 += Tool.myPadCenter(Properties.Resources.strEleScaleFactor, 20);
                    s1 += Tool.myPadCenter(Properties.Resources.strCombineScaleFactor, 20);
                }
                sw.WriteLine(s1);
                for (int i = 0; i < adjResult2D.Points.Count; i++)
                {
                    s2 = Tool.myPadCenter(adjResult2D.Points[i].PName, 20);
                    if (!adjResult2D.Points[i].isConnected)
                        s1 = s2 + Properties.Resources.lbNotConnected;
                    else
                    {
                        // The point error here is sqrt(Dxyh[0,0] + Dxyh[1,1]) and leaves out the
                        // height variance, unlike 4.3.3. For example, variances of 9 and 16 give
                        // 5.
                        s1 = s2 +
                    Tool.myPadCenter(Unit.Convert("m", adjResult2D.Points[i].LocalPosAjusted.n).ToString("f4"), 20) +
                    Tool.myPadCenter(Unit.Convert("m", adjResult2D.Points[i].LocalPosAjusted.e).ToString("f4"), 20) +
                    Tool.myPadCenter(Unit.Convert("m", adjResult2D.Points[i].LocalPosAjusted.u).ToString("f4"), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", Math.Sqrt(adjResult2D.Points[i].Dxyh[0, 0])).ToString(precision_mm), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", Math.Sqrt(adjResult2D.Points[i].Dxyh[1, 1])).ToString(precision_mm), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", Math.Sqrt(adjResult2D.Points[i].Dxyh[2, 2])).ToString(precision_mm), 20) +
                    Tool.myPadCenter(Unit.Convert("mm", Math.Sqrt(adjResult2D.Points[i].Dxyh[0, 0] + adjResult2D.Points[i].Dxyh[1, 1])).ToString(precision_mm), 20);
                        if (PJMethod == 4)
                        {
                            // The grid scale factor is computed from the point's WGS84 geographic
                            // position, the second eccentricity squared and the central meridian
                            // derived at the top.
                            double scaleFactor = GPSData.Constant.GetUTMSacleFactor(adjResult2D.Points[i].WGS84GeoPos, e2, L0);
                            // GetUTMEleFactor receives only the geographic position, so any height
                            // it uses must come from WGS84GeoPos.
                            double eleFactor = GPSData.Constant.GetUTMEleFactor(adjResult2D.Points[i].WGS84GeoPos);
                            // Combined factor = grid scale × elevation factor. For example, 0.9996
                            // × 0.99995 ≈ 0.99955002. Ten decimals are printed for each.
                            double comfactor = scaleFactor * eleFactor;
                            // The f10 format prints ten decimals, so a factor of 0.9996 prints as
                            // 0.9996000000.
                            s1 += Tool.myPadCenter(scaleFactor.ToString("f10"), 20);
                            s1 += Tool.myPadCenter(eleFactor.ToString("f10"), 20);
                            s1 += Tool.myPadCenter(comfactor.ToString("f10"), 20);

                        }
                    }
                    // Each point row ends here. Unconnected points get no scale columns, so their
                    // rows stay shorter than the header even when the projection model is 4.
                    sw.WriteLine(s1);
                }
                // true selects the 2D variant of the weakest baseline and point summary.
                PrintWeakestBaselineAndPoint(sw, true);
            }
            // Closing flushes the buffered text to disk. If an earlier line throws, this line is
            // not reached.
            sw.Close();
        }
        #endregion
    }
}
