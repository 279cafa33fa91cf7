/*
 * Writes a kinematic baseline solve out as an HTML report made of three files: a frameset, a menu
 * and a main page. OutPutDynamicHtmlReport picks a writer from the solve mode and from the runtime
 * type of the first stored result. The RTD writer fills the main page with four sections:
 * reference station details, coordinate system settings, a per-period "Stop" table and a per-epoch
 * "Go" table. The frameset and menu refer to the main page by a file name built from Title, so all
 * three files share Title and the directory of outputPath.
 */
using System;
using System.Text;
using PostProcess;
using Microsoft.Office.Interop.Word;
using QUADATIA.CoordLib;
using MELROTOR.Properties;

namespace MELROTOR
{
    /// <summary>
    /// 基线报告生成类
    /// </summary>
    public partial class BaselineReportBuilder : iBuilder
    {
        #region 动态解算报告
        /// <summary>
        /// 动态Html报告
        /// </summary>
        public static void OutPutDynamicHtmlReport(string Title, DynamicLine line, string outputPath, PostProjectDoc ProcessMain)
        {
            // Each branch requires the mode and a non-empty result list. If the list is empty, or
            // the first element's type does not match the mode, no branch writes anything and no
            // file is created.
            if (line.SolveResultManage.SolveMode == DynamicSloveMode.RTD && line.SolveResultManage.DynamicResultList.Count > 0)
            {
                // Only element 0 is type-checked here. The RTD writer checks every element again
                // and skips any that are not RTD results.
                if (line.SolveResultManage.DynamicResultList[0] is DynamicSloveRTDResult)
                {
                    // Hands over the same arguments. The RTD writer opens and overwrites its three
                    // files itself.
                    OutPutDynamicHtmlReportRTD(Title, line, outputPath, ProcessMain);
                }
            }
            else if (line.SolveResultManage.SolveMode == DynamicSloveMode.StopAndGo && line.SolveResultManage.DynamicResultList.Count > 0)
            {
                if (line.SolveResultManage.DynamicResultList[0] is DynamicSloveStopAndGoResult)
                {
                    // Stop-and-Go results go to their own writer with the same parameters.
                    OutPutDynamicHtmlReportStopandGo(Title, line, outputPath, ProcessMain);
                }
            }
            else if (line.SolveResultManage.SolveMode == DynamicSloveMode.PPK && line.SolveResultManage.DynamicResultList.Count > 0)
            {
                if (line.SolveResultManage.DynamicResultList[0] is DynamicSlovePPKResult)
                {
                    // PPK results go to their own writer with the same parameters.
                    OutPutDynamicHtmlReportPPK(Title, line, outputPath, ProcessMain);
                }
            }
        }

