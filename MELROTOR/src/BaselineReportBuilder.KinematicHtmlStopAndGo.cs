/*
 * Writes a Stop&Go kinematic solution report as three UTF-8 HTML files. The frameset page goes to
 * outputPath, and the menu and main pages go beside it, named from Title. The main page holds, in
 * order: the reference station's properties, the project's coordinate system settings, one table
 * of stop (period) results and one table of go (epoch) results. The menu links to those sections
 * through the anchors reptitle1 to reptitle4 in the main page. One StreamWriter variable is reused
 * for the three files, and each file is closed before the next one is opened. In both tables, a
 * row whose check code gives the passed text is written normally, and every other row goes through
 * the red-row helper.
 */
using System;
using System.Text;
using PostProcess;
namespace MELROTOR
{
    public partial class BaselineReportBuilder : iBuilder
    {
        /// <summary>
        /// Title is used as written both in the TITLE tags and as the prefix of the two companion
        /// file names, so it must be valid inside a file name. line supplies the reference
        /// observation file and the solved results, and ProcessMain supplies the datum and
        /// ellipsoid settings. All three files are rewritten on every call.
        /// </summary>
        public static void OutPutDynamicHtmlReportStopandGo(string Title,DynamicLine line,string outputPath,PostProcess.PostProjectDoc ProcessMain)
        {
            // Passing append false truncates any earlier report at this path rather than adding to
            // it.
            System.IO.StreamWriter sr = new System.IO.StreamWriter(outputPath, false, Encoding.UTF8);
            sr.WriteLine("<HTML>");
            sr.WriteLine("<HEAD>");
            sr.WriteLine("<TITLE>" + Title + "</TITLE>");
            // The left frame is fixed at 212 pixels and the main frame takes the rest. The frame
            // names "contents" and "main" must match the target attributes in the menu links, or
            // clicking them opens new windows.
            sr.WriteLine("<FRAMESET COLS=\"212,*\">");
            sr.WriteLine("<frame src=\"" + Title + "_menu.htm\" name=\"contents\">");
            sr.WriteLine("<frame src=\"" + Title + "_main.htm\" name=\"main\">");
            sr.WriteLine("<NOFRAMES>");
            sr.WriteLine("<BODY BGCOLOR= FFFFFF TEXT=000000 BACKGROUND=>");
            sr.WriteLine("<P>");
            sr.WriteLine("</BODY>");
            sr.WriteLine("<NOFRAMES>");
            sr.WriteLine("</FRAMESET>");
            sr.WriteLine("</HTML>");
            sr.Close();

            // The menu page is placed in the same directory as outputPath, and the frameset refers
            // to it by bare file name. The two files therefore have to stay side by side for the
            // relative frame src to resolve.
            string menuUrl = System.IO.Path.GetDirectoryName(outputPath) + "/" + Title + "_menu.htm";
            sr = new System.IO.StreamWriter(menuUrl, false, Encoding.UTF8);
            sr.WriteLine("<HTML>");
            sr.WriteLine("<HEAD>");
            sr.WriteLine("<TITLE>" + Title + "</TITLE>");
            // Each link below also sets target="main" explicitly, and that overrides this base
            // target.
            sr.WriteLine("<base target=\"MAIN\">");
            sr.WriteLine("<BODY BGCOLOR= #FFFFFF TEXT=#000000 BACKGROUND=bg.jpg>");
            sr.WriteLine("<font face=\"arial\">");
            sr.WriteLine("<font size=+2><p><b>" + Properties.Resources.lbContent + "</b><hr></p></font>");
            sr.WriteLine("<font size=-2>");
            sr.WriteLine("<table width=100% frame=void rules=none>");
            // This top entry points at anchor reptitle0 in the main page and is labelled with the
            // fixed "Stop&Go " prefix plus the localized report text.
            sr.WriteLine("<tr><td align=left colspan=2><a href=\"" + Title + "_main.htm#reptitle0\" target=\"main\">" + "Stop&Go " + Properties.Resources.strSloveReport + "</a></td></tr>");
            sr.WriteLine("<tr>");
            sr.WriteLine("<td valign=top align=left><font size=-2> </td>");
            // The reference entry has no numeric prefix, unlike sections 2 to 4. Its anchor
            // reptitle1 matches the heading written first in the main page.
            sr.WriteLine("<td align=left><a href=\"" + Title + "_main.htm#reptitle1\" target=\"main\"><font size=-2>" + Properties.Resources.lbReference + "</a></td></font>");
            sr.WriteLine("</tr>");
            sr.WriteLine("<tr>");
            sr.WriteLine("<td valign=top align=left><font size=-2></td>");
            // The "2." prefix and the reptitle2 anchor must stay in step with the section title
            // passed to HtmlHelper.WriteTitleLine in the main page.
            sr.WriteLine("<td align=left><a href=\"" + Title + "_main.htm#reptitle2\" target=\"main\"><font size=-2>2." +Properties.Resources.strCoordinateSetting + "</a></td></font>");
            sr.WriteLine("</tr>");
            sr.WriteLine("<tr>");
            sr.WriteLine("<td valign=top align=left><font size=-2></td>");
            // Links to the stop-result table. The "3." numbering and the reptitle3 anchor repeat
            // what the main page writes before that table.
            sr.WriteLine("<td align=left><a href=\"" + Title + "_main.htm#reptitle3\" target=\"main\"><font size=-2>3." + Properties.Resources.strStopReport + "</a></td></font>");
            sr.WriteLine("</tr>");

            sr.WriteLine("<tr>");
            sr.WriteLine("<td valign=top align=left><font size=-2></td>");
            // Links to the go-result table through reptitle4. This is the last menu entry, and the
            // same string closes table, font, body and page.
            sr.WriteLine("<td align=left><a href=\"" + Title + "_main.htm#reptitle4\" target=\"main\"><font size=-2>4." + Properties.Resources.strGoReport + "</a></td></font>");
            sr.WriteLine("</tr>");
            sr.WriteLine("</table></font></body></html>");
            sr.Close();

            // The main page uses the same directory rule and name pattern as the menu page. Both
            // the frameset and every menu link rely on this exact name.
            string frmUrl = System.IO.Path.GetDirectoryName(outputPath) + "/" + Title + "_main.htm";
            sr = new System.IO.StreamWriter(frmUrl, false, Encoding.UTF8);
            sr.WriteLine("<HTML>");
            sr.WriteLine("<HEAD>");
            sr.WriteLine("<TITLE>" + Title + "</TITLE>");
            // This rule sets the font size for every table on the main page, including the two
            // result tables written further down.
            sr.WriteLine("<STYLE type=text/css>TABLE {\tFONT-SIZE: 9pt}</STYLE>");
            // Anchor reptitle1 is the menu's jump target for the reference station section.
            sr.WriteLine("<P><A name=reptitle1><BR><FONT size=+2><B>" + Properties.Resources.lbReference + "</A><P>");
            sr.WriteLine("<TABLE border=0 cellSpacing=1 width=\"95%\">");
            sr.WriteLine("<TBODY>");
            sr.WriteLine("<TR>");
            sr.WriteLine("<TH vAlign=center align=left>" + Properties.Resources.strVariable + "</TH>");
            sr.WriteLine("<TH vAlign=center align=left>" + Properties.Resources.strValue + "</TH>");
            // The header row above holds only the two column titles. Each
            // HtmlHelper.WriteTableLine call that follows is given a label and a value.
            sr.WriteLine("</THEAD>");

            //路线参考点属性
            HtmlHelper.WriteTableLine(sr, Properties.Resources.lbMarkername, line.RefObsfile.ObsStation.MarkerNumber);
            // All reference rows read from line.RefObsfile: its ObsStation for positions and its
            // OFileHeader for receiver and antenna data.
            HtmlHelper.WriteTableLine(sr, Properties.Resources.lbMarkercode, line.RefObsfile.ObsStationName);
            // Every length is passed through Graphic.Unit.Convert with "m" and printed with four
            // decimals. The label gets its unit suffix from Graphic.Unit.GetLabel, so the label
            // and the number are formatted through the same unit service.
            HtmlHelper.WriteTableLine(sr, Properties.Resources.lbWGS84X + Graphic.Unit.GetLabel("(m):"), Graphic.Unit.Convert("m", line.RefObsfile.ObsStation.WGSSpatialPosition.x).ToString("f4"));
            HtmlHelper.WriteTableLine(sr, Properties.Resources.lbWGS84Y + Graphic.Unit.GetLabel("(m):"), Graphic.Unit.Convert("m", line.RefObsfile.ObsStation.WGSSpatialPosition.y).ToString("f4"));
            HtmlHelper.WriteTableLine(sr, Properties.Resources.lbWGS84Z + Graphic.Unit.GetLabel("(m):"), Graphic.Unit.Convert("m", line.RefObsfile.ObsStation.WGSSpatialPosition.z).ToString("f4"));

            // Latitude and longitude are stored in radians and turned to degree-minute-second text
            // by Radian2DMS with 3 as its first argument. The two calls differ only in the last
            // flag: true for latitude, false for longitude.
            HtmlHelper.WriteTableLine(sr, Properties.Resources.lbWGS84latitude, QUADATIA.CoordLib.Coord.Radian2DMS(3, line.RefObsfile.ObsStation.WGSGeoPosition.b, true, true));
            HtmlHelper.WriteTableLine(sr, Properties.Resources.lbWGS84longitude, QUADATIA.CoordLib.Coord.Radian2DMS(3, line.RefObsfile.ObsStation.WGSGeoPosition.l, true, false));
            HtmlHelper.WriteTableLine(sr, Properties.Resources.lbWGS84height + Graphic.Unit.GetLabel("(m):"), Graphic.Unit.Convert("m", line.RefObsfile.ObsStation.WGSGeoPosition.h).ToString("f4"));
            // North, east and up come from the station's LocalPlanePosition, not from the WGS84
            // values above, and are printed the same way as the other lengths.
            HtmlHelper.WriteTableLine(sr, Properties.Resources.lbNorth + Graphic.Unit.GetLabel("(m)"), Graphic.Unit.Convert("m", line.RefObsfile.ObsStation.LocalPlanePosition.n).ToString("f4"));
            HtmlHelper.WriteTableLine(sr, Properties.Resources.lbEast + Graphic.Unit.GetLabel("(m)"), Graphic.Unit.Convert("m", line.RefObsfile.ObsStation.LocalPlanePosition.e).ToString("f4"));
            HtmlHelper.WriteTableLine(sr, Properties.Resources.lbUp + Graphic.Unit.GetLabel("(m)"), Graphic.Unit.Convert("m", line.RefObsfile.ObsStation.LocalPlanePosition.u).ToString("f4"));
            // Receiver type and version come from the header's rover record, while the serial
            // number is read from RoverID on the header itself.
            HtmlHelper.WriteTableLine(sr, Properties.Resources.lbReceivertype, line.RefObsfile.OFileHeader.rover.ReceiverType);
            HtmlHelper.WriteTableLine(sr, Properties.Resources.lbReceiverversion, line.RefObsfile.OFileHeader.rover.Version);
            HtmlHelper.WriteTableLine(sr, Properties.Resources.lbReceiverSN, line.RefObsfile.OFileHeader.RoverID);
            HtmlHelper.WriteTableLine(sr, Properties.Resources.lbAntennatype, line.RefObsfile.OFileHeader.ant.TYPE.ToString());
            HtmlHelper.WriteTableLine(sr, Properties.Resources.lbAntennaSN, line.RefObsfile.OFileHeader.ant.SERIAL_No);
            // The antenna height row is followed by GetHTypeString, which turns the header's
            // height type (what the height was measured to) into text.
            HtmlHelper.WriteTableLine(sr, Properties.Resources.lbAntennaheight + Graphic.Unit.GetLabel("(m)"), Graphic.Unit.Convert("m", line.RefObsfile.OFileHeader.AntiHeight).ToString("f4"));
            HtmlHelper.WriteTableLine(sr, Properties.Resources.lbMeasuredto, GetHTypeString(line.RefObsfile.OFileHeader.AntHType));
            // Closes the reference table before the next section starts.
            sr.WriteLine("</TR></TBODY></TABLE>");
            //坐标系统信息
            HtmlHelper.WriteTitleLine(sr, "2."+Properties.Resources.strCoordinateSetting, "reptitle2");

            // The coordinate settings are written as padded plain text, not as a table.
            // Tool.myPadLeft pads each label to 30 characters, and the block sits inside a Pre
            // element so that the monospaced columns line up.
            string strCoord = Tool.myPadLeft(Properties.Resources.strDatumName, 30) + ProcessMain.ProInfo.datumName + System.Environment.NewLine;
            // The ellipsoid is taken from pEllipser at the index myDatumPar.LocalEllips. The name,
            // major axis and inverse flattening lines all read that same entry, so they always
            // describe one ellipsoid.
            strCoord += Tool.myPadLeft(Properties.Resources.strEllipsoid, 30) + ProcessMain.ProInfo.myTempPar.pEllipser[ProcessMain.ProInfo.myDatumPar.LocalEllips].Name + System.Environment.NewLine;
            strCoord += Tool.myPadLeft(Properties.Resources.strMajorAxis, 30) + ProcessMain.ProInfo.myTempPar.pEllipser[ProcessMain.ProInfo.myDatumPar.LocalEllips].A.ToString() + System.Environment.NewLine;
            strCoord += Tool.myPadLeft(Properties.Resources.strInverseFlattenning, 30) + ProcessMain.ProInfo.myTempPar.pEllipser[ProcessMain.ProInfo.myDatumPar.LocalEllips].F.ToString() + System.Environment.NewLine;
            // The grid file name and the projection description come from myDatumPar, the same
            // datum parameter object that picked the ellipsoid above.
            strCoord += Tool.myPadLeft(Properties.Resources.strGridFile, 30) + ProcessMain.ProInfo.myDatumPar.HGridFile + System.Environment.NewLine;
            strCoord += Tool.myPadLeft(Properties.Resources.strProjectionMethod, 30) + ProcessMain.ProInfo.myDatumPar.GetProjectionInfo() + System.Environment.NewLine;
            sr.WriteLine("<Pre style='font-size:12px'>" +strCoord +"<P>");

            //Stop结果列表
            sr.WriteLine("<P><A name=reptitle3><BR><FONT size=+2><B>3." + Properties.Resources.strStopReport + "</A><P>");

            HtmlHelper.WriteTableOpen(sr);// 写表格头部

            // The 16 header cells below must match, one for one, the 16 values passed to each stop
            // row. Adding or removing a column means changing both the plain and the red row calls
            // too.
            sr.WriteLine("<TR>");
            sr.WriteLine("<TH vAlign=center align=center>ID</TH>");
            sr.WriteLine("<TH vAlign=center align=center>" + Properties.Resources.strName + "</TH>");
            sr.WriteLine("<TH vAlign=center align=center>" + Properties.Resources.lbStarttime + "</TH>");
            sr.WriteLine("<TH vAlign=center align=center>" + Properties.Resources.strTimeSpan + "</TH>");
            sr.WriteLine("<TH vAlign=center align=center>" + Properties.Resources.strStatus + "</TH>");
            sr.WriteLine("<TH vAlign=center align=center>" + Properties.Resources.strMode + "</TH>");
            sr.WriteLine("<TH vAlign=center align=center>Ratio</TH>");
            sr.WriteLine("<TH vAlign=center align=center>RMS[" + Graphic.Unit.GetLabel("mm") + "]</TH>");
            sr.WriteLine("<TH vAlign=center align=center>" + Properties.Resources.strHorizontalstd + Graphic.Unit.GetLabel("(mm)") + "</TH>");
            sr.WriteLine("<TH vAlign=center align=center>" + Properties.Resources.strVerticalStd + Graphic.Unit.GetLabel("(mm)") + "</TH>");
            sr.WriteLine("<TH vAlign=center align=center>WGS84-B</TH>");
            sr.WriteLine("<TH vAlign=center align=center>WGS84-L</TH>");
            sr.WriteLine("<TH vAlign=center align=center>WGS84-H(" + Graphic.Unit.GetLabel("m") + ")</TH>");
            sr.WriteLine("<TH vAlign=center align=center>North(" + Graphic.Unit.GetLabel("m") + ")</TH>");
            sr.WriteLine("<TH vAlign=center align=center>East(" + Graphic.Unit.GetLabel("m") + ")</TH>");
            sr.WriteLine("<TH vAlign=center align=center>Up(" + Graphic.Unit.GetLabel("m") + ")</TH>");
            sr.WriteLine("</THEAD>");

            // Only DynamicSloveStopAndGoResult entries add rows, and all other result types in the
            // list are skipped. If the list holds none, the table keeps its header and has no data
            // rows.
            for (int i = 0; i < line.SolveResultManage.DynamicResultList.Count; i++)
            {
                //StopandGo的解
                if (line.SolveResultManage.DynamicResultList[i] is PostProcess.DynamicSloveStopAndGoResult)
                {
                    // The type check just above guarantees that this as-cast succeeds.
                    PostProcess.DynamicSloveStopAndGoResult oneSG = line.SolveResultManage.DynamicResultList[i] as PostProcess.DynamicSloveStopAndGoResult;
                    // One row is written per stop period. The ID is j + 1, so it counts from 1
                    // inside each Stop&Go result and starts again at 1 for the next one.
                    for (int j=0;j<oneSG.PeriodResults.Count;j++)
                    {
                        PostProcess.OnePeriodResult oneResult= oneSG.PeriodResults[j];
                        double BLat = oneResult.b;
                        double lon = oneResult.l;
                        double hgt = oneResult.h;
                        double n = oneResult.N;
                        double e = oneResult.E;
                        double u = oneResult.U;
                        // Maps the period's check code to text: 0 not solved, 1 solve failed, 2
                        // failed, 3 passed. Any other code leaves the status cell empty.
                        string strSolveCK = "";
                        if (oneResult.ResultCk == 0)
                        {
                            strSolveCK = Properties.Resources.strNotSolved;
                        }
                        else  if (oneResult.ResultCk == 1)
                        {
                            strSolveCK = Properties.Resources.strSolveFailed;
                        }
                        else  if (oneResult.ResultCk == 2)
                        {
                            strSolveCK = Properties.Resources.strFailed;
                        }
                        else  if (oneResult.ResultCk == 3)
                        {
                            strSolveCK = Properties.Resources.strPassed;
                        }
                        // The choice is made on the localized text picked above rather than on the
                        // code. Code 3 gives the plain row, and codes 0 to 2 give the red row, as
                        // long as the resource texts differ.
                        if (strSolveCK == Properties.Resources.strPassed)
                        {
                            // Ratio is stored scaled by ten, so 25 prints as "2.5". Rms and both
                            // standard deviations are divided by 10000.0 before
                            // Graphic.Unit.Convert with "mm", so an Rms of 123 passes 0.0123 and
                            // is printed with one decimal. The time span is EndTime minus StTime,
                            // printed to one decimal.
                            HtmlHelper.WriteTableLine(sr, (j + 1).ToString(),
                                oneResult.PtName, Document.GetLocalTime(oneResult.StTime.datetime).ToString(),
                                (oneResult.EndTime - oneResult.StTime).ToString("0.0"), strSolveCK, oneResult.GetStrSolveStaus(),
                                (oneResult.Ratio/10.0).ToString("0.0"), Graphic.Unit.Convert("mm", oneResult.Rms / 10000.0).ToString("f1"),
                                Graphic.Unit.Convert("mm", oneResult.Std_Hori / 10000.0).ToString("f1"),
                                Graphic.Unit.Convert("mm", oneResult.Std_Ver / 10000.0).ToString("f1"),
                                QUADATIA.CoordLib.Coord.Radian2DMS(3, BLat, true, true),
                                QUADATIA.CoordLib.Coord.Radian2DMS(3, lon, true, false),
                                Graphic.Unit.Convert("m", hgt).ToString("f4"),
                                Graphic.Unit.Convert("m", n).ToString("f4"),
                                Graphic.Unit.Convert("m", e).ToString("f4"),
                                Graphic.Unit.Convert("m", u).ToString("f4")
                                );
                        }
                        else
                        {
                            // This call takes the same 16 values in the same order as the plain
                            // row and differs only in the helper used. An edit to one call has to
                            // be repeated in the other.
                            HtmlHelper.WriteTableLineRed(sr, (j + 1).ToString(), 
                                oneResult.PtName, Document.GetLocalTime(oneResult.StTime.datetime).ToString(),
                                (oneResult.EndTime - oneResult.StTime).ToString("0.0"), strSolveCK, 
                                oneResult.GetStrSolveStaus(),
                                (oneResult.Ratio / 10.0).ToString("0.0"),
                                Graphic.Unit.Convert("mm", oneResult.Rms / 10000.0).ToString("f1"),
                                Graphic.Unit.Convert("mm", oneResult.Std_Hori / 10000.0).ToString("f1"),
                                Graphic.Unit.Convert("mm", oneResult.Std_Ver / 10000.0).ToString("f1"),
                                QUADATIA.CoordLib.Coord.Radian2DMS(3, BLat, true, true),
                                QUADATIA.CoordLib.Coord.Radian2DMS(3, lon, true, false),
                                Graphic.Unit.Convert("m", hgt).ToString("f4"),
                                Graphic.Unit.Convert("m", n).ToString("f4"),
                                Graphic.Unit.Convert("m", e).ToString("f4"),
                                Graphic.Unit.Convert("m", u).ToString("f4")
                                );
                        }
                        
                    }
                }
            }// 写数据信息

            // The stop table is closed with literal tags, while the go table below is closed
            // through HtmlHelper.WriteTableClose.
            sr.WriteLine("</TBODY></TABLE>");
            //Go结果列表
            sr.WriteLine("<P><A name=reptitle4><BR><FONT size=+2><B>4." + Properties.Resources.strGoReport + "</A><P>");

            HtmlHelper.WriteTableOpen(sr);// 写表格头部

            // The go table has 17 columns. It shows a single epoch time instead of start time and
            // span, and adds satellite count and DOP, which the stop table does not have.
            sr.WriteLine("<TR>");
            sr.WriteLine("<TH vAlign=center align=center>ID</TH>");
            sr.WriteLine("<TH vAlign=center align=center>" + Properties.Resources.strName + "</TH>");
            sr.WriteLine("<TH vAlign=center align=center>" + Properties.Resources.strTime + "</TH>");
            sr.WriteLine("<TH vAlign=center align=center>" + Properties.Resources.strStatus + "</TH>");
            sr.WriteLine("<TH vAlign=center align=center>" + Properties.Resources.strMode + "</TH>");
            sr.WriteLine("<TH vAlign=center align=center>Ratio</TH>");
            sr.WriteLine("<TH vAlign=center align=center>" + Properties.Resources.strSats + "</TH>");
            sr.WriteLine("<TH vAlign=center align=center>DOP</TH>");
            sr.WriteLine("<TH vAlign=center align=center>RMS[" + Graphic.Unit.GetLabel("mm") + "]</TH>");
            sr.WriteLine("<TH vAlign=center align=center>" + Properties.Resources.strHorizontalstd + Graphic.Unit.GetLabel("(mm)") + "</TH>");
            sr.WriteLine("<TH vAlign=center align=center>" + Properties.Resources.strVerticalStd + Graphic.Unit.GetLabel("(mm)") + "</TH>");
            sr.WriteLine("<TH vAlign=center align=center>WGS84-B</TH>");
            sr.WriteLine("<TH vAlign=center align=center>WGS84-L</TH>");
            sr.WriteLine("<TH vAlign=center align=center>WGS84-H(" + Graphic.Unit.GetLabel("m") + ")</TH>");
            sr.WriteLine("<TH vAlign=center align=center>North(" + Graphic.Unit.GetLabel("m") + ")</TH>");
            sr.WriteLine("<TH vAlign=center align=center>East(" + Graphic.Unit.GetLabel("m") + ")</TH>");
            sr.WriteLine("<TH vAlign=center align=center>Up(" + Graphic.Unit.GetLabel("m") + ")</TH>");
            sr.WriteLine("</THEAD>");
            //data
            for (int i = 0; i < line.SolveResultManage.DynamicResultList.Count; i++)
            {
                //StopandGo的解
                if (line.SolveResultManage.DynamicResultList[i] is PostProcess.DynamicSloveStopAndGoResult)
                {
                    // The same Stop&Go entries are walked again. This time each entry's GoResults
                    // are read instead of its PeriodResults.
                    PostProcess.DynamicSloveStopAndGoResult oneSG = line.SolveResultManage.DynamicResultList[i] as PostProcess.DynamicSloveStopAndGoResult;
                    
                    // One row is written per go epoch. The ID again starts at 1 for each Stop&Go
                    // result.
                    for (int j = 0; j < oneSG.GoResults.Count; j++)
                    {
                        PostProcess.OneRTKResult oneResult = oneSG.GoResults[j];
                        double BLat = oneResult.b;
                        double lon = oneResult.l;
                        double hgt = oneResult.h;
                        double n = oneResult.N;
                        double e = oneResult.E;
                        double u = oneResult.U;
                        // Uses the same code-to-text mapping as the stop table. Codes outside 0 to
                        // 3 leave the status cell empty.
                        string strSolveCK = "";
                        if (oneResult.ResultCk == 0)
                        {
                            strSolveCK = Properties.Resources.strNotSolved;
                        }
                        else if (oneResult.ResultCk == 1)
                        {
                            strSolveCK = Properties.Resources.strSolveFailed;
                        }
                        else if (oneResult.ResultCk == 2)
                        {
                            strSolveCK = Properties.Resources.strFailed;
                        }
                        else if (oneResult.ResultCk == 3)
                        {
                            strSolveCK = Properties.Resources.strPassed;
                        }

                        // As in the stop table, only the passed text selects the plain row, and
                        // every other status is written through the red-row helper.
                        if (strSolveCK == Properties.Resources.strPassed)
                        {
                            // The epoch time is Gt converted by Document.GetLocalTime. Dop is
                            // stored scaled by ten like Ratio, so 18 prints as "1.8". Satellite
                            // count is printed as stored.
                            HtmlHelper.WriteTableLine(sr, (j + 1).ToString(),
                                oneResult.PtName,
                                Document.GetLocalTime(oneResult.Gt.datetime).ToString(),
                                strSolveCK,
                                oneResult.GetStrSolveStaus(),
                                (oneResult.Ratio / 10.0).ToString("0.0"),
                                oneResult.SateNum.ToString(),
                                (oneResult.Dop / 10.0).ToString("f1"),
                                Graphic.Unit.Convert("mm", oneResult.Rms / 10000.0).ToString("f1"),
                                Graphic.Unit.Convert("mm", oneResult.Std_Hori / 10000.0).ToString("f1"),
                                Graphic.Unit.Convert("mm", oneResult.Std_Ver / 10000.0).ToString("f1"),
                                QUADATIA.CoordLib.Coord.Radian2DMS(3, BLat, true, true),
                                QUADATIA.CoordLib.Coord.Radian2DMS(3, lon, true, false),
                                Graphic.Unit.Convert("m", hgt).ToString("f4"),
                                Graphic.Unit.Convert("m", n).ToString("f4"),
                                Graphic.Unit.Convert("m", e).ToString("f4"),
                                Graphic.Unit.Convert("m", u).ToString("f4")
                                );
                        }
                        else
                        {
                            // Takes the same 17 values in the same order as the plain go row, so
                            // the two calls must be changed together.
                            HtmlHelper.WriteTableLineRed(sr, (j + 1).ToString(),
                                oneResult.PtName,
                                Document.GetLocalTime(oneResult.Gt.datetime).ToString(),
                                strSolveCK,
                                oneResult.GetStrSolveStaus(),
                                (oneResult.Ratio / 10.0).ToString("0.0"),
                                oneResult.SateNum.ToString(),
                                (oneResult.Dop / 10.0).ToString("f1"),
                                Graphic.Unit.Convert("mm", oneResult.Rms / 10000.0).ToString("f1"),
                                Graphic.Unit.Convert("mm", oneResult.Std_Hori / 10000.0).ToString("f1"),
                                Graphic.Unit.Convert("mm", oneResult.Std_Ver / 10000.0).ToString("f1"),
                                QUADATIA.CoordLib.Coord.Radian2DMS(3, BLat, true, true),
                                QUADATIA.CoordLib.Coord.Radian2DMS(3, lon, true, false),
                                Graphic.Unit.Convert("m", hgt).ToString("f4"),
                                Graphic.Unit.Convert("m", n).ToString("f4"),
                                Graphic.Unit.Convert("m", e).ToString("f4"),
                                Graphic.Unit.Convert("m", u).ToString("f4")
                                );
                        }

                    }
                }
            }// 写数据信息

            // Closes the go table, the last table on the main page.
            HtmlHelper.WriteTableClose(sr);// 写表格尾部

            // Ends the main page's markup after the last table.
            sr.WriteLine("</font></body></html>");
            // The main page is complete only after this close, since the writer is not flushed
            // anywhere earlier.
            sr.Close();

        }
    }
}
