/*
 * Builds a Word report of a baseline-processing and network-adjustment project in a single static
 * method, writing a numbered contents list first and then the body sections in the same order. The
 * class-level flags decide which sections appear, and in the adjustment part so does whether each
 * adjustment result is non-null. Data comes from the PostProjectDoc argument and the NetAdjustMain
 * argument. Progress and cancellation go through the shared Document.ProcessMain, whose
 * KeepDataProcess is checked between sections. Each table is sized by InsertTable before any cell
 * is written, then filled through 1-based row and column indexes, then autofitted. The adjustment
 * sections share class-level weakest-item fields, so each one fills them with FindWeakestBaseline
 * and FindWeakestPoint and prints them with PrintWeakestBaselineAndPoint before the next section
 * searches.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using QUADATIACore = MELROTOR;
using QUADATIA.CoordLib;
using PostProcess;
using NetAdjust;
using Graphic;

namespace MELROTOR
{
    /// <summary>
    /// 工程报告生成类
    /// </summary>
    public partial class ProjectReportBuilder : iBuilder
    {

        /// <summary>
        /// 输出 Word 工程报告
        /// </summary>
        public static void OutPutWordReport(string Title, PostProcess.PostProjectDoc ProcessMain, NetAdjust.NetAdjustMain AjustMain, string outputPath, NetAdjust.NetAdjustConfig adjcfg)
        {
            // Projection model is read once. The value 4 switches the 2D adjusted-point table from
            // 8 to 11 columns, adding three scale-factor columns.
            int ProjMode = ProcessMain.ProInfo.myDatumPar.ProjModel;
            // The local ellipsoid is picked from the pEllipser table of the template parameters by
            // the LocalEllips index. The same lookup is repeated for the coordinate-setting lines,
            // so both places read one entry. An index outside the table throws here, before Word
            // is started, so the user sees no Office prompt in that case.
            double localA = ProcessMain.ProInfo.myTempPar.pEllipser[ProcessMain.ProInfo.myDatumPar.LocalEllips].A;
            // F is used below only as a divisor in double arithmetic. A zero F therefore throws
            // nothing here: localB becomes negative infinity and localE becomes NaN, and both
            // reach the ProjMode 4 scale columns unchanged.
            double localF = ProcessMain.ProInfo.myTempPar.pEllipser[ProcessMain.ProInfo.myDatumPar.LocalEllips].F;
            // Semi-minor axis from the major axis and inverse flattening, b = a·(1 − 1/f). For
            // example, a = 6378137 and f = 298.257223563 give b ≈ 6356752.314 m. F must be an
            // inverse flattening; a plain flattening here would make b negative.
            double localB = localA * (1 - 1 / localF);
            // This is the second eccentricity squared, (a² − b²)/b², not the first (a² − b²)/a².
            // With the numbers above it is ≈ 0.0067395. It feeds only the UTM scale factor in the
            // 2D point table, so a change here shows up only in the ProjMode 4 columns.
            double localE = (localA * localA - localB * localB) / (localB * localB);
            // Central meridian of the projection. It is passed with localE to the UTM point scale
            // factor.
            double v0 = ProcessMain.ProInfo.myDatumPar.PPs.Lo;
            // Total number of progress steps. This method posts steps 1 to 7 only, so the bar
            // stops one short of this total. Whatever runs after the save has to post the last
            // step.
            int jsz = 8; //进度条

            // A failure to start Word is the only failure handled up front. The user gets a prompt
            // and nothing is written or saved.
            var wordObj = new WordReportBuilder();
            // Only the start-up call is inside this try. No other step of the method is wrapped as
            // a whole, so a later exception goes straight to the caller, with Word already open
            // and the report not saved.
            try
            {
                // CreateWord has to come before every other wordObj call. Every header, line,
                // table and the final save act on the document it opens, and no other call in this
                // method creates one.
                wordObj.CreateWord();
            }
            catch
            {
                // The catch takes no exception variable, so the user sees only the resource text
                // strPromptOffice and never the reason the start failed.
                System.Windows.Forms.MessageBox.Show(Properties.Resources.strPromptOffice);
                // Returning here comes before the first PostStepMsg call, so the progress display
                // gets no step for this run.
                return;
            }
            // Header first, then title, then the contents list. The body below repeats the same
            // numbering, so the contents list must be written before the body counters are reset.
            wordObj.AddHeader(Properties.Resources.strProjectReport);

            // The second argument names the Word style to apply. This method uses the level 1
            // style for the report title, level 2 for sections, level 3 for subsections and level
            // 4 for the table captions inside the adjustment subsections.
            wordObj.WriteTitleLine(Title, "标题 1");
            // The contents caption uses the same level 2 style as the body section headings. The
            // entries under it are plain lines with no styles and no page numbers.
            wordObj.WriteTitleLine(Properties.Resources.lbContent, "标题 2");   // "目录"

            // The section counter for the contents list. Each section increments it under exactly
            // the same flag the body uses further down. If a condition changes in one place but
            // not the other, the contents numbers stop matching the headings.
            int nii = 0;
            // This flag is tested first, so when it is set the project-information section is
            // always number 1 in both the contents list and the body.
            if (isOutputProjectPro)
            {
                // nii starts at 0, so whichever flag is tested first and is on gives its section
                // the number 1. Later sections number on from there, leaving no gaps for disabled
                // ones.
                nii = nii + 1;
                // The section number is joined to the resource caption with one space. The body
                // heading builds the same string, so the list and the heading read alike.
                wordObj.WriteLine(nii + " " + Properties.Resources.strProjectInfo); // 工程信息
                // Sub-entries start with two spaces and take the current section number as prefix.
                // For example, with project information as section 1 this line reads "  1.1"
                // followed by the caption.
                wordObj.WriteLine("  " + nii + ".1 " + Properties.Resources.strCoordinateSetting); // 坐标系统设置
                // The data summary is always sub-entry 2 of project information. In the body it
                // follows the coordinate settings and the counts loop, under the same flag.
                wordObj.WriteLine("  " + nii + ".2 " + Properties.Resources.strDataSummary); // 数据统计
            }

            // Observation files take the next free number. If project information is off, this
            // becomes section 1; if it is on, section 2.
            if (isOutputObsfile)
            {
                // Increments like this one are matched by the body, so this section's number here
                // is the one its heading gets later.
                nii = nii + 1;
                // This section has no sub-entries; the body writes a single table under its
                // heading.
                wordObj.WriteLine(nii + " " + Properties.Resources.strObservationFiles); // 观测文件
            }

            // The baseline summary appears when either flag is set. Its sub-numbering depends on
            // which of the two is on: with only the loop checks, the repeated-baseline check
            // becomes n.1, not n.2.
            if (isOutputbsresult || isOutputrtbsloop)
            {
                // For example, with project information and observation files both on, the
                // baseline summary is section 3. With only this block enabled, it is section 1.
                nii = nii + 1;
                // The heading appears once, whichever of the two flags opened the block.
                wordObj.WriteLine(nii + " " + Properties.Resources.strBaselinesSummary); // 基线汇总

                // A fresh sub-counter inside this block, so sub-numbers restart at 1. The body
                // declares its own counter with the same name and the same rules.
                int nii_bssummary = 0;
                // Baseline results come first when their flag is on, so they are always sub-entry
                // 1 in that case.
                if (isOutputbsresult)
                {
                    // Incremented before it is written, so the first sub-entry printed is n.1 and
                    // never n.0.
                    nii_bssummary++;
                    // The sub-entry string is the two-space indent, the section number, a dot, the
                    // sub-number, a space, then the caption.
                    wordObj.WriteLine("  " + nii + "." + nii_bssummary + " " + Properties.Resources.strBaselinesResult); // 基线结果
                }

                // These three sub-entries always appear together. The body writes the
                // repeated-baseline, synchronous-loop and asynchronous-loop sections under the
                // same single flag.
                if (isOutputrtbsloop)
                {
                    // With both flags on, the three check entries become n.2, n.3 and n.4. With
                    // only the loop flag on, they become n.1, n.2 and n.3.
                    nii_bssummary++;
                    wordObj.WriteLine("  " + nii + "." + nii_bssummary + " " + Properties.Resources.strRepeatedBaseline); // 重复基线较差
                    nii_bssummary++;
                    wordObj.WriteLine("  " + nii + "." + nii_bssummary + " " + Properties.Resources.strSyncBSCheck); // 同步环检核
                    nii_bssummary++;
                    wordObj.WriteLine("  " + nii + "." + nii_bssummary + " " + Properties.Resources.strASyncBSCheck);  // 异步环检核结果
                }
            }

            // The adjustment section is the last one listed. Its number is one more than the count
            // of enabled sections before it, so with all flags on it is section 4.
            if (isOutputnetadjust)
            {
                // The body repeats this increment under the same flag, so heading and list entry
                // agree.
                nii = nii + 1;
                wordObj.WriteLine(nii + " " + Properties.Resources.strAdjust); // "基线平差"
                // Numbering here is dense. An adjustment whose result is null takes no number, and
                // the ones after it move up.
                int nii_adjust = 0;
                // Adjustment sub-entries are listed only for non-null results. The body tests the
                // same four results in the same order, so the n.m numbers here match the headings
                // there.
                if (AjustMain.AdjustResultMa.AdjustResultFree != null)
                {
                    // The free adjustment, when present, always takes n.1, because it is tested
                    // first.
                    nii_adjust = nii_adjust + 1;
                    wordObj.WriteLine("  " + nii + "." + nii_adjust + " " + Properties.Resources.strFreeAdjustInWGS84); // "WGS84下自由平差"
                }

                // If the free result is null, this constrained result becomes n.1 instead of n.2.
                // The body keeps the same null tests, so its heading moves the same way.
                if (AjustMain.AdjustResultMa.AdjustResult84Cont != null)  //有WGS84下约束点平差结果
                {
                    nii_adjust = nii_adjust + 1;
                    wordObj.WriteLine("  " + nii + "." + nii_adjust + " " + Properties.Resources.strConstrantAdjustInWGS84); // "WGS84下约束平差"
                }

                // Third in the fixed test order, so its sub-number is one plus the count of
                // non-null results tested before it.
                if (AjustMain.AdjustResultMa.AdjustResultLocalCont != null)//有局部下三维约束平差结果
                {
                    nii_adjust = nii_adjust + 1;
                    wordObj.WriteLine("  " + nii + "." + nii_adjust + " " + Properties.Resources.str3DConstrantAdjustInLocal);  // "3D约束平差"
                }

                // The 2D result is tested last and so always gets the highest sub-number among the
                // adjustment entries present.
                if (AjustMain.AdjustResultMa.AdjustResult2D != null)  //有二维网平差结果
                {
                    nii_adjust = nii_adjust + 1;
                    wordObj.WriteLine("  " + nii + "." + nii_adjust + " " + Properties.Resources.str2DConstrantAdjustInLocal); // "2D约束平差"
                }
            }

            // The contents list ends on its own page. The first progress step and cancellation
            // check come only after it.
            wordObj.NewPage();

            // Every cancellation check returns without calling SaveWord. A cancelled run never
            // writes outputPath, and the partly filled Word document is left as it is.
            Document.ProcessMain.PostStepMsg(new ProStepEventArgs(1, 1, jsz, ""));
            // Progress and cancellation always go through Document.ProcessMain, while report data
            // always comes from the ProcessMain argument. This method never mixes the two.
            if (!Document.ProcessMain.KeepDataProcess)
            {
                return;    //数据处理过程已经中止
            }

            // The counter is reset so that body headings reuse the numbers already printed in the
            // contents list.
            nii = 0;
            // Same flag and same increment as the contents block, so this heading gets the number
            // listed there.
            if (isOutputProjectPro)
            {
                nii = nii + 1;
                // Body section headings use the level 2 style, one level below the report title.
                wordObj.WriteTitleLine(nii + " " + Properties.Resources.strProjectInfo, "标题 2");   // 工程信息
                // Every label in this section is padded by myPadLeft to width 30 before its value
                // is appended, so the values start in one column. A null value adds nothing,
                // because C# string concatenation treats null as empty, and the line shows only
                // its label.
                wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strProjectName, 30) + ProcessMain.ProInfo.ProName); // 工程名
                // The project fields are printed as stored, with no formatting or unit conversion.
                // The start and end dates are also appended as stored, with no date parsing.
                wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strConstruction, 30) + ProcessMain.ProInfo.m_szPName); // 施工单位
                wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strPrincipal, 30) + ProcessMain.ProInfo.m_szJName); // 负责人
                wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strStartDate, 30) + ProcessMain.ProInfo.m_szTimeStart); //开始日期
                wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strEndDate, 30) + ProcessMain.ProInfo.m_szTimeEnd); // 结束日期
                wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strDescription, 30) + ProcessMain.ProInfo.m_szNote); // 注意
                // The blank line separates the general fields from the coordinate-setting
                // subsection heading that follows.
                wordObj.WriteLine("");
                // The subsection uses the level 3 style and the number n.1, as in the contents
                // list.
                wordObj.WriteTitleLine(nii + ".1 " + Properties.Resources.strCoordinateSetting, "标题 3"); // 坐标系统设置
                // datumName is printed as stored. The ellipsoid lines below repeat the lookup made
                // at the top of the method rather than reusing localA and localF.
                wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strDatumName, 30) + ProcessMain.ProInfo.datumName); // 基准名称
                // The ellipsoid name comes from the same pEllipser entry whose A and F feed the
                // localE calculation.
                wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strEllipsoid, 30) + ProcessMain.ProInfo.myTempPar.pEllipser[ProcessMain.ProInfo.myDatumPar.LocalEllips].Name); //椭球名称
                // A and F go through default double ToString, so they print with as many digits as
                // needed and no fixed decimals. Their decimal separator follows the current
                // culture.
                wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strMajorAxis, 30) + ProcessMain.ProInfo.myTempPar.pEllipser[ProcessMain.ProInfo.myDatumPar.LocalEllips].A.ToString());  // 长轴
                wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strInverseFlattenning, 30) + ProcessMain.ProInfo.myTempPar.pEllipser[ProcessMain.ProInfo.myDatumPar.LocalEllips].F.ToString()); // 反扁率
                // HGridFile is shown as stored. An empty value leaves only the padded label on the
                // line.
                wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strGridFile, 30) + ProcessMain.ProInfo.myDatumPar.HGridFile); // 格网文件
                // The projection text is built by GetProjectionInfo on the datum parameters. Its
                // format is set there, not here.
                wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strProjectionMethod, 30) + ProcessMain.ProInfo.myDatumPar.GetProjectionInfo()); // 投影方式

                //下面开始计算数据处理统计数据
                int npstBsRepeatCount = ProcessMain.BsRepeatList.Count;   //比较的基线次数
                // Every repeat group falls into exactly one of the two counters below, so passed
                // plus failed always equals npstBsRepeatCount.
                int npstBsRepeatpassedCount = 0;   //重复基线较差合格个数
                int npstBsRepeatNotpassedCount = 0;   //重复基线较差不合格个数
                // The counts are gathered inside the project-information block and used only in
                // its data summary, so they are not computed when that flag is off.
                for (int i = 0; i < npstBsRepeatCount; i++)
                {
                    // The pass or fail verdict comes only from each group's IsOK. This loop
                    // applies no tolerance of its own.
                    if (ProcessMain.BsRepeatList[i].IsOK)
                    {
                        npstBsRepeatpassedCount++;
                    }
                    else
                    {
                        npstBsRepeatNotpassedCount++;
                    }
                }

                // Synchronous-loop counts go by closure cell, not by loop. A loop with three cells
                // adds 3 to the total.
                int nSyncLoopCount = 0;
                // The three sync counters start at zero. An empty SynchLoopList leaves all three
                // at zero and prints 0 for each.
                int nSyncLoopCount_passed = 0;
                int nSyncLoopCount_notpassed = 0;
                // This is the number of loops, and it only bounds the outer loop. The printed
                // count is built from the cells.
                int ntmp_lpc2 = ProcessMain.SynchLoopList.Count;  //同步环个数
                for (int i = 0; i < ntmp_lpc2; i++)
                {
                    PostProcess.Loop tmplp = ProcessMain.SynchLoopList[i];
                    // Every cell of every loop is visited. A loop with no cells adds nothing to
                    // any counter.
                    for (int j = 0; j < tmplp.CelList.Count; j++)
                    {
                        nSyncLoopCount++;
                        // Each cell is judged by its own IsOK. For example, two loops with 3 and 1
                        // cells, one of them failing, give a total of 4, 3 passed and 1 failed.
                        if (tmplp.CelList[j].IsOK)
                        {
                            nSyncLoopCount_passed++;
                        }
                        else
                        {
                            nSyncLoopCount_notpassed++;
                        }
                    }
                }

                // Asynchronous loops are counted the same way, one per cell.
                int nASyncLoopCount = 0;
                int nASyncLoopCount_passed = 0;
                int nASyncLoopCount_notpassed = 0;
                // Only the list is different from the sync block. The counting rule and the
                // pass/fail rule are the same.
                int againtmp_lpc2 = ProcessMain.AsynchLoopList.Count;  //异步环个数
                for (int i = 0; i < againtmp_lpc2; i++)
                {
                    PostProcess.Loop tmplp = ProcessMain.AsynchLoopList[i];
                    for (int j = 0; j < tmplp.CelList.Count; j++)
                    {
                        nASyncLoopCount++;
                        // As in the sync count, each asynchronous cell adds to exactly one of the
                        // passed and failed counters.
                        if (tmplp.CelList[j].IsOK)
                        {
                            nASyncLoopCount_passed++;
                        }
                        else
                        {
                            nASyncLoopCount_notpassed++;
                        }
                    }
                }

                // The data summary heading is n.2 of project information and matches the second
                // contents sub-entry.
                wordObj.WriteTitleLine(nii + ".2 " + Properties.Resources.strDataSummary, "标题 3"); // 数据统计 
                // These three counts are the raw sizes of the project document's lists when the
                // report is built, with no filtering by type or state.
                wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strNumofFiles, 30) + ProcessMain.ObsFileList.Count); // 观测文件数
                wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strNumofStations, 30) + ProcessMain.StationList.Count); // 测量点数
                // BaselineList.Count includes every baseline type. The baseline result table
                // further down lists only static baselines, so the two numbers can differ.
                wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strNumofBaselines, 30) + ProcessMain.BaselineList.Count); // 基线个数
                // The total comes first, then passed and failed counts set off by fixed runs of
                // spaces, not tabs. The spacing lines up only in a fixed-width font.
                wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strNumofRepeatedBaselines, 30) + npstBsRepeatCount
                    + "         " + Properties.Resources.strPassed + ": " + npstBsRepeatpassedCount   // 合格
                    + "   " + Properties.Resources.strFailed + ": " + npstBsRepeatNotpassedCount);  // 不合格
                // Sync and async lines use the same layout as the repeated-baseline line, and
                // their totals are cell counts from the loops above.
                wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strNumofSyncLoops, 30) + nSyncLoopCount
                    + "         " + Properties.Resources.strPassed + ": " + nSyncLoopCount_passed   // 合格
                    + "   " + Properties.Resources.strFailed + ": " + nSyncLoopCount_notpassed);  // 不合格
                wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strNumofASyncLoops, 30) + nASyncLoopCount
                    + "         " + Properties.Resources.strPassed + ": " + nASyncLoopCount_passed   // 合格
                    + "   " + Properties.Resources.strFailed + ": " + nASyncLoopCount_notpassed);  // 不合格
                // This blank line ends the project-information section before the progress step.
                wordObj.WriteLine("");
            }

            // Step 2 is posted whether or not project information was written, so the steps keep
            // their order under any flag setting.
            Document.ProcessMain.PostStepMsg(new ProStepEventArgs(1, 2, jsz, ""));
            if (!Document.ProcessMain.KeepDataProcess)
            {
                return;   //数据处理过程已经中止
            }

            // One row per observation file plus one header row. The row count is fixed at insert
            // time, so every file in ObsFileList must produce exactly one row.
            if (isOutputObsfile)
            {
                // The same flag and increment as in the contents list give this heading its listed
                // number.
                nii = nii + 1;
                wordObj.WriteTitleLine(nii + " " + Properties.Resources.strObservationFiles, "标题 2");  // 观测文件 
                // nobstb and fileRCnt both end up holding ObsFileList.Count. fileRCnt sizes the
                // table and bounds the loop.
                int nobstb = 0;
                int fileRCnt = 0;  //可以用于解算的文件个数
                nobstb = ProcessMain.ObsFileList.Count;
                fileRCnt = nobstb;
                // With an empty file list the table has a single row, the header, and the loop
                // below writes nothing.
                var objobsfiletable = wordObj.InsertTable(fileRCnt + 1, 8);
                // Row 1 is the header. ccCnt is increased before each data row, so the first file
                // lands in row 2 and the last in row Count + 1.
                int ccCnt = 1;
                // Header cells pass 2 as the last argument and data cells pass 0. What that
                // argument changes is decided inside WriteTable.
                wordObj.WriteTable(objobsfiletable, ccCnt, 1, Properties.Resources.strObservationFiles, 2); // 观测文件名
                // The header captions come from resources, so they follow the program's language.
                // The data cells below are formatted independently of it.
                wordObj.WriteTable(objobsfiletable, ccCnt, 2, Properties.Resources.strObsInterval, 2);               //采样间隔.s
                wordObj.WriteTable(objobsfiletable, ccCnt, 3, Properties.Resources.lbStarttime, 2); // 起始时间
                wordObj.WriteTable(objobsfiletable, ccCnt, 4, Properties.Resources.lbStoptime, 2); // 终止时间
                wordObj.WriteTable(objobsfiletable, ccCnt, 5, Properties.Resources.strTimeSpan2, 2); // 时间跨度
                wordObj.WriteTable(objobsfiletable, ccCnt, 6, Properties.Resources.lbStationName, 2); // 测站名
                // The unit label comes from Unit.GetLabel, and the cell values below use
                // Unit.Convert from metres, so caption and values stay in the same unit.
                wordObj.WriteTable(objobsfiletable, ccCnt, 7, Properties.Resources.lbAntennaheight + Unit.GetLabel("(m)"), 2); // 天线高
                wordObj.WriteTable(objobsfiletable, ccCnt, 8, Properties.Resources.lbReceiverSN, 2); // 接收机编号
                // One pass per file, in ObsFileList order. Each pass writes all eight cells of its
                // row.
                for (int i = 0; i < fileRCnt; i++)   // 循环分别每个文件的信息
                {
                    ccCnt++;
                    // Every value in this row comes from this file's header and station, so a file
                    // missing either one stops the report with an exception.
                    var obsobj = ProcessMain.ObsFileList[i];
                    // Start and end times are converted to local time before formatting and before
                    // the span is taken. Both ends go through the same conversion, so the span is
                    // unaffected by the offset.
                    DateTime sttime = Document.GetLocalTime(obsobj.OFileHeader.startTime.datetime);
                    // The date string starts empty and is then filled by one of the two branches
                    // below.
                    string sttimedate = "";//开始日期
                    // Language 0 prints year/month/day; any other language prints month/day/year.
                    // Fields are not zero-padded, so 9:05:03 appears as 9:5:3.
                    if (Document.lang == 0)
                    {
                        // For example, a local start of 2 June 2017 prints as 2017/6/2 under
                        // language 0.
                        sttimedate = sttime.Year + "/" + sttime.Month + "/" + sttime.Day;
                    }
                    else
                    {
                        // The same date prints as 6/2/2017 in any other language.
                        sttimedate = sttime.Month + "/" + sttime.Day + "/" + sttime.Year;
                    }
                    // PadRight(12) keeps the time part aligned after dates of varying length, such
                    // as 2017/6/2 and 2017/12/12.
                    string ststrtime = sttimedate.PadRight(12) + sttime.Hour + ":" + sttime.Minute + ":" + sttime.Second;  // 起始时间

                    // Document.GetLocalTime is used on both ends so the two strings and the span
                    // share one time base.
                    DateTime endtime = Document.GetLocalTime(obsobj.OFileHeader.endTime.datetime);
                    // Filled by the same language rule as the start date.
                    string endtimedate = "";//结束日期
                    if (Document.lang == 0)
                    {
                        endtimedate = endtime.Year + "/" + endtime.Month + "/" + endtime.Day;
                    }
                    else
                    {
                        endtimedate = endtime.Month + "/" + endtime.Day + "/" + endtime.Year;
                    }
                    // The end-time string uses the same PadRight(12) and unpadded hour, minute and
                    // second fields as the start-time string.
                    string etimestrtime = endtimedate.PadRight(12) + endtime.Hour + ":" + endtime.Minute + ":" + endtime.Second;
                    // The span prints in TimeSpan form, for example 02:30:00. A span of a day or
                    // more gets a leading day count, such as 1.02:30:00.
                    TimeSpan ttm = endtime - sttime; // 时间间隔

                    // The file name is written as stored, with no path trimming done here.
                    wordObj.WriteTable(objobsfiletable, ccCnt, 1, obsobj.ObsFileName, 0); // 观测文件名
                    // With the "###.##" format an interval of 0 prints as an empty cell, and 0.5
                    // prints as ".5" with no leading zero.
                    wordObj.WriteTable(objobsfiletable, ccCnt, 2, obsobj.OFileHeader.Internal.ToString("###.##"), 0);               //采样间隔.s
                    // Column 3 gets the padded start string and column 4 the end string built
                    // above.
                    wordObj.WriteTable(objobsfiletable, ccCnt, 3, ststrtime, 0); // 起始时间
                    wordObj.WriteTable(objobsfiletable, ccCnt, 4, etimestrtime, 0); // 终止时间
                    // The span uses default TimeSpan ToString. An end before the start would print
                    // a negative span with a leading minus sign.
                    wordObj.WriteTable(objobsfiletable, ccCnt, 5, ttm.ToString(), 0); // 时间跨度
                    // ObsStation is read without a null test, so every observation file must carry
                    // a station here.
                    wordObj.WriteTable(objobsfiletable, ccCnt, 6, obsobj.ObsStation.StationName, 0); // 测站名
                    // The antenna height goes through the unit converter, so the column follows
                    // the unit selected for display, matching the label on the header cell.
                    wordObj.WriteTable(objobsfiletable, ccCnt, 7, Unit.Convert("m", obsobj.OFileHeader.trueAntiHeight).ToString("f4"), 0); // 天线高
                    // The receiver identifier is written as stored. An empty value leaves the cell
                    // blank.
                    wordObj.WriteTable(objobsfiletable, ccCnt, 8, obsobj.OFileHeader.RoverID, 0); // 接收机编号
                }
                // Autofit runs only after all cells are written, so column widths reflect the
                // longest file name and time strings.
                objobsfiletable.AutoFitBehavior(Microsoft.Office.Interop.Word.WdAutoFitBehavior.wdAutoFitContent);
            }

            // Failures to move to the document end are swallowed here. In the adjustment sections
            // below, Move2End is called without a try, so a failure there aborts the whole report
            // unsaved.
            try
            {
                // Every table in this method is followed by Move2End and then a WriteLine before
                // the next heading or table.
                wordObj.Move2End();
            }
            catch (Exception )
            {
            }
            // The blank line keeps the next table from being inserted straight after the previous
            // one.
            wordObj.WriteLine(Environment.NewLine);

            // The same either-flag test as in the contents list opens the baseline summary.
            if (isOutputbsresult || isOutputrtbsloop)
            {
                // The increment matches the contents block, so the heading number agrees with the
                // list.
                nii = nii + 1;
                //基线汇总
                wordObj.WriteTitleLine(nii + " " + Properties.Resources.strBaselinesSummary, "标题 2");
                // Sub-counter for the body, restarted at 0 and stepped under the same flags as the
                // contents list.
                int nii_bssummary = 0;
                if (isOutputbsresult)
                {
                    // Baseline results always take sub-number 1 when their flag is on.
                    nii_bssummary++;
                    wordObj.WriteTitleLine(nii + "." + nii_bssummary + " " + Properties.Resources.strBaselinesResult, "标题 3"); // 基线结果

                    //下面统计基线解算成功数
                    int j1, j2, j3;
                    // Row count for the baseline result table: for each static baseline, one label
                    // row plus one row per stored solution. For example, two baselines with 3 and
                    // 2 solutions give 2 + 3 + 2 = 7 rows. The table has no separate header row;
                    // each baseline's label row carries the column captions.
                    j2 = 0; j3 = 0; j1 = 0;
                    // Counting starts from zero for j2. Only baselines that pass the StaticLine
                    // test below add rows.
                    j3 = ProcessMain.BaselineList.Count;
                    for (j1 = 0; j1 < j3; j1++)
                    {
                        // Baselines of other types are skipped in both the counting pass and the
                        // writing pass, so they never get rows.
                        if (ProcessMain.BaselineList[j1] is PostProcess.StaticLine)
                        {
                            j2++;
                            // Every stored solution counts a row here, whatever its type. The
                            // writing pass then fills rows only for the three types it knows.
                            j2 = j2 + ((PostProcess.StaticLine)ProcessMain.BaselineList[j1]).SolveResultManage.StaticResultList.Count;
                        }
                    }
                    // The row count is fixed here. Only triple-difference, float and fixed results
                    // write a row below, so any other result type in the list leaves an empty row.
                    var basesumObj = wordObj.InsertTable(j2, 8);
                    // nnr is the row cursor. It is increased before every write, so the first
                    // label row is row 1, and the table has no separate header row.
                    int nnr = 0;
                    j3 = ProcessMain.BaselineList.Count;
                    for (j1 = 0; j1 < j3; j1++)
                    {
                        // This checks for cancellation once per baseline, because a large project
                        // can have many Word cell writes.
                        if (!Document.ProcessMain.KeepDataProcess)
                        {
                            // A cancel partway through this table returns with the table only
                            // partly filled.
                            return;     //数据处理过程已经中止
                        }

                        if (ProcessMain.BaselineList[j1] is StaticLine)
                        {
                            // The earlier type test guarantees this as-cast gives a StaticLine, so
                            // basetmp is not null here.
                            StaticLine basetmp = ProcessMain.BaselineList[j1] as StaticLine;
                            // Both strings start empty. A QcStandard value not handled by the
                            // switch leaves the caption and the value blank.
                            string xxstr1 = "";
                            string xxstr2 = "";
                            // The quality standard picks which precision figure goes into the last
                            // column: length standard deviation, horizontal and vertical standard
                            // deviations, or position standard deviation. Values not listed leave
                            // both caption and value empty.
                            switch ((int)ProcessMain.ProInfo.QcStandard)
                            {
                                // Standards 1, 3, 4, 5 and 6 show the baseline length standard
                                // deviation, converted to millimetres and printed with one
                                // decimal.
                                case 1:
                                case 6:
                                case 3:
                                case 4:
                                case 5:
                                    xxstr1 = Properties.Resources.strBaselineLengthStd + Unit.GetLabel("(mm)");
                                    xxstr2 = Unit.Convert("mm", basetmp.SolveResultManage.StdLength).ToString("f1");
                                    break;
                                // Standards 2 and 9 put horizontal and vertical figures in one
                                // cell, separated by three spaces. The caption joins the two
                                // labels with a single space.
                                case 2:
                                case 9:
                                    xxstr1 = Properties.Resources.strBaselineHorizontalStd + " " + Properties.Resources.strBaselineVerticalStd + Unit.GetLabel("(mm)");
                                    xxstr2 = Unit.Convert("mm", basetmp.SolveResultManage.StdposHorizontal).ToString("f1") + "   " + Unit.Convert("mm", basetmp.SolveResultManage.StdposVertical).ToString("f1");
                                    break;
                                // Standard 0 shows the position standard deviation, with the same
                                // conversion and one-decimal format.
                                case 0:
                                    xxstr1 = Properties.Resources.strPostionStd + Unit.GetLabel("(mm)");
                                    xxstr2 = Unit.Convert("mm", basetmp.SolveResultManage.Stdpos).ToString("f1");
                                    break;
                            }
                            // The caption row for each baseline repeats the column headings, so
                            // every block can be read without the top of the table.
                            nnr++;
                            // The label row puts the baseline name in column 1 and the captions in
                            // columns 2 to 8, so each block starts with its own heading row.
                            wordObj.WriteTable(basesumObj, nnr, 1, basetmp.LineName, 0);
                            // "Ratio" and the component captions are string literals, so they read
                            // the same in every language, unlike the resource captions.
                            wordObj.WriteTable(basesumObj, nnr, 2, "Ratio", 0);
                            wordObj.WriteTable(basesumObj, nnr, 3, "DX(" + Unit.GetLabel("m") + ")", 0);
                            wordObj.WriteTable(basesumObj, nnr, 4, "DY(" + Unit.GetLabel("m") + ")", 0);
                            wordObj.WriteTable(basesumObj, nnr, 5, "DZ(" + Unit.GetLabel("m") + ")", 0);
                            // The length caption adds a bracketed unit from Unit.GetLabel. The
                            // values below use the same conversion to metres.
                            wordObj.WriteTable(basesumObj, nnr, 6, Properties.Resources.strBslength + "(" + Unit.GetLabel("m") + ")", 0);
                            wordObj.WriteTable(basesumObj, nnr, 7, "RMS(" + Unit.GetLabel("mm") + ")", 0);
                            // The last caption is the quality-standard label picked by the switch
                            // above, so its meaning varies from project to project.
                            wordObj.WriteTable(basesumObj, nnr, 8, xxstr1, 0);

                            j2 = basetmp.SolveResultManage.StaticResultList.Count;
                            for (j3 = 0; j3 < j2; j3++)
                            {
                                // Result types are tested in the order triple, float, fixed. A
                                // result matching none of them writes nothing, and its counted row
                                // stays blank.
                                if (basetmp.SolveResultManage.StaticResultList[j3] is PostProcess.StaticSloveTriResult)
                                {
                                    // The as-cast cannot yield null here, because the is test
                                    // above has just matched the same type.
                                    PostProcess.StaticSloveTriResult tmpresult = basetmp.SolveResultManage.StaticResultList[j3] as PostProcess.StaticSloveTriResult;
                                    nnr++;
                                    string xxstr = "";
                                    // The precision figure goes only on the last solution row of a
                                    // baseline, the row that matches the final solution.
                                    if (j3 == j2 - 1)
                                    {
                                        // For a baseline with three stored solutions, only the
                                        // third row gets the precision figure. The first two leave
                                        // column 8 empty.
                                        xxstr = xxstr2;
                                    }
                                    // Triple-difference and float rows leave the Ratio cell empty;
                                    // only fixed solutions have a ratio.
                                    wordObj.WriteTable(basesumObj, nnr, 1, tmpresult.SolveMode.ToString() + Properties.Resources.strTriple, 0); // 三差解
                                    wordObj.WriteTable(basesumObj, nnr, 2, "", 0);
                                    // The components and the length are converted to the display
                                    // unit for metres and printed with four decimals.
                                    wordObj.WriteTable(basesumObj, nnr, 3, Unit.Convert("m", tmpresult.DX).ToString("f4"), 0);
                                    wordObj.WriteTable(basesumObj, nnr, 4, Unit.Convert("m", tmpresult.DY).ToString("f4"), 0);
                                    wordObj.WriteTable(basesumObj, nnr, 5, Unit.Convert("m", tmpresult.DZ).ToString("f4"), 0);
                                    wordObj.WriteTable(basesumObj, nnr, 6, Unit.Convert("m", tmpresult.Linelength).ToString("f4"), 0);
                                    // RMS is converted to millimetres and formatted with the
                                    // class-level precision_mm format string, not a fixed decimal
                                    // count.
                                    wordObj.WriteTable(basesumObj, nnr, 7, Unit.Convert("mm", tmpresult.Rms).ToString(precision_mm), 0);
                                    // Column 8 is empty on every row except the last solution row,
                                    // as set above.
                                    wordObj.WriteTable(basesumObj, nnr, 8, xxstr, 0);
                                }

                                else if (basetmp.SolveResultManage.StaticResultList[j3] is PostProcess.StaticSloveFloatResult)
                                {
                                    PostProcess.StaticSloveFloatResult tmpresult = basetmp.SolveResultManage.StaticResultList[j3] as PostProcess.StaticSloveFloatResult;
                                    nnr++;
                                    string xxstr = "";
                                    if (j3 == j2 - 1)
                                    {
                                        xxstr = xxstr2;
                                    }
                                    // Float rows use the float caption. Otherwise they are laid
                                    // out exactly like triple-difference rows.
                                    wordObj.WriteTable(basesumObj, nnr, 1, tmpresult.SolveMode.ToString() + Properties.Resources.strFloat, 0); // 浮动解
                                    wordObj.WriteTable(basesumObj, nnr, 2, "", 0);
                                    wordObj.WriteTable(basesumObj, nnr, 3, Unit.Convert("m", tmpresult.DX).ToString("f4"), 0);
                                    wordObj.WriteTable(basesumObj, nnr, 4, Unit.Convert("m", tmpresult.DY).ToString("f4"), 0);
                                    wordObj.WriteTable(basesumObj, nnr, 5, Unit.Convert("m", tmpresult.DZ).ToString("f4"), 0);
                                    wordObj.WriteTable(basesumObj, nnr, 6, Unit.Convert("m", tmpresult.Linelength).ToString("f4"), 0);
                                    wordObj.WriteTable(basesumObj, nnr, 7, Unit.Convert("mm", tmpresult.Rms).ToString(precision_mm), 0);
                                    wordObj.WriteTable(basesumObj, nnr, 8, xxstr, 0);

                                }

                                else if (basetmp.SolveResultManage.StaticResultList[j3] is PostProcess.StaticSloveFixedResult)
                                {
                                    PostProcess.StaticSloveFixedResult tmpresult = basetmp.SolveResultManage.StaticResultList[j3] as PostProcess.StaticSloveFixedResult;
                                    nnr++;
                                    string xxstr = "";
                                    if (j3 == j2 - 1)
                                    {
                                        xxstr = xxstr2;
                                    }
                                    wordObj.WriteTable(basesumObj, nnr, 1, tmpresult.SolveMode.ToString() + Properties.Resources.strFixed, 0); // 固定解
                                    // Only fixed rows fill the Ratio cell, printed with one
                                    // decimal.
                                    wordObj.WriteTable(basesumObj, nnr, 2, tmpresult.Ratio.ToString("f1"), 0);
                                    wordObj.WriteTable(basesumObj, nnr, 3, Unit.Convert("m", tmpresult.DX).ToString("f4"), 0);
                                    wordObj.WriteTable(basesumObj, nnr, 4, Unit.Convert("m", tmpresult.DY).ToString("f4"), 0);
                                    wordObj.WriteTable(basesumObj, nnr, 5, Unit.Convert("m", tmpresult.DZ).ToString("f4"), 0);
                                    wordObj.WriteTable(basesumObj, nnr, 6, Unit.Convert("m", tmpresult.Linelength).ToString("f4"), 0);
                                    wordObj.WriteTable(basesumObj, nnr, 7, Unit.Convert("mm", tmpresult.Rms).ToString(precision_mm), 0);
                                    wordObj.WriteTable(basesumObj, nnr, 8, xxstr, 0);
                                }
                            }
                        }
                    }
                    // Autofit runs once, after the last baseline, so the widths take in every row
                    // that was written.
                    basesumObj.AutoFitBehavior(Microsoft.Office.Interop.Word.WdAutoFitBehavior.wdAutoFitContent);

                    // Here a failure to move to the end is ignored, and the blank line is written
                    // wherever the cursor stands.
                    try
                    {
                        wordObj.Move2End();
                    }
                    catch (Exception )
                    {
                        
                    }
                    wordObj.WriteLine(Environment.NewLine);
                }

                // Map from baseline name to static baseline, used by the detail rows of the three
                // check tables. When a name is duplicated, the first baseline in the list wins.
                Dictionary<string, StaticLine> dictStaticLineName = new Dictionary<string, StaticLine>();
                // The map is built whenever this block runs, even if the loop flag is off and no
                // detail rows will use it.
                for (int i = 0; i < ProcessMain.BaselineList.Count; i++)
                {
                    BaseLine line = ProcessMain.BaselineList[i];
                    // Only static baselines go into the map, so names of other baseline types are
                    // never found in it.
                    if (line is StaticLine)
                    {
                        string name = line.LineName;
                        StaticLine sline = (StaticLine)line;
                        // Checking first avoids the exception Dictionary.Add throws on a duplicate
                        // key. A later baseline with the same name is dropped.
                        if (!dictStaticLineName.ContainsKey(name))
                            dictStaticLineName.Add(name, sline);
                    }
                }

                // The detail rows look names up with the indexer. A name in a repeat or loop list
                // that is not a static baseline here throws KeyNotFoundException, and the report
                // stops unsaved.
                if (isOutputrtbsloop)
                {
                    // With baseline results off, this becomes sub-number 1, matching the contents
                    // list.
                    nii_bssummary++;
                    wordObj.WriteTitleLine(nii + "." + nii_bssummary + " " + Properties.Resources.strRepeatedBaseline, "标题 3"); // 重复基线较差

                    // Rows = one per repeated-baseline group, plus one per member baseline in
                    // detail mode, plus the header row, plus a second sub-header row in detail
                    // mode. For example, 2 groups of 2 baselines in detail mode give 2 + 4 + 2 = 8
                    // rows.
                    int nrtbs = 0;
                    // The group rows come first in the row count. The detail rows and the header
                    // rows are added to it below.
                    nrtbs = nrtbs + ProcessMain.BsRepeatList.Count;
                    int nrt_i1 = ProcessMain.BsRepeatList.Count;

                    for (int nrt_i = 0; nrt_i < nrt_i1; nrt_i++)
                    {
                        // Member rows are counted only in detail mode. Without it each group takes
                        // a single row.
                        if (isOutputAllDetailInfo)
                            nrtbs = nrtbs + ProcessMain.BsRepeatList[nrt_i].RepeateBSNameList.Count;
                    }
                    // Detail mode reserves two header rows (captions and sub-captions); otherwise
                    // one.
                    if (isOutputAllDetailInfo)
                        nrtbs = nrtbs + 2;
                    else
                        nrtbs = nrtbs + 1;

                    // Nine columns, fixed. The group row and the member row both use all nine
                    // positions, with different meanings.
                    var objrtebstable = wordObj.InsertTable(nrtbs, 9);
                    // Row 1 is always the caption row and is written before any data row.
                    wordObj.WriteTable(objrtebstable, 1, 1, Properties.Resources.strName, 2); // 名称
                    wordObj.WriteTable(objrtebstable, 1, 2, Properties.Resources.strQualityChecks, 2); // 质量检核
                    wordObj.WriteTable(objrtebstable, 1, 3, "dX" + Unit.GetLabel("(mm)"), 2);
                    wordObj.WriteTable(objrtebstable, 1, 4, "dY" + Unit.GetLabel("(mm)"), 2);
                    wordObj.WriteTable(objrtebstable, 1, 5, "dZ" + Unit.GetLabel("(mm)"), 2);
                    wordObj.WriteTable(objrtebstable, 1, 6, Properties.Resources.strDLenght + Unit.GetLabel("(mm)"), 2); //|DL| 
                    wordObj.WriteTable(objrtebstable, 1, 7, Properties.Resources.strAvgLength + Unit.GetLabel("(m)"), 2);//平均长度
                    wordObj.WriteTable(objrtebstable, 1, 8, Properties.Resources.strDlengthLimit + Unit.GetLabel("(mm)"), 2);//DL限差
                    wordObj.WriteTable(objrtebstable, 1, 9, Properties.Resources.lbRtvError, 2);  // 相对精度
                    // c_row holds the last written row. Each data row increments it before
                    // writing.
                    int c_row = 1;
                    // The second header row describes the member-baseline rows that follow each
                    // group row. It exists only in detail mode, which matches the extra row
                    // counted above.
                    if (isOutputAllDetailInfo)
                    {
                        //输出详细的观测基线信息
                        c_row++;
                        // Column 1 of the sub-caption row is left blank because member rows leave
                        // their first cell empty under the group name.
                        wordObj.WriteTable(objrtebstable, c_row, 1, "", 2);
                        wordObj.WriteTable(objrtebstable, c_row, 2, Properties.Resources.strBaselines, 2);// 基线 
                        wordObj.WriteTable(objrtebstable, c_row, 3, "Ratio", 2);
                        // This sub-caption says metres for RMS, while the baseline result table
                        // shows RMS in millimetres. The member rows below convert with "m" to
                        // match.
                        wordObj.WriteTable(objrtebstable, c_row, 4, "RMS" + Unit.GetLabel("(m)"), 2);
                        wordObj.WriteTable(objrtebstable, c_row, 5, "DX" + Unit.GetLabel("(m)"), 2);
                        wordObj.WriteTable(objrtebstable, c_row, 6, "DY" + Unit.GetLabel("(m)"), 2);
                        wordObj.WriteTable(objrtebstable, c_row, 7, "DZ" + Unit.GetLabel("(m)"), 2);
                        wordObj.WriteTable(objrtebstable, c_row, 8, Properties.Resources.strBslength + Unit.GetLabel("(m)"), 2); // 基线长度
                        wordObj.WriteTable(objrtebstable, c_row, 9, "", 2);
                    }
                    // This is the index of the worst group in BsRepeatList. It is matched against
                    // the loop index, so the list order must not change between this call and the
                    // loop.
                    int worstbsrt = FindWorstRepeatBaseline(ProcessMain);

                    // Groups are written in BsRepeatList order, the same order used for the row
                    // count and the worst index.
                    for (int nrt_i = 0; nrt_i < nrt_i1; nrt_i++)
                    {
                        // Cancellation is checked once per group, before any of its cells are
                        // written.
                        if (!Document.ProcessMain.KeepDataProcess)
                        {
                            return;    //数据处理过程已经中止
                        }
                        c_row++;
                        // Each group fills one summary row here and then, in detail mode, one row
                        // per member with a result.
                        BaselineRepeat bstr = ProcessMain.BsRepeatList[nrt_i];
                        string xjg = "";
                        // The verdict text comes from the group's IsOK, as in the data summary
                        // counts.
                        if (bstr.IsOK)
                        {
                            xjg = Properties.Resources.strPassed;
                        }
                        else
                        {
                            xjg = Properties.Resources.strFailed;
                        }
                        string strworst = "";
                        // A worst index that matches no group leaves every row unmarked. At most
                        // one group carries the mark.
                        if (nrt_i == worstbsrt)
                        {
                            strworst = Properties.Resources.strWorst;
                        }
                        // The worst mark is appended to the group name with no separator.
                        wordObj.WriteTable(objrtebstable, c_row, 1, bstr.BaselineRepeatName + strworst, 0);
                        wordObj.WriteTable(objrtebstable, c_row, 2, xjg, 0);
                        // The differences and the limit are converted to millimetres with one
                        // decimal, while the average length is in metres with four decimals.
                        wordObj.WriteTable(objrtebstable, c_row, 3, Unit.Convert("mm", bstr.dX).ToString("f1"), 0);
                        wordObj.WriteTable(objrtebstable, c_row, 4, Unit.Convert("mm", bstr.dY).ToString("f1"), 0);
                        wordObj.WriteTable(objrtebstable, c_row, 5, Unit.Convert("mm", bstr.dZ).ToString("f1"), 0);
                        wordObj.WriteTable(objrtebstable, c_row, 6, Unit.Convert("mm", bstr.dLen).ToString("f1"), 0);
                        wordObj.WriteTable(objrtebstable, c_row, 7, Unit.Convert("m", bstr.avgLength).ToString("f4"), 0);
                        wordObj.WriteTable(objrtebstable, c_row, 8, Unit.Convert("mm", bstr.Lenglimt).ToString("f1"), 0);
                        // The relative precision cell is built from the stored relative error and
                        // the absolute length difference.
                        wordObj.WriteTable(objrtebstable, c_row, 9, GetRtvStr(bstr.relativeError, Math.Abs(bstr.dLen)), 0);
                        // Member rows follow their group row directly, so each group's baselines
                        // stay together in the table.
                        if (isOutputAllDetailInfo)
                        {
                            // Members are written in RepeateBSNameList order.
                            int nameCount = bstr.RepeateBSNameList.Count;
                            for (int pp = 0; pp < nameCount; pp++)
                            {
                                string name = bstr.RepeateBSNameList[pp];
                                // Each member shows its final solution. A member without a result
                                // writes no row, so its reserved row stays blank at the end of the
                                // table.
                                StaticLine line = dictStaticLineName[name];
                                // GetLastResult picks the solution shown. A null return writes
                                // nothing for that member.
                                StaticSloveBaseResult tmpresult = line.SolveResultManage.GetLastResult();
                                if (tmpresult != null)
                                {
                                    double xditu = 0;
                                    // Only a fixed final solution carries a Ratio. Float and
                                    // triple-difference members keep the 0 set just above.
                                    if (tmpresult is StaticSloveFixedResult)
                                    {
                                        xditu = ((StaticSloveFixedResult)tmpresult).Ratio;
                                    }
                                    c_row++;
                                    // The member row leaves columns 1 and 9 empty and puts the
                                    // baseline name in column 2, under the sub-caption row.
                                    wordObj.WriteTable(objrtebstable, c_row, 1, "", 0);
                                    wordObj.WriteTable(objrtebstable, c_row, 2, name, 0);
                                    // Ratio is 0 for members whose final solution is not fixed.
                                    wordObj.WriteTable(objrtebstable, c_row, 3, Math.Round(xditu, 1).ToString(), 0);
                                    // Member values are rounded with Math.Round and printed with
                                    // default ToString, so trailing zeros drop: 1.2300 shows as
                                    // 1.23.
                                    wordObj.WriteTable(objrtebstable, c_row, 4, Math.Round(Unit.Convert("m", tmpresult.Rms), 4).ToString(), 0);
                                    wordObj.WriteTable(objrtebstable, c_row, 5, Math.Round(Unit.Convert("m", tmpresult.DX), 4).ToString(), 0);
                                    wordObj.WriteTable(objrtebstable, c_row, 6, Math.Round(Unit.Convert("m", tmpresult.DY), 4).ToString(), 0);
                                    wordObj.WriteTable(objrtebstable, c_row, 7, Math.Round(Unit.Convert("m", tmpresult.DZ), 4).ToString(), 0);
                                    wordObj.WriteTable(objrtebstable, c_row, 8, Math.Round(Unit.Convert("m", tmpresult.Linelength), 4).ToString(), 0);
                                    wordObj.WriteTable(objrtebstable, c_row, 9, "", 0);
                                }
                            }
                        }
                    }
                    // Autofit after all group and member rows are written.
                    objrtebstable.AutoFitBehavior(Microsoft.Office.Interop.Word.WdAutoFitBehavior.wdAutoFitContent);
                    try
                    {
                        wordObj.Move2End();
                    }
                    catch (Exception )
                    {
                        
                    }
                    // The blank line separates this table from the sync loop heading.
                    wordObj.WriteLine(Environment.NewLine);

                    //判定闭合环的闭合差
                    nii_bssummary++;
                    // The sync loop check follows the repeat table under the same loop flag and
                    // takes the next sub-number.
                    wordObj.WriteTitleLine(nii + "." + nii_bssummary + " " + Properties.Resources.strSyncBSCheck, "标题 3"); // 同步环检核
                    // The row tally starts at zero and gains at least one per cell, whatever the
                    // detail mode.
                    int nsynbsnum = 0;
                    int ntmp_lpc1 = ProcessMain.SynchLoopList.Count;
                    for (int ii1 = 0; ii1 < ntmp_lpc1; ii1++)
                    {
                        PostProcess.Loop syntmploop = ProcessMain.SynchLoopList[ii1];
                        // Every cell of every loop is counted here, in the order the writing loop
                        // will visit them.
                        for (int j = 0; j < syntmploop.CelList.Count; j++)
                        {
                            if (isOutputAllDetailInfo)
                            {
                                // Each closure cell takes one row, plus one row per member
                                // baseline in detail mode. The +1 is the cell's own summary row.
                                nsynbsnum = nsynbsnum + syntmploop.CelList[j].ThreeBSNames.Count + 1;
                            }
                            else
                            {
                                // Without detail mode each cell takes exactly one row.
                                nsynbsnum = nsynbsnum + 1;
                            }
                        }
                    }
                    // Plus the header row, and in detail mode the sub-header row. For example, 2
                    // cells of 3 baselines in detail mode give (3+1)·2 + 2 = 10 rows.
                    int nsyncount1 = nsynbsnum + 1;
                    // The extra row holds the member sub-captions written below.
                    if (isOutputAllDetailInfo)
                    {
                        nsyncount1++;
                    }
                    // Ten columns. Cell rows use all ten; member rows use only the first nine.
                    var objsyncbstable = wordObj.InsertTable(nsyncount1, 10);
                    wordObj.WriteTable(objsyncbstable, 1, 1, Properties.Resources.strName, 2);
                    wordObj.WriteTable(objsyncbstable, 1, 2, Properties.Resources.strQualityChecks, 2);
                    // WX to WS are the component and total closures, all captioned in millimetres.
                    wordObj.WriteTable(objsyncbstable, 1, 3, "WX" + Unit.GetLabel("(mm)"), 2);
                    wordObj.WriteTable(objsyncbstable, 1, 4, "WY" + Unit.GetLabel("(mm)"), 2);
                    wordObj.WriteTable(objsyncbstable, 1, 5, "WZ" + Unit.GetLabel("(mm)"), 2);
                    wordObj.WriteTable(objsyncbstable, 1, 6, "WS" + Unit.GetLabel("(mm)"), 2);
                    wordObj.WriteTable(objsyncbstable, 1, 7, Properties.Resources.strLoopTotalLength + Unit.GetLabel("(m)"), 2);
                    wordObj.WriteTable(objsyncbstable, 1, 8, Properties.Resources.strXYZTolerance + Unit.GetLabel("(mm)"), 2);
                    wordObj.WriteTable(objsyncbstable, 1, 9, Properties.Resources.strSTolerance + Unit.GetLabel("(mm)"), 2);
                    wordObj.WriteTable(objsyncbstable, 1, 10, Properties.Resources.strLoopRelativeError, 2); // 闭合差相对精度
                    // The cursor starts at the caption row. Each cell and member row increments it
                    // before writing.
                    int nLoopcc = 1;
                    // The sub-caption row is written only in detail mode, which matches the extra
                    // row counted above.
                    if (isOutputAllDetailInfo)
                    {
                        nLoopcc++;
                        wordObj.WriteTable(objsyncbstable, nLoopcc, 1, "", 2);
                        wordObj.WriteTable(objsyncbstable, nLoopcc, 2, Properties.Resources.strBaselines, 2);// 基线
                        wordObj.WriteTable(objsyncbstable, nLoopcc, 3, "Ratio", 2);
                        wordObj.WriteTable(objsyncbstable, nLoopcc, 4, "RMS" + Unit.GetLabel("(m)"), 2);
                        wordObj.WriteTable(objsyncbstable, nLoopcc, 5, "DX" + Unit.GetLabel("(m)"), 2);
                        wordObj.WriteTable(objsyncbstable, nLoopcc, 6, "DY" + Unit.GetLabel("(m)"), 2);
                        wordObj.WriteTable(objsyncbstable, nLoopcc, 7, "DZ" + Unit.GetLabel("(m)"), 2);
                        wordObj.WriteTable(objsyncbstable, nLoopcc, 8, Properties.Resources.strBslength + Unit.GetLabel("(m)"), 2); // 基线长度
                        wordObj.WriteTable(objsyncbstable, nLoopcc, 9, "", 2);
                    }

                    // The worst cell is identified by loop index and cell index. Both must match
                    // for the worst mark, so one index alone never flags a row.
                    int WorstSynLoopIndex = -1, WorstSynBSIndex = -1;
                    // Both indexes start at -1. If FindWorstSynLoop leaves them there, no row
                    // matches and none is marked.
                    FindWorstSynLoop(ProcessMain, ref  WorstSynLoopIndex, ref WorstSynBSIndex);

                    // Loops are written in SynchLoopList order, the same order used for the row
                    // count.
                    for (int nsync_2 = 0; nsync_2 < ntmp_lpc1; nsync_2++)
                    {
                        // Cancellation is checked once per loop, not per cell.
                        if (!Document.ProcessMain.KeepDataProcess)
                        {
                            return;     //数据处理过程已经中止
                        }

                        PostProcess.Loop synlooptmp = ProcessMain.SynchLoopList[nsync_2];
                        string synresult = "";
                        // 循环
                        int intLpcls = synlooptmp.CelList.Count;
                        // Cells are written in CelList order, so the 1-based suffix in the name
                        // follows that order.
                        for (int nsync_3 = 0; nsync_3 < intLpcls; nsync_3++)
                        {
                            // Each cell fills one summary row and, in detail mode, one row per
                            // member baseline with a result.
                            SingleCel syncellobj = synlooptmp.CelList[nsync_3];
                            nLoopcc++;
                            synresult = "";
                            string strworst = "";
                            // Total loop length is the average baseline length times the number of
                            // baselines. For example, an average of 1200 m over 3 baselines gives
                            // 3600 m.
                            double tmlen = syncellobj.avgLength * (double)syncellobj.ThreeBSNames.Count;
                            // The worst mark needs a match on both the loop index and the cell
                            // index.
                            if (nsync_2 == WorstSynLoopIndex && nsync_3 == WorstSynBSIndex)
                            {
                                strworst = Properties.Resources.strWorst;
                            }
                            // The verdict comes from the cell's own IsOK.
                            if (syncellobj.IsOK)
                            {
                                synresult = Properties.Resources.strPassed;
                            }
                            else
                            {
                                synresult = Properties.Resources.strFailed;
                            }
                            // Cells are named after the loop with a 1-based suffix, for example
                            // L1-1, L1-2.
                            wordObj.WriteTable(objsyncbstable, nLoopcc, 1, synlooptmp.LoopName + "-" + (nsync_3 + 1).ToString() + strworst, 0);
                            wordObj.WriteTable(objsyncbstable, nLoopcc, 2, synresult, 0);
                            // The closures use the precision_mm format, while the limits below use
                            // one decimal.
                            wordObj.WriteTable(objsyncbstable, nLoopcc, 3, Unit.Convert("mm", syncellobj.Wx).ToString(precision_mm), 0);
                            wordObj.WriteTable(objsyncbstable, nLoopcc, 4, Unit.Convert("mm", syncellobj.Wy).ToString(precision_mm), 0);
                            wordObj.WriteTable(objsyncbstable, nLoopcc, 5, Unit.Convert("mm", syncellobj.Wz).ToString(precision_mm), 0);
                            wordObj.WriteTable(objsyncbstable, nLoopcc, 6, Unit.Convert("mm", syncellobj.Ws).ToString(precision_mm), 0);
                            // The total length is printed in metres with two decimals.
                            wordObj.WriteTable(objsyncbstable, nLoopcc, 7, Unit.Convert("m", tmlen).ToString("f2"), 0);
                            // WxyzLimit is the tolerance for the three component closures;
                            // WsLimit, in the next column, is the one for the total closure.
                            wordObj.WriteTable(objsyncbstable, nLoopcc, 8, Unit.Convert("mm", syncellobj.WxyzLimit).ToString("f1"), 0);
                            wordObj.WriteTable(objsyncbstable, nLoopcc, 9, Unit.Convert("mm", syncellobj.WsLimit).ToString("f1"), 0);
                            // The closure is expressed as parts per million of loop length: Ws /
                            // length × 10⁶. A closure of 0.012 m over 3600 m gives 3.33. A zero
                            // length produces Infinity or NaN in the cell instead of throwing. The
                            // value uses raw Ws, not the unit-converted figure.
                            wordObj.WriteTable(objsyncbstable, nLoopcc, 10, (syncellobj.Ws / tmlen * 1000000).ToString("f2"), 0);
                            // In detail mode the cell's member rows follow its summary row.
                            if (isOutputAllDetailInfo)
                            {
                                // Members are written in ThreeBSNames order, and that list's Count
                                // also sized the rows.
                                for (int nsync_1 = 0; nsync_1 < syncellobj.ThreeBSNames.Count; nsync_1++)
                                {
                                    string name = syncellobj.ThreeBSNames[nsync_1];
                                    // The indexer lookup means every member name must be a static
                                    // baseline in the map built above.
                                    StaticLine line = dictStaticLineName[name];
                                    // Only members whose final result is not null produce a row.
                                    StaticSloveBaseResult tmpresult = line.SolveResultManage.GetLastResult();
                                    if (tmpresult != null)
                                    {
                                        double xditu = 0;
                                        if (tmpresult is StaticSloveFixedResult)
                                        {
                                            xditu = ((StaticSloveFixedResult)tmpresult).Ratio;
                                        }
                                        nLoopcc++;
                                        wordObj.WriteTable(objsyncbstable, nLoopcc, 1, "", 0);
                                        wordObj.WriteTable(objsyncbstable, nLoopcc, 2, name, 0);
                                        // Ratio comes from the final solution when it is fixed and
                                        // is 0 otherwise, rounded to one decimal.
                                        wordObj.WriteTable(objsyncbstable, nLoopcc, 3, Math.Round(xditu, 1).ToString(), 0);
                                        // The member values are rounded to four decimals in
                                        // metres, as in the repeat table's member rows.
                                        wordObj.WriteTable(objsyncbstable, nLoopcc, 4, Math.Round(Unit.Convert("m", tmpresult.Rms), 4).ToString(), 0);
                                        wordObj.WriteTable(objsyncbstable, nLoopcc, 5, Math.Round(Unit.Convert("m", tmpresult.DX), 4).ToString(), 0);
                                        wordObj.WriteTable(objsyncbstable, nLoopcc, 6, Math.Round(Unit.Convert("m", tmpresult.DY), 4).ToString(), 0);
                                        wordObj.WriteTable(objsyncbstable, nLoopcc, 7, Math.Round(Unit.Convert("m", tmpresult.DZ), 4).ToString(), 0);
                                        wordObj.WriteTable(objsyncbstable, nLoopcc, 8, Math.Round(Unit.Convert("m", tmpresult.Linelength), 4).ToString(), 0);
                                        wordObj.WriteTable(objsyncbstable, nLoopcc, 9, "", 0);
                                    }
                                }
                            }
                        }
                    }
                    // Autofit over every cell row and member row written above.
                    objsyncbstable.AutoFitBehavior(Microsoft.Office.Interop.Word.WdAutoFitBehavior.wdAutoFitContent);
                    try
                    {
                        wordObj.Move2End();
                    }
                    catch (Exception)
                    {

                    }
                    // The blank line separates the sync table from the async heading.
                    wordObj.WriteLine(Environment.NewLine);

                    //判定异步环的闭合差
                    nii_bssummary++;
                    // Asynchronous loop table, laid out and row-counted exactly like the
                    // synchronous one.
                    wordObj.WriteTitleLine(nii + "." + nii_bssummary + " " + Properties.Resources.strASyncBSCheck, "标题 3"); // 异步环检核
                    // Row tally for the async table, counted like the sync one: one row per cell
                    // plus its members in detail mode.
                    int nasynbsnum = 0;
                    int ntmp_lpc1_2 = ProcessMain.AsynchLoopList.Count;
                    for (int ii1 = 0; ii1 < ntmp_lpc1_2; ii1++)
                    {
                        PostProcess.Loop syntmploop = ProcessMain.AsynchLoopList[ii1];
                        for (int j = 0; j < syntmploop.CelList.Count; j++)
                        {
                            if (isOutputAllDetailInfo)
                            {
                                nasynbsnum = nasynbsnum + syntmploop.CelList[j].ThreeBSNames.Count + 1;
                            }
                            else
                            {
                                nasynbsnum = nasynbsnum + 1;
                            }
                        }
                    }
                    // Plus the caption row, and the sub-caption row in detail mode.
                    int nAsyncount1 = nasynbsnum + 1;
                    if (isOutputAllDetailInfo)
                    {
                        nAsyncount1++;
                    }

                    // Ten columns, as in the sync table.
                    var objAsyncbstable = wordObj.InsertTable(nAsyncount1, 10);
                    wordObj.WriteTable(objAsyncbstable, 1, 1, Properties.Resources.strName, 2);
                    wordObj.WriteTable(objAsyncbstable, 1, 2, Properties.Resources.strQualityChecks, 2);
                    wordObj.WriteTable(objAsyncbstable, 1, 3, "WX" + Unit.GetLabel("(mm)"), 2);
                    wordObj.WriteTable(objAsyncbstable, 1, 4, "WY" + Unit.GetLabel("(mm)"), 2);
                    wordObj.WriteTable(objAsyncbstable, 1, 5, "WZ" + Unit.GetLabel("(mm)"), 2);
                    wordObj.WriteTable(objAsyncbstable, 1, 6, "WS" + Unit.GetLabel("(mm)"), 2);
                    wordObj.WriteTable(objAsyncbstable, 1, 7, Properties.Resources.strLoopTotalLength + Unit.GetLabel("(m)"), 2);
                    wordObj.WriteTable(objAsyncbstable, 1, 8, Properties.Resources.strXYZTolerance + Unit.GetLabel("(mm)"), 2);
                    wordObj.WriteTable(objAsyncbstable, 1, 9, Properties.Resources.strSTolerance + Unit.GetLabel("(mm)"), 2);
                    wordObj.WriteTable(objAsyncbstable, 1, 10, Properties.Resources.strLoopRelativeError, 2); // 闭合差相对精度

                    // The row cursor from the synchronous table is reused and must be reset to the
                    // header row here.
                    nLoopcc = 1;
                    // The sub-caption row is written only in detail mode.
                    if (isOutputAllDetailInfo)
                    {
                        nLoopcc++;
                        wordObj.WriteTable(objAsyncbstable, nLoopcc, 1, "", 2);
                        wordObj.WriteTable(objAsyncbstable, nLoopcc, 2, Properties.Resources.strBaselines, 2);// 基线
                        wordObj.WriteTable(objAsyncbstable, nLoopcc, 3, "Ratio", 2);
                        wordObj.WriteTable(objAsyncbstable, nLoopcc, 4, "RMS" + Unit.GetLabel("(m)"), 2);
                        wordObj.WriteTable(objAsyncbstable, nLoopcc, 5, "DX" + Unit.GetLabel("(m)"), 2);
                        wordObj.WriteTable(objAsyncbstable, nLoopcc, 6, "DY" + Unit.GetLabel("(m)"), 2);
                        wordObj.WriteTable(objAsyncbstable, nLoopcc, 7, "DZ" + Unit.GetLabel("(m)"), 2);
                        wordObj.WriteTable(objAsyncbstable, nLoopcc, 8, Properties.Resources.strBslength + Unit.GetLabel("(m)"), 2); // 基线长度
                        wordObj.WriteTable(objAsyncbstable, nLoopcc, 9, "", 2);
                    }

                    // Both indexes start at -1 before the async search fills them.
                    int WorstASynLoopIndex = -1, WorstASynBSIndex = -1;
                    FindWorstASynLoop(ProcessMain, ref WorstASynLoopIndex, ref WorstASynBSIndex);

                    // Loops are written in AsynchLoopList order, the same order used for the row
                    // count.
                    for (int nasync_2 = 0; nasync_2 < ntmp_lpc1_2; nasync_2++)
                    {
                        // Cancellation is checked once per async loop.
                        if (!Document.ProcessMain.KeepDataProcess)
                        {
                            return;     //数据处理过程已经中止
                        }

                        PostProcess.Loop asynlooptmp = ProcessMain.AsynchLoopList[nasync_2];
                        string asynresult = "";
                        // 循环
                        int intLpcls = asynlooptmp.CelList.Count;
                        for (int nasync_3 = 0; nasync_3 < intLpcls; nasync_3++)
                        {
                            // Each async cell fills one summary row plus member rows in detail
                            // mode.
                            SingleCel asyncellobj = asynlooptmp.CelList[nasync_3];
                            nLoopcc++;

                            asynresult = "";
                            string strworst = "";
                            // Same total-length rule as for synchronous cells: average length ×
                            // baseline count.
                            double tmlen = asyncellobj.avgLength * (double)asyncellobj.ThreeBSNames.Count;
                            // The mark needs both indexes to match, as in the sync table.
                            if (nasync_2 == WorstASynLoopIndex && nasync_3 == WorstASynBSIndex)
                            {
                                strworst = Properties.Resources.strWorst;
                            }
                            if (asyncellobj.IsOK)
                            {
                                asynresult = Properties.Resources.strPassed;
                            }
                            else
                            {
                                asynresult = Properties.Resources.strFailed;
                            }
                            // Cells are named after their loop with a 1-based dash suffix, plus
                            // the worst mark when it applies.
                            wordObj.WriteTable(objAsyncbstable, nLoopcc, 1, asynlooptmp.LoopName + "-" + (nasync_3 + 1).ToString() + strworst, 0);
                            wordObj.WriteTable(objAsyncbstable, nLoopcc, 2, asynresult, 0);
                            wordObj.WriteTable(objAsyncbstable, nLoopcc, 3, Unit.Convert("mm", asyncellobj.Wx).ToString(precision_mm), 0);
                            wordObj.WriteTable(objAsyncbstable, nLoopcc, 4, Unit.Convert("mm", asyncellobj.Wy).ToString(precision_mm), 0);
                            wordObj.WriteTable(objAsyncbstable, nLoopcc, 5, Unit.Convert("mm", asyncellobj.Wz).ToString(precision_mm), 0);
                            wordObj.WriteTable(objAsyncbstable, nLoopcc, 6, Unit.Convert("mm", asyncellobj.Ws).ToString(precision_mm), 0);
                            // The total length is printed in metres with two decimals, as for sync
                            // cells.
                            wordObj.WriteTable(objAsyncbstable, nLoopcc, 7, Unit.Convert("m", tmlen).ToString("f2"), 0);
                            wordObj.WriteTable(objAsyncbstable, nLoopcc, 8, Unit.Convert("mm", asyncellobj.WxyzLimit).ToString("f1"), 0);
                            wordObj.WriteTable(objAsyncbstable, nLoopcc, 9, Unit.Convert("mm", asyncellobj.WsLimit).ToString("f1"), 0);
                            // Parts per million of loop length, as for synchronous cells.
                            wordObj.WriteTable(objAsyncbstable, nLoopcc, 10, (asyncellobj.Ws / tmlen * 1000000).ToString("f2"), 0);
                            if (isOutputAllDetailInfo)
                            {
                                // The member loop walks ThreeBSNames, the same list that sized the
                                // rows.
                                for (int nsync_1 = 0; nsync_1 < asyncellobj.ThreeBSNames.Count; nsync_1++)
                                {
                                    string name = asyncellobj.ThreeBSNames[nsync_1];
                                    // The lookup needs each member name to be in the
                                    // static-baseline map.
                                    StaticLine line = dictStaticLineName[name];
                                    StaticSloveBaseResult tmpresult = line.SolveResultManage.GetLastResult();
                                    if (tmpresult != null)
                                    {
                                        double xditu = 0;
                                        if (tmpresult is StaticSloveFixedResult)
                                        {
                                            xditu = ((StaticSloveFixedResult)tmpresult).Ratio;
                                        }
                                        nLoopcc++;
                                        wordObj.WriteTable(objAsyncbstable, nLoopcc, 1, "", 0);
                                        wordObj.WriteTable(objAsyncbstable, nLoopcc, 2, name, 0);
                                        wordObj.WriteTable(objAsyncbstable, nLoopcc, 3, Math.Round(xditu, 1).ToString(), 0);
                                        wordObj.WriteTable(objAsyncbstable, nLoopcc, 4, Math.Round(Unit.Convert("m", tmpresult.Rms), 4).ToString(), 0);
                                        wordObj.WriteTable(objAsyncbstable, nLoopcc, 5, Math.Round(Unit.Convert("m", tmpresult.DX), 4).ToString(), 0);
                                        wordObj.WriteTable(objAsyncbstable, nLoopcc, 6, Math.Round(Unit.Convert("m", tmpresult.DY), 4).ToString(), 0);
                                        wordObj.WriteTable(objAsyncbstable, nLoopcc, 7, Math.Round(Unit.Convert("m", tmpresult.DZ), 4).ToString(), 0);
                                        wordObj.WriteTable(objAsyncbstable, nLoopcc, 8, Math.Round(Unit.Convert("m", tmpresult.Linelength), 4).ToString(), 0);
                                        wordObj.WriteTable(objAsyncbstable, nLoopcc, 9, "", 0);
                                    }
                                }
                            }
                        }
                    }

                    // The async table is autofitted before the progress step, so its widths are
                    // set even if a cancel follows.
                    objAsyncbstable.AutoFitBehavior(Microsoft.Office.Interop.Word.WdAutoFitBehavior.wdAutoFitContent);
                    // Progress step 3 is posted only when the loop checks were written. Without
                    // that flag the bar skips from 2 to 4.
                    Document.ProcessMain.PostStepMsg(new ProStepEventArgs(1, 3, jsz, ""));
                    // A cancel here leaves all three check tables written but the document
                    // unsaved.
                    if (!Document.ProcessMain.KeepDataProcess)
                    {
                        return;   //数据处理过程已经中止
                    }
                    try
                    {
                        wordObj.Move2End();
                    }
                    catch (Exception)
                    {
                      
                    }
                    // The blank line separates the baseline summary from the adjustment section.
                    wordObj.WriteLine(Environment.NewLine);
                }

            }

            // The same flag as the contents list opens the adjustment section.
            if (isOutputnetadjust)
            {
                nii = nii + 1;
                // The adjustment heading takes the next section number, as in the contents list.
                wordObj.WriteTitleLine(nii + " " + Properties.Resources.strAdjust, "标题 2"); // "基线平差"
                // A new sub-counter, stepped under the same null tests as the contents block.
                int nii_adjust = 0;
                // Each adjustment subsection runs only when its result object is non-null.
                if (AjustMain.AdjustResultMa.AdjustResultFree != null)
                {
                    nii_adjust = nii_adjust + 1;
                    // The subsection heading uses the level 3 style, and its tables use the level
                    // 4 headings below.
                    wordObj.WriteTitleLine(nii + "." + nii_adjust + " " + Properties.Resources.strFreeAdjustInWGS84, "标题 3"); // "WGS84下自由平差"
                    // The weakest baseline and weakest point values are shared fields overwritten
                    // by each adjustment section. PrintWeakestBaselineAndPoint must follow its own
                    // section's search before the next section searches again.
                    AdjustReportBuilder.FindWeakestBaseline(AjustMain.AdjustResultMa.AdjustResultFree,
                        ref worstLineName, ref worstLine_xStd, ref worstLine_yStd, ref worstLine_zStd, ref worstLine_Std, ref worstLine_Ralative);
                    AdjustReportBuilder.FindWeakestPoint(AjustMain.AdjustResultMa.AdjustResultFree,
                        ref worstPtName, ref worstPt_xStd, ref worstPt_yStd, ref worstPt_zStd, ref worstPt_Std);

                    // temp1 is an alias for the free result, used by every table of this
                    // subsection.
                    NetAdjust.AdjustFreeResult temp1 = AjustMain.AdjustResultMa.AdjustResultFree;
                    // The counts are the sizes of the result's Lines and Points lists, including
                    // lines and points left out of the adjustment.
                    wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strNumberofGPSBaselines, 60) + temp1.Lines.Count);  // "基线边条数             "
                    wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strNumberofAdjustedPoints, 60) + temp1.Points.Count);  // "固定点个数             "
                    // The confidence level and significance level come from the configuration, not
                    // from the result, so all four adjustment sections print the same values.
                    wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strConfidencelevel, 60) + adjcfg.BSStdLoef.ToString("f2") + "σ");  // "粗差检验置信度         "
                    // The significance level is printed with two decimals and a percent sign
                    // appended. The stored value is not scaled.
                    wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strSignificanceLevelforTauTest, 60) + adjcfg.SignificaceLevel.ToString("f2") + "%");  // "Tau检验显著水平        "
                    // FCB and the chi-square value are printed with four decimals.
                    wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strRatioofStandardErrorofUnitWeight, 60) + temp1.FCB.ToString("f4"));  // "单位权标准偏差之比     "
                    wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strx2TestValue, 60) + temp1.X2CheckValue.ToString("f4"));  // "单位权方差X2检验       "
                    // The chi-square acceptance range is printed from a two-element limit array,
                    // lower bound first.
                    wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strx2TestRange, 60) + temp1.X2CheckLimit[0].ToString("f4") + "  -   " + temp1.X2CheckLimit[1].ToString("f4"));  // "单位权方差X2检验范围(双侧α=0.05)"
                    // bool ToString prints True or False in English, unlike the table cells, which
                    // use GetBoolStr.
                    wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strx2TestResult, 60) + temp1.IsX2checkEligible.ToString());  // "单位权方差X2检验结果   "
                    wordObj.WriteLine("");
                    // The input table caption is numbered n.m.1, one level below the subsection.
                    wordObj.WriteTitleLine(nii + "." + nii_adjust + ".1 " + Properties.Resources.strBaselinesInput, "标题 4");  // "基线输入结果"
                    int basecountaa = temp1.Lines.Count;
                    // One row per adjustment line plus the header. Lines left out of the
                    // adjustment still get a row, with only the name and a not-adjusted note.
                    var objadjustbaselinetable = wordObj.InsertTable(basecountaa + 1, 8);
                    // Row 1 holds the captions. Data rows start at 2.
                    wordObj.WriteTable(objadjustbaselinetable, 1, 1, Properties.Resources.lbBaselineName, 2);  // "基线名"
                    wordObj.WriteTable(objadjustbaselinetable, 1, 2, "Tau", 2);            // 检验值Tau
                    wordObj.WriteTable(objadjustbaselinetable, 1, 3, "DX" + Unit.GetLabel("(m)"), 2);
                    wordObj.WriteTable(objadjustbaselinetable, 1, 4, "DY" + Unit.GetLabel("(m)"), 2);
                    wordObj.WriteTable(objadjustbaselinetable, 1, 5, "DZ" + Unit.GetLabel("(m)"), 2);
                    wordObj.WriteTable(objadjustbaselinetable, 1, 6,  Properties.Resources.strStdDev + Unit.GetLabel("(mm)"), 2);       // "标准差|Dxyz|"
                    wordObj.WriteTable(objadjustbaselinetable, 1, 7,  Properties.Resources.strBslength + Unit.GetLabel("(m)"), 2);   // "基线长度"
                    wordObj.WriteTable(objadjustbaselinetable, 1, 8,   Properties.Resources.lbRtvError, 2);   // "相对精度"
                    // The row cursor starts on the caption row and is increased before each line.
                    int baseiiaa = 1;
                    int basecount = temp1.Lines.Count;
                    for (int baseii = 0; baseii < basecount; baseii++)
                    {
                        baseiiaa = baseiiaa + 1;
                        NetAdjust.Adjust3DLine nnline = temp1.Lines[baseii];  // nnline 基线
                        // A line left out of the adjustment fills only its name and the
                        // not-adjusted note, and its other six cells stay empty.
                        if (!temp1.Lines[baseii].IsJoinAdjust)
                        {
                            wordObj.WriteTable(objadjustbaselinetable, baseiiaa, 1, temp1.Lines[baseii].LineName, 0);
                            wordObj.WriteTable(objadjustbaselinetable, baseiiaa, 2, Properties.Resources.lbNotJoinAdjust, 0);  // "[不参与平差]"
                        }
                        else
                        {
                            wordObj.WriteTable(objadjustbaselinetable, baseiiaa, 1, nnline.LineName, 0);
                            // The Tau column shows the test outcome through GetBoolStr rather than
                            // a numeric Tau value.
                            wordObj.WriteTable(objadjustbaselinetable, baseiiaa, 2, GetBoolStr(nnline.IsTauEigible), 0);
                            // The adjusted components are in metres with four decimals.
                            wordObj.WriteTable(objadjustbaselinetable, baseiiaa, 3, Unit.Convert("m", nnline.DX_Adjusted).ToString("f4"), 0);
                            wordObj.WriteTable(objadjustbaselinetable, baseiiaa, 4, Unit.Convert("m", nnline.DY_Adjusted).ToString("f4"), 0);
                            wordObj.WriteTable(objadjustbaselinetable, baseiiaa, 5, Unit.Convert("m", nnline.DZ_Adjusted).ToString("f4"), 0);
                            // The combined standard deviation is the root sum of squares of the
                            // three component standard deviations. For example, 3, 4 and 12 mm
                            // give 13 mm. The same value is passed to the relative precision
                            // string.
                            double tmpxyz = Math.Sqrt(nnline.DX_Adjusted_STD * nnline.DX_Adjusted_STD + nnline.DY_Adjusted_STD * nnline.DY_Adjusted_STD + nnline.DZ_Adjusted_STD * nnline.DZ_Adjusted_STD);
                            // The combined standard deviation is converted to millimetres and
                            // formatted with precision_mm.
                            wordObj.WriteTable(objadjustbaselinetable, baseiiaa, 6, Unit.Convert("mm", tmpxyz).ToString(precision_mm), 0);   // 标准差
                            // The adjusted length uses the class-level precision_m format string.
                            wordObj.WriteTable(objadjustbaselinetable, baseiiaa, 7, Unit.Convert("m", nnline.AdjustedLineLength).ToString(precision_m), 0);  //基线长度
                            // GetRtvStr builds the relative-precision text from the stored
                            // relative error and the combined standard deviation just computed.
                            wordObj.WriteTable(objadjustbaselinetable, baseiiaa, 8, GetRtvStr(nnline.RalativeError, tmpxyz), 0);  //相对精度
                        }
                    }

                    // Autofit after all line rows are written.
                    objadjustbaselinetable.AutoFitBehavior(Microsoft.Office.Interop.Word.WdAutoFitBehavior.wdAutoFitContent);
                    // This call has no try, unlike the ones in the baseline summary. An exception
                    // here ends the report unsaved.
                    wordObj.Move2End();

                    // The blank line separates the input table from the residual heading.
                    wordObj.WriteLine(Environment.NewLine);
                    // The residual table caption is numbered n.m.2.
                    wordObj.WriteTitleLine(nii + "." + nii_adjust + ".2 " + Properties.Resources.lbBaselineResiduals, "标题 4"); // 基线边改正数
                    int baseiiaa2 = 1;
                    // One row per line plus a caption row, the same row count as the input table.
                    int basecount2 = temp1.Lines.Count;
                    // The free adjustment residual table has 10 columns, one more than the
                    // constrained tables, because it also prints the combined residual standard
                    // deviation.
                    var adjustbasechangetable = wordObj.InsertTable(basecount2 + 1, 10);
                    // These captions are shared with the constrained residual tables, except for
                    // the four standard-deviation columns.
                    wordObj.WriteTable(adjustbasechangetable, 1, 1, Properties.Resources.lbBaselineName, 2);  // 基线名
                    wordObj.WriteTable(adjustbasechangetable, 1, 2, "Tau", 2);  // 检验值Tau
                    wordObj.WriteTable(adjustbasechangetable, 1, 3, Properties.Resources.strTaulimit + Unit.GetLabel("(mm)"), 2);            // 准值
                    wordObj.WriteTable(adjustbasechangetable, 1, 4, "VDX" + Unit.GetLabel("(mm)"), 2); // 固定点的残差
                    wordObj.WriteTable(adjustbasechangetable, 1, 5, "VDY" + Unit.GetLabel("(mm)"), 2);
                    wordObj.WriteTable(adjustbasechangetable, 1, 6, "VDZ" + Unit.GetLabel("(mm)"), 2);
                    wordObj.WriteTable(adjustbasechangetable, 1, 7,  Properties.Resources.strStdDev + "_VDX" + Unit.GetLabel("(mm)"), 2); // 底点VD (DX,dY,dZ)标准差-mm
                    wordObj.WriteTable(adjustbasechangetable, 1, 8,  Properties.Resources.strStdDev +"_VDY" + Unit.GetLabel("(mm)"), 2);
                    wordObj.WriteTable(adjustbasechangetable, 1, 9,  Properties.Resources.strStdDev + "_VDZ" + Unit.GetLabel("(mm)"), 2);
                    wordObj.WriteTable(adjustbasechangetable, 1, 10,  Properties.Resources.strStdDev + Unit.GetLabel("(mm)"), 2); // 标准差|Dxyz|-mm

                    // The row cursor starts on the caption row.
                    int baserowindex = 1;
                    int baserowcount = temp1.Lines.Count;
                    for (int baseii2 = 0; baseii2 < baserowcount; baseii2++)
                    {
                        baserowindex = baserowindex + 1;
                        NetAdjust.Adjust3DLine basertline = temp1.Lines[baseii2];  // nnline 基线
                        // Lines left out of the adjustment get a name and the note only, as in the
                        // input table.
                        if (!basertline.IsJoinAdjust)
                        {
                            wordObj.WriteTable(adjustbasechangetable, baserowindex, 1, basertline.LineName, 0);
                            wordObj.WriteTable(adjustbasechangetable, baserowindex, 2, Properties.Resources.lbNotJoinAdjust, 0); //"[不参与平差]"
                        }
                        else
                        {
                            // Combined residual standard deviation as root sum of squares,
                            // computed the same way as the line standard deviation above.
                            double tmpzd = Math.Sqrt(basertline.DX_VV_STD * basertline.DX_VV_STD + basertline.DY_VV_STD * basertline.DY_VV_STD + basertline.DZ_VV_STD * basertline.DZ_VV_STD);
                            wordObj.WriteTable(adjustbasechangetable, baserowindex, 1, basertline.LineName, 0);
                            wordObj.WriteTable(adjustbasechangetable, baserowindex, 2, GetBoolStr(basertline.IsTauEigible), 0);
                            // The Tau limit is converted to millimetres with one decimal.
                            wordObj.WriteTable(adjustbasechangetable, baserowindex, 3, Unit.Convert("mm", basertline.taulimit).ToString("f1"), 0);
                            // Residual = adjusted minus observed component, converted to
                            // millimetres. For example, adjusted 100.0123 m against observed
                            // 100.0100 m prints 2.3.
                            wordObj.WriteTable(adjustbasechangetable, baserowindex, 4, Unit.Convert("mm", basertline.DX_Adjusted - basertline.DX).ToString("f1"), 0);   // 平差后权值阵
                            wordObj.WriteTable(adjustbasechangetable, baserowindex, 5, Unit.Convert("mm", basertline.DY_Adjusted - basertline.DY).ToString("f1"), 0);
                            wordObj.WriteTable(adjustbasechangetable, baserowindex, 6, Unit.Convert("mm", basertline.DZ_Adjusted - basertline.DZ).ToString("f1"), 0);
                            // The three residual standard deviations go in columns 7 to 9, and
                            // their root sum of squares in column 10.
                            wordObj.WriteTable(adjustbasechangetable, baserowindex, 7, Unit.Convert("mm", basertline.DX_VV_STD).ToString(precision_mm), 0);    // 基线边点VD标准差
                            wordObj.WriteTable(adjustbasechangetable, baserowindex, 8, Unit.Convert("mm", basertline.DY_VV_STD).ToString(precision_mm), 0);
                            wordObj.WriteTable(adjustbasechangetable, baserowindex, 9, Unit.Convert("mm", basertline.DZ_VV_STD).ToString(precision_mm), 0);
                            wordObj.WriteTable(adjustbasechangetable, baserowindex, 10, Unit.Convert("mm", tmpzd).ToString(precision_mm), 0);
                        }
                    }

                    // Autofit after all residual rows are written.
                    adjustbasechangetable.AutoFitBehavior(Microsoft.Office.Interop.Word.WdAutoFitBehavior.wdAutoFitContent);

                    wordObj.Move2End();
                    wordObj.WriteLine(Environment.NewLine);
                    //输出空间直角坐标及其误差(Xsdja-无约束，ddd-无约束) 
                    wordObj.WriteTitleLine(nii+"." + nii_adjust + ".3 "+Properties.Resources.strResultOfFreeAdjustInWGS84, "标题 4"); //  "WGS84下无约束平差坐标结果"
                    // One row per point plus the caption row.
                    int adjustptcout = temp1.Points.Count;  // 点数 
                    // Eight columns: name, B, L, H, the three standard deviations and their
                    // combined value.
                    var adjustptresulttable = wordObj.InsertTable(adjustptcout + 1, 8);
                    wordObj.WriteTable(adjustptresulttable, 1, 1, Properties.Resources.lbStationName, 2);  //"点名"
                    wordObj.WriteTable(adjustptresulttable, 1, 2, "B", 2);
                    wordObj.WriteTable(adjustptresulttable, 1, 3, "L", 2);
                    wordObj.WriteTable(adjustptresulttable, 1, 4, "H" + Unit.GetLabel("(m)"), 2);
                    wordObj.WriteTable(adjustptresulttable, 1, 5,   Properties.Resources.strStdDev + "_B" + Unit.GetLabel("(mm)"), 2); // 标准差(B-mm)"
                    wordObj.WriteTable(adjustptresulttable, 1, 6,  Properties.Resources.strStdDev + "_L" + Unit.GetLabel("(mm)"), 2);    // 标准差(l-mm)"
                    wordObj.WriteTable(adjustptresulttable, 1, 7,   Properties.Resources.strStdDev + "_H" + Unit.GetLabel("(mm)"), 2);  // 标准差(H-mm)"
                    wordObj.WriteTable(adjustptresulttable, 1, 8,  Properties.Resources.strStdDev + Unit.GetLabel("(mm)"), 2); // 标准差|Dxyz|-mm

                    // The point row cursor starts on the caption row.
                    int adjustptrow = 1;
                    int adjustptrowcount = temp1.Points.Count;
                    for (int ii2 = 0; ii2 < adjustptrowcount; ii2++)
                    {
                        adjustptrow = adjustptrow + 1;
                        NetAdjust.AdjustPoint nnpt = temp1.Points[ii2];
                        // A point left out of the adjustment shows its name and the not-connected
                        // note only.
                        if (!nnpt.isConnected)
                        {
                            wordObj.WriteTable(adjustptresulttable, adjustptrow, 1, nnpt.PName, 0);
                            wordObj.WriteTable(adjustptresulttable, adjustptrow, 2, Properties.Resources.lbNotConnected, 0); // "[不参与平差]"
                        }
                        else
                        {
                            // The Dxyh diagonal holds variances, so each standard deviation is its
                            // square root. The total is the square root of the three variances
                            // summed.
                            double tmpzd = Math.Sqrt(nnpt.Dxyh[0, 0] + nnpt.Dxyh[1, 1] + nnpt.Dxyh[2, 2]);
                            // The adjusted WGS84 position is turned into geodetic b, l and h,
                            // which feed the three coordinate cells.
                            Position.GeoPosition gpos = nnpt.WGS84PosAjusted.ConvertToGeoPosition();
                            // Latitude and longitude are printed in degrees, minutes and seconds
                            // with three decimals of a second. The last flag picks the latitude
                            // form against the longitude form.
                            string bstr = Coord.Radian2DMS(3, gpos.b, true, true);  // 秒级
                            string lstr = Coord.Radian2DMS(3, gpos.l, true, false);  // 秒级
                            wordObj.WriteTable(adjustptresulttable, adjustptrow, 1, nnpt.PName, 0);
                            wordObj.WriteTable(adjustptresulttable, adjustptrow, 2, bstr, 0);
                            wordObj.WriteTable(adjustptresulttable, adjustptrow, 3, lstr, 0);
                            // The height is printed in metres with four decimals, unlike latitude
                            // and longitude, which are printed as text.
                            wordObj.WriteTable(adjustptresulttable, adjustptrow, 4, Unit.Convert("m", gpos.h).ToString("f4"), 0);
                            // The B, L and H standard deviations are the square roots of the three
                            // Dxyh diagonal terms, converted to millimetres.
                            wordObj.WriteTable(adjustptresulttable, adjustptrow, 5, Unit.Convert("mm", Math.Sqrt(nnpt.Dxyh[0, 0])).ToString(precision_mm), 0);
                            wordObj.WriteTable(adjustptresulttable, adjustptrow, 6, Unit.Convert("mm", Math.Sqrt(nnpt.Dxyh[1, 1])).ToString(precision_mm), 0);
                            wordObj.WriteTable(adjustptresulttable, adjustptrow, 7, Unit.Convert("mm", Math.Sqrt(nnpt.Dxyh[2, 2])).ToString(precision_mm), 0);
                            wordObj.WriteTable(adjustptresulttable, adjustptrow, 8, Unit.Convert("mm", tmpzd).ToString(precision_mm), 0);
                        }
                    }

                    // Autofit after all point rows, before the weakest-item summary is written.
                    adjustptresulttable.AutoFitBehavior(Microsoft.Office.Interop.Word.WdAutoFitBehavior.wdAutoFitContent);
                    wordObj.Move2End();
                    wordObj.WriteLine(Environment.NewLine);

                    // false selects the 3D form of the weakest-item summary. Only the 2D section
                    // passes true.
                    PrintWeakestBaselineAndPoint(wordObj, false);
                }

                
                // The progress step is posted even when there is no free result, so steps stay in
                // order whichever adjustments exist.
                Document.ProcessMain.PostStepMsg(new ProStepEventArgs(1, 4, jsz, ""));
                // A cancel here keeps the free-adjustment output but skips every later adjustment
                // section.
                if (!Document.ProcessMain.KeepDataProcess)
                {
                    return;   //数据处理过程已经中止
                }

                // This move and the blank line run even when there was no free result.
                wordObj.Move2End();
                wordObj.WriteLine(Environment.NewLine);

                // The WGS84 constrained adjustment takes the next sub-number only when its result
                // is non-null.
                if (AjustMain.AdjustResultMa.AdjustResult84Cont != null)
                {
                    nii_adjust = nii_adjust + 1;
                    wordObj.WriteTitleLine(nii + "." + nii_adjust + " " + Properties.Resources.strConstrantAdjustInWGS84, "标题 3");  // "WGS84下约束平差"
                    // temp1 is declared again in this block's scope, now holding the constrained
                    // result.
                    NetAdjust.AdjustWGS84ConstrantResult temp1 = AjustMain.AdjustResultMa.AdjustResult84Cont;
                    // The weakest-item fields are refilled from this result, replacing any values
                    // left by the free section.
                    AdjustReportBuilder.FindWeakestBaseline(temp1,
                        ref worstLineName, ref worstLine_xStd, ref worstLine_yStd, ref worstLine_zStd, ref worstLine_Std, ref worstLine_Ralative);
                    AdjustReportBuilder.FindWeakestPoint(temp1,
                         ref worstPtName, ref worstPt_xStd, ref worstPt_yStd, ref worstPt_zStd, ref worstPt_Std);

                    // The summary lines follow the same layout and formats as the free section.
                    wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strNumberofGPSBaselines, 60) + temp1.Lines.Count);  // "基线边条数             "
                    wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strNumberofAdjustedPoints, 60) + temp1.Points.Count);  // "固定点个数             "
                    wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strConfidencelevel, 60) + adjcfg.BSStdLoef.ToString("f2") + "σ");  // "粗差检验置信度         "
                    wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strSignificanceLevelforTauTest, 60) + adjcfg.SignificaceLevel.ToString("f2") + "%");  // "Tau检验显著水平        "
                    wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strRatioofStandardErrorofUnitWeight, 60) + temp1.FCB.ToString("f4"));  // "单位权标准偏差之比     "
                    wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strx2TestValue, 60) + temp1.X2CheckValue.ToString("f4"));  // "单位权方差X2检验       "
                    wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strx2TestRange, 60) + temp1.X2CheckLimit[0].ToString("f4") + "  -   " + temp1.X2CheckLimit[1].ToString("f4"));  // "单位权方差X2检验范围(双侧α=0.05)
                    wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strx2TestResult, 60) + temp1.IsX2checkEligible.ToString());  // "单位权方差X2检验结果   "
                    // The blank line separates the summary lines from the first table caption.
                    wordObj.WriteLine(""); //输出空行

                    // The input caption here comes from a different resource than the free
                    // section's.
                    wordObj.WriteTitleLine(nii + "." + nii_adjust + ".1 " + Properties.Resources.strBaselinesInputforconstrantwgs84, "标题 4");  // "基线输入结果"
                    int baseiic = temp1.Lines.Count;
                    // One row per line plus the caption row, eight columns as in the free input
                    // table.
                    var objafconstrabasetable = wordObj.InsertTable(baseiic + 1, 8);
                    wordObj.WriteTable(objafconstrabasetable, 1, 1, Properties.Resources.lbBaselineName, 2);  // "基线名"
                    wordObj.WriteTable(objafconstrabasetable, 1, 2, "Tau", 2);    // 检验值Tau
                    wordObj.WriteTable(objafconstrabasetable, 1, 3, "DX" + Unit.GetLabel("(m)"), 2);
                    wordObj.WriteTable(objafconstrabasetable, 1, 4, "DY" + Unit.GetLabel("(m)"), 2);
                    wordObj.WriteTable(objafconstrabasetable, 1, 5, "DZ" + Unit.GetLabel("(m)"), 2);
                    wordObj.WriteTable(objafconstrabasetable, 1, 6,  Properties.Resources.strStdDev + Unit.GetLabel("(mm)"), 2);  // "标准差|Dxyz|"
                    wordObj.WriteTable(objafconstrabasetable, 1, 7,  Properties.Resources.strBslength + Unit.GetLabel("(m)"), 2);  // "基线长度"
                    wordObj.WriteTable(objafconstrabasetable, 1, 8,   Properties.Resources.lbRtvError, 2);  // "相对精度"
                    // The row cursor starts on the caption row.
                    int baseiiaa = 1;
                    int basecount = temp1.Lines.Count;
                    for (int baseii = 0; baseii < basecount; baseii++)
                    {
                        baseiiaa = baseiiaa + 1;
                        NetAdjust.Adjust3DLine nnline = temp1.Lines[baseii];  // nnline 基线
                        // Lines left out of the adjustment show only their name and the
                        // not-adjusted note.
                        if (!temp1.Lines[baseii].IsJoinAdjust)
                        {
                            wordObj.WriteTable(objafconstrabasetable, baseiiaa, 1, temp1.Lines[baseii].LineName, 0);
                            wordObj.WriteTable(objafconstrabasetable, baseiiaa, 2, Properties.Resources.lbNotJoinAdjust, 0); // "[不参与平差]"
                        }
                        else
                        {
                            wordObj.WriteTable(objafconstrabasetable, baseiiaa, 1, nnline.LineName, 0);
                            wordObj.WriteTable(objafconstrabasetable, baseiiaa, 2, GetBoolStr(nnline.IsTauEigible), 0);
                            wordObj.WriteTable(objafconstrabasetable, baseiiaa, 3, Unit.Convert("m", nnline.DX_Adjusted).ToString("f4"), 0);
                            wordObj.WriteTable(objafconstrabasetable, baseiiaa, 4, Unit.Convert("m", nnline.DY_Adjusted).ToString("f4"), 0);
                            wordObj.WriteTable(objafconstrabasetable, baseiiaa, 5, Unit.Convert("m", nnline.DZ_Adjusted).ToString("f4"), 0);
                            // Same root-sum-of-squares combined standard deviation as in the free
                            // input table.
                            double tmpxyz = Math.Sqrt(nnline.DX_Adjusted_STD * nnline.DX_Adjusted_STD + nnline.DY_Adjusted_STD * nnline.DY_Adjusted_STD + nnline.DZ_Adjusted_STD * nnline.DZ_Adjusted_STD);
                            wordObj.WriteTable(objafconstrabasetable, baseiiaa, 6, Unit.Convert("mm", tmpxyz).ToString(precision_mm), 0);   // 标准差
                            wordObj.WriteTable(objafconstrabasetable, baseiiaa, 7, Unit.Convert("m", nnline.AdjustedLineLength).ToString(precision_m), 0);  //基线长度
                            // The relative-precision text uses this section's relative error and
                            // combined deviation.
                            wordObj.WriteTable(objafconstrabasetable, baseiiaa, 8, GetRtvStr(nnline.RalativeError, tmpxyz), 0);  //相对精度
                        }
                    }

                    // Autofit after all input rows are written.
                    objafconstrabasetable.AutoFitBehavior(Microsoft.Office.Interop.Word.WdAutoFitBehavior.wdAutoFitContent);
                    
                    wordObj.Move2End();

                    wordObj.WriteLine(Environment.NewLine);

                    // The residual caption is numbered n.m.2, as in the free section.
                    wordObj.WriteTitleLine(nii + "." + nii_adjust + ".2 " + Properties.Resources.lbBaselineResiduals, "标题 4"); // 基线边改正数
                    int baseiiaa2 = 1;
                    int basecount2 = temp1.Lines.Count;
                    // Constrained residual tables have 9 columns and show the residual standard
                    // deviations dVd* in place of the combined figure.
                    var adjustbasechangetable = wordObj.InsertTable(basecount2 + 1, 9);
                    wordObj.WriteTable(adjustbasechangetable, 1, 1, Properties.Resources.lbBaselineName, 2);  // "基线名"
                    wordObj.WriteTable(adjustbasechangetable, 1, 2, "Tau", 2); // 检验值Tau
                    wordObj.WriteTable(adjustbasechangetable, 1, 3, Properties.Resources.strTaulimit + Unit.GetLabel("(mm)"), 2); // 准值
                    wordObj.WriteTable(adjustbasechangetable, 1, 4, "VDX" + Unit.GetLabel("(mm)"), 2);  // 固定点的残差
                    wordObj.WriteTable(adjustbasechangetable, 1, 5, "VDY" + Unit.GetLabel("(mm)"), 2);
                    wordObj.WriteTable(adjustbasechangetable, 1, 6, "VDZ" + Unit.GetLabel("(mm)"), 2);
                    wordObj.WriteTable(adjustbasechangetable, 1, 7, "dVDX" + Unit.GetLabel("(mm)"), 2); // 底点VD (DX,dY,dZ)标准差-mm
                    wordObj.WriteTable(adjustbasechangetable, 1, 8, "dVDY" + Unit.GetLabel("(mm)"), 2);
                    wordObj.WriteTable(adjustbasechangetable, 1, 9, "dVDZ" + Unit.GetLabel("(mm)"), 2);

                    // The residual row cursor starts on the caption row.
                    int baserowindex = 1;
                    int baserowcount = temp1.Lines.Count;
                    for (int baseii2 = 0; baseii2 < baserowcount; baseii2++)
                    {
                        baserowindex = baserowindex + 1;
                        NetAdjust.Adjust3DLine basertline = temp1.Lines[baseii2];  // nnline 基线
                        // Lines left out of the adjustment fill only their first two cells.
                        if (!basertline.IsJoinAdjust)
                        {
                            wordObj.WriteTable(adjustbasechangetable, baserowindex, 1, basertline.LineName, 0);
                            wordObj.WriteTable(adjustbasechangetable, baserowindex, 2, Properties.Resources.lbNotJoinAdjust, 0);  //"[不参与平差]"
                        }
                        else
                        {
                            wordObj.WriteTable(adjustbasechangetable, baserowindex, 1, basertline.LineName, 0);
                            wordObj.WriteTable(adjustbasechangetable, baserowindex, 2, GetBoolStr(basertline.IsTauEigible), 0);
                            wordObj.WriteTable(adjustbasechangetable, baserowindex, 3, Unit.Convert("mm", basertline.taulimit).ToString("f1"), 0);
                            // The residuals are adjusted minus observed, in millimetres with one
                            // decimal, as in the free table.
                            wordObj.WriteTable(adjustbasechangetable, baserowindex, 4, Unit.Convert("mm", basertline.DX_Adjusted - basertline.DX).ToString("f1"), 0);   // 平差后权值阵
                            wordObj.WriteTable(adjustbasechangetable, baserowindex, 5, Unit.Convert("mm", basertline.DY_Adjusted - basertline.DY).ToString("f1"), 0);
                            wordObj.WriteTable(adjustbasechangetable, baserowindex, 6, Unit.Convert("mm", basertline.DZ_Adjusted - basertline.DZ).ToString("f1"), 0);
                            // The dVd values are converted to millimetres and use the precision_mm
                            // format.
                            wordObj.WriteTable(adjustbasechangetable, baserowindex, 7, Unit.Convert("mm", basertline.dVdX).ToString(precision_mm), 0);
                            wordObj.WriteTable(adjustbasechangetable, baserowindex, 8, Unit.Convert("mm", basertline.dVdY).ToString(precision_mm), 0);
                            wordObj.WriteTable(adjustbasechangetable, baserowindex, 9, Unit.Convert("mm", basertline.dVdZ).ToString(precision_mm), 0);
                        }
                    }
                    // Autofit after all residual rows are written.
                    adjustbasechangetable.AutoFitBehavior(Microsoft.Office.Interop.Word.WdAutoFitBehavior.wdAutoFitContent);
                    wordObj.Move2End();
                    wordObj.WriteLine(Environment.NewLine);

                    //输出空间直角坐标及其误差
                    wordObj.WriteTitleLine(nii + "." + nii_adjust + ".3 " + Properties.Resources.strResultOfConstrantAdjustInWGS84, "标题 4"); //  "WGS84下约束平差坐标结果"
                    // One row per point plus the caption row.
                    int adjustptcout = temp1.Points.Count;  // 点数 
                    // The WGS84 constrained point table has 7 columns; it has no combined standard
                    // deviation column.
                    var adjustptresulttable = wordObj.InsertTable(adjustptcout + 1, 7);
                    wordObj.WriteTable(adjustptresulttable, 1, 1, Properties.Resources.lbStationName, 2);  //"点名"
                    wordObj.WriteTable(adjustptresulttable, 1, 2, "B", 2);
                    wordObj.WriteTable(adjustptresulttable, 1, 3, "L", 2);
                    wordObj.WriteTable(adjustptresulttable, 1, 4, "H" + Unit.GetLabel("(m)"), 2);
                    wordObj.WriteTable(adjustptresulttable, 1, 5,  Properties.Resources.strStdDev + "_B" + Unit.GetLabel("(mm)"), 2); // 标准差(B-mm)"
                    wordObj.WriteTable(adjustptresulttable, 1, 6,  Properties.Resources.strStdDev + "_L" + Unit.GetLabel("(mm)"), 2);    // 标准差(l-mm)"
                    wordObj.WriteTable(adjustptresulttable, 1, 7,   Properties.Resources.strStdDev + "_H" + Unit.GetLabel("(mm)"), 2);  // 标准差(H-mm)"

                    // The point row cursor starts on the caption row.
                    int adjustptrow = 1;
                    int adjustptrowcount = temp1.Points.Count;
                    for (int ii2 = 0; ii2 < adjustptrowcount; ii2++)
                    {
                        adjustptrow = adjustptrow + 1;
                        // Points left out show their name and the not-connected note only.
                        if (!temp1.Points[ii2].isConnected)
                        {
                            wordObj.WriteTable(adjustptresulttable, adjustptrow, 1, temp1.Points[ii2].PName, 0);
                            wordObj.WriteTable(adjustptresulttable, adjustptrow, 2, Properties.Resources.lbNotConnected, 0); // "[不参与平差]"
                        }
                        else
                        {
                            // The geodetic conversion and DMS formatting are the same as in the
                            // free point table.
                            Position.GeoPosition gpos = temp1.Points[ii2].WGS84PosAjusted.ConvertToGeoPosition();
                            string bstr = Coord.Radian2DMS(3, gpos.b, true, true);  // 秒级
                            string lstr = Coord.Radian2DMS(3, gpos.l, true, false);  // 秒级
                            wordObj.WriteTable(adjustptresulttable, adjustptrow, 1, temp1.Points[ii2].PName, 0);
                            wordObj.WriteTable(adjustptresulttable, adjustptrow, 2, bstr, 0);
                            wordObj.WriteTable(adjustptresulttable, adjustptrow, 3, lstr, 0);
                            wordObj.WriteTable(adjustptresulttable, adjustptrow, 4, Unit.Convert("m", gpos.h).ToString("f4"), 0);
                            // The per-axis standard deviations are the square roots of the Dxyh
                            // diagonal, converted to millimetres.
                            wordObj.WriteTable(adjustptresulttable, adjustptrow, 5, Unit.Convert("mm", Math.Sqrt(temp1.Points[ii2].Dxyh[0, 0])).ToString(precision_mm), 0);
                            wordObj.WriteTable(adjustptresulttable, adjustptrow, 6, Unit.Convert("mm", Math.Sqrt(temp1.Points[ii2].Dxyh[1, 1])).ToString(precision_mm), 0);
                            wordObj.WriteTable(adjustptresulttable, adjustptrow, 7, Unit.Convert("mm", Math.Sqrt(temp1.Points[ii2].Dxyh[2, 2])).ToString(precision_mm), 0);
                        }
                    }

                    // Autofit after all point rows are written.
                    adjustptresulttable.AutoFitBehavior(Microsoft.Office.Interop.Word.WdAutoFitBehavior.wdAutoFitContent);
                    wordObj.Move2End();
                    wordObj.WriteLine(Environment.NewLine);

                    // This prints the weakest items just found for this constrained result, in the
                    // 3D form.
                    PrintWeakestBaselineAndPoint(wordObj, false);
                }
                
                // Step 5 is posted whether or not a WGS84 constrained result exists.
                Document.ProcessMain.PostStepMsg(new ProStepEventArgs(1, 5, jsz, ""));
                if (!Document.ProcessMain.KeepDataProcess)
                {
                    return;   //数据处理过程已经中止
                }

                // This move and the blank line run even when the constrained section was skipped.
                wordObj.Move2End();
                wordObj.WriteLine(Environment.NewLine);
                // 输出局部下的约束平差
                if (AjustMain.AdjustResultMa.AdjustResultLocalCont != null)
                {
                    // The local 3D constrained adjustment takes the next sub-number when its
                    // result is non-null.
                    nii_adjust = nii_adjust + 1;
                    wordObj.WriteTitleLine(nii + "." + nii_adjust + " " + Properties.Resources.str3DConstrantAdjustInLocal, "标题 3");  //"3D约束平差"

                    NetAdjust.AdjustLocalConstrantResult temp1 = AjustMain.AdjustResultMa.AdjustResultLocalCont;
                    // The weakest-item fields are refilled from the local constrained result.
                    AdjustReportBuilder.FindWeakestBaseline(temp1,
                        ref worstLineName, ref worstLine_xStd, ref worstLine_yStd, ref worstLine_zStd, ref worstLine_Std, ref worstLine_Ralative);
                    AdjustReportBuilder.FindWeakestPoint(temp1,
                         ref worstPtName, ref worstPt_xStd, ref worstPt_yStd, ref worstPt_zStd, ref worstPt_Std);

                    // The summary lines have the same layout as the other sections.
                    wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strNumberofGPSBaselines, 60) + temp1.Lines.Count);  // "基线边条数             "
                    wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strNumberofAdjustedPoints, 60) + temp1.Points.Count);  // "固定点个数             "
                    wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strConfidencelevel, 60) + adjcfg.BSStdLoef.ToString("f2") + "σ");  // "粗差检验置信度         "
                    wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strSignificanceLevelforTauTest, 60) + adjcfg.SignificaceLevel.ToString("f2") + "%");  // "Tau检验显著水平        "
                    wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strRatioofStandardErrorofUnitWeight, 60) + temp1.FCB.ToString("f4"));  // "单位权标准偏差之比     "
                    wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strx2TestValue, 60) + temp1.X2CheckValue.ToString("f4"));  // "单位权方差X2检验       "
                    wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strx2TestRange, 60) + temp1.X2CheckLimit[0].ToString("f4") + "  -   " + temp1.X2CheckLimit[1].ToString("f4"));  // "单位权方差X2检验范围(双侧α=0.05)
                    wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strx2TestResult, 60) + temp1.IsX2checkEligible.ToString());  // "单位权方差X2检验结果   "
                    if (AjustMain.AdjustResultMa.AdjustResultLocalCont != null)
                    {
                        NetAdjust.AdjustLocalConstrantResult tempr = AjustMain.AdjustResultMa.AdjustResultLocalCont;
                        // The seven-parameter block is printed only when the adjustment computed a
                        // new set of those parameters.
                        if (tempr.isCalcuedSevenParm)
                        {
                            wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.str3dherlmertpara, 60));
                            // The seven parameters are printed as one line of text built by
                            // SPs.GetString.
                            wordObj.WriteLine(tempr.newDatumPar.SPs.GetString());
                        }
                    }

                    // The blank line separates the summary from the first table caption.
                    wordObj.WriteLine("");
                    wordObj.WriteTitleLine(nii + "." + nii_adjust + ".1 " + Properties.Resources.strBaselinesInputfor3dconstrantlocal, "标题 4");  // "基线输入结果"
                    int baseiic = temp1.Lines.Count;
                    // One row per line plus the caption row, eight columns.
                    var objafconstrabasetable = wordObj.InsertTable(baseiic + 1, 8);
                    wordObj.WriteTable(objafconstrabasetable, 1, 1, Properties.Resources.lbBaselineName, 2);  // "基线名"
                    wordObj.WriteTable(objafconstrabasetable, 1, 2, "Tau", 2);        // 检验值Tau
                    wordObj.WriteTable(objafconstrabasetable, 1, 3, "DX" + Unit.GetLabel("(m)"), 2);
                    wordObj.WriteTable(objafconstrabasetable, 1, 4, "DY" + Unit.GetLabel("(m)"), 2);
                    wordObj.WriteTable(objafconstrabasetable, 1, 5, "DZ" + Unit.GetLabel("(m)"), 2);
                    wordObj.WriteTable(objafconstrabasetable, 1, 6,  Properties.Resources.strStdDev + Unit.GetLabel("(mm)"), 2);  // "标准差|Dxyz|"
                    wordObj.WriteTable(objafconstrabasetable, 1, 7,  Properties.Resources.strBslength + Unit.GetLabel("(m)"), 2);  // "基线长度"
                    wordObj.WriteTable(objafconstrabasetable, 1, 8,   Properties.Resources.lbRtvError, 2);  // "相对精度"
                    // The row cursor starts on the caption row.
                    int baseiiaa = 1;
                    int basecount = temp1.Lines.Count;
                    for (int baseii = 0; baseii < basecount; baseii++)
                    {
                        baseiiaa = baseiiaa + 1;
                        NetAdjust.Adjust3DLine nnline = temp1.Lines[baseii];  // nnline 基线
                        // Lines left out of the adjustment show only their name and the
                        // not-adjusted note.
                        if (!temp1.Lines[baseii].IsJoinAdjust)
                        {
                            wordObj.WriteTable(objafconstrabasetable, baseiiaa, 1, temp1.Lines[baseii].LineName, 0);
                            wordObj.WriteTable(objafconstrabasetable, baseiiaa, 2, Properties.Resources.lbNotJoinAdjust, 0); // "[不参与平差]"
                        }
                        else
                        {
                            wordObj.WriteTable(objafconstrabasetable, baseiiaa, 1, nnline.LineName, 0);
                            wordObj.WriteTable(objafconstrabasetable, baseiiaa, 2, GetBoolStr(nnline.IsTauEigible), 0);
                            wordObj.WriteTable(objafconstrabasetable, baseiiaa, 3, Unit.Convert("m", nnline.DX_Adjusted).ToString("f4"), 0);
                            wordObj.WriteTable(objafconstrabasetable, baseiiaa, 4, Unit.Convert("m", nnline.DY_Adjusted).ToString("f4"), 0);
                            wordObj.WriteTable(objafconstrabasetable, baseiiaa, 5, Unit.Convert("m", nnline.DZ_Adjusted).ToString("f4"), 0);
                            // Same root-sum-of-squares combined standard deviation as in the other
                            // 3D input tables.
                            double tmpxyz = Math.Sqrt(nnline.DX_Adjusted_STD * nnline.DX_Adjusted_STD + nnline.DY_Adjusted_STD * nnline.DY_Adjusted_STD + nnline.DZ_Adjusted_STD * nnline.DZ_Adjusted_STD);
                            wordObj.WriteTable(objafconstrabasetable, baseiiaa, 6, Unit.Convert("mm", tmpxyz).ToString(precision_mm), 0);   // 标准差
                            wordObj.WriteTable(objafconstrabasetable, baseiiaa, 7, Unit.Convert("m", nnline.AdjustedLineLength).ToString(precision_m), 0);  //基线长度
                            wordObj.WriteTable(objafconstrabasetable, baseiiaa, 8, GetRtvStr(nnline.RalativeError, tmpxyz), 0);  //相对精度
                        }
                    }
                    // Autofit after all input rows are written.
                    objafconstrabasetable.AutoFitBehavior(Microsoft.Office.Interop.Word.WdAutoFitBehavior.wdAutoFitContent);
                    wordObj.Move2End();
                    wordObj.WriteLine(Environment.NewLine);
                    wordObj.WriteTitleLine(nii + "." + nii_adjust + ".2 " + Properties.Resources.lbBaselineResiduals, "标题 4"); // 基线边改正数
                    int baseiiaa2 = 1;
                    int basecount2 = temp1.Lines.Count;
                    // Nine columns, as in the WGS84 constrained residual table.
                    var adjustbasechangetable = wordObj.InsertTable(basecount2 + 1, 9);
                    wordObj.WriteTable(adjustbasechangetable, 1, 1, Properties.Resources.lbBaselineName, 2);  // "基线名"
                    wordObj.WriteTable(adjustbasechangetable, 1, 2, "Tau", 2);  // 检验值Tau
                    wordObj.WriteTable(adjustbasechangetable, 1, 3, Properties.Resources.strTaulimit + Unit.GetLabel("(mm)"), 2);            // 准值
                    wordObj.WriteTable(adjustbasechangetable, 1, 4, "VDX" + Unit.GetLabel("(mm)"), 2); // 固定点的残差
                    wordObj.WriteTable(adjustbasechangetable, 1, 5, "VDY" + Unit.GetLabel("(mm)"), 2);
                    wordObj.WriteTable(adjustbasechangetable, 1, 6, "VDZ" + Unit.GetLabel("(mm)"), 2);
                    wordObj.WriteTable(adjustbasechangetable, 1, 7, "dVDX" + Unit.GetLabel("(mm)"), 2); // 底点VD (DX,dY,dZ)标准差-mm
                    wordObj.WriteTable(adjustbasechangetable, 1, 8, "dVDY" + Unit.GetLabel("(mm)"), 2);
                    wordObj.WriteTable(adjustbasechangetable, 1, 9, "dVDZ" + Unit.GetLabel("(mm)"), 2);
                    // The residual row cursor starts on the caption row.
                    int baserowindex = 1;
                    int baserowcount = temp1.Lines.Count;
                    for (int baseii2 = 0; baseii2 < baserowcount; baseii2++)
                    {
                        baserowindex = baserowindex + 1;
                        NetAdjust.Adjust3DLine basertline = temp1.Lines[baseii2];  // nnline 基线
                        if (!basertline.IsJoinAdjust)
                        {
                            wordObj.WriteTable(adjustbasechangetable, baserowindex, 1, basertline.LineName, 0);
                            wordObj.WriteTable(adjustbasechangetable, baserowindex, 2, Properties.Resources.lbNotJoinAdjust, 0);  //"[不参与平差]"
                        }
                        else
                        {
                            wordObj.WriteTable(adjustbasechangetable, baserowindex, 1, basertline.LineName, 0);
                            wordObj.WriteTable(adjustbasechangetable, baserowindex, 2, GetBoolStr(basertline.IsTauEigible), 0);
                            wordObj.WriteTable(adjustbasechangetable, baserowindex, 3, Unit.Convert("mm", basertline.taulimit).ToString("f1"), 0);
                            // The residuals are adjusted minus observed per component, in
                            // millimetres with one decimal.
                            wordObj.WriteTable(adjustbasechangetable, baserowindex, 4, Unit.Convert("mm", basertline.DX_Adjusted - basertline.DX).ToString("f1"), 0);   // 平差后权值阵
                            wordObj.WriteTable(adjustbasechangetable, baserowindex, 5, Unit.Convert("mm", basertline.DY_Adjusted - basertline.DY).ToString("f1"), 0);
                            wordObj.WriteTable(adjustbasechangetable, baserowindex, 6, Unit.Convert("mm", basertline.DZ_Adjusted - basertline.DZ).ToString("f1"), 0);
                            wordObj.WriteTable(adjustbasechangetable, baserowindex, 7, Unit.Convert("mm", basertline.dVdX).ToString(precision_mm), 0);
                            wordObj.WriteTable(adjustbasechangetable, baserowindex, 8, Unit.Convert("mm", basertline.dVdY).ToString(precision_mm), 0);
                            wordObj.WriteTable(adjustbasechangetable, baserowindex, 9, Unit.Convert("mm", basertline.dVdZ).ToString(precision_mm), 0);
                        }
                    }
                    // Autofit after all residual rows are written.
                    adjustbasechangetable.AutoFitBehavior(Microsoft.Office.Interop.Word.WdAutoFitBehavior.wdAutoFitContent);
                    wordObj.Move2End();
                    wordObj.WriteLine(Environment.NewLine);

                    //输出局部坐标及其误差
                    wordObj.WriteTitleLine(nii + "." + nii_adjust + ".3 " + Properties.Resources.strResultOf3DConstrantAdjustInLocal, "标题 4"); //  "3D约束平差结果"
                    // One row per point plus the caption row.
                    int adjustptcout = temp1.Points.Count;  // 点数 
                    // Local 3D points are printed as N, E, U with the same per-axis and combined
                    // standard deviations as the geodetic tables.
                    var adjustptresulttable = wordObj.InsertTable(adjustptcout + 1, 8);
                    wordObj.WriteTable(adjustptresulttable, 1, 1, Properties.Resources.lbStationName, 2);  //"点名"
                    // N, E and U values come from LocalPosAjusted, in metres with four decimals.
                    wordObj.WriteTable(adjustptresulttable, 1, 2, "N" + Unit.GetLabel("(m)"), 2);
                    wordObj.WriteTable(adjustptresulttable, 1, 3, "E" + Unit.GetLabel("(m)"), 2);
                    wordObj.WriteTable(adjustptresulttable, 1, 4, "U" + Unit.GetLabel("(m)"), 2);
                    wordObj.WriteTable(adjustptresulttable, 1, 5,  Properties.Resources.strStdDev + "_N" + Unit.GetLabel("(mm)"), 2); // 标准差(N-mm)"
                    wordObj.WriteTable(adjustptresulttable, 1, 6,  Properties.Resources.strStdDev + "_E" + Unit.GetLabel("(mm)"), 2);    // 标准差(E-mm)"
                    wordObj.WriteTable(adjustptresulttable, 1, 7,  Properties.Resources.strStdDev + "_U" + Unit.GetLabel("(mm)"), 2);  // 标准差(U-mm)"
                    wordObj.WriteTable(adjustptresulttable, 1, 8,  Properties.Resources.strPtError +Properties.Resources.strStdDev + Unit.GetLabel("(mm)"), 2);
                    // The point row cursor starts on the caption row.
                    int adjustptrow = 1;
                    int adjustptrowcount = temp1.Points.Count;
                    for (int ii2 = 0; ii2 < adjustptrowcount; ii2++)
                    {
                        adjustptrow = adjustptrow + 1;
                        NetAdjust.AdjustPoint nnpt = temp1.Points[ii2];
                        // Points left out show their name and the not-connected note only.
                        if (!nnpt.isConnected)
                        {
                            wordObj.WriteTable(adjustptresulttable, adjustptrow, 1, nnpt.PName, 0);
                            wordObj.WriteTable(adjustptresulttable, adjustptrow, 2, Properties.Resources.lbNotConnected, 0); // "[不参与平差]"
                        }
                        else
                        {
                            wordObj.WriteTable(adjustptresulttable, adjustptrow, 1, nnpt.PName, 0);
                            wordObj.WriteTable(adjustptresulttable, adjustptrow, 2, Unit.Convert("m", nnpt.LocalPosAjusted.n).ToString("f4"), 0);
                            wordObj.WriteTable(adjustptresulttable, adjustptrow, 3, Unit.Convert("m", nnpt.LocalPosAjusted.e).ToString("f4"), 0);
                            wordObj.WriteTable(adjustptresulttable, adjustptrow, 4, Unit.Convert("m", nnpt.LocalPosAjusted.u).ToString("f4"), 0);
                            wordObj.WriteTable(adjustptresulttable, adjustptrow, 5, Unit.Convert("mm", Math.Sqrt(nnpt.Dxyh[0, 0])).ToString(precision_mm), 0);
                            wordObj.WriteTable(adjustptresulttable, adjustptrow, 6, Unit.Convert("mm", Math.Sqrt(nnpt.Dxyh[1, 1])).ToString(precision_mm), 0);
                            wordObj.WriteTable(adjustptresulttable, adjustptrow, 7, Unit.Convert("mm", Math.Sqrt(nnpt.Dxyh[2, 2])).ToString(precision_mm), 0);
                            // The combined error is the square root of all three Dxyh diagonal
                            // terms, converted to millimetres.
                            wordObj.WriteTable(adjustptresulttable, adjustptrow, 8, Unit.Convert("mm", Math.Sqrt(nnpt.Dxyh[0, 0] + nnpt.Dxyh[1, 1] + nnpt.Dxyh[2, 2])).ToString(precision_mm), 0);
                        }
                    }
                    // Autofit after all point rows, before the weakest-item summary.
                    adjustptresulttable.AutoFitBehavior(Microsoft.Office.Interop.Word.WdAutoFitBehavior.wdAutoFitContent);
                    wordObj.Move2End();
                    wordObj.WriteLine(Environment.NewLine);
                    // This prints the weakest items found for the local 3D result, in the 3D form.
                    PrintWeakestBaselineAndPoint(wordObj, false);
                }

                // Step 6 is posted whether or not a local constrained result exists.
                Document.ProcessMain.PostStepMsg(new ProStepEventArgs(1, 6, jsz, ""));
                if (!Document.ProcessMain.KeepDataProcess)
                {
                    return;   //数据处理过程已经中止
                }

                // Before the 2D section there is one more blank line than between the earlier
                // adjustment sections.
                wordObj.Move2End();
                wordObj.WriteLine(Environment.NewLine);
                wordObj.WriteLine("");
                //二维网平差
                if (AjustMain.AdjustResultMa.AdjustResult2D != null)
                {
                    // The 2D adjustment takes the last sub-number when its result is non-null.
                    nii_adjust = nii_adjust + 1;
                    wordObj.WriteTitleLine(nii + "." + nii_adjust + " " + Properties.Resources.str2DConstrantAdjustInLocal, "标题 3");
                    NetAdjust.Adjust2DResult temp1 = AjustMain.AdjustResultMa.AdjustResult2D;

                    // The weakest-item fields are refilled from the 2D result, to be printed in
                    // the 2D form at the end of this block.
                    AdjustReportBuilder.FindWeakestBaseline(temp1,
                        ref worstLineName, ref worstLine_xStd, ref worstLine_yStd, ref worstLine_zStd, ref worstLine_Std, ref worstLine_Ralative);
                    AdjustReportBuilder.FindWeakestPoint(temp1,
                         ref worstPtName, ref worstPt_xStd, ref worstPt_yStd, ref worstPt_zStd, ref worstPt_Std);

                    // The 2D result keeps its lines in Ajust2DLines and counts only UsedPoints for
                    // the point total. Its table below still lists every point in Points.
                    wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strNumberofGPSBaselines, 60) + temp1.Ajust2DLines.Count);  // "基线边条数             "
                    // UsedPoints is counted here, while the point table below lists every entry of
                    // Points, so the two totals can differ.
                    wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strNumberofAdjustedPoints, 60) + temp1.UsedPoints.Count);  // "固定点个数             "
                    wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strConfidencelevel, 60) + adjcfg.BSStdLoef.ToString("f2") + "σ");  // "粗差检验置信度         "
                    wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strSignificanceLevelforTauTest, 60) + adjcfg.SignificaceLevel.ToString("f2") + "%");  // "Tau检验显著水平        "
                    wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strRatioofStandardErrorofUnitWeight, 60) + temp1.FCB.ToString("f4"));  // "单位权标准偏差之比     "
                    wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strx2TestValue, 60) + temp1.X2CheckValue.ToString("f4"));  // "单位权方差X2检验       "
                    wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strx2TestRange, 60) + temp1.X2CheckLimit[0].ToString("f4") + "  -   " + temp1.X2CheckLimit[1].ToString("f4"));  // "单位权方差X2检验范围(双侧α=0.05)
                    wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strx2TestResult, 60) + temp1.IsX2checkEligible.ToString());  // "单位权方差X2检验结果   "
                    if (AjustMain.AdjustResultMa.AdjustResult2D != null)
                    {
                        NetAdjust.Adjust2DResult atempr = AjustMain.AdjustResultMa.AdjustResult2D;
                        wordObj.WriteLine("");
                        // The 2D parameter block is introduced by a padded label line, followed by
                        // the text from FPs.GetString.
                        wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.str2dherlmertpara, 60));
                        // The 2D adjustment always prints both the plane transformation and the
                        // height fitting parameters of the new datum.
                        wordObj.WriteLine(atempr.newDatumPar.FPs.GetString());
                        wordObj.WriteLine("");
                        wordObj.WriteLine(QUADATIACore.Tool.myPadLeft(Properties.Resources.strHeightFittingParameter, 60));
                        // The height fitting parameters are printed as text from HPs.GetString,
                        // under their own label.
                        wordObj.WriteLine(atempr.newDatumPar.HPs.GetString());
                    }

                    // The blank line separates the parameter text from the first table caption.
                    wordObj.WriteLine("");
                    wordObj.WriteTitleLine(nii + "." + nii_adjust + ".1 " + Properties.Resources.strBaselinesInputfor2dconstrantlocal, "标题 4");  // "基线输入结果"
                    // One row per 2D line plus the caption row.
                    int basecount = temp1.Ajust2DLines.Count;
                    // The 2D line tables carry only N and E components, so they have 7 columns
                    // instead of 8 or 9.
                    var objafconstrabasetable = wordObj.InsertTable(basecount + 1, 7);
                    wordObj.WriteTable(objafconstrabasetable, 1, 1, Properties.Resources.lbBaselineName, 2);  // "基线名"
                    wordObj.WriteTable(objafconstrabasetable, 1, 2, "Tau", 2);        // 检验值Tau
                    wordObj.WriteTable(objafconstrabasetable, 1, 3, "DN" + Unit.GetLabel("(m)"), 2);
                    wordObj.WriteTable(objafconstrabasetable, 1, 4, "DE" + Unit.GetLabel("(m)"), 2);
                    wordObj.WriteTable(objafconstrabasetable, 1, 5,  Properties.Resources.strStdDev + Unit.GetLabel("(mm)"), 2);  // "标准差|Dxyz|"
                    wordObj.WriteTable(objafconstrabasetable, 1, 6,  Properties.Resources.strBslength + Unit.GetLabel("(m)"), 2);  // "基线长度"
                    wordObj.WriteTable(objafconstrabasetable, 1, 7,   Properties.Resources.lbRtvError, 2);  // "相对精度"
                    // The row cursor starts on the caption row.
                    int baseiiaa = 1;
                    int basecount2 = temp1.Ajust2DLines.Count;
                    for (int baseii = 0; baseii < basecount2; baseii++)
                    {
                        baseiiaa = baseiiaa + 1;
                        NetAdjust.Adjust2DLine nnline = temp1.Ajust2DLines[baseii];  // nnline 基线
                        // Lines left out of the adjustment show only their name and the
                        // not-adjusted note.
                        if (!nnline.IsJoinAdjust)
                        {
                            wordObj.WriteTable(objafconstrabasetable, baseiiaa, 1, nnline.LineName, 0);
                            wordObj.WriteTable(objafconstrabasetable, baseiiaa, 2, Properties.Resources.lbNotJoinAdjust, 0); 
                        }
                        else
                        {
                            wordObj.WriteTable(objafconstrabasetable, baseiiaa, 1, nnline.LineName, 0);
                            wordObj.WriteTable(objafconstrabasetable, baseiiaa, 2, GetBoolStr(nnline.IsTauEigible), 0);
                            // Dx_Adjusted fills the DN column and Dy_Adjusted the DE column, in
                            // metres with four decimals.
                            wordObj.WriteTable(objafconstrabasetable, baseiiaa, 3, Unit.Convert("m", nnline.Dx_Adjusted).ToString("f4"), 0);
                            wordObj.WriteTable(objafconstrabasetable, baseiiaa, 4, Unit.Convert("m", nnline.Dy_Adjusted).ToString("f4"), 0);
                            // Plane standard deviation as the root sum of squares of the two
                            // components. For example, 3 and 4 mm give 5 mm.
                            double tmpxy = Math.Sqrt(nnline.Dx_Adjusted_STD * nnline.Dx_Adjusted_STD + nnline.Dy_Adjusted_STD * nnline.Dy_Adjusted_STD);
                            // The plane standard deviation is converted to millimetres with
                            // precision_mm.
                            wordObj.WriteTable(objafconstrabasetable, baseiiaa, 5, Unit.Convert("mm", tmpxy).ToString(precision_mm), 0);
                            // The adjusted length uses the precision_m format string.
                            wordObj.WriteTable(objafconstrabasetable, baseiiaa, 6, Unit.Convert("m", nnline.AdjustedLineLength).ToString(precision_m), 0);  //基线长度
                            // The relative-precision text here takes the plane standard deviation
                            // rather than a 3D one.
                            wordObj.WriteTable(objafconstrabasetable, baseiiaa, 7, GetRtvStr(nnline.RalativeError, tmpxy), 0);  //相对精度
                        }
                    }

                    // Autofit after all 2D input rows are written.
                    objafconstrabasetable.AutoFitBehavior(Microsoft.Office.Interop.Word.WdAutoFitBehavior.wdAutoFitContent);
                    wordObj.Move2End();
                    wordObj.WriteLine(Environment.NewLine);
                    wordObj.WriteTitleLine(nii + "." + nii_adjust + ".2 " + Properties.Resources.lbBaselineResiduals, "标题 4"); // 基线边改正数
                    int baseiiaa2 = 1;
                    int basecount2b = temp1.Ajust2DLines.Count;
                    // Seven columns: name, Tau, limit, two residuals and two residual standard
                    // deviations.
                    var adjustbasechangetable = wordObj.InsertTable(basecount2b + 1, 7);
                    wordObj.WriteTable(adjustbasechangetable, 1, 1, Properties.Resources.lbBaselineName, 2);  // "基线名"
                    wordObj.WriteTable(adjustbasechangetable, 1, 2, "Tau", 2);  // 检验值Tau
                    wordObj.WriteTable(adjustbasechangetable, 1, 3, Properties.Resources.strTaulimit + Unit.GetLabel("(mm)"), 2);            // 准值
                    wordObj.WriteTable(adjustbasechangetable, 1, 4, "VDN" + Unit.GetLabel("(mm)"), 2); // 固定点的残差
                    wordObj.WriteTable(adjustbasechangetable, 1, 5, "VDE" + Unit.GetLabel("(mm)"), 2);
                    wordObj.WriteTable(adjustbasechangetable, 1, 6, "dVDN" + Unit.GetLabel("(mm)"), 2); // 底点VD (DX,dY,dZ)标准差-mm
                    wordObj.WriteTable(adjustbasechangetable, 1, 7, "dVDE" + Unit.GetLabel("(mm)"), 2);

                    // The residual row cursor starts on the caption row.
                    int baserowindex = 1;
                    int baserowcount = temp1.Ajust2DLines.Count;
                    for (int baseii2 = 0; baseii2 < baserowcount; baseii2++)
                    {
                        baserowindex = baserowindex + 1;
                        NetAdjust.Adjust2DLine basertline = temp1.Ajust2DLines[baseii2];  // nnline 基线
                        // Lines left out of the adjustment fill only their first two cells.
                        if (!basertline.IsJoinAdjust)
                        {
                            wordObj.WriteTable(adjustbasechangetable, baserowindex, 1, basertline.LineName, 0);
                            wordObj.WriteTable(adjustbasechangetable, baserowindex, 2, Properties.Resources.lbNotJoinAdjust, 0);  //"[不参与平差]"
                        }
                        else
                        {
                            wordObj.WriteTable(adjustbasechangetable, baserowindex, 1, basertline.LineName, 0);
                            wordObj.WriteTable(adjustbasechangetable, baserowindex, 2, GetBoolStr(basertline.IsTauEigible), 0);
                            // The Tau limit is converted to millimetres with one decimal.
                            wordObj.WriteTable(adjustbasechangetable, baserowindex, 3, Unit.Convert("mm", basertline.taulimit).ToString("f1"), 0);
                            // The 2D residual is also adjusted minus observed, per plane
                            // component, in millimetres.
                            wordObj.WriteTable(adjustbasechangetable, baserowindex, 4, Unit.Convert("mm", basertline.Dx_Adjusted - basertline.Dx).ToString("f1"), 0);   // 平差后权值阵
                            wordObj.WriteTable(adjustbasechangetable, baserowindex, 5, Unit.Convert("mm", basertline.Dy_Adjusted - basertline.Dy).ToString("f1"), 0);
                            // dVdN and dVdE are converted to millimetres and use the precision_mm
                            // format.
                            wordObj.WriteTable(adjustbasechangetable, baserowindex, 6, Unit.Convert("mm", basertline.dVdN).ToString(precision_mm), 0);
                            wordObj.WriteTable(adjustbasechangetable, baserowindex, 7, Unit.Convert("mm", basertline.dVdE).ToString(precision_mm), 0);
                        }
                    }

                    // Autofit after all 2D residual rows are written.
                    adjustbasechangetable.AutoFitBehavior(Microsoft.Office.Interop.Word.WdAutoFitBehavior.wdAutoFitContent);
                    wordObj.Move2End();
                    wordObj.WriteLine(Environment.NewLine);

                    //输出局部坐标及其误差
                    wordObj.WriteTitleLine(nii + "." + nii_adjust + ".3 " + Properties.Resources.strResultOf2DConstrantAdjustInLocal, "标题 4"); //  "2D约束平差结果"
                    // Rows come from Points, not UsedPoints, plus the caption row.
                    int adjustptcout = temp1.Points.Count;  // 点数 
                    // 8 columns normally; projection model 4 adds point scale, elevation factor
                    // and combined factor. Header and row writes check the same condition, so they
                    // must change together.
                    int ncc = 8;
                    if (ProjMode == 4)
                    {
                        ncc = 11;
                    }
                   
                    // The column count decided above sizes the table, so the three extra header
                    // cells exist only when ProjMode is 4.
                    var adjustptresulttable = wordObj.InsertTable(adjustptcout + 1, ncc);
                    wordObj.WriteTable(adjustptresulttable, 1, 1, Properties.Resources.lbStationName, 2);  //"点名"
                    wordObj.WriteTable(adjustptresulttable, 1, 2, "N" + Unit.GetLabel("(m)"), 2);
                    wordObj.WriteTable(adjustptresulttable, 1, 3, "E" + Unit.GetLabel("(m)"), 2);
                    // Column 4 shows u from LocalPosAjusted even in this 2D table.
                    wordObj.WriteTable(adjustptresulttable, 1, 4, "U" + Unit.GetLabel("(m)"), 2);
                    wordObj.WriteTable(adjustptresulttable, 1, 5, Properties.Resources.strStdDev + "_N" + Unit.GetLabel("(mm)"), 2); // 标准差(N-mm)"
                    wordObj.WriteTable(adjustptresulttable, 1, 6, Properties.Resources.strStdDev + "_E" + Unit.GetLabel("(mm)"), 2);    // 标准差(E-mm)"
                    // Column 7 is captioned _H here, while the local 3D table uses _U for the same
                    // Dxyh[2,2] value.
                    wordObj.WriteTable(adjustptresulttable, 1, 7, Properties.Resources.strStdDev + "_H" + Unit.GetLabel("(mm)"), 2);  // 标准差(H-mm)"
                    wordObj.WriteTable(adjustptresulttable, 1, 8, Properties.Resources.strPtError + Properties.Resources.strStdDev + Unit.GetLabel("(mm)"), 2);
                    if (ProjMode == 4)
                    {
                        wordObj.WriteTable(adjustptresulttable, 1, 9, Properties.Resources.strScale, 2);
                        wordObj.WriteTable(adjustptresulttable, 1, 10, Properties.Resources.strEleScaleFactor, 2);
                        wordObj.WriteTable(adjustptresulttable, 1, 11, Properties.Resources.strCombineScaleFactor, 2);
                    }

                    // The point row cursor starts on the caption row.
                    int adjustptrow = 1;
                    int adjustptrowcount = temp1.Points.Count;
                    for (int ii2 = 0; ii2 < adjustptrowcount; ii2++)
                    {
                        adjustptrow = adjustptrow + 1;
                        NetAdjust.AdjustPoint nnpt = temp1.Points[ii2];
                        // Points left out fill only two cells, so in ProjMode 4 their three factor
                        // cells stay empty as well.
                        if (!nnpt.isConnected)
                        {
                            wordObj.WriteTable(adjustptresulttable, adjustptrow, 1, nnpt.PName, 0);
                            wordObj.WriteTable(adjustptresulttable, adjustptrow, 2, Properties.Resources.lbNotConnected, 0); // "[不参与平差]"
                        }
                        else
                        {
                            wordObj.WriteTable(adjustptresulttable, adjustptrow, 1, nnpt.PName, 0);
                            // N, E and U are printed in metres with four decimals.
                            wordObj.WriteTable(adjustptresulttable, adjustptrow, 2, Unit.Convert("m", nnpt.LocalPosAjusted.n).ToString("f4"), 0);
                            wordObj.WriteTable(adjustptresulttable, adjustptrow, 3, Unit.Convert("m", nnpt.LocalPosAjusted.e).ToString("f4"), 0);
                            wordObj.WriteTable(adjustptresulttable, adjustptrow, 4, Unit.Convert("m", nnpt.LocalPosAjusted.u).ToString("f4"), 0);
                            wordObj.WriteTable(adjustptresulttable, adjustptrow, 5, Unit.Convert("mm", Math.Sqrt(nnpt.Dxyh[0, 0])).ToString(precision_mm), 0);
                            wordObj.WriteTable(adjustptresulttable, adjustptrow, 6, Unit.Convert("mm", Math.Sqrt(nnpt.Dxyh[1, 1])).ToString(precision_mm), 0);
                            wordObj.WriteTable(adjustptresulttable, adjustptrow, 7, Unit.Convert("mm", Math.Sqrt(nnpt.Dxyh[2, 2])).ToString(precision_mm), 0);
                            // The 2D point error uses only the N and E variances, unlike the 3D
                            // tables, which also add the third diagonal term.
                            wordObj.WriteTable(adjustptresulttable, adjustptrow, 8, Unit.Convert("mm", Math.Sqrt(nnpt.Dxyh[0, 0] + nnpt.Dxyh[1, 1])).ToString(precision_mm), 0);
                            // The factor cells are written only for connected points and only
                            // under projection model 4.
                            if (ProjMode == 4)
                            {
                                // The point scale factor from the geodetic position, the second
                                // eccentricity squared and the central meridian.
                                double tmpgstlmK = GPSData.Constant.GetUTMSacleFactor(nnpt.WGS84GeoPos, localE, v0);  //UTM投影的长度比
                                // The elevation factor takes only the point's geodetic position.
                                // Both temp1.Points[ii2] and nnpt refer to the same point.
                                double tmpgstlmZ = GPSData.Constant.GetUTMEleFactor(temp1.Points[ii2].WGS84GeoPos);//UTM投影面上的长度比
                                // The combined factor is the product of the two. For example,
                                // 0.9996 × 0.99995 ≈ 0.99955005, printed to ten decimals.
                                double tmpgstlmKZ = tmpgstlmK * tmpgstlmZ;//UTM的组合比例
                                // All three factors are printed with ten decimals and no unit
                                // conversion.
                                wordObj.WriteTable(adjustptresulttable, adjustptrow, 9, tmpgstlmK.ToString("f10"), 0);
                                wordObj.WriteTable(adjustptresulttable, adjustptrow, 10, tmpgstlmZ.ToString("f10"), 0);
                                wordObj.WriteTable(adjustptresulttable, adjustptrow, 11, tmpgstlmKZ.ToString("f10"), 0);
                            }
                        }
                    }
                    // Autofit after all 2D point rows, before the weakest-item summary.
                    adjustptresulttable.AutoFitBehavior(Microsoft.Office.Interop.Word.WdAutoFitBehavior.wdAutoFitContent);
                    wordObj.Move2End();
                    wordObj.WriteLine(Environment.NewLine);
                    // true selects the 2D form of the weakest-item summary.
                    PrintWeakestBaselineAndPoint(wordObj, true);
                }
            }

            // Step 7 is the last step posted before saving.
            Document.ProcessMain.PostStepMsg(new ProStepEventArgs(1, 7, jsz, ""));
            // A cancel at this last check still leaves the report unsaved.
            if (!Document.ProcessMain.KeepDataProcess)
            {
                return;   //数据处理过程已经中止
            }

            // The file is saved only after every section and cancellation check has passed. A
            // cancel at any point means no file at outputPath.
            wordObj.SaveWord(outputPath);
        }

    }
}