        /// <summary>
        /// RTD动态解算报告
        /// </summary>
        public static void OutPutDynamicHtmlReportRTD(string Title, DynamicLine line, string outputPath, PostProjectDoc ProcessMain)
        {
            // The frameset goes to outputPath itself, and the false argument overwrites any
            // existing file. The frameset splits the window into a 212-pixel menu column and a
            // main column filling the rest.
            System.IO.StreamWriter sw = new System.IO.StreamWriter(outputPath, false, Encoding.UTF8);
            sw.WriteLine("<HTML>");
            sw.WriteLine("<HEAD>");
            sw.WriteLine("<TITLE>" + Title + "</TITLE>");
            sw.WriteLine("<FRAMESET COLS=\"212,*\">");
            // The frame names "contents" and "main" are what the menu links target, so renaming a
            // frame breaks navigation.
            sw.WriteLine("<frame src=\"" + Title + "_menu.htm\" name=\"contents\">");
            sw.WriteLine("<frame src=\"" + Title + "_main.htm\" name=\"main\">");
            sw.WriteLine("<NOFRAMES>");
            sw.WriteLine("<BODY BGCOLOR= FFFFFF TEXT=000000 BACKGROUND=>");
            sw.WriteLine("<P>");
            sw.WriteLine("</BODY>");
            sw.WriteLine("<NOFRAMES>");
            sw.WriteLine("</FRAMESET>");
            sw.WriteLine("</HTML>");
            // Closing flushes the frameset before the same variable is reused for the menu file.
            sw.Close();

            //菜单
            string menurep = System.IO.Path.GetDirectoryName(outputPath) + "/" + Title + "_menu.htm";
            // The menu file sits beside outputPath and is named Title plus "_menu.htm", which is
            // the exact name the frameset's first frame loads.
            sw = new System.IO.StreamWriter(menurep, false, Encoding.UTF8);
            sw.WriteLine("<HTML>");
            sw.WriteLine("<HEAD>");
            sw.WriteLine("<TITLE>" + Title + "</TITLE>");
            // The base target sets a default frame for links. Every link below also sets
            // target="main" explicitly.
            sw.WriteLine("<base target=\"MAIN\">");
            sw.WriteLine("<BODY BGCOLOR= #FFFFFF TEXT=#000000 BACKGROUND=bg.jpg>");
            sw.WriteLine("<font face=\"arial\">");
            sw.WriteLine("<font size=+2><p><b>" + Resources.lbContent + "</b><hr></p></font>");
            sw.WriteLine("<font size=-2>");
            sw.WriteLine("<table width=100% frame=void rules=none>");
            // The fragment names reptitle1 to reptitle4 must match the anchor names written into
            // the main page. Changing one side without the other leaves a link that opens the page
            // but does not scroll.
            sw.WriteLine("<tr><td align=left colspan=2><a href=\"" + Title + "_main.htm#reptitle0\""
                + " target=\"main\">RTD " + Resources.strSloveReport + "</a></td></tr>");
            sw.WriteLine("<tr>");
            sw.WriteLine("<td valign=top align=left><font size=-2> </td>");
            sw.WriteLine("<td align=left><a href=\"" + Title + "_main.htm#reptitle1\""
                + " target=\"main\"><font size=-2>" + Resources.lbReference + "</a></td></font>");
            sw.WriteLine("</tr>");
            sw.WriteLine("<tr>");
            sw.WriteLine("<td valign=top align=left><font size=-2></td>");
            sw.WriteLine("<td align=left><a href=\"" + Title + "_main.htm#reptitle2\""
                + " target=\"main\"><font size=-2>2." + Resources.strCoordinateSetting + "</a></td></font>");
            sw.WriteLine("</tr>");
            sw.WriteLine("<tr>");
            sw.WriteLine("<td valign=top align=left><font size=-2></td>");
            sw.WriteLine("<td align=left><a href=\"" + Title + "_main.htm#reptitle3\""
               + " target=\"main\"><font size=-2>3." + Resources.strRTDReport + "   Stop</a></td></font>");
            sw.WriteLine("</tr>");
            sw.WriteLine("<tr>");
            sw.WriteLine("<td valign=top align=left><font size=-2></td>");
            sw.WriteLine("<td align=left><a href=\"" + Title + "_main.htm#reptitle4\""
               + " target=\"main\"><font size=-2>4." + Resources.strRTDReport + "   Go</a></td></font>");
            sw.WriteLine("</tr>");
            sw.WriteLine("</table></font></body></html>");
            // Closes the menu before the writer is reopened on the main page.
            sw.Close();

            //此文件
            string rep = System.IO.Path.GetDirectoryName(outputPath) + "/" + Title + "_main.htm";
            // The main page is named Title plus "_main.htm" to match the frameset's second frame
            // and every menu link.
            sw = new System.IO.StreamWriter(rep, false, Encoding.UTF8);
            sw.WriteLine("<HTML>");
            sw.WriteLine("<HEAD>");
            sw.WriteLine("<TITLE>" + Title + "</TITLE>");
            sw.WriteLine("<STYLE type=text/css>TABLE {\tFONT-SIZE: 9pt}</STYLE>");

            // Section 1 opens a two-column variable/value table for the reference station taken
            // from line.RefObsfile.
            sw.WriteLine("<P><A name=reptitle1><BR><FONT size=+2><B>" + Resources.lbReference + "</A><P>");
            sw.WriteLine("<TABLE border=0 cellSpacing=1 width=\"95%\">");
            sw.WriteLine("<TBODY>");
            sw.WriteLine("<TR>");
            sw.WriteLine("<TH vAlign=center align=left>" + Resources.strVariable + "</TH>");
            sw.WriteLine("<TH vAlign=center align=left>" + Resources.strValue + "</TH>");
            sw.WriteLine("</THEAD>");
            // Each WriteTableLine call adds one label/value row. The first two rows show the
            // marker number and the station name.
            HtmlHelper.WriteTableLine(sw, Resources.lbMarkername, line.RefObsfile.ObsStation.MarkerNumber);
            HtmlHelper.WriteTableLine(sw, Resources.lbMarkercode, line.RefObsfile.ObsStationName);
            // Cartesian coordinates are passed through Graphic.Unit.Convert from metres and
            // printed with four decimals. The matching header label comes from
            // Graphic.Unit.GetLabel.
            HtmlHelper.WriteTableLine(sw, Resources.lbWGS84X + Graphic.Unit.GetLabel("(m):"), Graphic.Unit.Convert("m", line.RefObsfile.ObsStation.WGSSpatialPosition.x).ToString("f4"));
            HtmlHelper.WriteTableLine(sw, Resources.lbWGS84Y + Graphic.Unit.GetLabel("(m):"), Graphic.Unit.Convert("m", line.RefObsfile.ObsStation.WGSSpatialPosition.y).ToString("f4"));
            HtmlHelper.WriteTableLine(sw, Resources.lbWGS84Z + Graphic.Unit.GetLabel("(m):"), Graphic.Unit.Convert("m", line.RefObsfile.ObsStation.WGSSpatialPosition.z).ToString("f4"));
            // Geodetic latitude and longitude are held in radians and formatted by
            // Coord.Radian2DMS. Latitude passes true for the last flag and longitude passes false,
            // and that is the only difference between the two calls.
            HtmlHelper.WriteTableLine(sw, Resources.lbWGS84latitude, Coord.Radian2DMS(3, line.RefObsfile.ObsStation.WGSGeoPosition.b, true, true));
            HtmlHelper.WriteTableLine(sw, Resources.lbWGS84longitude, Coord.Radian2DMS(3, line.RefObsfile.ObsStation.WGSGeoPosition.l, true, false));
            HtmlHelper.WriteTableLine(sw, Resources.lbWGS84height + Graphic.Unit.GetLabel("(m):"), Graphic.Unit.Convert("m", line.RefObsfile.ObsStation.WGSGeoPosition.h).ToString("f4"));
            // The station's local plane north, east and up values get the same metre conversion
            // and four-decimal formatting as the WGS84 values.
            HtmlHelper.WriteTableLine(sw, Resources.lbNorth + Graphic.Unit.GetLabel("(m)"), Graphic.Unit.Convert("m", line.RefObsfile.ObsStation.LocalPlanePosition.n).ToString("f4"));
            HtmlHelper.WriteTableLine(sw, Resources.lbEast + Graphic.Unit.GetLabel("(m)"), Graphic.Unit.Convert("m", line.RefObsfile.ObsStation.LocalPlanePosition.e).ToString("f4"));
            HtmlHelper.WriteTableLine(sw, Resources.lbUp + Graphic.Unit.GetLabel("(m)"), Graphic.Unit.Convert("m", line.RefObsfile.ObsStation.LocalPlanePosition.u).ToString("f4"));
            // Receiver and antenna rows come from the observation file header rather than from the
            // station object.
            HtmlHelper.WriteTableLine(sw, Resources.lbReceivertype, line.RefObsfile.OFileHeader.rover.ReceiverType);
            HtmlHelper.WriteTableLine(sw, Resources.lbReceiverversion, line.RefObsfile.OFileHeader.rover.Version);
            HtmlHelper.WriteTableLine(sw, Resources.lbReceiverSN, line.RefObsfile.OFileHeader.RoverID);
            HtmlHelper.WriteTableLine(sw, Resources.lbAntennatype, line.RefObsfile.OFileHeader.ant.TYPE.ToString());
            HtmlHelper.WriteTableLine(sw, Resources.lbAntennaSN, line.RefObsfile.OFileHeader.ant.SERIAL_No);
            HtmlHelper.WriteTableLine(sw, Resources.lbAntennaheight + Graphic.Unit.GetLabel("(m)"), Graphic.Unit.Convert("m", line.RefObsfile.OFileHeader.AntiHeight).ToString("f4"));
            // GetHTypeString turns the stored antenna height type into display text for the
            // "measured to" row.
            HtmlHelper.WriteTableLine(sw, Resources.lbMeasuredto, GetHTypeString(line.RefObsfile.OFileHeader.AntHType));
            sw.WriteLine("</TR></TBODY></TABLE>");
            // WriteTitleLine writes the section 2 heading and its reptitle2 anchor.
            HtmlHelper.WriteTitleLine(sw, "2." + Resources.strCoordinateSetting, "reptitle2");
            // Each label is padded to 30 characters so that the values line up in a column inside
            // the <Pre> block below.
            string cs = Tool.myPadLeft(Resources.strDatumName, 30) + ProcessMain.ProInfo.datumName + Environment.NewLine;
            // The ellipsoid name, semi-major axis and inverse flattening all come from the
            // pEllipser entry selected by the datum's LocalEllips index.
            cs += Tool.myPadLeft(Resources.strEllipsoid, 30) + ProcessMain.ProInfo.myTempPar.pEllipser[ProcessMain.ProInfo.myDatumPar.LocalEllips].Name + Environment.NewLine;
            cs += Tool.myPadLeft(Resources.strMajorAxis, 30) + ProcessMain.ProInfo.myTempPar.pEllipser[ProcessMain.ProInfo.myDatumPar.LocalEllips].A + Environment.NewLine;
            cs += Tool.myPadLeft(Resources.strInverseFlattenning, 30) + ProcessMain.ProInfo.myTempPar.pEllipser[ProcessMain.ProInfo.myDatumPar.LocalEllips].F + Environment.NewLine;
            cs += Tool.myPadLeft(Resources.strGridFile, 30) + ProcessMain.ProInfo.myDatumPar.HGridFile + Environment.NewLine;
            cs += Tool.myPadLeft(Resources.strProjectionMethod, 30) + ProcessMain.ProInfo.myDatumPar.GetProjectionInfo() + Environment.NewLine;
            // The <Pre> wrapper keeps the padding spaces and line breaks that a normal HTML flow
            // would collapse.
            sw.WriteLine("<Pre style='font-size:12px'>" + cs + "<P>");
            // Section 3 is headed "Stop" and lists the per-period results of each RTD result.
            sw.WriteLine("<P><A name=reptitle3><BR><FONT size=+2><B>3." + Resources.strRTDReport + "   Stop</A><P>");
            // The header row below has 16 columns. Each data row written in the loop passes 16
            // values in the same order.
            HtmlHelper.WriteTableOpen(sw);
            sw.WriteLine("<TR>");
            sw.WriteLine("<TH vAlign=center align=center>ID</TH>");
            sw.WriteLine("<TH vAlign=center align=center>" + Resources.strName + "</TH>");
            sw.WriteLine("<TH vAlign=center align=center>" + Resources.lbStarttime + "</TH>");
            sw.WriteLine("<TH vAlign=center align=center>" + Resources.strTimeSpan + "</TH>");
            sw.WriteLine("<TH vAlign=center align=center>" + Resources.strStatus + "</TH>");
            sw.WriteLine("<TH vAlign=center align=center>" + Resources.strMode + "</TH>");
            sw.WriteLine("<TH vAlign=center align=center>" + "Ratio" + "</TH>");
            sw.WriteLine("<TH vAlign=center align=center>RMS[" + Graphic.Unit.GetLabel("mm") + "]" + "</TH>");
            sw.WriteLine("<TH vAlign=center align=center>" + Resources.strHorizontalstd + Graphic.Unit.GetLabel("(mm)") + "</TH>");
            sw.WriteLine("<TH vAlign=center align=center>" + Resources.strVerticalStd + Graphic.Unit.GetLabel("(mm)") + "</TH>");
            sw.WriteLine("<TH vAlign=center align=center>" + "WGS84-B" + "</TH>");
            sw.WriteLine("<TH vAlign=center align=center>" + "WGS84-L" + "</TH>");
            sw.WriteLine("<TH vAlign=center align=center>" + "WGS84-H(" + Graphic.Unit.GetLabel("m") + ")" + "</TH>");
            sw.WriteLine("<TH vAlign=center align=center>" + "North(" + Graphic.Unit.GetLabel("m") + ")" + "</TH>");
            sw.WriteLine("<TH vAlign=center align=center>" + "East(" + Graphic.Unit.GetLabel("m") + ")" + "</TH>");
            sw.WriteLine("<TH vAlign=center align=center>" + "Up(" + Graphic.Unit.GetLabel("m") + ")" + "</TH>");
            sw.WriteLine("</THEAD>");
            // Elements that are not RTD results are skipped. The ID column uses j + 1, so
            // numbering restarts at 1 for each RTD result in the list.
            for (int i = 0; i < line.SolveResultManage.DynamicResultList.Count; i++)
            {
                if (line.SolveResultManage.DynamicResultList[i] is DynamicSloveRTDResult)
                {
                    DynamicSloveRTDResult drtd =
                        line.SolveResultManage.DynamicResultList[i] as DynamicSloveRTDResult;
                    for (int j = 0; j < drtd.PeriodResults.Count; j++)
                    {
                        OnePeriodResult CurResult = drtd.PeriodResults[j];
                        double B, L, H, N, E, U;
                        B = CurResult.b;
                        L = CurResult.l;
                        H = CurResult.h;
                        N = CurResult.N;
                        E = CurResult.E;
                        U = CurResult.U;
                        string ResultSolved = "";
                        // ResultCk codes 0 to 3 map to Not solved, Solve failed, Failed and
                        // Passed. Any other code leaves the status text empty.
                        if (CurResult.ResultCk == 0) ResultSolved = Resources.strNotSolved;
                        else if (CurResult.ResultCk == 1) ResultSolved = Resources.strSolveFailed;
                        else if (CurResult.ResultCk == 2) ResultSolved = Resources.strFailed;
                        else if (CurResult.ResultCk == 3) ResultSolved = Resources.strPassed;
                        // Only rows whose status is the Passed text go through WriteTableLine. All
                        // other rows, including those with an empty status, are written with
                        // WriteTableLineRed.
                        if (ResultSolved == Resources.strPassed)
                        {
                            // Ratio is divided by 10 and shown with one decimal, so a stored 35
                            // prints as 3.5. Rms and the two standard deviations are divided by
                            // 10000 and then converted as millimetres, so a stored Rms of 25000
                            // becomes 2.5 mm. The duration is EndTime minus StTime, shown with one
                            // decimal.
                            HtmlHelper.WriteTableLine(sw, (j + 1).ToString(), CurResult.PtName, Document.GetLocalTime(CurResult.StTime.datetime).ToString(), (CurResult.EndTime - CurResult.StTime).ToString("0.0"), ResultSolved, CurResult.GetStrSolveStaus(), (CurResult.Ratio / 10.0).ToString("0.0"),
                                      Graphic.Unit.Convert("mm", CurResult.Rms / 10000.0).ToString("f1"), Graphic.Unit.Convert("mm", CurResult.Std_Hori / 10000.0).ToString("f1"), Graphic.Unit.Convert("mm", CurResult.Std_Ver / 10000.0).ToString("f1"),
                                      Coord.Radian2DMS(3, B, true, true), Coord.Radian2DMS(3, L, true, false), Graphic.Unit.Convert("m", H).ToString("f4"), Graphic.Unit.Convert("m", N).ToString("f4"), Graphic.Unit.Convert("m", E).ToString("f4"), Graphic.Unit.Convert("m", U).ToString("f4"));
                        }
                        else
                        {
                            // Same 16 values, with the same scaling, as the Passed branch; only
                            // the row styling differs.
                            HtmlHelper.WriteTableLineRed(sw, (j + 1).ToString(), CurResult.PtName, Document.GetLocalTime(CurResult.StTime.datetime).ToString(), (CurResult.EndTime - CurResult.StTime).ToString("0.0"), ResultSolved, CurResult.GetStrSolveStaus(), (CurResult.Ratio / 10.0).ToString("0.0"),
                                      Graphic.Unit.Convert("mm", CurResult.Rms / 10000.0).ToString("f1"), Graphic.Unit.Convert("mm", CurResult.Std_Hori / 10000.0).ToString("f1"), Graphic.Unit.Convert("mm", CurResult.Std_Ver / 10000.0).ToString("f1"),
                                      Coord.Radian2DMS(3, B, true, true), Coord.Radian2DMS(3, L, true, false), Graphic.Unit.Convert("m", H).ToString("f4"), Graphic.Unit.Convert("m", N).ToString("f4"), Graphic.Unit.Convert("m", E).ToString("f4"), Graphic.Unit.Convert("m", U).ToString("f4"));
                        }
                    }
                }
            }
            // Closes the Stop table with literal tags. The Go table is closed with
            // HtmlHelper.WriteTableClose instead.
            sw.WriteLine("</TBODY></TABLE>");

            // Section 4 is headed "Go" and lists each epoch result, with 12 columns per row.
            sw.WriteLine("<P><A name=reptitle4><BR><FONT size=+2><B>4." + Resources.strRTDReport + "   Go</A><P>");
            HtmlHelper.WriteTableOpen(sw);
            sw.WriteLine("<TR>");
            sw.WriteLine("<TH vAlign=center align=center>Name</TH>");
            sw.WriteLine("<TH vAlign=center align=center>Time</TH>");
            sw.WriteLine("<TH vAlign=center align=center>" + Resources.strSats + "</TH>");
            sw.WriteLine("<TH vAlign=center align=center>RMS[" + Graphic.Unit.GetLabel("mm") + "]" + "</TH>");
            sw.WriteLine("<TH vAlign=center align=center>" + Resources.strHorizontalstd + Graphic.Unit.GetLabel("(mm)") + "</TH>");
            sw.WriteLine("<TH vAlign=center align=center>" + Resources.strVerticalStd + Graphic.Unit.GetLabel("(mm)") + "</TH>");
            sw.WriteLine("<TH vAlign=center align=center>" + "WGS84-B" + "</TH>");
            sw.WriteLine("<TH vAlign=center align=center>" + "WGS84-L" + "</TH>");
            sw.WriteLine("<TH vAlign=center align=center>" + "WGS84-H(" + Graphic.Unit.GetLabel("m") +")" + "</TH>");
            sw.WriteLine("<TH vAlign=center align=center>" + "North(" + Graphic.Unit.GetLabel("m") + ")" + "</TH>");
            sw.WriteLine("<TH vAlign=center align=center>" + "East(" + Graphic.Unit.GetLabel("m") + ")" + "</TH>");
            sw.WriteLine("<TH vAlign=center align=center>" + "Up(" + Graphic.Unit.GetLabel("m") + ")" + "</TH>");
            sw.WriteLine("</THEAD>");

            Position.SpatialPosition BaseWGSXYZ = line.RefObsfile.ObsStation.WGSSpatialPosition;
            for (int i = 0; i < line.SolveResultManage.DynamicResultList.Count; i++)
            {
                if (line.SolveResultManage.DynamicResultList[i] is DynamicSloveRTDResult)
                {
                    DynamicSloveRTDResult drtdEpoch =
                        line.SolveResultManage.DynamicResultList[i] as DynamicSloveRTDResult;
                    // Every epoch of every RTD result becomes one row, with no status check and no
                    // red highlighting. The satellite count fills the third column.
                    for (int j = 0; j < drtdEpoch.EpochResults.Count; j++)
                    {
                        Position.SpatialPosition BaseWGSXYZCur = new Position.SpatialPosition(BaseWGSXYZ);
                        OneEpochResult CurResult = drtdEpoch.EpochResults[j];
                        double B, L, H, N, E, U;
                        B = CurResult.b;
                        L = CurResult.l;
                        H = CurResult.h;
                        N = CurResult.N;
                        E = CurResult.E;
                        U = CurResult.U;

                        // Rms and the standard deviations are scaled by 10000 exactly as in the
                        // Stop table. Times are shown as local time through Document.GetLocalTime.
                        HtmlHelper.WriteTableLine(sw, CurResult.ptName,
                                  Document.GetLocalTime(CurResult.Gt.datetime).ToString(), CurResult.SatNum.ToString(), Graphic.Unit.Convert("mm", CurResult.Rms / 10000.0).ToString("f1"), Graphic.Unit.Convert("mm", CurResult.Std_Hori / 10000.0).ToString("f1"), Graphic.Unit.Convert("mm", CurResult.Std_Ver / 10000.0).ToString("f1"),
                                Coord.Radian2DMS(3, B, true, true), Coord.Radian2DMS(3, L, true, false), Graphic.Unit.Convert("m", H).ToString("f4"), Graphic.Unit.Convert("m", N).ToString("f4"), Graphic.Unit.Convert("m", E).ToString("f4"), Graphic.Unit.Convert("m", U).ToString("f4"));
                    }
                }
            }
            // Closes the Go table before the closing document tags are written.
            HtmlHelper.WriteTableClose(sw);
            sw.WriteLine("</table></font></body></html>");
            // Closing flushes the main page. This is the last of the three files this method
            // writes.
            sw.Close();
        }
        #endregion
    }
}
