/*
 * Writes a framed HTML report as three files in one folder: a frameset page at outputPath,
 * menu.htm with the contents links, and main.htm with the report body. Project info, observation
 * files, baselines, repeat baselines and loop closures come from the PostProjectDoc, and the four
 * adjustment results come from NetAdjustMain. Sections are written strictly in order from 1 to
 * 4.4, and each adjustment section runs only when its result object is non-null. Before an
 * adjustment section prints its weakest line and point, it refreshes the class's shared
 * worst-value fields. Every number passes through Unit.Convert, and every table is framed by a
 * WriteTableOpen and WriteTableClose pair.
 */
using System;
using System.Text;
using NetAdjust;
using System.IO;
using System.Windows.Forms;
using PostProcess;
using System.Windows;
using QUADATIA.CoordLib;
using Graphic;


namespace MELROTOR
{
    /// <summary> 
    /// 项目报告书。 
    /// </summary> 
    public partial class ProjectReportBuilder:iBuilder
    {
    		/// <summary>
        /// 输出Html报告
        /// </summary>
        public static void OutPutHtmlReport(string Title,PostProcess.PostProjectDoc ProcessMain,NetAdjust.NetAdjustMain AjustMain,string outputPath,NetAdjust.NetAdjustConfig adjcfg)
        {
            // These locals are set once, before any file is opened. DatumMode, B2 and L0 are read
            // again only in table 4.4.3, and a, f and b exist only to derive B2.
            int DatumMode;
            double a;
            double f;

            double b;
            double B2;
            double L0;

            // The projection model picks the layout of the 4.4.3 table. A value of 4 adds three
            // scale factor columns.
            DatumMode = ProcessMain.ProInfo.myDatumPar.ProjModel;
            // LocalEllips is an index into pEllipser. Section 1.1 repeats this same lookup to
            // print the ellipsoid's name, A and F, so both places always describe the same
            // ellipsoid.
            a = ProcessMain.ProInfo.myTempPar.pEllipser[ProcessMain.ProInfo.myDatumPar.LocalEllips].A;
            f = ProcessMain.ProInfo.myTempPar.pEllipser[ProcessMain.ProInfo.myDatumPar.LocalEllips].F;
            // F holds the inverse flattening, so the polar radius is a·(1 − 1/F). For a = 6378137
            // and F = 298.257223563 this gives b ≈ 6356752.314 m.
            b = a * (1 - (1.0 / f));//极半径
            // This is the second eccentricity squared, (a² − b²)/b². With the numbers above it
            // comes to about 0.0067394967. It is used only for the grid scale factors in section
            // 4.4 when DatumMode is 4.
            B2 = (a * a - b * b) / (b * b);//第二偏心率平方
            // Central meridian of the projection, passed together with B2 to the grid scale factor
            // calculation.
            L0 = ProcessMain.ProInfo.myDatumPar.PPs.Lo;
            // str is a shared scratch buffer for every pre block in main.htm. Each block starts
            // with a plain assignment rather than +=, so text from the previous block is dropped
            // before the new one is built.
            string str;

            //1:创建标明前言的标记
            StreamWriter sw1 = new StreamWriter(outputPath, false, System.Text.Encoding.UTF8);
            // The frameset page has no report content of its own. It refers to menu.htm and
            // main.htm by bare relative names, which only resolve because the code below writes
            // both pages into the same folder as outputPath.
            sw1.WriteLine("<HTML>");
            sw1.WriteLine("<HEAD>");
            sw1.WriteLine("<TITLE>" + Title + "</TITLE>");
            // The left frame is 212 pixels wide for the contents menu and the rest goes to the
            // report. The frame names "contents" and "main" are the targets the menu links rely
            // on.
            sw1.WriteLine("<FRAMESET COLS=\"212,*\">");
            sw1.WriteLine("<frame src=\"menu.htm\" name=\"contents\">");
            sw1.WriteLine("<frame src=\"main.htm\" name=\"main\">");
            sw1.WriteLine("<NOFRAMES>");
            sw1.WriteLine("<BODY BGCOLOR= FFFFFF TEXT=000000 BACKGROUND=>");
            sw1.WriteLine("<P>");
            sw1.WriteLine("</BODY>");
            sw1.WriteLine("<NOFRAMES>");
            sw1.WriteLine("</FRAMESET>");
            sw1.WriteLine("</HTML>");
            // The writer is closed before sw1 is reassigned to the menu page. One variable holds
            // each writer in turn, so each page must be finished before the next one starts.
            sw1.Close();

            //2：创立目录标记
            string strMenu = Path.GetDirectoryName(outputPath) + "/menu.htm";
            sw1 = new StreamWriter(strMenu, false, System.Text.Encoding.UTF8);
            sw1.WriteLine("<HTML>");
            sw1.WriteLine("<HEAD>");
            sw1.WriteLine("<TITLE>" + Title + "</TITLE>");
            // This sets a default target for links. Each menu link below also names target="main"
            // explicitly.
            sw1.WriteLine("<base target=\"MAIN\">");
            // The background image bg.jpg is referenced relative to the menu page, but this method
            // never writes that image.
            sw1.WriteLine("<BODY BGCOLOR= #FFFFFF TEXT=#000000 BACKGROUND=bg.jpg>");
            sw1.WriteLine("<font face=\"arial\">");

            // The menu heading is the localized contents label, shown large and bold and followed
            // by a horizontal rule above the link table.
            sw1.WriteLine("<font size=+2>" + "<p><b>" + MELROTOR.Properties.Resources.lbContent + "</b><hr></p></font>");
            sw1.WriteLine("<font size=-2>");
            // Every menu row has two cells, a ">>" marker and a link. The leading section number
            // in each link text is typed by hand and has to match the number that WriteTitleLine
            // prints for that heading in main.htm.
            sw1.WriteLine("<table width=100% frame=void rules=none>");
            // Every href fragment "reptitleN" must match an anchor name passed to WriteTitleLine
            // when main.htm is written. Renumbering one side without the other breaks the jump.
            sw1.WriteLine("<tr><td align=left colspan=2>" + "<a href=\"main.htm#reptitle0\" target=\"main\">" + Title + "</a></td></tr>");
            sw1.WriteLine("<tr>");
            sw1.WriteLine("<td valign=top align=left><font size=-2>" + ">></td>");
            // The link labels come from the same resource strings as the headings in main.htm.
            // Renaming a section means changing both the menu row and its WriteTitleLine call.
            sw1.WriteLine("<td align=left><a href=\"main.htm#reptitle1\" target=\"main\">" + "<font size=-2>" + "1 " + MELROTOR.Properties.Resources.strProjectInfo + "</a></td></font>");
            sw1.WriteLine("</tr>");
            sw1.WriteLine("<tr>");
            sw1.WriteLine("<td valign=top align=left><font size=-2>" + ">></td>");
            sw1.WriteLine("<td align=left><a href=\"main.htm#reptitle2\" target=\"main\">" + "<font size=-2>" + "1.1 " + MELROTOR.Properties.Resources.strCoordinateSetting + "</a></td></font>");
            sw1.WriteLine("</tr>");
            sw1.WriteLine("<tr>");
            sw1.WriteLine("<td valign=top align=left><font size=-2>" + ">></td>");
            sw1.WriteLine("<td align=left><a href=\"main.htm#reptitle3\" target=\"main\">" + "<font size=-2>" + "1.2 " + MELROTOR.Properties.Resources.strDataSummary + "</a></td></font>");
            sw1.WriteLine("</tr>");
            sw1.WriteLine("<tr>");
            sw1.WriteLine("<td valign=top align=left><font size=-2>" + ">></td>");
            sw1.WriteLine("<td align=left><a href=\"main.htm#reptitle3\" target=\"main\">" + "<font size=-2>" + "2 " + MELROTOR.Properties.Resources.strObservationFiles + "</a></td></font>");
            sw1.WriteLine("</tr>");
            sw1.WriteLine("<tr>");
            sw1.WriteLine("<td valign=top align=left><font size=-2>" + ">></td>");
            sw1.WriteLine("<td align=left><a href=\"main.htm#reptitle4\" target=\"main\">" + "<font size=-2>" + "3 " + MELROTOR.Properties.Resources.strBaselinesSummary + "</a></td></font>");
            sw1.WriteLine("</tr>");
            sw1.WriteLine("<tr>");
            sw1.WriteLine("<td valign=top align=left><font size=-2>" + ">></td>");
            sw1.WriteLine("<td align=left><a href=\"main.htm#reptitle5\" target=\"main\">" + "<font size=-2>" + "3.1 " + MELROTOR.Properties.Resources.strBaselinesResult + "</a></td></font>");
            sw1.WriteLine("</tr>");
            sw1.WriteLine("<tr>");
            sw1.WriteLine("<td valign=top align=left><font size=-2>" + ">></td>");
            sw1.WriteLine("<td align=left><a href=\"main.htm#reptitle6\" target=\"main\">" + "<font size=-2>" + "3.2 " + MELROTOR.Properties.Resources.strRepeatedBaseline + "</a></td></font>");
            sw1.WriteLine("</tr>");
            sw1.WriteLine("<tr>");
            sw1.WriteLine("<td valign=top align=left><font size=-2>" + ">></td>");
            sw1.WriteLine("<td align=left><a href=\"main.htm#reptitle7\" target=\"main\">" + "<font size=-2>" + "3.3 " + MELROTOR.Properties.Resources.strSyncBSCheck + "</a></td></font>");
            sw1.WriteLine("</tr>");
            sw1.WriteLine("<tr>");
            sw1.WriteLine("<td valign=top align=left><font size=-2>" + ">></td>");
            sw1.WriteLine("<td align=left><a href=\"main.htm#reptitle8\" target=\"main\">" + "<font size=-2>" + "3.4 " + MELROTOR.Properties.Resources.strASyncBSCheck + "</a></td></font>");
            sw1.WriteLine("</tr>");
            sw1.WriteLine("<tr>");
            sw1.WriteLine("<td valign=top align=left><font size=-2>" + ">></td>");
            sw1.WriteLine("<td align=left><a href=\"main.htm#reptitle9\" target=\"main\">" + "<font size=-2>" + "4 " + MELROTOR.Properties.Resources.strAdjust + "</a></td></font>");
            sw1.WriteLine("</tr>");
            sw1.WriteLine("<tr>");
            sw1.WriteLine("<td valign=top align=left><font size=-2>" + ">></td>");
            sw1.WriteLine("<td align=left><a href=\"main.htm#reptitle10\" target=\"main\">" + "<font size=-2>" + "4.1 " + MELROTOR.Properties.Resources.strFreeAdjustInWGS84 + "</a></td></font>");
            sw1.WriteLine("</tr>");
            sw1.WriteLine("<tr>");
            sw1.WriteLine("<td valign=top align=left><font size=-2>" + ">></td>");
            sw1.WriteLine("<td align=left><a href=\"main.htm#reptitle11\" target=\"main\">" + "<font size=-2>" + "4.2 " + MELROTOR.Properties.Resources.strConstrantAdjustInWGS84 + "</a></td></font>");
            sw1.WriteLine("</tr>");
            sw1.WriteLine("<tr>");
            sw1.WriteLine("<td valign=top align=left><font size=-2>" + ">></td>");
            sw1.WriteLine("<td align=left><a href=\"main.htm#reptitle12\" target=\"main\">" + "<font size=-2>" + "4.3 " + MELROTOR.Properties.Resources.str3DConstrantAdjustInLocal + "</a></td></font>");
            sw1.WriteLine("</tr>");
            sw1.WriteLine("<tr>");
            sw1.WriteLine("<td valign=top align=left><font size=-2>" + ">></td>");
            sw1.WriteLine("<td align=left><a href=\"main.htm#reptitle13\" target=\"main\">" + "<font size=-2>" + "4.4 " + MELROTOR.Properties.Resources.str2DConstrantAdjustInLocal + "</a></td></font>");
            sw1.WriteLine("</tr>");
            sw1.WriteLine("</table></font>" + "</body></html>");
            sw1.Close();

            //3：基本标记
            string str1 = Path.GetDirectoryName(outputPath) + "/main.htm";
            sw1 = new StreamWriter(str1, false, System.Text.Encoding.UTF8);
            sw1.WriteLine("<HTML>");
            sw1.WriteLine("<HEAD>");
            sw1.WriteLine("<TITLE>" + Title + "</TITLE>");
            // The \x09 is a tab character inside the CSS rule. It only separates tokens and has no
            // styling effect.
            sw1.WriteLine("<STYLE type=text/css>TABLE {" + "\x09" + "FONT-SIZE: 9pt}" + "</STYLE>");


            // The third argument of WriteTitleLine is the anchor name that the menu links jump to.
            // Subsections such as 4.1.1 pass an empty string and have no menu entry.
            HtmlHelper.WriteTitleLine(sw1, "1 " + MELROTOR.Properties.Resources.strProjectInfo, "reptitle1");
            // Every table in main.htm is opened and closed around its rows. A table has to be
            // closed before the next title or pre block is written, because all output goes
            // through one writer.
            HtmlHelper.WriteTableOpen(sw1);
            // Each row here is a label and value pair taken straight from ProInfo without any
            // formatting, so the values appear exactly as they are stored.
            HtmlHelper.WriteTableLine(sw1, MELROTOR.Properties.Resources.strProjectName, ProcessMain.ProInfo.ProName);
            HtmlHelper.WriteTableLine(sw1, MELROTOR.Properties.Resources.strConstruction, ProcessMain.ProInfo.m_szPName);
            HtmlHelper.WriteTableLine(sw1, MELROTOR.Properties.Resources.strPrincipal, ProcessMain.ProInfo.m_szJName);
            HtmlHelper.WriteTableLine(sw1, MELROTOR.Properties.Resources.strStartDate, ProcessMain.ProInfo.m_szTimeStart);
            HtmlHelper.WriteTableLine(sw1, MELROTOR.Properties.Resources.strEndDate, ProcessMain.ProInfo.m_szTimeEnd);
            HtmlHelper.WriteTableLine(sw1, MELROTOR.Properties.Resources.strDescription, ProcessMain.ProInfo.m_szNote);
            // An empty label and value pair adds a blank spacer row before the project table is
            // closed.
            HtmlHelper.WriteTableLine(sw1, "", "");
            HtmlHelper.WriteTableClose(sw1);

            HtmlHelper.WriteTitleLine(sw1, "1.1 " + MELROTOR.Properties.Resources.strCoordinateSetting, "reptitle2");
            // Labels are padded to 30 characters so the values line up inside the pre block. A and
            // F are appended with default double formatting, so their number of decimals is not
            // fixed.
            str = Tool.myPadLeft(MELROTOR.Properties.Resources.strDatumName, 30) + ProcessMain.ProInfo.datumName + Environment.NewLine;
            str += Tool.myPadLeft(MELROTOR.Properties.Resources.strEllipsoid, 30) + ProcessMain.ProInfo.myTempPar.pEllipser[ProcessMain.ProInfo.myDatumPar.LocalEllips].Name + Environment.NewLine;
            str += Tool.myPadLeft(MELROTOR.Properties.Resources.strMajorAxis, 30) + ProcessMain.ProInfo.myTempPar.pEllipser[ProcessMain.ProInfo.myDatumPar.LocalEllips].A + Environment.NewLine;
            str += Tool.myPadLeft(MELROTOR.Properties.Resources.strInverseFlattenning, 30) + ProcessMain.ProInfo.myTempPar.pEllipser[ProcessMain.ProInfo.myDatumPar.LocalEllips].F + Environment.NewLine;
            str += Tool.myPadLeft(MELROTOR.Properties.Resources.strGridFile, 30) + ProcessMain.ProInfo.myDatumPar.HGridFile + Environment.NewLine;
            // The projection line is whatever text GetProjectionInfo returns for the current datum
            // parameters.
            str += Tool.myPadLeft(MELROTOR.Properties.Resources.strProjectionMethod, 30) + ProcessMain.ProInfo.myDatumPar.GetProjectionInfo() + Environment.NewLine;
            // The six coordinate lines go out together as one preformatted block at 9pt.
            sw1.WriteLine("<Pre style='font-size:9pt'>" + str + "<P>");

            HtmlHelper.WriteTitleLine(sw1, "1.2 " + MELROTOR.Properties.Resources.strDataSummary, "reptitle3");

            // Each repeated-baseline group counts once, so passed + failed always equals countbr.
            int countbr = ProcessMain.BsRepeatList.Count;
            int countbrsucsess = 0;
            int countbrfail = 0;
            for (int i = 0; i < countbr; i++)
            {
                if (ProcessMain.BsRepeatList[i].IsOK) countbrsucsess++;
                else countbrfail++;
            }

            // These three counters and the two sets around them feed only the 1.2 summary text and
            // are not read by any later section.
            int countsync = 0;
            int countsucsesssync = 0;
            int countfailsync = 0;
            // Sync loops are counted per closure cell in CelList, not per loop. A loop with three
            // cells adds three to the total.
            for (int i = 0, iCount = ProcessMain.SynchLoopList.Count; i < iCount; i++)
            {
                Loop Loop = ProcessMain.SynchLoopList[i];
                for (int j = 0; j < Loop.CelList.Count; j++)
                {
                    countsync++;
                    if (Loop.CelList[j].IsOK) countsucsesssync++;
                    else countfailsync++;
                }
            }

            int countasync = 0;
            int countsucsessasync = 0;
            int countfailasync = 0;
            // Async loops are counted the same way as sync loops, per cell.
            for (int i = 0, iCount = ProcessMain.AsynchLoopList.Count; i < iCount; i++)
            {
                Loop Loop = ProcessMain.AsynchLoopList[i];
                for (int j = 0; j < Loop.CelList.Count; j++)
                {
                    countasync++;
                    if (Loop.CelList[j].IsOK) countsucsessasync++;
                    else countfailasync++;
                }
            }


            // The data summary is plain text inside a pre block, so labels are padded to 30
            // characters to line up the values.
            str = Tool.myPadLeft(MELROTOR.Properties.Resources.strNumofFiles, 30) + ProcessMain.ObsFileList.Count + Environment.NewLine;
            str = str + Tool.myPadLeft(MELROTOR.Properties.Resources.strNumofStations, 30) + ProcessMain.StationList.Count + Environment.NewLine;
            str = str + Tool.myPadLeft(MELROTOR.Properties.Resources.strNumofBaselines, 30) + ProcessMain.BaselineList.Count + Environment.NewLine;
            // The passed and failed counts follow each total after fixed runs of spaces rather
            // than padding. They stay aligned only while the totals on each line have the same
            // number of digits.
            str = str + Tool.myPadLeft(MELROTOR.Properties.Resources.strNumofRepeatedBaselines, 30) + countbr + "         " + MELROTOR.Properties.Resources.strPassed + ": " + countbrsucsess + "   " + MELROTOR.Properties.Resources.strFailed+": " + countbrfail + Environment.NewLine;
            str = str + Tool.myPadLeft(MELROTOR.Properties.Resources.strNumofSyncLoops, 30) + countsync + "         "+ MELROTOR.Properties.Resources.strPassed + ": " + countsucsesssync + "   " + MELROTOR.Properties.Resources.strFailed + ": " + countfailsync + Environment.NewLine;
            str = str + Tool.myPadLeft(MELROTOR.Properties.Resources.strNumofASyncLoops, 30) + countasync + "         "+ MELROTOR.Properties.Resources.strPassed + ": " + countsucsessasync + "   " + MELROTOR.Properties.Resources.strFailed + ": " + countfailasync + Environment.NewLine;
            // This block sets its font size in pixels, 9px, while the block in section 1.1 uses
            // points, 9pt.
            sw1.WriteLine("<Pre style='font-size:9px'>" + str + "<P>");


            HtmlHelper.WriteTitleLine(sw1, "2 " + MELROTOR.Properties.Resources.strObservationFiles, "reptitle4");

            // Language 0 writes dates as year/month/day. Any other value writes month/day/year.
            int language = Document.lang;

            // localtime is reused for the start and then the end of each file. Each value is
            // formatted into its string before the variable is overwritten.
            DateTime localtime;
            HtmlHelper.WriteTableOpen(sw1);
            // The header has eight columns, and every row written inside the loop must supply the
            // same eight values in the same order.
            HtmlHelper.WriteTableLine(sw1, MELROTOR.Properties.Resources.strObservationFiles, MELROTOR.Properties.Resources.strObsInterval, MELROTOR.Properties.Resources.lbStarttime, MELROTOR.Properties.Resources.lbStoptime, MELROTOR.Properties.Resources.strTimeSpan2, MELROTOR.Properties.Resources.lbStationName, MELROTOR.Properties.Resources.lbAntennaheight + Unit.GetLabel("(m)"), MELROTOR.Properties.Resources.lbReceiverSN);
            for (int i = 0, iCount = ProcessMain.ObsFileList.Count; i < iCount; i++)
            {
                PostProcess.ObsFile ObsFileTemp = ProcessMain.ObsFileList[i];
                string startTime, endTime;
                TimeSpan ts;
                // GetLocalTime turns the header's start time into the local clock time before the
                // date is formatted in the order that the language setting selects.
                localtime = Document.GetLocalTime(ObsFileTemp.OFileHeader.startTime.datetime);
                if (language == 0)
                {
                    startTime = localtime.Year + "/" + localtime.Month + "/" + localtime.Day;
                }
                else
                {
                    startTime = localtime.Month + "/" + localtime.Day + "/" + localtime.Year;
                }
                // The date part is padded to 12 characters so the times line up in a column. Date
                // and time parts are not zero-padded, so a minute of 7 prints as a single digit.
                startTime = startTime.PadRight(12) + localtime.Hour + ":" + localtime.Minute + ":" + localtime.Second;

                localtime = Document.GetLocalTime(ObsFileTemp.OFileHeader.endTime.datetime);
                if (language == 0)
                {
                    endTime = localtime.Year + "/" + localtime.Month + "/" + localtime.Day;
                }
                else
                {
                    endTime = localtime.Month + "/" + localtime.Day + "/" + localtime.Year;
                }
                endTime = endTime.PadRight(12) + localtime.Hour + ":" + localtime.Minute + ":" + localtime.Second;
                // Both ends go through the same local time conversion, so the span equals the raw
                // end minus start. TimeSpan.ToString prints it as [d.]hh:mm:ss.
                ts = Document.GetLocalTime(ObsFileTemp.OFileHeader.endTime.datetime) - Document.GetLocalTime(ObsFileTemp.OFileHeader.startTime.datetime);
                // The interval uses the "###.##" format, which drops trailing zeros and leading
                // zeros. For example, 1.0 prints as "1", 0.5 prints as ".5" and 0 prints as an
                // empty cell. The antenna height is converted to display units and printed with
                // four decimals.
                HtmlHelper.WriteTableLine(sw1, ObsFileTemp.ObsBinName, ObsFileTemp.OFileHeader.Internal.ToString("###.##"), startTime, endTime, ts.ToString(), ObsFileTemp.ObsStation.StationName, Unit.Convert("m", ObsFileTemp.OFileHeader.trueAntiHeight).ToString("f4"), ObsFileTemp.OFileHeader.RoverID);
            }
            HtmlHelper.WriteTableClose(sw1);

            HtmlHelper.WriteTitleLine(sw1, "3 " + MELROTOR.Properties.Resources.strBaselinesSummary, "reptitle4");
            HtmlHelper.WriteTitleLine(sw1, "3.1 " + MELROTOR.Properties.Resources.strBaselinesResult, "reptitle5");
            // Table 3.1 has no shared header row. Each static baseline writes its own header,
            // beginning with its line name, and then writes its result rows below it.
            HtmlHelper.WriteTableOpen(sw1);
            // Only StaticLine baselines are listed. Any other baseline type produces no rows in
            // this table.
            for (int i = 0; i < ProcessMain.BaselineList.Count; i++)
            {
        
                if (ProcessMain.BaselineList[i] is StaticLine)
                {
                    StaticLine StaticLineTemp = ProcessMain.BaselineList[i] as StaticLine;
                    // headStr and stdStr are set once per baseline by the QC switch and then
                    // reused for that baseline's header row and its final result row.
                    string headStr = "";
                    string stdStr = "";

                    // The QC standard picks which precision figure is shown. A value not listed
                    // here leaves both the header cell and the value empty.
                    switch (ProcessMain.ProInfo.QcStandard)
                    {
                        // Standards 1 and 3 through 6 report the baseline length standard
                        // deviation, converted to mm and printed with one decimal.
                        case 1:
                        case 3:
                        case 4:
                        case 5:
                        case 6:

                            headStr = MELROTOR.Properties.Resources.strBaselineLengthStd + Unit.GetLabel("(mm)");
                            stdStr = Unit.Convert("mm", StaticLineTemp.SolveResultManage.StdLength).ToString("f1");
                            break;
                        // Standards 2 and 9 put the horizontal and vertical standard deviations
                        // into one cell, separated by three spaces. Both are in mm with one
                        // decimal.
                        case 2:
                        case 9:
                            headStr = MELROTOR.Properties.Resources.strBaselineHorizontalStd + " " + MELROTOR.Properties.Resources.strBaselineVerticalStd + Unit.GetLabel("(mm)"); ;
                            stdStr = Unit.Convert("mm", StaticLineTemp.SolveResultManage.StdposHorizontal).ToString("f1") + "   " + Unit.Convert("mm", StaticLineTemp.SolveResultManage.StdposVertical).ToString("f1");
                            break;

                        // Standard 0 reports the position standard deviation in mm with one
                        // decimal.
                        case 0:
                            headStr = MELROTOR.Properties.Resources.strPostionStd + Unit.GetLabel("(mm)"); ;
                            stdStr = Unit.Convert("mm", StaticLineTemp.SolveResultManage.Stdpos).ToString("f1");
                            break;
                    }

                    // The header row has seven cells. The line name sits above the mode labels,
                    // and Ratio, DX, DY, DZ, RMS and the chosen precision label sit above the
                    // matching cells of each result row.
                    HtmlHelper.WriteTableLine(sw1, StaticLineTemp.LineName, "Ratio", "DX(" + Unit.GetLabel("m") + ")", "DY(" + Unit.GetLabel("m") + ")", "DZ(" + Unit.GetLabel("m") + ")", "RMS(" + Unit.GetLabel("mm") + ")", headStr);
                    // Result rows follow the order of StaticResultList. Each entry is matched by
                    // its runtime type, and an entry that is none of the three known result types
                    // writes no row.
                    for (int j = 0; j < StaticLineTemp.SolveResultManage.StaticResultList.Count; j++)
                    {
                        // Because the as cast follows a successful is test on the same entry, it
                        // always yields a non-null result of that type.
                        if (StaticLineTemp.SolveResultManage.StaticResultList[j] is StaticSloveTriResult)
                        {
                            StaticSloveTriResult StaticResultTemp = StaticLineTemp.SolveResultManage.StaticResultList[j] as StaticSloveTriResult;
                            string StdStr2 = "";
                            // The standard deviation figure is printed only on the last result row
                            // of each baseline, the final solution.
                            if (j == StaticLineTemp.SolveResultManage.StaticResultList.Count - 1) StdStr2 = stdStr;
                            // When the baseline fails its eligibility check, every one of its
                            // result rows is drawn in red, not just the last one.
                            if (StaticLineTemp.SolveResultManage.IsEligible)
                                HtmlHelper.WriteTableLine(sw1, StaticResultTemp.SolveMode.ToString() + MELROTOR.Properties.Resources.strTriple, "", Unit.Convert("m", StaticResultTemp.DX).ToString("f4"), Unit.Convert("m", StaticResultTemp.DY).ToString("f4"), Unit.Convert("m", StaticResultTemp.DZ).ToString("f4"), Unit.Convert("mm", StaticResultTemp.Rms).ToString(precision_mm), StdStr2);
                            else
                                HtmlHelper.WriteTableLineRed(sw1, StaticResultTemp.SolveMode.ToString() + MELROTOR.Properties.Resources.strTriple, "", Unit.Convert("m", StaticResultTemp.DX).ToString("f4"), Unit.Convert("m", StaticResultTemp.DY).ToString("f4"), Unit.Convert("m", StaticResultTemp.DZ).ToString("f4"), Unit.Convert("mm", StaticResultTemp.Rms).ToString(precision_mm), StdStr2);
                        }
                        else if (StaticLineTemp.SolveResultManage.StaticResultList[j] is StaticSloveFloatResult)
                        {
                            // Float rows are built exactly like triple-difference rows, with an
                            // empty Ratio cell. The only difference is the localized suffix added
                            // to the mode label.
                            StaticSloveFloatResult StaticResultTemp = StaticLineTemp.SolveResultManage.StaticResultList[j] as StaticSloveFloatResult;
                            string StdStr2 = "";
                            if (j == StaticLineTemp.SolveResultManage.StaticResultList.Count - 1) StdStr2 = stdStr;
                            if (StaticLineTemp.SolveResultManage.IsEligible)
                                HtmlHelper.WriteTableLine(sw1, StaticResultTemp.SolveMode.ToString() + MELROTOR.Properties.Resources.strFloat, "", Unit.Convert("m", StaticResultTemp.DX).ToString("f4"), Unit.Convert("m", StaticResultTemp.DY).ToString("f4"), Unit.Convert("m", StaticResultTemp.DZ).ToString("f4"), Unit.Convert("mm", StaticResultTemp.Rms).ToString(precision_mm), StdStr2);
                            else
                                HtmlHelper.WriteTableLineRed(sw1, StaticResultTemp.SolveMode.ToString() + MELROTOR.Properties.Resources.strFloat, "", Unit.Convert("m", StaticResultTemp.DX).ToString("f4"), Unit.Convert("m", StaticResultTemp.DY).ToString("f4"), Unit.Convert("m", StaticResultTemp.DZ).ToString("f4"), Unit.Convert("mm", StaticResultTemp.Rms).ToString(precision_mm), StdStr2);
                        }
                        else if (StaticLineTemp.SolveResultManage.StaticResultList[j] is StaticSloveFixedResult)
                        {
                            StaticSloveFixedResult StaticResultTemp = StaticLineTemp.SolveResultManage.StaticResultList[j] as StaticSloveFixedResult;
                            string StdStr2 = "";
                            if (j == StaticLineTemp.SolveResultManage.StaticResultList.Count - 1) StdStr2 = stdStr;
                            // Only fixed solutions carry a ratio. Triple-difference and float rows
                            // leave the Ratio column blank.
                            if (StaticLineTemp.SolveResultManage.IsEligible)
                                HtmlHelper.WriteTableLine(sw1, StaticResultTemp.SolveMode.ToString() + MELROTOR.Properties.Resources.strFixed, StaticResultTemp.Ratio.ToString("f1"), Unit.Convert("m", StaticResultTemp.DX).ToString("f4"), Unit.Convert("m", StaticResultTemp.DY).ToString("f4"), Unit.Convert("m", StaticResultTemp.DZ).ToString("f4"), Unit.Convert("mm", StaticResultTemp.Rms).ToString(precision_mm), StdStr2);
                            else
                                HtmlHelper.WriteTableLineRed(sw1, StaticResultTemp.SolveMode.ToString() + MELROTOR.Properties.Resources.strFixed, StaticResultTemp.Ratio.ToString("f1"), Unit.Convert("m", StaticResultTemp.DX).ToString("f4"), Unit.Convert("m", StaticResultTemp.DY).ToString("f4"), Unit.Convert("m", StaticResultTemp.DZ).ToString("f4"), Unit.Convert("mm", StaticResultTemp.Rms).ToString(precision_mm), StdStr2);
                        }

                    }


                }
        
            }
            // One close covers the rows of every static baseline, since they all share the single
            // table opened before the loop.
            HtmlHelper.WriteTableClose(sw1);

            HtmlHelper.WriteTitleLine(sw1, "3.2 " + MELROTOR.Properties.Resources.strRepeatedBaseline, "reptitle6");
            HtmlHelper.WriteTableOpen(sw1);
            // Table 3.2 has two header rows of ten cells each. The first labels the summary row of
            // each repeat group. The second labels the per-baseline sub-rows, shifted one cell
            // right under an empty name column.
            HtmlHelper.WriteTableLine(sw1, MELROTOR.Properties.Resources.strName, MELROTOR.Properties.Resources.strQualityChecks, "dX(" + Unit.GetLabel("mm") + ")", "dY(" + Unit.GetLabel("mm") + ")", "dZ(" + Unit.GetLabel("mm") + ")", MELROTOR.Properties.Resources.strDLenght + Unit.GetLabel("(m)"), MELROTOR.Properties.Resources.strAvgLength + Unit.GetLabel("(m)"), MELROTOR.Properties.Resources.strDlengthLimit + Unit.GetLabel("(mm)"), MELROTOR.Properties.Resources.lbRtvError, "");
            HtmlHelper.WriteTableLine(sw1, "", MELROTOR.Properties.Resources.strBaselines, "Ratio", "RMS" + Unit.GetLabel("(m)"), "DX" + Unit.GetLabel("(m)"), "DY" + Unit.GetLabel("(m)"), "DZ" + Unit.GetLabel("(m)"), MELROTOR.Properties.Resources.strBslength + Unit.GetLabel("(m)"), "", "");

            // The row whose index equals this value gets the "worst" label appended to its name.
            int iWorstRepeatBaseline = FindWorstRepeatBaseline(ProcessMain);
            // Group index i is compared with the worst index, so the rows must be written in
            // BsRepeatList order for the marker to land on the right group.
            for (int i = 0; i < ProcessMain.BsRepeatList.Count; i++)
            {
                BaselineRepeat BaselienRepeatTemp = ProcessMain.BsRepeatList[i];
                string headStr = "";
                if (i == iWorstRepeatBaseline)
                    headStr = MELROTOR.Properties.Resources.strWorst;
                string passorfail = "";

                // Pass and fail rows carry identical cells, and only the red variant and the
                // passed or failed text differ. GetRtvStr receives the group's relative error
                // together with the absolute length difference.
                if (BaselienRepeatTemp.IsOK)
                {
                    passorfail = MELROTOR.Properties.Resources.strPassed;
                    // The dX, dY, dZ and dLen differences are printed in mm with one decimal, the
                    // mean length in metres with four decimals, and the limit in mm.
                    HtmlHelper.WriteTableLine(sw1, BaselienRepeatTemp.BaselineRepeatName + headStr, passorfail, Unit.Convert("mm", BaselienRepeatTemp.dX).ToString("f1"), Unit.Convert("mm", BaselienRepeatTemp.dY).ToString("f1"), Unit.Convert("mm", BaselienRepeatTemp.dZ).ToString("f1"), Unit.Convert("mm", BaselienRepeatTemp.dLen).ToString("f1"), Unit.Convert("m", BaselienRepeatTemp.avgLength).ToString("f4"), Unit.Convert("mm", BaselienRepeatTemp.Lenglimt).ToString("f1"), GetRtvStr(BaselienRepeatTemp.relativeError, Math.Abs(BaselienRepeatTemp.dLen)), "");
                }
                else
                {
                    passorfail = MELROTOR.Properties.Resources.strFailed;
                    HtmlHelper.WriteTableLineRed(sw1, BaselienRepeatTemp.BaselineRepeatName + headStr, passorfail, Unit.Convert("mm", BaselienRepeatTemp.dX).ToString("f1"), Unit.Convert("mm", BaselienRepeatTemp.dY).ToString("f1"), Unit.Convert("mm", BaselienRepeatTemp.dZ).ToString("f1"), Unit.Convert("mm", BaselienRepeatTemp.dLen).ToString("f1"), Unit.Convert("m", BaselienRepeatTemp.avgLength).ToString("f4"), Unit.Convert("mm", BaselienRepeatTemp.Lenglimt).ToString("f1"), GetRtvStr(BaselienRepeatTemp.relativeError, Math.Abs(BaselienRepeatTemp.dLen)), "");
                }
                // Under each group summary, one sub-row is written for every member baseline name.
                // Each name is resolved through ProcessMain.GetBaseLine.
                for (int j = 0; j < BaselienRepeatTemp.RepeateBSNameList.Count; j++)
                {
                    string repeatBLName = BaselienRepeatTemp.RepeateBSNameList[j];
                    // The cast requires that each listed name resolves to a StaticLine. A baseline
                    // with no last result gets no sub-row.
                    StaticLine line = (StaticLine)(ProcessMain.GetBaseLine(repeatBLName));
                    StaticSloveBaseResult result = line.SolveResultManage.GetLastResult();
                    if (result != null)
                    {
                        double rtvRatio = 0.0;
                        // Non-fixed results report a ratio of 0.0.
                        if (result is StaticSloveFixedResult) rtvRatio = (result as StaticSloveFixedResult).Ratio;
                        // Unlike table 3.1, these sub-rows use Math.Round followed by default
                        // ToString, so trailing zeros vanish: a length of 1.2000 prints as "1.2".
                        // RMS is shown here in metres rather than mm.
                        HtmlHelper.WriteTableLine(sw1, "", repeatBLName, Math.Round(rtvRatio, 1).ToString(), Math.Round(Unit.Convert("m", result.Rms), 4).ToString(), Math.Round(Unit.Convert("m", result.DX), 4).ToString(), Math.Round(Unit.Convert("m", result.DY), 4).ToString(), Math.Round(Unit.Convert("m", result.DZ), 4).ToString(), Math.Round(Unit.Convert("m", result.Linelength), 4).ToString(), "", "");

                    }
                }
            }
            HtmlHelper.WriteTableClose(sw1);

            HtmlHelper.WriteTitleLine(sw1, "3.3 " + MELROTOR.Properties.Resources.strSyncBSCheck, "reptitle7");
            HtmlHelper.WriteTableOpen(sw1);

            // The loop table uses the same two-level layout as table 3.2. Each loop cell gets a
            // closure row, followed by one sub-row for each baseline in that cell.
            HtmlHelper.WriteTableLine(sw1, MELROTOR.Properties.Resources.strName, MELROTOR.Properties.Resources.strQualityChecks, "WX" + Unit.GetLabel("(mm)"), "WY" + Unit.GetLabel("(mm)"), "WZ" + Unit.GetLabel("(mm)"), "WS" + Unit.GetLabel("(mm)"), MELROTOR.Properties.Resources.strLoopTotalLength + Unit.GetLabel("(m)"), MELROTOR.Properties.Resources.strXYZTolerance + Unit.GetLabel("(mm)"), MELROTOR.Properties.Resources.strSTolerance + Unit.GetLabel("(mm)"), MELROTOR.Properties.Resources.strLoopRelativeError, "");
            HtmlHelper.WriteTableLine(sw1, "", MELROTOR.Properties.Resources.strBaselines, "Ratio", "RMS" + Unit.GetLabel("(m)"), "DX" + Unit.GetLabel("(m)"), "DY" + Unit.GetLabel("(m)"), "DZ" + Unit.GetLabel("(m)"), MELROTOR.Properties.Resources.strBslength + Unit.GetLabel("(m)"), "", "");

            // Both indices start at -1, a value that matches no row, and are passed by ref to
            // FindWorstSynLoop before any row is written.
            int iWorstSynLoopIndex = -1;
            int iWosrtSynCelIndex = -1;
            FindWorstSynLoop(ProcessMain, ref iWorstSynLoopIndex, ref iWosrtSynCelIndex);
            for (int i = 0, iCount = ProcessMain.SynchLoopList.Count; i < iCount; i++)
            {
                Loop Loop = ProcessMain.SynchLoopList[i];
                // passorfail is declared per loop but set again for every cell, so each row
                // carries its own result.
                string passorfail = "";
                for (int j = 0; j < Loop.CelList.Count; j++)
                {
                    string headStr = "";
                    // The loop length is estimated as the average length times the number of
                    // baselines. For example, 3 baselines averaging 1500 m give 4500 m.
                    double LoopTotalLenth = Loop.CelList[j].avgLength * Loop.CelList[j].ThreeBSNames.Count;

                    // Cell rows are named LoopName-1, LoopName-2 and so on, because the zero-based
                    // j has 1 added to it.
                    if (i == iWorstSynLoopIndex && j == iWosrtSynCelIndex)
                        headStr = MELROTOR.Properties.Resources.strWorst;

                    // Wx, Wy, Wz and Ws use the shared precision_mm format, the limits are printed
                    // in mm with one decimal, and the total length is printed in metres with two
                    // decimals.
                    if (Loop.CelList[j].IsOK)
                    {
                        passorfail = MELROTOR.Properties.Resources.strPassed;
                        // Relative closure in ppm is Ws / total length × 10⁶. For example, 0.009 m
                        // over 4500 m gives 2.00. A zero length gives Infinity or NaN in the text,
                        // not an exception.
                        HtmlHelper.WriteTableLine(sw1, Loop.LoopName + "-" + (j + 1) + headStr, passorfail, Unit.Convert("mm", Loop.CelList[j].Wx).ToString(precision_mm), Unit.Convert("mm", Loop.CelList[j].Wy).ToString(precision_mm), Unit.Convert("mm", Loop.CelList[j].Wz).ToString(precision_mm), Unit.Convert("mm", Loop.CelList[j].Ws).ToString(precision_mm), Unit.Convert("m", LoopTotalLenth).ToString("f2"), Unit.Convert("mm", Loop.CelList[j].WxyzLimit).ToString("f1"), Unit.Convert("mm", Loop.CelList[j].WsLimit).ToString("f1"), (Loop.CelList[j].Ws / LoopTotalLenth * 1000000).ToString("f2"), "");
                    }
                    else
                    {
                        passorfail = MELROTOR.Properties.Resources.strFailed;
                        HtmlHelper.WriteTableLineRed(sw1, Loop.LoopName + "-" + (j + 1) + headStr, passorfail, Unit.Convert("mm", Loop.CelList[j].Wx).ToString(precision_mm), Unit.Convert("mm", Loop.CelList[j].Wy).ToString(precision_mm), Unit.Convert("mm", Loop.CelList[j].Wz).ToString(precision_mm), Unit.Convert("mm", Loop.CelList[j].Ws).ToString(precision_mm), Unit.Convert("m", LoopTotalLenth).ToString("f2"), Unit.Convert("mm", Loop.CelList[j].WxyzLimit).ToString("f1"), Unit.Convert("mm", Loop.CelList[j].WsLimit).ToString("f1"), (Loop.CelList[j].Ws / LoopTotalLenth * 1000000).ToString("f2"), "");
                    }
                    // Each baseline in the cell gets a sub-row in the same format as table 3.2.
                    // The name is resolved and cast to StaticLine, and a baseline without a last
                    // result writes no row.
                    for (int iBaseline = 0; iBaseline < Loop.CelList[j].ThreeBSNames.Count; iBaseline++)
                    {
                        string repeatBLName = Loop.CelList[j].ThreeBSNames[iBaseline];
                        StaticLine line = (StaticLine)(ProcessMain.GetBaseLine(repeatBLName));
                        StaticSloveBaseResult result = line.SolveResultManage.GetLastResult();
                        if (result != null)
                        {
                            double rtvRatio = 0.0;
                            if (result is StaticSloveFixedResult) rtvRatio = (result as StaticSloveFixedResult).Ratio;
                            HtmlHelper.WriteTableLine(sw1, "", repeatBLName, Math.Round(rtvRatio, 1).ToString(), Math.Round(Unit.Convert("m", result.Rms), 4).ToString(), Math.Round(Unit.Convert("m", result.DX), 4).ToString(), Math.Round(Unit.Convert("m", result.DY), 4).ToString(), Math.Round(Unit.Convert("m", result.DZ), 4).ToString(), Math.Round(Unit.Convert("m", result.Linelength), 4).ToString(), "", "");
                        }
                    }


                }
            }
            HtmlHelper.WriteTableClose(sw1);

            HtmlHelper.WriteTitleLine(sw1, "3.4 " + MELROTOR.Properties.Resources.strASyncBSCheck, "reptitle8");
            HtmlHelper.WriteTableOpen(sw1);


            HtmlHelper.WriteTableLine(sw1, MELROTOR.Properties.Resources.strName, MELROTOR.Properties.Resources.strQualityChecks, "WX" + Unit.GetLabel("(mm)"), "WY" + Unit.GetLabel("(mm)"), "WZ" + Unit.GetLabel("(mm)"), "WS" + Unit.GetLabel("(mm)"), MELROTOR.Properties.Resources.strLoopTotalLength + Unit.GetLabel("(m)"), MELROTOR.Properties.Resources.strXYZTolerance + Unit.GetLabel("(mm)"), MELROTOR.Properties.Resources.strSTolerance + Unit.GetLabel("(mm)"), MELROTOR.Properties.Resources.strLoopRelativeError, "");
            HtmlHelper.WriteTableLine(sw1, "", MELROTOR.Properties.Resources.strBaselines, "Ratio", "RMS" + Unit.GetLabel("(m)"), "DX" + Unit.GetLabel("(m)"), "DY" + Unit.GetLabel("(m)"), "DZ" + Unit.GetLabel("(m)"), MELROTOR.Properties.Resources.strBslength + Unit.GetLabel("(m)"), "", "", "");

            int iWorstAsynLoopIndex = -1;
            int iWosrtAsynCelIndex = -1;
            // Same marking rule as for sync loops: a cell is labelled worst only when both its
            // loop index and cell index match.
            FindWorstASynLoop(ProcessMain, ref iWorstAsynLoopIndex, ref iWosrtAsynCelIndex);

            // The async table repeats the sync layout cell for cell. A column change made to one
            // of the two loops needs the same change in the other to keep the sections alike.
            for (int i = 0, iCount = ProcessMain.AsynchLoopList.Count; i < iCount; i++)
            {
                Loop Loop = ProcessMain.AsynchLoopList[i];
                string passorfail = "";
                for (int j = 0; j < Loop.CelList.Count; j++)
                {

                    string headStr = "";
                    // The total length uses the same estimate as in the sync table: the cell's
                    // average baseline length times its number of baselines.
                    double LoopTotalLenth = Loop.CelList[j].avgLength * Loop.CelList[j].ThreeBSNames.Count;

                    if (i == iWorstAsynLoopIndex && j == iWosrtAsynCelIndex)
                        headStr = MELROTOR.Properties.Resources.strWorst;

                    if (Loop.CelList[j].IsOK)
                    {
                        passorfail = MELROTOR.Properties.Resources.strPassed;
                        HtmlHelper.WriteTableLine(sw1, Loop.LoopName + "-" + (j + 1) + headStr, passorfail, Unit.Convert("mm", Loop.CelList[j].Wx).ToString(precision_mm), Unit.Convert("mm", Loop.CelList[j].Wy).ToString(precision_mm), Unit.Convert("mm", Loop.CelList[j].Wz).ToString(precision_mm), Unit.Convert("mm", Loop.CelList[j].Ws).ToString(precision_mm), Unit.Convert("m", LoopTotalLenth).ToString("f2"), Unit.Convert("mm", Loop.CelList[j].WxyzLimit).ToString("f1"), Unit.Convert("mm", Loop.CelList[j].WsLimit).ToString("f1"), (Loop.CelList[j].Ws / LoopTotalLenth * 1000000).ToString("f2"), "");
                    }
                    else
                    {
                        passorfail = MELROTOR.Properties.Resources.strFailed;
                        HtmlHelper.WriteTableLineRed(sw1, Loop.LoopName + "-" + (j + 1) + headStr, passorfail, Unit.Convert("mm", Loop.CelList[j].Wx).ToString(precision_mm), Unit.Convert("mm", Loop.CelList[j].Wy).ToString(precision_mm), Unit.Convert("mm", Loop.CelList[j].Wz).ToString(precision_mm), Unit.Convert("mm", Loop.CelList[j].Ws).ToString(precision_mm), Unit.Convert("m", LoopTotalLenth).ToString("f2"), Unit.Convert("mm", Loop.CelList[j].WxyzLimit).ToString("f1"), Unit.Convert("mm", Loop.CelList[j].WsLimit).ToString("f1"), (Loop.CelList[j].Ws / LoopTotalLenth * 1000000).ToString("f2"), "");
                    }

                    for (int iBaseline = 0; iBaseline < Loop.CelList[j].ThreeBSNames.Count; iBaseline++)
                    {
                        string repeatBLName = Loop.CelList[j].ThreeBSNames[iBaseline];
                        StaticLine line = (StaticLine)(ProcessMain.GetBaseLine(repeatBLName));
                        StaticSloveBaseResult result = line.SolveResultManage.GetLastResult();
                        if (result != null)
                        {
                            double rtvRatio = 0.0;
                            if (result is StaticSloveFixedResult) rtvRatio = (result as StaticSloveFixedResult).Ratio;
                            HtmlHelper.WriteTableLine(sw1, "", repeatBLName, Math.Round(rtvRatio, 1).ToString(), Math.Round(Unit.Convert("m", result.Rms), 4).ToString(), Math.Round(Unit.Convert("m", result.DX), 4).ToString(), Math.Round(Unit.Convert("m", result.DY), 4).ToString(), Math.Round(Unit.Convert("m", result.DZ), 4).ToString(), Math.Round(Unit.Convert("m", result.Linelength), 4).ToString(), "", "", "");
                        }
                    }


                }
            }
            HtmlHelper.WriteTableClose(sw1);

            HtmlHelper.WriteTitleLine(sw1, "4 " + MELROTOR.Properties.Resources.strAdjust, "reptitle9");
            HtmlHelper.WriteTitleLine(sw1, "4.1 " + MELROTOR.Properties.Resources.strFreeAdjustInWGS84, "reptitle10");

            //自由平差
            AdjustFreeResult cf = AjustMain.AdjustResultMa.AdjustResultFree;
            // When the result is null, the whole subsection body is skipped, but the 4.1 heading
            // above has already been written, so the section appears without content.
            if (cf != null)
            {
                // These calls fill the worst-line and worst-point fields that
                // PrintWeakestBaselineAndPoint_HTML prints at the end of this section. Each
                // adjustment section overwrites them, so they must run before that print.
                AdjustReportBuilder.FindWeakestBaseline(cf, ref worstLineName, ref worstLine_xStd, ref worstLine_yStd, ref worstLine_zStd, ref worstLine_Std, ref worstLine_Ralative);  //回写最弱数值
                // The worst-point figures go into shared fields of the class. They stay valid only
                // until the next adjustment section calls FindWeakestPoint again.
                AdjustReportBuilder.FindWeakestPoint(cf, ref worstPtName, ref worstPt_xStd, ref worstPt_yStd, ref worstPt_zStd, ref worstPt_Std);
                // Summary labels in the adjustment sections are padded to 60 characters, which is
                // wider than the 30 used in sections 1.1 and 1.2.
                str = Tool.myPadLeft(MELROTOR.Properties.Resources.strNumberofGPSBaselines, 60) + cf.Lines.Count + Environment.NewLine;
                str = str + Tool.myPadLeft(MELROTOR.Properties.Resources.strNumberofAdjustedPoints, 60) + cf.Points.Count + Environment.NewLine;
                str = str + Tool.myPadLeft(MELROTOR.Properties.Resources.strConfidencelevel, 60) + adjcfg.BSStdLoef.ToString("f2") + "σ" + Environment.NewLine;
                str = str + Tool.myPadLeft(MELROTOR.Properties.Resources.strSignificanceLevelforTauTest, 60) + adjcfg.SignificaceLevel.ToString("f2") + "%" + Environment.NewLine;//显著水平
                str = str + Tool.myPadLeft(MELROTOR.Properties.Resources.strRatioofStandardErrorofUnitWeight, 60) + cf.FCB.ToString("f4") + Environment.NewLine;
                str = str + Tool.myPadLeft(MELROTOR.Properties.Resources.strx2TestValue, 60) + cf.X2CheckValue.ToString("f4") + Environment.NewLine;
                // The chi-square acceptance range is printed as lower bound, then upper bound.
                str = str + Tool.myPadLeft(MELROTOR.Properties.Resources.strx2TestRange, 60) + cf.X2CheckLimit[0].ToString("f4") + "  -   " + cf.X2CheckLimit[1].ToString("f4") + Environment.NewLine;
                // bool.ToString writes "True" or "False" as fixed text in English, whatever the
                // report's language.
                str = str + Tool.myPadLeft(MELROTOR.Properties.Resources.strx2TestResult, 60) + cf.IsX2checkEligible.ToString() + Environment.NewLine;


                // The summary block is written before the baseline tables, so it appears at the
                // top of section 4.1.
                sw1.WriteLine("<Pre style='font-size:12px'>" + str + "<P>");



                HtmlHelper.WriteTitleLine(sw1, "4.1.1 " + MELROTOR.Properties.Resources.strBaselinesInput, "");
                HtmlHelper.WriteTableOpen(sw1);
                // The header has eleven cells, and both row branches below supply eleven values in
                // the same order.
                HtmlHelper.WriteTableLine(sw1, MELROTOR.Properties.Resources.lbBaselineName, "Tau", "DX" + Unit.GetLabel("(m)"), "DY" + Unit.GetLabel("(m)"), "DZ" + Unit.GetLabel("(m)"), MELROTOR.Properties.Resources.strStdDev + "_DX" + Unit.GetLabel("(mm)"), MELROTOR.Properties.Resources.strStdDev + "_DY" + Unit.GetLabel("(mm)"), MELROTOR.Properties.Resources.strStdDev + "_DZ" + Unit.GetLabel("(mm)"), MELROTOR.Properties.Resources.strStdDev + Unit.GetLabel("(mm)"), MELROTOR.Properties.Resources.strBslength + Unit.GetLabel("(m)"), MELROTOR.Properties.Resources.lbRtvError);
                for (int i = 0; i < cf.Lines.Count; i++)
                {
                    // Lines that did not take part in the adjustment are left out of both baseline
                    // tables.
                    if (cf.Lines[i].IsJoinAdjust)
                    {
                        // Total standard deviation is the root sum of squares of the three
                        // components. For example, 3, 4 and 12 mm give 13 mm.
                        double dStd2 = Math.Sqrt(cf.Lines[i].DX_Adjusted_STD * cf.Lines[i].DX_Adjusted_STD + cf.Lines[i].DY_Adjusted_STD * cf.Lines[i].DY_Adjusted_STD + cf.Lines[i].DZ_Adjusted_STD * cf.Lines[i].DZ_Adjusted_STD);
                        // A line that fails the Tau test is drawn in red. The Tau column shows
                        // GetBoolStr of the same flag that chose the colour.
                        if (cf.Lines[i].IsTauEigible)
                            HtmlHelper.WriteTableLine(sw1, cf.Lines[i].LineName, GetBoolStr(cf.Lines[i].IsTauEigible), Unit.Convert("m", cf.Lines[i].DX_Adjusted).ToString("f4"), Unit.Convert("m", cf.Lines[i].DY_Adjusted).ToString("f4"), Unit.Convert("m", cf.Lines[i].DZ_Adjusted).ToString("f4"), Unit.Convert("mm", cf.Lines[i].DX_Adjusted_STD).ToString(precision_mm), Unit.Convert("mm", cf.Lines[i].DY_Adjusted_STD).ToString(precision_mm), Unit.Convert("mm", cf.Lines[i].DZ_Adjusted_STD).ToString(precision_mm), Unit.Convert("mm", dStd2).ToString(precision_mm), Unit.Convert("m", cf.Lines[i].AdjustedLineLength).ToString(precision_m), GetRtvStr(cf.Lines[i].RalativeError, dStd2));
                        else
                            HtmlHelper.WriteTableLineRed(sw1, cf.Lines[i].LineName, GetBoolStr(cf.Lines[i].IsTauEigible), Unit.Convert("m", cf.Lines[i].DX_Adjusted).ToString("f4"), Unit.Convert("m", cf.Lines[i].DY_Adjusted).ToString("f4"), Unit.Convert("m", cf.Lines[i].DZ_Adjusted).ToString("f4"), Unit.Convert("mm", cf.Lines[i].DX_Adjusted_STD).ToString(precision_mm), Unit.Convert("mm", cf.Lines[i].DY_Adjusted_STD).ToString(precision_mm), Unit.Convert("mm", cf.Lines[i].DZ_Adjusted_STD).ToString(precision_mm), Unit.Convert("mm", dStd2).ToString(precision_mm), Unit.Convert("m", cf.Lines[i].AdjustedLineLength).ToString(precision_m), GetRtvStr(cf.Lines[i].RalativeError, dStd2));
                    }

                }
                HtmlHelper.WriteTableClose(sw1);

                HtmlHelper.WriteTitleLine(sw1, "4.1.2 " + MELROTOR.Properties.Resources.lbBaselineResiduals, "");
                HtmlHelper.WriteTableOpen(sw1);
                // The residual header has nine cells: the name, Tau, three residuals in metres,
                // three residual standard deviations and their combined value.
                HtmlHelper.WriteTableLine(sw1, MELROTOR.Properties.Resources.lbBaselineName, "Tau", "VDX" + Unit.GetLabel("(m)"), "VDY" + Unit.GetLabel("(m)"), "VDZ" + Unit.GetLabel("(m)"), MELROTOR.Properties.Resources.strStdDev + "_VDX" + Unit.GetLabel("(mm)"), MELROTOR.Properties.Resources.strStdDev + "_VDY" + Unit.GetLabel("(mm)"), MELROTOR.Properties.Resources.strStdDev + "_VDZ" + Unit.GetLabel("(mm)"), MELROTOR.Properties.Resources.strStdDev + Unit.GetLabel("(mm)"));
                for (int i = 0; i < cf.Lines.Count; i++)
                {
                    if (cf.Lines[i].IsJoinAdjust)
                    {
                        // The combined value is the root sum of squares of the three residual
                        // standard deviations. For example, 2, 3 and 6 give 7.
                        double dStd2 = Math.Sqrt(cf.Lines[i].DX_VV_STD * cf.Lines[i].DX_VV_STD + cf.Lines[i].DY_VV_STD * cf.Lines[i].DY_VV_STD + cf.Lines[i].DZ_VV_STD * cf.Lines[i].DZ_VV_STD);
                        // The residual is the adjusted minus the observed vector component.
                        if (cf.Lines[i].IsTauEigible)
                            HtmlHelper.WriteTableLine(sw1, cf.Lines[i].LineName, GetBoolStr(cf.Lines[i].IsTauEigible), Unit.Convert("m", cf.Lines[i].DX_Adjusted - cf.Lines[i].DX).ToString("f4"), Unit.Convert("m", cf.Lines[i].DY_Adjusted - cf.Lines[i].DY).ToString("f4"), Unit.Convert("m", cf.Lines[i].DZ_Adjusted - cf.Lines[i].DZ).ToString("f4"), Unit.Convert("mm", cf.Lines[i].DX_VV_STD).ToString(precision_mm), Unit.Convert("mm", cf.Lines[i].DY_VV_STD).ToString(precision_mm), Unit.Convert("mm", cf.Lines[i].DZ_VV_STD).ToString(precision_mm), Unit.Convert("mm", dStd2).ToString(precision_mm));
                        else
                            HtmlHelper.WriteTableLineRed(sw1, cf.Lines[i].LineName, GetBoolStr(cf.Lines[i].IsTauEigible), Unit.Convert("m", cf.Lines[i].DX_Adjusted - cf.Lines[i].DX).ToString("f4"), Unit.Convert("m", cf.Lines[i].DY_Adjusted - cf.Lines[i].DY).ToString("f4"), Unit.Convert("m", cf.Lines[i].DZ_Adjusted - cf.Lines[i].DZ).ToString("f4"), Unit.Convert("mm", cf.Lines[i].DX_VV_STD).ToString(precision_mm), Unit.Convert("mm", cf.Lines[i].DY_VV_STD).ToString(precision_mm), Unit.Convert("mm", cf.Lines[i].DZ_VV_STD).ToString(precision_mm), Unit.Convert("mm", dStd2).ToString(precision_mm));
                    }
                }
                HtmlHelper.WriteTableClose(sw1);

                HtmlHelper.WriteTitleLine(sw1, "4.1.3 " + MELROTOR.Properties.Resources.strResultOfFreeAdjustInWGS84, "");
                HtmlHelper.WriteTableOpen(sw1);
                // The header has eight cells: the station name, B, L, H, three component standard
                // deviations and the total point error.
                HtmlHelper.WriteTableLine(sw1, MELROTOR.Properties.Resources.lbStationName, "B", "L", "H" + Unit.GetLabel("(m)"), MELROTOR.Properties.Resources.strStdDev + "_B" + Unit.GetLabel("(mm)"), MELROTOR.Properties.Resources.strStdDev + "_L" + Unit.GetLabel("(mm)"), MELROTOR.Properties.Resources.strStdDev + "_H" + Unit.GetLabel("(mm)"), MELROTOR.Properties.Resources.strStdDev + Unit.GetLabel("(mm)"));
                for (int i = 0; i < cf.Points.Count; i++)
                {
                    // Points not connected to the network get no row in this table.
                    if (cf.Points[i].isConnected)
                    {
                        // The adjusted WGS84 position is converted to geodetic latitude, longitude
                        // and height. b and l go to Radian2DMS, and h is printed in metres with
                        // four decimals.
                        Position.GeoPosition geopos = cf.Points[i].WGS84PosAjusted.ConvertToGeoPosition();
                        // Latitude and longitude are printed in degrees-minutes-seconds with 3
                        // decimals on the seconds.
                        string B = Coord.Radian2DMS(3, geopos.b, true, true);
                        string L = Coord.Radian2DMS(3, geopos.l, true, false);
                        // The Dxyh diagonal holds variances, so the point error is the square root
                        // of their sum. For example, 4, 9 and 36 mm² give 7 mm.
                        double dStd2 = Math.Sqrt(cf.Points[i].Dxyh[0, 0] + cf.Points[i].Dxyh[1, 1] + cf.Points[i].Dxyh[2, 2]);
                        // Each component standard deviation is the square root of its diagonal
                        // variance. For example, a variance of 9 gives 3 before unit conversion.
                        HtmlHelper.WriteTableLine(sw1, cf.Points[i].PName, B, L, Unit.Convert("m", geopos.h).ToString("f4"), Unit.Convert("mm", Math.Sqrt(cf.Points[i].Dxyh[0, 0])).ToString(precision_mm), Unit.Convert("mm", Math.Sqrt(cf.Points[i].Dxyh[1, 1])).ToString(precision_mm), Unit.Convert("mm", Math.Sqrt(cf.Points[i].Dxyh[2, 2])).ToString(precision_mm), Unit.Convert("mm", dStd2).ToString(precision_mm));
                    }
                }
                HtmlHelper.WriteTableClose(sw1);
                // This call runs after the tables, so it prints the values the FindWeakest calls
                // set at the start of this section. Only section 4.4 passes true, and the other
                // three sections pass false.
                PrintWeakestBaselineAndPoint_HTML(sw1,false);
            }
            //约束平差
            HtmlHelper.WriteTitleLine(sw1, "4.2 " + MELROTOR.Properties.Resources.strConstrantAdjustInWGS84, "reptitle11");
            AdjustWGS84ConstrantResult c4 = AjustMain.AdjustResultMa.AdjustResult84Cont;
            // The body of the WGS84 constrained section follows the same order as section 4.1:
            // weakest figures, summary block, input baselines, residuals, points, then the weakest
            // print.
            if (c4 != null)
            {
                // The weakest figures are recomputed for the WGS84 constrained result before its
                // section is printed.
                AdjustReportBuilder.FindWeakestBaseline(c4, ref worstLineName, ref worstLine_xStd, ref worstLine_yStd, ref worstLine_zStd, ref worstLine_Std, ref worstLine_Ralative);  //回写最弱数值
                AdjustReportBuilder.FindWeakestPoint(c4, ref worstPtName, ref worstPt_xStd, ref worstPt_yStd, ref worstPt_zStd, ref worstPt_Std);
                str = Tool.myPadLeft(MELROTOR.Properties.Resources.strNumberofGPSBaselines, 60) + c4.Lines.Count + Environment.NewLine;
                str = str + Tool.myPadLeft(MELROTOR.Properties.Resources.strNumberofAdjustedPoints, 60) + c4.Points.Count + Environment.NewLine;
                str = str + Tool.myPadLeft(MELROTOR.Properties.Resources.strConfidencelevel, 60) + adjcfg.BSStdLoef.ToString("f2") + "σ" + Environment.NewLine;
                str = str + Tool.myPadLeft(MELROTOR.Properties.Resources.strSignificanceLevelforTauTest, 60) + adjcfg.SignificaceLevel.ToString("f2") + "%" + Environment.NewLine;
                str = str + Tool.myPadLeft(MELROTOR.Properties.Resources.strRatioofStandardErrorofUnitWeight, 60) + c4.FCB.ToString("f4") + Environment.NewLine;
                str = str + Tool.myPadLeft(MELROTOR.Properties.Resources.strx2TestValue, 60) + c4.X2CheckValue.ToString("f4") + Environment.NewLine;
                str = str + Tool.myPadLeft(MELROTOR.Properties.Resources.strx2TestRange, 60) + c4.X2CheckLimit[0].ToString("f4") + "  -   " + c4.X2CheckLimit[1].ToString("f4") + Environment.NewLine;
                str = str + Tool.myPadLeft(MELROTOR.Properties.Resources.strx2TestResult, 60) + c4.IsX2checkEligible.ToString() + Environment.NewLine;


                // The summary block for the constrained adjustment has the same eight lines as the
                // free one but reads its values from c4.
                sw1.WriteLine("<Pre style='font-size:12px'>" + str + "<P>");



                HtmlHelper.WriteTitleLine(sw1, "4.2.1 " + MELROTOR.Properties.Resources.strBaselinesInputforconstrantwgs84, "");
                HtmlHelper.WriteTableOpen(sw1);
                HtmlHelper.WriteTableLine(sw1, MELROTOR.Properties.Resources.lbBaselineName, "Tau", "DX" + Unit.GetLabel("(m)"), "DY" + Unit.GetLabel("(m)"), "DZ" + Unit.GetLabel("(m)"), MELROTOR.Properties.Resources.strStdDev + "_DX" + Unit.GetLabel("(mm)"), MELROTOR.Properties.Resources.strStdDev + "_DY" + Unit.GetLabel("(mm)"), MELROTOR.Properties.Resources.strStdDev + "_DZ" + Unit.GetLabel("(mm)"), MELROTOR.Properties.Resources.strStdDev, MELROTOR.Properties.Resources.strBslength + Unit.GetLabel("(m)"), MELROTOR.Properties.Resources.lbRtvError);
                for (int i = 0; i < c4.Lines.Count; i++)
                {
                    if (c4.Lines[i].IsJoinAdjust)
                    {
                        double dStd2 = Math.Sqrt(c4.Lines[i].DX_Adjusted_STD * c4.Lines[i].DX_Adjusted_STD + c4.Lines[i].DY_Adjusted_STD * c4.Lines[i].DY_Adjusted_STD + c4.Lines[i].DZ_Adjusted_STD * c4.Lines[i].DZ_Adjusted_STD);
                        if (c4.Lines[i].IsTauEigible)
                            HtmlHelper.WriteTableLine(sw1, c4.Lines[i].LineName, GetBoolStr(c4.Lines[i].IsTauEigible), Unit.Convert("m", c4.Lines[i].DX_Adjusted).ToString("f4"), Unit.Convert("m", c4.Lines[i].DY_Adjusted).ToString("f4"), Unit.Convert("m", c4.Lines[i].DZ_Adjusted).ToString("f4"), Unit.Convert("mm", c4.Lines[i].DX_Adjusted_STD).ToString(precision_mm), Unit.Convert("mm", c4.Lines[i].DY_Adjusted_STD).ToString(precision_mm), Unit.Convert("mm", c4.Lines[i].DZ_Adjusted_STD).ToString(precision_mm), Unit.Convert("mm", dStd2).ToString(precision_mm), Unit.Convert("m", c4.Lines[i].AdjustedLineLength).ToString(precision_m), GetRtvStr(c4.Lines[i].RalativeError, dStd2));
                        else
                            HtmlHelper.WriteTableLineRed(sw1, c4.Lines[i].LineName, GetBoolStr(c4.Lines[i].IsTauEigible), Unit.Convert("m", c4.Lines[i].DX_Adjusted).ToString("f4"), Unit.Convert("m", c4.Lines[i].DY_Adjusted).ToString("f4"), Unit.Convert("m", c4.Lines[i].DZ_Adjusted).ToString("f4"), Unit.Convert("mm", c4.Lines[i].DX_Adjusted_STD).ToString(precision_mm), Unit.Convert("mm", c4.Lines[i].DY_Adjusted_STD).ToString(precision_mm), Unit.Convert("mm", c4.Lines[i].DZ_Adjusted_STD).ToString(precision_mm), Unit.Convert("mm", dStd2).ToString(precision_mm), Unit.Convert("m", c4.Lines[i].AdjustedLineLength).ToString(precision_m), GetRtvStr(c4.Lines[i].RalativeError, dStd2));
                    }
                }
                HtmlHelper.WriteTableClose(sw1);

                HtmlHelper.WriteTitleLine(sw1, "4.2.2 " + MELROTOR.Properties.Resources.lbBaselineResiduals, "");
                HtmlHelper.WriteTableOpen(sw1);
                // The constrained residual table adds dVDX, dVDY and dVDZ columns filled from
                // dVdX, dVdY and dVdZ, which the free residual table does not have.
                HtmlHelper.WriteTableLine(sw1, MELROTOR.Properties.Resources.lbBaselineName, "Tau", "VDX" + Unit.GetLabel("(m)"), "VDY" + Unit.GetLabel("(m)"), "VDZ" + Unit.GetLabel("(m)"), MELROTOR.Properties.Resources.strStdDev + "_VDX" + Unit.GetLabel("(mm)"), MELROTOR.Properties.Resources.strStdDev + "_VDY" + Unit.GetLabel("(mm)"), MELROTOR.Properties.Resources.strStdDev + "_VDZ" + Unit.GetLabel("(mm)"), "dVDX" + Unit.GetLabel("(mm)"), "dVDY" + Unit.GetLabel("(mm)"), "dVDZ" + Unit.GetLabel("(mm)"));
                for (int i = 0; i < c4.Lines.Count; i++)
                {
                    if (c4.Lines[i].IsJoinAdjust)
                    {
                        double dStd2 = Math.Sqrt(c4.Lines[i].DX_Adjusted_STD * c4.Lines[i].DX_Adjusted_STD + c4.Lines[i].DY_Adjusted_STD * c4.Lines[i].DY_Adjusted_STD + c4.Lines[i].DZ_Adjusted_STD * c4.Lines[i].DZ_Adjusted_STD);
                        if (c4.Lines[i].IsTauEigible)
                            HtmlHelper.WriteTableLine(sw1, c4.Lines[i].LineName, GetBoolStr(c4.Lines[i].IsTauEigible), Unit.Convert("m", c4.Lines[i].DX_Adjusted - c4.Lines[i].DX).ToString("f4"), Unit.Convert("m", c4.Lines[i].DY_Adjusted - c4.Lines[i].DY).ToString("f4"), Unit.Convert("m", c4.Lines[i].DZ_Adjusted - c4.Lines[i].DZ).ToString("f4"), Unit.Convert("mm", c4.Lines[i].DX_VV_STD).ToString(precision_mm), Unit.Convert("mm", c4.Lines[i].DY_VV_STD).ToString(precision_mm), Unit.Convert("mm", c4.Lines[i].DZ_VV_STD).ToString(precision_mm), Unit.Convert("mm", c4.Lines[i].dVdX).ToString(precision_mm), Unit.Convert("mm", c4.Lines[i].dVdY).ToString(precision_mm), Unit.Convert("mm", c4.Lines[i].dVdZ).ToString(precision_mm));
                        else
                            HtmlHelper.WriteTableLineRed(sw1, c4.Lines[i].LineName, GetBoolStr(c4.Lines[i].IsTauEigible), Unit.Convert("m", c4.Lines[i].DX_Adjusted - c4.Lines[i].DX).ToString("f4"), Unit.Convert("m", c4.Lines[i].DY_Adjusted - c4.Lines[i].DY).ToString("f4"), Unit.Convert("m", c4.Lines[i].DZ_Adjusted - c4.Lines[i].DZ).ToString("f4"), Unit.Convert("mm", c4.Lines[i].DX_VV_STD).ToString(precision_mm), Unit.Convert("mm", c4.Lines[i].DY_VV_STD).ToString(precision_mm), Unit.Convert("mm", c4.Lines[i].DZ_VV_STD).ToString(precision_mm), Unit.Convert("mm", c4.Lines[i].dVdX).ToString(precision_mm), Unit.Convert("mm", c4.Lines[i].dVdY).ToString(precision_mm), Unit.Convert("mm", c4.Lines[i].dVdZ).ToString(precision_mm));
                    }
                }
                HtmlHelper.WriteTableClose(sw1);

                HtmlHelper.WriteTitleLine(sw1, "4.2.3 " + MELROTOR.Properties.Resources.strResultOfConstrantAdjustInWGS84, "");
                HtmlHelper.WriteTableOpen(sw1);
                // Unlike table 4.1.3, this table has no combined standard deviation column. The
                // header and the rows both have seven cells.
                HtmlHelper.WriteTableLine(sw1, MELROTOR.Properties.Resources.lbStationName, "B", "L", "H" + Unit.GetLabel("(m)"), MELROTOR.Properties.Resources.strStdDev + "_B" + Unit.GetLabel("(mm)"), MELROTOR.Properties.Resources.strStdDev + "_L" + Unit.GetLabel("(mm)"), MELROTOR.Properties.Resources.strStdDev + "_H" + Unit.GetLabel("(mm)"));
                for (int i = 0; i < c4.Points.Count; i++)
                {
                    str = Tool.myPadCenter(c4.Points[i].PName, 20);
                    // An unconnected point gets no table row here. Only connected points are
                    // written.
                    if (!(c4.Points[i].isConnected))
                        str = str + MELROTOR.Properties.Resources.lbNotConnected;
                    else
                    {
                        // Connected points use the same geodetic conversion and DMS formatting as
                        // in table 4.1.3.
                        Position.GeoPosition geopos = c4.Points[i].WGS84PosAjusted.ConvertToGeoPosition();
                        string B = Coord.Radian2DMS(3, geopos.b, true, true);
                        string L = Coord.Radian2DMS(3, geopos.l, true, false);
                        HtmlHelper.WriteTableLine(sw1, c4.Points[i].PName, B, L, Unit.Convert("m", geopos.h).ToString("f4"), Unit.Convert("mm", Math.Sqrt(c4.Points[i].Dxyh[0, 0])).ToString(precision_mm), Unit.Convert("mm", Math.Sqrt(c4.Points[i].Dxyh[1, 1])).ToString(precision_mm), Unit.Convert("mm", Math.Sqrt(c4.Points[i].Dxyh[2, 2])).ToString(precision_mm));
                    }
                }
                HtmlHelper.WriteTableClose(sw1);
                // The weakest print uses the values that the FindWeakest calls at the start of
                // section 4.2 overwrote.
                PrintWeakestBaselineAndPoint_HTML(sw1,false);
            }
            HtmlHelper.WriteTitleLine(sw1, "4.3 " + MELROTOR.Properties.Resources.str3DConstrantAdjustInLocal, "reptitle12");

            AdjustLocalConstrantResult alc = AjustMain.AdjustResultMa.AdjustResultLocalCont;
            // The local 3D section follows the same layout, with an extra block for the 3D Helmert
            // parameters.
            if (alc != null)
            {
                AdjustReportBuilder.FindWeakestBaseline(alc, ref worstLineName, ref worstLine_xStd, ref worstLine_yStd, ref worstLine_zStd, ref worstLine_Std, ref worstLine_Ralative);  //回写最弱数值
                AdjustReportBuilder.FindWeakestPoint(alc, ref worstPtName, ref worstPt_xStd, ref worstPt_yStd, ref worstPt_zStd, ref worstPt_Std);
                str = Tool.myPadLeft(MELROTOR.Properties.Resources.strNumberofGPSBaselines, 60) + alc.Lines.Count + Environment.NewLine;
                str = str + Tool.myPadLeft(MELROTOR.Properties.Resources.strNumberofAdjustedPoints, 60) + alc.Points.Count + Environment.NewLine;
                str = str + Tool.myPadLeft(MELROTOR.Properties.Resources.strConfidencelevel, 60) + adjcfg.BSStdLoef.ToString("f2") + "σ" + Environment.NewLine;
                str = str + Tool.myPadLeft(MELROTOR.Properties.Resources.strSignificanceLevelforTauTest, 60) + adjcfg.SignificaceLevel.ToString("f2") + "%" + Environment.NewLine;
                str = str + Tool.myPadLeft(MELROTOR.Properties.Resources.strRatioofStandardErrorofUnitWeight, 60) + alc.FCB.ToString("f4") + Environment.NewLine;
                str = str + Tool.myPadLeft(MELROTOR.Properties.Resources.strx2TestValue, 60) + alc.X2CheckValue.ToString("f4") + Environment.NewLine;
                str = str + Tool.myPadLeft(MELROTOR.Properties.Resources.strx2TestRange, 60) + alc.X2CheckLimit[0].ToString("f4") + "  -   " + alc.X2CheckLimit[1].ToString("f4") + Environment.NewLine;
                str = str + Tool.myPadLeft(MELROTOR.Properties.Resources.strx2TestResult, 60) + alc.IsX2checkEligible.ToString() + Environment.NewLine;
                // The summary is written before the Helmert parameter block, so the parameters
                // appear directly under it.
                sw1.WriteLine("<Pre style='font-size:12px'>" + str + "<P>");

                if (alc != null)
                {
                    AdjustLocalConstrantResult cll = alc;
                    // The 3D Helmert parameters are printed only when they were actually computed
                    // for this adjustment.
                    if (cll.isCalcuedSevenParm)
                    {
                        // The padded heading line is followed by the parameter text from
                        // SPs.GetString, written as its own pre block.
                        str = Tool.myPadLeft(MELROTOR.Properties.Resources.str3dherlmertpara, 60) + Environment.NewLine;
                        str += cll.newDatumPar.SPs.GetString();
                        sw1.WriteLine("<Pre style='font-size:12px'>" + str + "<P>");
                    }
                }
                HtmlHelper.WriteTitleLine(sw1, "4.3.1 " + MELROTOR.Properties.Resources.strBaselinesInputfor3dconstrantlocal, "");
                HtmlHelper.WriteTableOpen(sw1);
                // The header has eleven cells, matching the two row branches below.
                HtmlHelper.WriteTableLine(sw1, MELROTOR.Properties.Resources.lbBaselineName, "Tau", "DX" + Unit.GetLabel("(m)"), "DY" + Unit.GetLabel("(m)"), "DZ" + Unit.GetLabel("(m)"), MELROTOR.Properties.Resources.strStdDev + "_DX" + Unit.GetLabel("(mm)"), MELROTOR.Properties.Resources.strStdDev + "_DY" + Unit.GetLabel("(mm)"), MELROTOR.Properties.Resources.strStdDev + "_DZ" + Unit.GetLabel("(mm)"), MELROTOR.Properties.Resources.strStdDev + Unit.GetLabel("(mm)"), MELROTOR.Properties.Resources.strBslength + Unit.GetLabel("(m)"), MELROTOR.Properties.Resources.lbRtvError);
                for (int i = 0; i < alc.Lines.Count; i++)
                {
                    if (alc.Lines[i].IsJoinAdjust)
                    {
                        double dStd2 = Math.Sqrt(alc.Lines[i].DX_Adjusted_STD * alc.Lines[i].DX_Adjusted_STD + alc.Lines[i].DY_Adjusted_STD * alc.Lines[i].DY_Adjusted_STD + alc.Lines[i].DZ_Adjusted_STD * alc.Lines[i].DZ_Adjusted_STD);
                        if (alc.Lines[i].IsTauEigible)
                            HtmlHelper.WriteTableLine(sw1, alc.Lines[i].LineName, GetBoolStr(alc.Lines[i].IsTauEigible), Unit.Convert("m", alc.Lines[i].DX_Adjusted).ToString("f4"), Unit.Convert("m", alc.Lines[i].DY_Adjusted).ToString("f4"), Unit.Convert("m", alc.Lines[i].DZ_Adjusted).ToString("f4"), Unit.Convert("mm", alc.Lines[i].DX_Adjusted_STD).ToString(precision_mm), Unit.Convert("mm", alc.Lines[i].DY_Adjusted_STD).ToString(precision_mm), Unit.Convert("mm", alc.Lines[i].DZ_Adjusted_STD).ToString(precision_mm), Unit.Convert("mm", dStd2).ToString(precision_mm), Unit.Convert("m", alc.Lines[i].AdjustedLineLength).ToString(precision_m), GetRtvStr(alc.Lines[i].RalativeError, dStd2));
                        else
                            HtmlHelper.WriteTableLineRed(sw1, alc.Lines[i].LineName, GetBoolStr(alc.Lines[i].IsTauEigible), Unit.Convert("m", alc.Lines[i].DX_Adjusted).ToString("f4"), Unit.Convert("m", alc.Lines[i].DY_Adjusted).ToString("f4"), Unit.Convert("m", alc.Lines[i].DZ_Adjusted).ToString("f4"), Unit.Convert("mm", alc.Lines[i].DX_Adjusted_STD).ToString(precision_mm), Unit.Convert("mm", alc.Lines[i].DY_Adjusted_STD).ToString(precision_mm), Unit.Convert("mm", alc.Lines[i].DZ_Adjusted_STD).ToString(precision_mm), Unit.Convert("mm", dStd2).ToString(precision_mm), Unit.Convert("m", alc.Lines[i].AdjustedLineLength).ToString(precision_m), GetRtvStr(alc.Lines[i].RalativeError, dStd2));
                    }
                }
                HtmlHelper.WriteTableClose(sw1);
                HtmlHelper.WriteTitleLine(sw1, "4.3.2 " + MELROTOR.Properties.Resources.lbBaselineResiduals, "");
                HtmlHelper.WriteTableOpen(sw1);
                HtmlHelper.WriteTableLine(sw1, MELROTOR.Properties.Resources.lbBaselineName, "Tau", "VDX" + Unit.GetLabel("(m)"), "VDY" + Unit.GetLabel("(m)"), "VDZ" + Unit.GetLabel("(m)"), MELROTOR.Properties.Resources.strStdDev + "_VDX" + Unit.GetLabel("(mm)"), MELROTOR.Properties.Resources.strStdDev + "_VDY" + Unit.GetLabel("(mm)"), MELROTOR.Properties.Resources.strStdDev + "_VDZ" + Unit.GetLabel("(mm)"), "dVDX", "dVDY",
                    "dVDZ");
                for (int i = 0; i < alc.Lines.Count; i++)
                {
                    if (alc.Lines[i].IsJoinAdjust)
                    {
                        // Residuals are the adjusted minus the observed components. The last three
                        // columns print dVdX, dVdY and dVdZ with precision_mm.
                        if (alc.Lines[i].IsTauEigible)
                            HtmlHelper.WriteTableLine(sw1, alc.Lines[i].LineName, GetBoolStr(alc.Lines[i].IsTauEigible), Unit.Convert("m", alc.Lines[i].DX_Adjusted - alc.Lines[i].DX).ToString("f4"), Unit.Convert("m", alc.Lines[i].DY_Adjusted - alc.Lines[i].DY).ToString("f4"), Unit.Convert("m", alc.Lines[i].DZ_Adjusted - alc.Lines[i].DZ).ToString("f4"), Unit.Convert("mm", alc.Lines[i].DX_VV_STD).ToString(precision_mm), Unit.Convert("mm", alc.Lines[i].DY_VV_STD).ToString(precision_mm), Unit.Convert("mm", alc.Lines[i].DZ_VV_STD).ToString(precision_mm), Unit.Convert("mm", alc.Lines[i].dVdX).ToString(precision_mm), Unit.Convert("mm", alc.Lines[i].dVdY).ToString(precision_mm), Unit.Convert("mm", alc.Lines[i].dVdZ).ToString(precision_mm));
                        else
                            HtmlHelper.WriteTableLineRed(sw1, alc.Lines[i].LineName, GetBoolStr(alc.Lines[i].IsTauEigible), Unit.Convert("m", alc.Lines[i].DX_Adjusted - alc.Lines[i].DX).ToString("f4"), Unit.Convert("m", alc.Lines[i].DY_Adjusted - alc.Lines[i].DY).ToString("f4"), Unit.Convert("m", alc.Lines[i].DZ_Adjusted - alc.Lines[i].DZ).ToString("f4"), Unit.Convert("mm", alc.Lines[i].DX_VV_STD).ToString(precision_mm), Unit.Convert("mm", alc.Lines[i].DY_VV_STD).ToString(precision_mm), Unit.Convert("mm", alc.Lines[i].DZ_VV_STD).ToString(precision_mm), Unit.Convert("mm", alc.Lines[i].dVdX).ToString(precision_mm), Unit.Convert("mm", alc.Lines[i].dVdY).ToString(precision_mm), Unit.Convert("mm", alc.Lines[i].dVdZ).ToString(precision_mm));
                    }
                }
                HtmlHelper.WriteTableClose(sw1);

                HtmlHelper.WriteTitleLine(sw1, "4.3.3 " + MELROTOR.Properties.Resources.strResultOf3DConstrantAdjustInLocal, "");

                HtmlHelper.WriteTableOpen(sw1);
                // The header has eight cells. The last cell is the point error, the square root of
                // the sum of the N, E and U variances.
                HtmlHelper.WriteTableLine(sw1, MELROTOR.Properties.Resources.lbStationName, "N" + Unit.GetLabel("(m)"), "E" + Unit.GetLabel("(m)"), "U" + Unit.GetLabel("(m)"), MELROTOR.Properties.Resources.strStdDev + "_N" + Unit.GetLabel("(mm)"), MELROTOR.Properties.Resources.strStdDev + "_E" + Unit.GetLabel("(mm)"), MELROTOR.Properties.Resources.strStdDev + "_U" + Unit.GetLabel("(mm)"), MELROTOR.Properties.Resources.strPtError + MELROTOR.Properties.Resources.strStdDev + Unit.GetLabel("(mm)"));
                // Unconnected points are skipped without any text, so the table lists only
                // connected points.
                for (int i = 0; i < alc.Points.Count; i++)
                {
                    str = Tool.myPadCenter(alc.Points[i].PName, 20);
                    // The local 3D point error combines the N, E and U variances.
                    if (alc.Points[i].isConnected)
                        HtmlHelper.WriteTableLine(sw1, alc.Points[i].PName, Unit.Convert("m", alc.Points[i].LocalPosAjusted.n).ToString("f4"), Unit.Convert("m", alc.Points[i].LocalPosAjusted.e).ToString("f4"), Unit.Convert("m", alc.Points[i].LocalPosAjusted.u).ToString("f4"), Unit.Convert("mm", Math.Sqrt(alc.Points[i].Dxyh[0, 0])).ToString(precision_mm), Unit.Convert("mm", Math.Sqrt(alc.Points[i].Dxyh[1, 1])).ToString(precision_mm), Unit.Convert("mm", Math.Sqrt(alc.Points[i].Dxyh[2, 2])).ToString(precision_mm), Unit.Convert("mm", Math.Sqrt(alc.Points[i].Dxyh[0, 0] + alc.Points[i].Dxyh[1, 1] + alc.Points[i].Dxyh[2, 2])).ToString(precision_mm));
                }
                HtmlHelper.WriteTableClose(sw1);
                PrintWeakestBaselineAndPoint_HTML(sw1,false);
            }
            HtmlHelper.WriteTitleLine(sw1, "4.4 " + MELROTOR.Properties.Resources.str2DConstrantAdjustInLocal, "reptitle13");
            // The 2D section is the only one whose point table can add scale factor columns,
            // chosen by DatumMode.
            Adjust2DResult c2 = AjustMain.AdjustResultMa.AdjustResult2D;
            if (c2 != null)
            {
                // The weakest figures are refreshed for the 2D result. The print call at the end
                // passes true for this section only.
                AdjustReportBuilder.FindWeakestBaseline(c2, ref worstLineName, ref worstLine_xStd, ref worstLine_yStd, ref worstLine_zStd, ref worstLine_Std, ref worstLine_Ralative);  //回写最弱数值
                AdjustReportBuilder.FindWeakestPoint(c2, ref worstPtName, ref worstPt_xStd, ref worstPt_yStd, ref worstPt_zStd, ref worstPt_Std);
                str = Tool.myPadLeft(MELROTOR.Properties.Resources.strNumberofGPSBaselines, 60) + c2.Lines.Count + Environment.NewLine;
                str = str + Tool.myPadLeft(MELROTOR.Properties.Resources.strNumberofAdjustedPoints, 60) + c2.Points.Count + Environment.NewLine;
                str = str + Tool.myPadLeft(MELROTOR.Properties.Resources.strConfidencelevel, 60) + adjcfg.BSStdLoef.ToString("f2") + "σ" + Environment.NewLine;
                str = str + Tool.myPadLeft(MELROTOR.Properties.Resources.strSignificanceLevelforTauTest, 60) + adjcfg.SignificaceLevel.ToString("f2") + "%" + Environment.NewLine;
                str = str + Tool.myPadLeft(MELROTOR.Properties.Resources.strRatioofStandardErrorofUnitWeight, 60) + c2.FCB.ToString("f4") + Environment.NewLine;
                str = str + Tool.myPadLeft(MELROTOR.Properties.Resources.strx2TestValue, 60) + c2.X2CheckValue.ToString("f4") + Environment.NewLine;
                str = str + Tool.myPadLeft(MELROTOR.Properties.Resources.strx2TestRange, 60) + c2.X2CheckLimit[0].ToString("f4") + "  -   " + c2.X2CheckLimit[1].ToString("f4") + Environment.NewLine;
                str = str + Tool.myPadLeft(MELROTOR.Properties.Resources.strx2TestResult, 60) + c2.IsX2checkEligible.ToString() + Environment.NewLine;
                sw1.WriteLine("<Pre style='font-size:12px'>" + str + "<P>");

                if (c2 != null)
                {
                    Adjust2DResult cII = c2;
                    // The 2D transform parameters and the height fitting parameters are printed as
                    // two separate pre blocks.
                    str = Tool.myPadLeft(MELROTOR.Properties.Resources.str2dherlmertpara, 60) + Environment.NewLine;
                    // Both parameter blocks are printed whenever c2 is non-null. Unlike section
                    // 4.3, no flag is checked before printing them.
                    str += cII.newDatumPar.FPs.GetString();
                    sw1.WriteLine("<Pre style='font-size:12px'>" + str + "<P>");
                    str = Tool.myPadLeft(MELROTOR.Properties.Resources.strHeightFittingParameter, 60) + Environment.NewLine;
                    str += cII.newDatumPar.HPs.GetString();
                    sw1.WriteLine("<Pre style='font-size:12px'>" + str + "<P>");
                }
                HtmlHelper.WriteTitleLine(sw1, "4.4.1 " + MELROTOR.Properties.Resources.strBaselinesInputfor2dconstrantlocal, "");
                HtmlHelper.WriteTableOpen(sw1);
                // The header has nine cells: the name, Tau, DN, DE, their two standard deviations,
                // the combined value, the length and the relative error.
                HtmlHelper.WriteTableLine(sw1, MELROTOR.Properties.Resources.lbBaselineName, "Tau", "DN" + Unit.GetLabel("(m)"), "DE" + Unit.GetLabel("(m)"), MELROTOR.Properties.Resources.strStdDev + "_DN" + Unit.GetLabel("(mm)"), MELROTOR.Properties.Resources.strStdDev + "_DE" + Unit.GetLabel("(mm)"), MELROTOR.Properties.Resources.strStdDev + Unit.GetLabel("(mm)"), MELROTOR.Properties.Resources.strBslength + Unit.GetLabel("(m)"), MELROTOR.Properties.Resources.lbRtvError);
                // Rows come from Ajust2DLines, but the join flag is read from Lines at the same
                // index. Lines must therefore have at least as many entries as Ajust2DLines, with
                // matching order.
                for (int i = 0; i < c2.Ajust2DLines.Count; i++)
                {
                    if (c2.Lines[i].IsJoinAdjust)
                    {
                        // The 2D standard deviation combines only the two plane components. For
                        // example, 3 and 4 give 5.
                        double dStd2 = Math.Sqrt(c2.Ajust2DLines[i].Dx_Adjusted_STD * c2.Ajust2DLines[i].Dx_Adjusted_STD + c2.Ajust2DLines[i].Dy_Adjusted_STD * c2.Ajust2DLines[i].Dy_Adjusted_STD);
                        if (c2.Ajust2DLines[i].IsTauEigible)
                            HtmlHelper.WriteTableLine(sw1, c2.Ajust2DLines[i].LineName, GetBoolStr(c2.Ajust2DLines[i].IsTauEigible), Unit.Convert("m", c2.Ajust2DLines[i].Dx_Adjusted).ToString("f4"), Unit.Convert("m", c2.Ajust2DLines[i].Dy_Adjusted).ToString("f4"), Unit.Convert("mm", c2.Ajust2DLines[i].Dx_Adjusted_STD).ToString(precision_mm), Unit.Convert("mm", c2.Ajust2DLines[i].Dy_Adjusted_STD).ToString(precision_mm), Unit.Convert("mm", dStd2).ToString(precision_mm), Unit.Convert("m", c2.Ajust2DLines[i].AdjustedLineLength).ToString(precision_m), GetRtvStr(c2.Ajust2DLines[i].RalativeError, dStd2));
                        else
                            HtmlHelper.WriteTableLineRed(sw1, c2.Ajust2DLines[i].LineName, GetBoolStr(c2.Ajust2DLines[i].IsTauEigible), Unit.Convert("m", c2.Ajust2DLines[i].Dx_Adjusted).ToString("f4"), Unit.Convert("m", c2.Ajust2DLines[i].Dy_Adjusted).ToString("f4"), Unit.Convert("mm", c2.Ajust2DLines[i].Dx_Adjusted_STD).ToString(precision_mm), Unit.Convert("mm", c2.Ajust2DLines[i].Dy_Adjusted_STD).ToString(precision_mm), Unit.Convert("mm", dStd2).ToString(precision_mm), Unit.Convert("m", c2.Ajust2DLines[i].AdjustedLineLength).ToString(precision_m), GetRtvStr(c2.Ajust2DLines[i].RalativeError, dStd2));
                    }
                }
                HtmlHelper.WriteTableClose(sw1);

                HtmlHelper.WriteTitleLine(sw1, "4.4.2 " + MELROTOR.Properties.Resources.lbBaselineResiduals, "");
                HtmlHelper.WriteTableOpen(sw1);
                // The header has eight cells, and each row below supplies eight values.
                HtmlHelper.WriteTableLine(sw1, MELROTOR.Properties.Resources.lbBaselineName, "Tau", "VDN" + Unit.GetLabel("(m)"), "VDE" + Unit.GetLabel("(m)"), MELROTOR.Properties.Resources.strStdDev + "_VDN" + Unit.GetLabel("(mm)"), MELROTOR.Properties.Resources.strStdDev + "_VDE" + Unit.GetLabel("(mm)"), "dVDN" + Unit.GetLabel("(mm)"), "dVDE" + Unit.GetLabel("(mm)"));
                for (int i = 0; i < c2.Ajust2DLines.Count; i++)
                {
                    if (c2.Lines[i].IsJoinAdjust)
                    {
                        // N and E residuals are the adjusted minus the observed components,
                        // converted to metres with four decimals.
                        if (c2.Ajust2DLines[i].IsTauEigible)
                            HtmlHelper.WriteTableLine(sw1, c2.Ajust2DLines[i].LineName, GetBoolStr(c2.Ajust2DLines[i].IsTauEigible), Unit.Convert("m", c2.Ajust2DLines[i].Dx_Adjusted - c2.Ajust2DLines[i].Dx).ToString("f4"), Unit.Convert("m", c2.Ajust2DLines[i].Dy_Adjusted - c2.Ajust2DLines[i].Dy).ToString("f4"), Unit.Convert("mm", c2.Ajust2DLines[i].Dx_VV_STD).ToString(precision_mm), Unit.Convert("mm", c2.Ajust2DLines[i].Dy_VV_STD).ToString(precision_mm), Unit.Convert("mm", c2.Ajust2DLines[i].dVdN).ToString(precision_m), Unit.Convert("mm", c2.Ajust2DLines[i].dVdE).ToString(precision_mm));
                        else
                            HtmlHelper.WriteTableLineRed(sw1, c2.Ajust2DLines[i].LineName, GetBoolStr(c2.Ajust2DLines[i].IsTauEigible), Unit.Convert("m", c2.Ajust2DLines[i].Dx_Adjusted - c2.Ajust2DLines[i].Dx).ToString("f4"), Unit.Convert("m", c2.Ajust2DLines[i].Dy_Adjusted - c2.Ajust2DLines[i].Dy).ToString("f4"), Unit.Convert("mm", c2.Ajust2DLines[i].Dx_VV_STD).ToString(precision_mm), Unit.Convert("mm", c2.Ajust2DLines[i].Dy_VV_STD).ToString(precision_mm), Unit.Convert("mm", c2.Ajust2DLines[i].dVdN).ToString(precision_m), Unit.Convert("mm", c2.Ajust2DLines[i].dVdE).ToString(precision_mm));
                    }
                }
                HtmlHelper.WriteTableClose(sw1);

                HtmlHelper.WriteTitleLine(sw1, "4.4.3 " + MELROTOR.Properties.Resources.strResultOf2DConstrantAdjustInLocal, "");
                HtmlHelper.WriteTableOpen(sw1);
                // The header and the row branch below must use the same DatumMode test, or the
                // columns misalign.
                if (DatumMode == 4)
                    HtmlHelper.WriteTableLine(sw1, MELROTOR.Properties.Resources.lbStationName, "N" + Unit.GetLabel("(m)"), "E" + Unit.GetLabel("(m)"), "U" + Unit.GetLabel("(m)"), MELROTOR.Properties.Resources.strStdDev + "_N" + Unit.GetLabel("(mm)"), MELROTOR.Properties.Resources.strStdDev + "_E" + Unit.GetLabel("(mm)"), MELROTOR.Properties.Resources.strStdDev + "_U" + Unit.GetLabel("(mm)"), MELROTOR.Properties.Resources.strPtError + MELROTOR.Properties.Resources.strStdDev + Unit.GetLabel("(mm)"), MELROTOR.Properties.Resources.strScale, MELROTOR.Properties.Resources.strEleScaleFactor, MELROTOR.Properties.Resources.strCombineScaleFactor);
                else
                    HtmlHelper.WriteTableLine(sw1, MELROTOR.Properties.Resources.lbStationName, "N" + Unit.GetLabel("(m)"), "E" + Unit.GetLabel("(m)"), "U" + Unit.GetLabel("(m)"), MELROTOR.Properties.Resources.strStdDev + "_N" + Unit.GetLabel("(mm)"), MELROTOR.Properties.Resources.strStdDev + "_E" + Unit.GetLabel("(mm)"), MELROTOR.Properties.Resources.strStdDev + "_U" + Unit.GetLabel("(mm)"), MELROTOR.Properties.Resources.strPtError + MELROTOR.Properties.Resources.strStdDev + Unit.GetLabel("(mm)"));

                // Points that are not connected get no row. For connected points, the DatumMode
                // test picks between the eight-cell and the eleven-cell row to match the header
                // written above.
                for (int i = 0; i < c2.Points.Count; i++)
                {
                    str = Tool.myPadCenter(c2.Points[i].PName, 20);
                    if (c2.Points[i].isConnected)
                    {
                        if (DatumMode == 4)
                        {
                            // m is the grid scale factor at the point and m2 the elevation factor.
                            // Their product is the combined factor, e.g. 0.9996 × 0.99998 ≈
                            // 0.99958.
                            double m = GPSData.Constant.GetUTMSacleFactor(c2.Points[i].WGS84GeoPos, B2, L0);
                            // The elevation factor depends only on the point's WGS84 geodetic
                            // position. The grid factor above also takes B2 and L0.
                            double m2 = GPSData.Constant.GetUTMEleFactor(c2.Points[i].WGS84GeoPos);
                            // The combined factor is the grid factor times the elevation factor.
                            // All three factors are printed with ten decimals.
                            double m3 = m * m2;
                            // The 2D point error uses only the N and E variances. The U variance
                            // appears in its own column but is not summed in.
                            HtmlHelper.WriteTableLine(sw1, c2.Points[i].PName, Unit.Convert("m", c2.Points[i].LocalPosAjusted.n).ToString("f4"), Unit.Convert("m", c2.Points[i].LocalPosAjusted.e).ToString("f4"), Unit.Convert("m", c2.Points[i].LocalPosAjusted.u).ToString("f4"), Unit.Convert("mm", Math.Sqrt(c2.Points[i].Dxyh[0, 0])).ToString(precision_mm), Unit.Convert("mm", Math.Sqrt(c2.Points[i].Dxyh[1, 1])).ToString(precision_mm), Unit.Convert("mm", Math.Sqrt(c2.Points[i].Dxyh[2, 2])).ToString(precision_mm), Unit.Convert("mm", Math.Sqrt(c2.Points[i].Dxyh[0, 0] + c2.Points[i].Dxyh[1, 1])).ToString(precision_mm), m.ToString("f10"), m2.ToString("f10"), m3.ToString("f10"));
                        }
                        else
                            HtmlHelper.WriteTableLine(sw1, c2.Points[i].PName, Unit.Convert("m", c2.Points[i].LocalPosAjusted.n).ToString("f4"), Unit.Convert("m", c2.Points[i].LocalPosAjusted.e).ToString("f4"), Unit.Convert("m", c2.Points[i].LocalPosAjusted.u).ToString("f4"), Unit.Convert("mm", Math.Sqrt(c2.Points[i].Dxyh[0, 0])).ToString(precision_mm), Unit.Convert("mm", Math.Sqrt(c2.Points[i].Dxyh[1, 1])).ToString(precision_mm), Unit.Convert("mm", Math.Sqrt(c2.Points[i].Dxyh[2, 2])).ToString(precision_mm), Unit.Convert("mm", Math.Sqrt(c2.Points[i].Dxyh[0, 0] + c2.Points[i].Dxyh[1, 1])).ToString(precision_mm));
                    }

                }

                // This close ends the 4.4.3 table before the weakest baseline and point text for
                // the 2D adjustment is printed.
                HtmlHelper.WriteTableClose(sw1);
                // true is passed only here, for the 2D result.
                PrintWeakestBaselineAndPoint_HTML(sw1,true);
            }

            // main.htm is complete only after this close. Until then the menu links point into a
            // partly written page.
            sw1.Close();
        }
    }
}
