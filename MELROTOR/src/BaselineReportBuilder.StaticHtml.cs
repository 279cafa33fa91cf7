/*
 * Writes a framed HTML report for one static baseline as three UTF-8 files: a frameset page at
 * outputPath, plus a menu page and a main page in the same directory whose names are built from
 * Title. The menu page links to anchors named reptitle0 to reptitle6 in the main page. Each
 * optional menu entry and each main-page section is switched by the same BaselineReportConfig
 * flag, so the two files have to be edited together. The data comes from the StaticLine: its
 * reference and rover observation files, its solve configuration and its list of static solve
 * results. One StreamWriter variable is reused, and each file is closed before the next one is
 * opened.
 */
using System;
using System.Text;
using System.IO;
using GPSData;
using PostProcess;
using Graphic;
using QUADATIA.CoordLib;
using MELROTOR.Properties;


namespace MELROTOR
{
    public partial class BaselineReportBuilder:iBuilder
    {
        /// <summary>
        /// Title is used both as the page title and as the file-name prefix for the menu and main
        /// pages, so it has to be valid inside a file name. Any existing files with the three
        /// target names are overwritten.
        /// </summary>
        public static void OutPutHtmlReport(string Title, StaticLine myline, BaselineReportConfig cfg, string outputPath)
        {
            // The second argument, false, truncates an existing file instead of appending to it.
            StreamWriter writer = new StreamWriter(outputPath, false, Encoding.UTF8);
            writer.WriteLine("<HTML>");
            writer.WriteLine("<HEAD>");
            writer.WriteLine("<TITLE>" + Title + "</TITLE>");
            // The left column is fixed at 212 pixels for the menu and the rest goes to the main
            // page; the menu's links target the frame named "main" declared two lines below.
            writer.WriteLine("<FRAMESET COLS=\"212,*\">");
            writer.WriteLine("<frame src=\"" + Title + "_menu.htm\" name=\"contents\">");
            writer.WriteLine("<frame src=\"" + Title + "_main.htm\" name=\"main\">");
            writer.WriteLine("<NOFRAMES>");
            writer.WriteLine("<BODY BGCOLOR= FFFFFF TEXT=000000 BACKGROUND=>");
            writer.WriteLine("<P>");
            writer.WriteLine("</BODY>");
            writer.WriteLine("<NOFRAMES>");
            writer.WriteLine("</FRAMESET>");
            writer.WriteLine("</HTML>");
            writer.Close();
            // The sibling path is built by hand with "/" after the directory part; for outputPath
            // "C:\r\job.htm" and Title "job" it becomes "C:\r/job_menu.htm".
            string MenuFilePath = Path.GetDirectoryName(outputPath) + "/" + Title + "_menu.htm";

            // The frameset writer was closed just above, so the variable can be reassigned to the
            // menu file without leaving two handles open.
            writer = new StreamWriter(MenuFilePath, false, Encoding.UTF8);
            writer.WriteLine("<HTML>");
            writer.WriteLine("<HEAD>");
            writer.WriteLine("<TITLE>" + Title + "</TITLE>");
            // The base target sends links to the main frame, and each link below also sets
            // target="main" itself.
            writer.WriteLine("<base target=\"MAIN\">");
            writer.WriteLine("<BODY BGCOLOR= #FFFFFF TEXT=#000000 BACKGROUND=bg.jpg>");
            writer.WriteLine("<font face=\"arial\">");
            writer.WriteLine("<font size=+2><p><b>" + Properties.Resources.lbContent + "</b><hr></p></font>");
            writer.WriteLine("<font size=-2>");
            writer.WriteLine("<table width=100% frame=void rules=none>");
            // This first entry is always written, whatever cfg holds, and points at the reptitle0
            // anchor.
            writer.WriteLine("<tr><td align=left colspan=2><a href=\"" + Title + "_main.htm#reptitle0\" target=\"main\">" + Properties.Resources.lbStaticProcessing + "</a></td></tr>");
            // Each entry from here on is guarded by the same cfg flag as the matching section in
            // the main page, and uses the anchor number that section declares (Reference 1, Rover
            // 2, Processing controls 3, Tracking 4, Baseline solutions 5, Ambiguities 6).
            if (cfg.Reference)
            {

                writer.WriteLine("<tr>");
                writer.WriteLine("<td valign=top align=left><font size=-2> </td>");
                writer.WriteLine("<td align=left><a href=\"" + Title + "_main.htm#reptitle1\" target=\"main\"><font size=-2>" + Properties.Resources.lbReference + "</a></td></font>");
                writer.WriteLine("</tr>");
            }

            if (cfg.Rover)
            {

                writer.WriteLine("<tr>");
                writer.WriteLine("<td valign=top align=left><font size=-2> </td>");
                writer.WriteLine("<td align=left><a href=\"" + Title + "_main.htm#reptitle2\" target=\"main\"><font size=-2>" + Properties.Resources.lbRover + "</a></td></font>");
                writer.WriteLine("</tr>");
            }

            if (cfg.Processingcontrols)
            {

                writer.WriteLine("<tr>");
                writer.WriteLine("<td valign=top align=left><font size=-2> </td>");
                writer.WriteLine("<td align=left><a href=\"" + Title + "_main.htm#reptitle3\" target=\"main\"><font size=-2>" + Properties.Resources.lbProcessingcontrols + "</a></td></font>");
                writer.WriteLine("</tr>");
            }

            if (cfg.Tracking)
            {

                writer.WriteLine("<tr>");
                writer.WriteLine("<td valign=top align=left><font size=-2> </td>");
                writer.WriteLine("<td align=left><a href=\"" + Title + "_main.htm#reptitle4\" target=\"main\"><font size=-2>" + Properties.Resources.strTracking + "</a></td></font>");
                writer.WriteLine("</tr>");
            }

            if (cfg.Baselinesolutions)
            {

                writer.WriteLine("<tr>");
                writer.WriteLine("<td valign=top align=left><font size=-2> </td>");
                writer.WriteLine("<td align=left><a href=\"" + Title + "_main.htm#reptitle5\" target=\"main\"><font size=-2>" + Properties.Resources.lbBaselinesolutions + "</a></td></font>");
                writer.WriteLine("</tr>");
            }

            if (cfg.Ambiguities)
            {

                writer.WriteLine("<tr>");
                writer.WriteLine("<td valign=top align=left><font size=-2> </td>");
                writer.WriteLine("<td align=left><a href=\"" + Title + "_main.htm#reptitle6\" target=\"main\"><font size=-2>" + Properties.Resources.lbAmbiguities + "</a></td></font>");
                writer.WriteLine("</tr>");
            }

            // Closing the menu writer flushes the buffered text before the main page is written.
            writer.WriteLine("</table></font></body></html>");
            writer.Close();


            // Same path rule as the menu: directory of outputPath, then "/", Title and
            // "_main.htm".
            string FilePath = Path.GetDirectoryName(outputPath) + "/" + Title + "_main.htm";
            writer = new StreamWriter(FilePath, false, Encoding.UTF8);
            writer.WriteLine("<HTML>");
            writer.WriteLine("<HEAD>");
            writer.WriteLine("<TITLE>" + Title + "</TITLE>");
            // This style sets a 9pt font for every table written into the main page.
            writer.WriteLine("<STYLE type=text/css>TABLE {\tFONT-SIZE: 9pt}</STYLE>");

            if (cfg.Reference)
            {


                // The anchor name reptitle1 is the target of the Reference link in the menu.
                writer.WriteLine("<P><A name=reptitle1><BR><FONT size=+2><B>" + Properties.Resources.lbReference + "</A><P>");
                writer.WriteLine("<TABLE border=0 cellSpacing=1 width=\"95%\">");
                writer.WriteLine("<TBODY>");
                writer.WriteLine("<TR>");
                writer.WriteLine("<TH vAlign=center align=left>" + Properties.Resources.strVariable + "</TH>");
                writer.WriteLine("<TH vAlign=center align=left>" + Properties.Resources.strValue + "</TH>");
                writer.WriteLine("</THEAD>");

                // Each HtmlHelper.WriteTableLine call here is passed the writer, a localized label
                // and a value string, in the order the rows should appear.
                HtmlHelper.WriteTableLine(writer, Properties.Resources.lbMarkername, myline.RefObsfile.ObsStation.MarkerNumber);
                HtmlHelper.WriteTableLine(writer, Properties.Resources.lbMarkercode, myline.RefObsfile.ObsStationName);
                // Coordinates go through Unit.Convert from metres, and the label gets the matching
                // unit text from Unit.GetLabel; format "f4" keeps four decimals, so a converted
                // value of 12.345678 prints as 12.3457.
                HtmlHelper.WriteTableLine(writer, Properties.Resources.lbWGS84X + Unit.GetLabel("(m):"), Unit.Convert("m", myline.RefObsfile.ObsStation.WGSSpatialPosition.x).ToString("f4"));
                HtmlHelper.WriteTableLine(writer, Properties.Resources.lbWGS84Y + Unit.GetLabel("(m):"), Unit.Convert("m", myline.RefObsfile.ObsStation.WGSSpatialPosition.y).ToString("f4"));
                HtmlHelper.WriteTableLine(writer, Properties.Resources.lbWGS84Z + Unit.GetLabel("(m):"), Unit.Convert("m", myline.RefObsfile.ObsStation.WGSSpatialPosition.z).ToString("f4"));
                // The latitude and longitude rows pass the b and l components of WGSGeoPosition to
                // Coord.Radian2DMS; the two calls differ only in their last argument, which is
                // true here and false for longitude.
                HtmlHelper.WriteTableLine(writer, Properties.Resources.lbWGS84latitude, Coord.Radian2DMS(3, myline.RefObsfile.ObsStation.WGSGeoPosition.b, true, true));
                HtmlHelper.WriteTableLine(writer, Properties.Resources.lbWGS84longitude, Coord.Radian2DMS(3, myline.RefObsfile.ObsStation.WGSGeoPosition.l, true, false));
                HtmlHelper.WriteTableLine(writer, Properties.Resources.lbWGS84height + Unit.GetLabel("(m):"), Unit.Convert("m", myline.RefObsfile.ObsStation.WGSGeoPosition.h).ToString("f4"));
                // Receiver and antenna rows come from the observation file header; the antenna
                // type is an object written with ToString.
                HtmlHelper.WriteTableLine(writer, Properties.Resources.lbReceivertype, myline.RefObsfile.OFileHeader.rover.ReceiverType);
                HtmlHelper.WriteTableLine(writer, Properties.Resources.lbReceiverversion, myline.RefObsfile.OFileHeader.rover.Version);
                HtmlHelper.WriteTableLine(writer, Properties.Resources.lbReceiverSN, myline.RefObsfile.OFileHeader.RoverID);
                HtmlHelper.WriteTableLine(writer, Properties.Resources.lbAntennatype, myline.RefObsfile.OFileHeader.ant.TYPE.ToString());
                HtmlHelper.WriteTableLine(writer, Properties.Resources.lbAntennaSN, myline.RefObsfile.OFileHeader.ant.SERIAL_No);
                HtmlHelper.WriteTableLine(writer, Properties.Resources.lbAntennaheight + Unit.GetLabel("(m)"), Unit.Convert("m", myline.RefObsfile.OFileHeader.AntiHeight).ToString("f4"));
                // The height-measurement type is turned into text by GetHTypeString, a member of
                // this partial class.
                HtmlHelper.WriteTableLine(writer, Properties.Resources.lbMeasuredto, GetHTypeString(myline.RefObsfile.OFileHeader.AntHType));
                // This literal string closes the Reference table.
                writer.WriteLine("</TR></TBODY></TABLE>");
            }
            // The Rover section repeats the Reference rows in the same order but reads MovObsfile,
            // and its anchor is reptitle2.
            if (cfg.Rover)
            {


                writer.WriteLine("<P><A name=reptitle2><BR><FONT size=+2><B>" + Properties.Resources.lbRover + "</A><P>");
                writer.WriteLine("<TABLE border=0 cellSpacing=1 width=\"95%\">");
                writer.WriteLine("<TBODY>");
                writer.WriteLine("<TR>");
                writer.WriteLine("<TH vAlign=center align=left>" + Properties.Resources.strVariable + "</TH>");
                writer.WriteLine("<TH vAlign=center align=left>" + Properties.Resources.strValue + "</TH>");
                writer.WriteLine("</THEAD>");
                HtmlHelper.WriteTableLine(writer, Properties.Resources.lbMarkername, myline.MovObsfile.ObsStation.MarkerNumber);
                HtmlHelper.WriteTableLine(writer, Properties.Resources.lbMarkercode, myline.MovObsfile.ObsStationName);
                HtmlHelper.WriteTableLine(writer, Properties.Resources.lbWGS84X + Unit.GetLabel("(m):"), Unit.Convert("m", myline.MovObsfile.ObsStation.WGSSpatialPosition.x).ToString("f4"));
                HtmlHelper.WriteTableLine(writer, Properties.Resources.lbWGS84Y + Unit.GetLabel("(m):"), Unit.Convert("m", myline.MovObsfile.ObsStation.WGSSpatialPosition.y).ToString("f4"));
                HtmlHelper.WriteTableLine(writer, Properties.Resources.lbWGS84Z + Unit.GetLabel("(m):"), Unit.Convert("m", myline.MovObsfile.ObsStation.WGSSpatialPosition.z).ToString("f4"));
                HtmlHelper.WriteTableLine(writer, Properties.Resources.lbWGS84latitude, Coord.Radian2DMS(3, myline.MovObsfile.ObsStation.WGSGeoPosition.b, true, true));
                HtmlHelper.WriteTableLine(writer, Properties.Resources.lbWGS84longitude, Coord.Radian2DMS(3, myline.MovObsfile.ObsStation.WGSGeoPosition.l, true, false));
                HtmlHelper.WriteTableLine(writer, Properties.Resources.lbWGS84height + Unit.GetLabel("(m):"), Unit.Convert("m", myline.MovObsfile.ObsStation.WGSGeoPosition.h).ToString("f4"));
                HtmlHelper.WriteTableLine(writer, Properties.Resources.lbReceivertype, myline.MovObsfile.OFileHeader.rover.ReceiverType);
                HtmlHelper.WriteTableLine(writer, Properties.Resources.lbReceiverversion, myline.MovObsfile.OFileHeader.rover.Version);
                HtmlHelper.WriteTableLine(writer, Properties.Resources.lbReceiverSN, myline.MovObsfile.OFileHeader.RoverID);
                HtmlHelper.WriteTableLine(writer, Properties.Resources.lbAntennatype, myline.MovObsfile.OFileHeader.ant.TYPE.ToString());
                HtmlHelper.WriteTableLine(writer, Properties.Resources.lbAntennaSN, myline.MovObsfile.OFileHeader.ant.SERIAL_No);
                HtmlHelper.WriteTableLine(writer, Properties.Resources.lbAntennaheight + Unit.GetLabel("(m)"), Unit.Convert("m", myline.MovObsfile.OFileHeader.AntiHeight).ToString("f4"));
                HtmlHelper.WriteTableLine(writer, Properties.Resources.lbMeasuredto, GetHTypeString(myline.MovObsfile.OFileHeader.AntHType));
                // The Rover table is closed through HtmlHelper.WriteTableClose.
                HtmlHelper.WriteTableClose(writer);
            }

            if (cfg.Processingcontrols)
            {
                // Anchor reptitle3 matches the Processing controls menu link.
                writer.WriteLine("<P><A name=reptitle3><BR><FONT size=+2><B>" + Properties.Resources.lbProcessingcontrols + "</A><P>");
                writer.WriteLine("<TABLE border=0 cellSpacing=1 width=\"95%\">");
                writer.WriteLine("<TBODY>");
                writer.WriteLine("<TR>");
                writer.WriteLine("<TH vAlign=center align=left>" + Properties.Resources.strVariable + "</TH>");
                writer.WriteLine("<TH vAlign=center align=left>" + Properties.Resources.strValue + "</TH>");
                writer.WriteLine("</THEAD>");
                // Start and end times are passed through Document.GetLocalTime before being
                // printed with the default ToString.
                HtmlHelper.WriteTableLine(writer, Properties.Resources.lbStarttime, Document.GetLocalTime(myline.StartTime.datetime).ToString());
                HtmlHelper.WriteTableLine(writer, Properties.Resources.lbStoptime, Document.GetLocalTime(myline.EndTime.datetime).ToString());
                // The epoch interval, required solution type, edit multiplier and minimum ratio
                // are printed with plain ToString and no fixed number of decimals.
                HtmlHelper.WriteTableLine(writer, Properties.Resources.lbInterval, myline.SolveConfig.SloveEpochGap.ToString());
                HtmlHelper.WriteTableLine(writer, Properties.Resources.lbRequiredsolutiontype, myline.SolveConfig.SloveMode.ToString());
                // The distance masks are converted from metres but, unlike the coordinate rows,
                // use default formatting instead of "f4".
                HtmlHelper.WriteTableLine(writer, Properties.Resources.lbLcmask + Unit.GetLabel("[m]:"), Unit.Convert("m", myline.SolveConfig.LcModeDistance).ToString());
                HtmlHelper.WriteTableLine(writer, Properties.Resources.lbEditmultiplier, myline.SolveConfig.GrossErrorTolerance.ToString());
                HtmlHelper.WriteTableLine(writer, Properties.Resources.lbMinimumratio, myline.SolveConfig.MinRatio.ToString());
                // eleLimit is turned into degrees by dividing by pi and multiplying by 180; for
                // example, 0.261799 becomes about 15.
                HtmlHelper.WriteTableLine(writer, Properties.Resources.lbElevationmask, (myline.SolveConfig.eleLimit / System.Math.PI * 180).ToString());
                HtmlHelper.WriteTableLine(writer, Properties.Resources.lbTroposphericdelaymodel, myline.SolveConfig.TroptypeUsed.ToString());
                // OrbitType 0 is printed as broadcast, and every other value is printed as
                // precise.
                if (myline.SolveConfig.OrbitType == 0)
                {
                    HtmlHelper.WriteTableLine(writer, Properties.Resources.lbOrbittype, Properties.Resources.strBroadcast);
                }
                else
                {
                    HtmlHelper.WriteTableLine(writer, Properties.Resources.lbOrbittype,Properties.Resources.strPrecise);
                }
                HtmlHelper.WriteTableLine(writer, Properties.Resources.lbSinglefrequencyfixedbaselinemask + Unit.GetLabel("[m]:"), Unit.Convert("m", myline.SolveConfig.L1FixedDistance).ToString());
                // Closes the Processing controls table after the single-frequency mask row.
                HtmlHelper.WriteTableClose(writer);
            }
            if (cfg.Tracking)
            {
                // The Tracking section writes only its heading and anchor reptitle4; no table
                // follows it.
                writer.WriteLine("<P><A name=reptitle4><BR><FONT size=+2><B>" + Properties.Resources.strTracking + "</A><P>");
            }
            if (cfg.Baselinesolutions)
            {
                // Anchor reptitle5 matches the Baseline solutions menu link.
                writer.WriteLine("<P><A name=reptitle5><BR><FONT size=+2><B>" + Properties.Resources.lbBaselinesolutions + "</A><P>");
                writer.WriteLine("<TABLE border=0 cellSpacing=1 width=\"95%\">");
                writer.WriteLine("<TBODY>");
                writer.WriteLine("<TR>");
                writer.WriteLine("<TH vAlign=center align=left>" + Properties.Resources.strFrequency + "</TH>");
                // Column units come from Unit.GetLabel: metres for the vector components,
                // millimetres for the standard deviations and the RMS.
                writer.WriteLine("<TH vAlign=center align=right>DX(" + Unit.GetLabel("m") + ")</TH>");
                writer.WriteLine("<TH vAlign=center align=right>DY(" + Unit.GetLabel("m") + ")</TH>");
                writer.WriteLine("<TH vAlign=center align=right>DZ(" + Unit.GetLabel("m") + ")</TH>");
                writer.WriteLine("<TH vAlign=center align=right>" + Properties.Resources.strStdDev + "_DX(" + Unit.GetLabel("mm") + ")</TH>");
                writer.WriteLine("<TH vAlign=center align=right>" + Properties.Resources.strStdDev + "_DY(" + Unit.GetLabel("mm") + ")</TH>");
                writer.WriteLine("<TH vAlign=center align=right>" + Properties.Resources.strStdDev + "_DZ(" + Unit.GetLabel("mm") + ")</TH>");
                writer.WriteLine("<TH vAlign=center align=right>RMS(" + Unit.GetLabel("mm") + ")</TH>");
                writer.WriteLine("</THEAD>");

                // One row is written for each result in StaticResultList; a result that is none of
                // the three tested types is skipped without a row.
                for (int i = 0; i < myline.SolveResultManage.StaticResultList.Count; i++)
                {
                    // The first is test that passes picks the branch, so if one result type
                    // derives from another, the order of these tests decides which label prefix
                    // the row gets.
                    if (myline.SolveResultManage.StaticResultList[i] is StaticSloveTriResult)
                    {
                        StaticSloveTriResult r = (myline.SolveResultManage.StaticResultList[i] as StaticSloveTriResult);
                        // The label is the localized triple prefix plus the solve mode. The
                        // standard deviations are square roots of the diagonal of DXYZ; for
                        // example, 0.000004 gives 0.002 before Unit.Convert("mm") and "f1"
                        // formatting.
                        HtmlHelper.WriteTableLine(writer, Properties.Resources.strTriple_ + r.SolveMode.ToString(),
                            Unit.Convert("m", r.DX).ToString("f4"),
                            Unit.Convert("m", r.DY).ToString("f4"),
                            Unit.Convert("m", r.DZ).ToString("f4"),
                            Unit.Convert("mm", System.Math.Sqrt(r.DXYZ[0, 0])).ToString("f1"),
                            Unit.Convert("mm", System.Math.Sqrt(r.DXYZ[1, 1])).ToString("f1"),
                            Unit.Convert("mm", System.Math.Sqrt(r.DXYZ[2, 2])).ToString("f1"),
                            Unit.Convert("mm", r.Rms).ToString("f1"));
                    }
                    else if (myline.SolveResultManage.StaticResultList[i] is StaticSloveFloatResult)
                    {
                        // Float results produce the same columns as triple results; only the label
                        // prefix differs.
                        StaticSloveFloatResult r = (myline.SolveResultManage.StaticResultList[i] as StaticSloveFloatResult);
                        HtmlHelper.WriteTableLine(writer, Properties.Resources.strFloat_ + r.SolveMode.ToString(),
                            Unit.Convert("m", r.DX).ToString("f4"),
                            Unit.Convert("m", r.DY).ToString("f4"),
                            Unit.Convert("m", r.DZ).ToString("f4"),
                            Unit.Convert("mm", System.Math.Sqrt(r.DXYZ[0, 0])).ToString("f1"),
                            Unit.Convert("mm", System.Math.Sqrt(r.DXYZ[1, 1])).ToString("f1"),
                            Unit.Convert("mm", System.Math.Sqrt(r.DXYZ[2, 2])).ToString("f1"),
                            Unit.Convert("mm", r.Rms).ToString("f1"));
                    }
                    else if (myline.SolveResultManage.StaticResultList[i] is StaticSloveFixedResult)
                    {
                        // Fixed results produce the same columns again, with the fixed label
                        // prefix.
                        StaticSloveFixedResult r = (myline.SolveResultManage.StaticResultList[i] as StaticSloveFixedResult);
                        HtmlHelper.WriteTableLine(writer, Properties.Resources.strFixed_ + r.SolveMode.ToString(),
                            Unit.Convert("m", r.DX).ToString("f4"),
                            Unit.Convert("m", r.DY).ToString("f4"),
                            Unit.Convert("m", r.DZ).ToString("f4"),
                            Unit.Convert("mm", System.Math.Sqrt(r.DXYZ[0, 0])).ToString("f1"),
                            Unit.Convert("mm", System.Math.Sqrt(r.DXYZ[1, 1])).ToString("f1"),
                            Unit.Convert("mm", System.Math.Sqrt(r.DXYZ[2, 2])).ToString("f1"),
                            Unit.Convert("mm", r.Rms).ToString("f1"));
                    }
                }
                // Closes the Baseline solutions table once all result rows are written.
                HtmlHelper.WriteTableClose(writer);
            }
            if (cfg.Ambiguities)
            {
                // Each float or fixed result gets its own subsection with its own table; triple
                // results add nothing to this section.
                writer.WriteLine("<P><A name=reptitle6><BR><FONT size=+2><B>" + Properties.Resources.lbAmbiguities + "</A><P>");
                for (int i = 0; i < myline.SolveResultManage.StaticResultList.Count; i++)
                {
                    if (myline.SolveResultManage.StaticResultList[i] is StaticSloveFloatResult)
                    {
                        // Float ambiguity subsection: its anchor has no name and no menu link
                        // points to it.
                        StaticSloveFloatResult r = (myline.SolveResultManage.StaticResultList[i] as StaticSloveFloatResult);
                        // The heading shows which solve mode the table belongs to, so several
                        // float results stay distinguishable.
                        writer.WriteLine("<P><A><BR><FONT size=+2><B>" + Properties.Resources.lbfloatambiguitysummary + "(" + r.SolveMode.ToString() + ")</A><P>");
                        writer.WriteLine("<TABLE border=0 cellSpacing=1 width=\"95%\">");
                        writer.WriteLine("<TBODY>");
                        writer.WriteLine("<TR>");
                        writer.WriteLine("<TH vAlign=center align=left>" + Properties.Resources.strSystem + "</TH>");
                        writer.WriteLine("<TH vAlign=center align=right>" + Properties.Resources.strSVID + "</TH>");
                        writer.WriteLine("<TH vAlign=center align=right>Week</TH>");
                        writer.WriteLine("<TH vAlign=center align=right>Seconds</TH>");
                        writer.WriteLine("<TH vAlign=center align=right>" + Properties.Resources.strInterval + "</TH>");
                        writer.WriteLine("<TH vAlign=center align=right>" + Properties.Resources.strFloat + "</TH>");
                        writer.WriteLine("<TH vAlign=center align=right>" + Properties.Resources.strErrorStd + "</TH>");
                        writer.WriteLine("<TH vAlign=center align=right>" + Properties.Resources.strUsed + "</TH>");
                        writer.WriteLine("<TH vAlign=center align=right>" + Properties.Resources.strRejected + "</TH>");
                        writer.WriteLine("<TH vAlign=center align=right>RMS</TH>");
                        writer.WriteLine("</THEAD>");
                        // The index j is used both for AmFloatList and for the diagonal of DAm, so
                        // row j of DAm has to belong to ambiguity j of the list.
                        for (int j = 0; j < r.AmFloatList.Count; j++)
                        {
                            AmresultInfo ar = r.AmFloatList[j];
                            // If the satellite system is none of the four tested below, the row is
                            // still written, with an empty system and satellite number -1.
                            string sys = "";
                            int satno = -1;
                            // Constant.GetSatSys is called once per branch until a match is found;
                            // GPS numbers are printed unchanged.
                            if (Constant.GetSatSys(ar.Prn) == Constant.SatSys.GPS)
                            {
                                sys = "GPS";
                                satno = ar.Prn;
                            }
                            else if (Constant.GetSatSys(ar.Prn) == Constant.SatSys.GLO)
                            {
                                sys = "GLO";
                                // The satellite number within its system is found by subtracting a
                                // fixed offset from Prn; for example, a Prn of 40 classified as
                                // GLO prints as 5.
                                satno = ar.Prn - 35;
                            }
                            else if (Constant.GetSatSys(ar.Prn) == Constant.SatSys.COMBINE)
                            {
                                sys = "CMP";
                                // The same offset rule applies with 67, so a Prn of 70 classified
                                // as COMBINE prints as 3 under the CMP label.
                                satno = ar.Prn - 67;
                            }
                            else if (Constant.GetSatSys(ar.Prn) == Constant.SatSys.GAL)
                            {
                                sys = "GAL";
                                // The same offset rule applies with 103, so a Prn of 110
                                // classified as GAL prints as 7.
                                satno = ar.Prn-103;
                            }
                            // Week and seconds come from the start time. The interval column is
                            // the difference between end and start time, printed with that
                            // difference's ToString.
                            HtmlHelper.WriteTableLine(writer, sys, satno.ToString(), ar.StartGpsTime.Week.ToString(), ar.StartGpsTime.Second.ToString(),
                                (ar.EndGpsTime - ar.StartGpsTime).ToString(),
                                ar.NCombinCalued.ToString("f4"), System.Math.Sqrt(r.DAm[j, j]).ToString("f4"),
                                ar.RelatedCombinObsNum.ToString(), ar.DeletedCombinObsNum.ToString(), ar.CombinRms.ToString("f4"));
                        }
                        // Closes this float result's ambiguity table before the loop moves to the
                        // next result.
                        HtmlHelper.WriteTableClose(writer);
                    }
                    else if (myline.SolveResultManage.StaticResultList[i] is StaticSloveFixedResult)
                    {
                        // Fixed ambiguity subsection: it uses the same layout as the float one,
                        // but has Fixed and Ratio columns instead of Float and Error std.
                        StaticSloveFixedResult r = (myline.SolveResultManage.StaticResultList[i] as StaticSloveFixedResult);
                        writer.WriteLine("<P><A><BR><FONT size=+2><B>" + Properties.Resources.lbfixedambiguitysummary + "(" + r.SolveMode.ToString() + ")</A><P>");
                        writer.WriteLine("<TABLE border=0 cellSpacing=1 width=\"95%\">");
                        writer.WriteLine("<TBODY>");
                        writer.WriteLine("<TR>");
                        writer.WriteLine("<TH vAlign=center align=left>" + Properties.Resources.strSystem + "</TH>");
                        writer.WriteLine("<TH vAlign=center align=right>" + Properties.Resources.strSVID + "</TH>");
                        writer.WriteLine("<TH vAlign=center align=right>Week</TH>");
                        writer.WriteLine("<TH vAlign=center align=right>Seconds</TH>");
                        writer.WriteLine("<TH vAlign=center align=right>" + Properties.Resources.strInterval + "</TH>");
                        // The Fixed column header replaces the float table's Float header, and
                        // Ratio replaces its standard-error column.
                        writer.WriteLine("<TH vAlign=center align=right>" + Properties.Resources.strFixed + "</TH>");
                        writer.WriteLine("<TH vAlign=center align=right>Ratio</TH>");
                        writer.WriteLine("<TH vAlign=center align=right>" + Properties.Resources.strUsed + "</TH>");
                        writer.WriteLine("<TH vAlign=center align=right>" + Properties.Resources.strRejected + "</TH>");
                        writer.WriteLine("<TH vAlign=center align=right>RMS</TH>");
                        writer.WriteLine("</THEAD>");
                        // Rows come from AmFixedList, and the satellite classification below
                        // repeats the float branch exactly.
                        for (int j = 0; j < r.AmFixedList.Count; j++)
                        {
                            AmresultInfo ar = r.AmFixedList[j];
                            string sys = "";
                            // Same fallback as the float table: no system match leaves an empty
                            // system and -1.
                            int satno = -1;
                            if (Constant.GetSatSys(ar.Prn) == Constant.SatSys.GPS)
                            {
                                sys = "GPS";
                                satno = ar.Prn;
                            }
                            else if (Constant.GetSatSys(ar.Prn) == Constant.SatSys.GLO)
                            {
                                sys = "GLO";
                                satno = ar.Prn - 35;
                            }
                            else if (Constant.GetSatSys(ar.Prn) == Constant.SatSys.COMBINE)
                            {
                                sys = "CMP";
                                satno = ar.Prn - 67;
                            }
                            else if (Constant.GetSatSys(ar.Prn) == Constant.SatSys.GAL)
                            {
                                sys = "GAL";
                                satno = ar.Prn-103;
                            }

                            // The fixed value uses default formatting, and the Ratio column
                            // repeats the result-level r.Ratio, to one decimal, on every row of
                            // the table.
                            HtmlHelper.WriteTableLine(writer, sys, satno.ToString(), ar.StartGpsTime.Week.ToString(), ar.StartGpsTime.Second.ToString(),
                                (ar.EndGpsTime - ar.StartGpsTime).ToString(),
                                ar.NCombinCalued.ToString(), r.Ratio.ToString("f1"),
                                ar.RelatedCombinObsNum.ToString(), ar.DeletedCombinObsNum.ToString(), ar.CombinRms.ToString("f4"));
                        }
                        // Closes this fixed result's ambiguity table.
                        HtmlHelper.WriteTableClose(writer);
                    }
                }
            }
            // The main page ends with the same closing string as the menu page.
            writer.WriteLine("</table></font></body></html>");
            // Closing the writer flushes and releases the main page, which is the last of the
            // three files.
            writer.Close();
        }
    }
}
