/*
 * Writes a PPK report for a dynamic line as three HTML files, and picks which Word report to write
 * for a line's solve mode. The frameset file loads a menu file and a main file. Both sit in the
 * same directory as outputPath, and their names are built from Title. Menu links point at named
 * anchors in the main file. The main file lists the reference station, the coordinate settings,
 * then one row per stop period and one row per go epoch from every PPK result on the line, with
 * rows that did not pass drawn red. The dispatcher checks the solve mode and the type of the first
 * result before calling the matching Word writer.
 */
using System;
using System.Text;
using PostProcess;
using System.IO;
using System.Windows.Forms;
using MELROTOR.Properties;
using QUADATIA.CoordLib;
using Graphic;

namespace MELROTOR
{
    public partial class BaselineReportBuilder:iBuilder
    {
        /// <summary>
        /// Title appears both in page titles and in the two sibling file names. For example,
        /// outputPath "C:\r\a.htm" with Title "L1" also produces "C:\r/L1_menu.htm" and
        /// "C:\r/L1_main.htm". All three files are rewritten in sequence through the single writer
        /// variable w.
        /// </summary>
        public static void OutPutDynamicHtmlReportPPK(string Title, DynamicLine line, string outputPath, PostProjectDoc ProcessMain)
          {
              // The false argument overwrites any existing file instead of appending to it. The
              // text is written as UTF-8 so that localized resource strings survive.
              StreamWriter w = new StreamWriter(outputPath, false, Encoding.UTF8);

              w.WriteLine("<HTML>");
              w.WriteLine("<HEAD>");
              w.WriteLine("<TITLE>" + Title + "</TITLE>");
              // The menu gets a fixed column 212 pixels wide and the main page takes the rest. The
              // frame named "main" is the one that every menu link targets.
              w.WriteLine("<FRAMESET COLS=\"212,*\">");
              w.WriteLine("<frame src=\"" + Title + "_menu.htm\" name=\"contents\">");
              w.WriteLine("<frame src=\"" + Title + "_main.htm\" name=\"main\">");
              w.WriteLine("<NOFRAMES>");
              w.WriteLine("<BODY BGCOLOR= FFFFFF TEXT=000000 BACKGROUND=>");
              w.WriteLine("<P>");
              w.WriteLine("</BODY>");
              w.WriteLine("<NOFRAMES>");
              w.WriteLine("</FRAMESET>");
              w.WriteLine("</HTML>");
              // The writer must be closed before w is reassigned, because closing is what flushes
              // the frameset to disk.
              w.Close();
              // The path is built by string concatenation with "/" rather than Path.Combine, so
              // the menu file lands in the directory of outputPath whatever file name outputPath
              // itself has.
              string outpath1 =Path.GetDirectoryName(outputPath)+"/"+ Title + "_menu.htm";
              w = new StreamWriter(outpath1, false, Encoding.UTF8);
              w.WriteLine("<HTML>");
              w.WriteLine("<HEAD>");
              w.WriteLine("<TITLE>" + Title + "</TITLE>");
              // Each anchor below also sets target="main" explicitly, so clicks load in the main
              // frame.
              w.WriteLine("<base target=\"MAIN\">");
              w.WriteLine("<BODY BGCOLOR= #FFFFFF TEXT=#000000 BACKGROUND=bg.jpg>");
              w.WriteLine("<font face=\"arial\">");

              w.WriteLine("<font size=+2><p><b>" + Resources.lbContent + "</b><hr></p></font>");
              w.WriteLine("<font size=-2>");

              w.WriteLine("<table width=100% frame=void rules=none>");
              // The first entry links to the report heading. The reference entry carries no
              // number, while entries 2 to 4 put their number into the link text to match the
              // section headings in the main file.
              w.WriteLine("<tr><td align=left colspan=2><a href=\"" + Title + "_main.htm#reptitle0\" target=\"main\">PPK "+Resources.strSloveReport+"</a></td></tr>");
              w.WriteLine("<tr>");
              w.WriteLine("<td valign=top align=left><font size=-2> </td>");
              // Each link's fragment (reptitle1 to reptitle4) must equal an anchor name written
              // into the main file, or the link will not scroll to its section.
              w.WriteLine("<td align=left><a href=\"" + Title + "_main.htm#reptitle1\" target=\"main\"><font size=-2>" + Resources.lbReference + "</a></td></font>");
              w.WriteLine("</tr>");
              w.WriteLine("<tr>");
              w.WriteLine("<td valign=top align=left><font size=-2></td>");
              w.WriteLine("<td align=left><a href=\"" + Title + "_main.htm#reptitle2\" target=\"main\"><font size=-2>2."+Resources.strCoordinateSetting+"</a></td></font>");
              w.WriteLine("</tr>");
              w.WriteLine("<tr>");
              w.WriteLine("<td valign=top align=left><font size=-2></td>");
              w.WriteLine("<td align=left><a href=\"" + Title + "_main.htm#reptitle3\" target=\"main\"><font size=-2>3."+Resources.strStopReport+"</a></td></font>");
              w.WriteLine("</tr>");
              w.WriteLine("<tr>");
              w.WriteLine("<td valign=top align=left><font size=-2></td>");
              w.WriteLine("<td align=left><a href=\"" + Title + "_main.htm#reptitle4\" target=\"main\"><font size=-2>4."+Resources.strGoReport+"</a></td></font>");
              w.WriteLine("</tr>");
              w.WriteLine("</table></font></body></html>");
              w.Close();

              // The main file follows the same naming rule as the menu, so the frameset's relative
              // frame src values resolve to it.
              string outpath2=Path.GetDirectoryName(outputPath)+"/"+ Title + "_main.htm" ;
              w = new StreamWriter(outpath2, false, Encoding.UTF8);
              w.WriteLine("<HTML>");
              w.WriteLine("<HEAD>");
              w.WriteLine("<TITLE>" + Title + "</TITLE>");
              w.WriteLine("<STYLE type=text/css>TABLE {	FONT-SIZE: 9pt}</STYLE>");
              // The anchor reptitle1 is the target of the menu's reference link.
              w.WriteLine("<P><A name=reptitle1><BR><FONT size=+2><B>" + Resources.lbReference + "</A><P>");
              w.WriteLine("<TABLE border=0 cellSpacing=1 width=\"95%\">");
              w.WriteLine("<TBODY>");
              w.WriteLine("<TR>");
              w.WriteLine("<TH vAlign=center align=left>" + Resources.strVariable + "</TH>");
              w.WriteLine("<TH vAlign=center align=left>" + Resources.strValue + "</TH>");
              w.WriteLine("</THEAD>");

              // Each WriteTableLine call adds one label/value row. Every value in this block comes
              // from line.RefObsfile, which is the reference station's observation file.
              HtmlHelper.WriteTableLine(w, Resources.lbMarkername, line.RefObsfile.ObsStation.MarkerNumber);
              HtmlHelper.WriteTableLine(w, Resources.lbMarkercode, line.RefObsfile.ObsStationName);
              // The spatial X, Y and Z values go through Unit.Convert with unit "m" and are
              // printed with four decimals. The labels take their unit suffix from Unit.GetLabel,
              // so the label and the value follow the same unit setting.
              HtmlHelper.WriteTableLine(w, Resources.lbWGS84X + Unit.GetLabel("(m):"), Unit.Convert("m", line.RefObsfile.ObsStation.WGSSpatialPosition.x).ToString("f4"));
              HtmlHelper.WriteTableLine(w, Resources.lbWGS84Y + Unit.GetLabel("(m):"), Unit.Convert("m", line.RefObsfile.ObsStation.WGSSpatialPosition.y).ToString("f4"));
              HtmlHelper.WriteTableLine(w, Resources.lbWGS84Z + Unit.GetLabel("(m):"), Unit.Convert("m", line.RefObsfile.ObsStation.WGSSpatialPosition.z).ToString("f4"));
              // Latitude and longitude both pass through Coord.Radian2DMS with 3 as the first
              // argument. Only the last flag differs: true for latitude, false for longitude.
              HtmlHelper.WriteTableLine(w, Resources.lbWGS84latitude, Coord.Radian2DMS(3, line.RefObsfile.ObsStation.WGSGeoPosition.b, true, true));
              HtmlHelper.WriteTableLine(w, Resources.lbWGS84longitude, Coord.Radian2DMS(3, line.RefObsfile.ObsStation.WGSGeoPosition.l, true, false));
              HtmlHelper.WriteTableLine(w, Resources.lbWGS84height + Unit.GetLabel("(m):"), Unit.Convert("m", line.RefObsfile.ObsStation.WGSGeoPosition.h).ToString("f4"));

              // The local plane north, east and up values of the reference station use the same
              // conversion and four-decimal format as the WGS84 rows.
              HtmlHelper.WriteTableLine(w, Resources.lbNorth + Unit.GetLabel("(m)"), Unit.Convert("m", line.RefObsfile.ObsStation.LocalPlanePosition.n).ToString("f4"));
              HtmlHelper.WriteTableLine(w, Resources.lbEast + Unit.GetLabel("(m)") , Unit.Convert("m", line.RefObsfile.ObsStation.LocalPlanePosition.e).ToString("f4"));
              HtmlHelper.WriteTableLine(w, Resources.lbUp + Unit.GetLabel("(m)") , Unit.Convert("m", line.RefObsfile.ObsStation.LocalPlanePosition.u).ToString("f4"));             
              
              // The receiver type, version and ID rows are read from the header's rover entry and
              // RoverID.
              HtmlHelper.WriteTableLine(w, Resources.lbReceivertype, line.RefObsfile.OFileHeader.rover.ReceiverType);
              HtmlHelper.WriteTableLine(w, Resources.lbReceiverversion, line.RefObsfile.OFileHeader.rover.Version);
              HtmlHelper.WriteTableLine(w, Resources.lbReceiverSN, line.RefObsfile.OFileHeader.RoverID);
              HtmlHelper.WriteTableLine(w, Resources.lbAntennatype, line.RefObsfile.OFileHeader.ant.TYPE.ToString());
              // When the document language is Russian the antenna serial row is left out, so that
              // table has one row fewer.
              if (Document.lang != Doc_Language.Russian)
              {
                  HtmlHelper.WriteTableLine(w, Resources.lbAntennaSN, line.RefObsfile.OFileHeader.ant.SERIAL_No);
              }
              
              HtmlHelper.WriteTableLine(w, Resources.lbAntennaheight + Unit.GetLabel("(m)"), Unit.Convert("m", line.RefObsfile.OFileHeader.AntiHeight).ToString("f4"));
              // GetHTypeString turns the header's antenna height type into the text shown for
              // "measured to".
              HtmlHelper.WriteTableLine(w, Resources.lbMeasuredto, GetHTypeString(line.RefObsfile.OFileHeader.AntHType));

              w.WriteLine("</TR></TBODY></TABLE>");

              // WriteTitleLine emits the section heading together with the reptitle2 anchor that
              // menu item 2 links to.
              HtmlHelper.WriteTitleLine(w, "2." + Resources.strCoordinateSetting, "reptitle2");

              // Each label is padded by Tool.myPadLeft to width 30, so that inside the Pre block
              // the values line up in one column.
              string myStr = Tool.myPadLeft(Resources.strDatumName, 30) + ProcessMain.ProInfo.datumName + Environment.NewLine;
              // The LocalEllips enum is cast to int and used as an index into pEllipser. The same
              // index selects the name, the major axis A and the inverse flattening F, so all
              // three lines describe one ellipsoid.
              myStr += Tool.myPadLeft(Resources.strEllipsoid, 30) + ProcessMain.ProInfo.myTempPar.pEllipser[(int)(ProcessMain.ProInfo.myDatumPar.LocalEllips)].Name + Environment.NewLine;
              myStr += Tool.myPadLeft(Resources.strMajorAxis, 30) + ProcessMain.ProInfo.myTempPar.pEllipser[(int)(ProcessMain.ProInfo.myDatumPar.LocalEllips)].A.ToString() + Environment.NewLine;
              myStr += Tool.myPadLeft(Resources.strInverseFlattenning, 30) + ProcessMain.ProInfo.myTempPar.pEllipser[(int)(ProcessMain.ProInfo.myDatumPar.LocalEllips)].F.ToString() + Environment.NewLine;
              myStr += Tool.myPadLeft(Resources.strGridFile, 30) + ProcessMain.ProInfo.myDatumPar.HGridFile + Environment.NewLine;
              myStr += Tool.myPadLeft(Resources.strProjectionMethod, 30) + ProcessMain.ProInfo.myDatumPar.GetProjectionInfo() + Environment.NewLine;
              w.WriteLine("<Pre style='font-size:12px'>" + myStr + "<P>");

              // The anchor reptitle3 is the target of the menu's stop report link.
              w.WriteLine("<P><A name=reptitle3><BR><FONT size=+2><B>"+Resources.strStopReport+"</A><P>");
              // The header has 16 columns, and each row call below passes 16 values in the same
              // order. Adding or removing a column means changing both header and rows.
              HtmlHelper.WriteTableOpen(w);
              w.WriteLine("<TR>");
              w.WriteLine("<TH vAlign=center align=center>ID</TH>");
              w.WriteLine("<TH vAlign=center align=center>" + Resources.strName + "</TH>"); 
              w.WriteLine("<TH vAlign=center align=center>" + Resources.lbStarttime + "</TH>");
              w.WriteLine("<TH vAlign=center align=center>" + Resources.strTimeSpan + "</TH>");
              w.WriteLine("<TH vAlign=center align=center>" + Resources.strStatus + "</TH>");
              w.WriteLine("<TH vAlign=center align=center>" + Resources.strMode + "</TH>");
              w.WriteLine("<TH vAlign=center align=center>Ratio</TH>");
              w.WriteLine("<TH vAlign=center align=center>RMS["+Unit.GetLabel("mm")+"]</TH>");
              w.WriteLine("<TH vAlign=center align=center>" + Resources.strHorizontalstd + Unit.GetLabel("(mm)") + "</TH>");
              w.WriteLine("<TH vAlign=center align=center>" + Resources.strVerticalStd + Unit.GetLabel("(mm)") + "</TH>");
              w.WriteLine("<TH vAlign=center align=center>WGS84-B</TH>");
              w.WriteLine("<TH vAlign=center align=center>WGS84-L</TH>");
              w.WriteLine("<TH vAlign=center align=center>WGS84-H(" + Unit.GetLabel("m") + ")</TH>");
              w.WriteLine("<TH vAlign=center align=center>North(" + Unit.GetLabel("m") + ")</TH>");
              w.WriteLine("<TH vAlign=center align=center>East(" + Unit.GetLabel("m") + ")</TH>");
              w.WriteLine("<TH vAlign=center align=center>Up(" + Unit.GetLabel("m") + ")</TH>");
              w.WriteLine("</THEAD>");

              // Entries that are not DynamicSlovePPKResult are skipped. The periods of every PPK
              // result go into this one table, and because the ID is ii+1, numbering restarts at 1
              // for each result.
              for (int i = 0; i < line.SolveResultManage.DynamicResultList.Count; i++)
              {
                  if (line.SolveResultManage.DynamicResultList[i] is DynamicSlovePPKResult)
                  {
                      DynamicSlovePPKResult results = line.SolveResultManage.DynamicResultList[i] as DynamicSlovePPKResult;
                      for (int ii = 0; ii < results.PeriodResults.Count; ii++)
                      {
                          // Each period is one stop. Its coordinates are copied into locals so the
                          // passed and failed branches format the same values.
                          OnePeriodResult oResult = results.PeriodResults[ii];
                          double b = oResult.b;
                          double l = oResult.l;
                          double H = oResult.h;
                          double n1 = oResult.N;
                          double n2 = oResult.E;
                          double n3 = oResult.U;

                          // Check codes 0 to 3 map to status texts. Any other code leaves the
                          // string empty, so that row is drawn red with a blank status cell.
                          string oCKStr = string.Empty;
                          if (oResult.ResultCk == 0)
                          {
                              oCKStr = Resources.strNotSolved;
                          }
                          else if (oResult.ResultCk == 1)
                          {
                              oCKStr = Resources.strSolveFailed;
                          }
                          else if (oResult.ResultCk == 2)
                          {
                              oCKStr = Resources.strFailed;
                          }
                          else if (oResult.ResultCk == 3)
                          {
                              oCKStr = Resources.strPassed;
                          }

                          // Only code 3 counts as passed, because the test compares the text
                          // against the strPassed resource. Codes 0, 1, 2 and unknown codes all
                          // fall through to the red row.
                          if (oCKStr == Resources.strPassed)
                          {
                              // Ratio is divided by 10 and shown with one decimal, so 35 prints as
                              // "3.5". RMS and both standard deviations are divided by 10000
                              // before Unit.Convert with "mm", so 12345 becomes 1.2345 ahead of
                              // the conversion and is printed to one decimal. The time span is
                              // EndTime minus StTime, formatted "0.0".
                              HtmlHelper.WriteTableLine(w, (ii + 1).ToString(), oResult.PtName,
                                  Document.GetLocalTime(oResult.StTime.datetime).ToString(),
                                  (oResult.EndTime - oResult.StTime).ToString("0.0"),
                                  oCKStr, oResult.GetStrSolveStaus(),
                                  (oResult.Ratio / 10d).ToString("0.0"),
                                  Unit.Convert("mm", oResult.Rms / 10000d).ToString("f1"),
                                  Unit.Convert("mm", oResult.Std_Hori / 10000d).ToString("f1"),
                                  Unit.Convert("mm", oResult.Std_Ver / 10000d).ToString("f1"),
                                  Coord.Radian2DMS(3, b, true, true),
                                  Coord.Radian2DMS(3, l, true, false),
                                  Unit.Convert("m", H).ToString("f4"),
                                  Unit.Convert("m", n1).ToString("f4"),
                                  Unit.Convert("m", n2).ToString("f4"),
                                  Unit.Convert("m", n3).ToString("f4"));
                          }
                          else
                          {
                              // The red row repeats the passed row's arguments exactly. Keep both
                              // calls in step when changing columns or scaling.
                              HtmlHelper.WriteTableLineRed(w, (ii + 1).ToString(), oResult.PtName,
                                                            Document.GetLocalTime(oResult.StTime.datetime).ToString(),
                                                            (oResult.EndTime - oResult.StTime).ToString("0.0"),
                                                            oCKStr, oResult.GetStrSolveStaus(),
                                                            (oResult.Ratio / 10d).ToString("0.0"),
                                                            Unit.Convert("mm", oResult.Rms / 10000d).ToString("f1"),
                                                            Unit.Convert("mm", oResult.Std_Hori / 10000d).ToString("f1"),
                                                            Unit.Convert("mm", oResult.Std_Ver / 10000d).ToString("f1"),
                                                            Coord.Radian2DMS(3, b, true, true),
                                                            Coord.Radian2DMS(3, l, true, false),
                                                            Unit.Convert("m", H).ToString("f4"),
                                                            Unit.Convert("m", n1).ToString("f4"),
                                                            Unit.Convert("m", n2).ToString("f4"),
                                                            Unit.Convert("m", n3).ToString("f4"));

                          }
                      }
                  }
              }

              // This table is closed with literal tags, while the go table below uses
              // HtmlHelper.WriteTableClose.
              w.WriteLine("</TBODY></TABLE>");

              // The anchor reptitle4 is the target of the menu's go report link.
              w.WriteLine("<P><A name=reptitle4><BR><FONT size=+2><B>4.  PPK  " + Resources.strGoReport + "</A><P>");
              // The go table has 15 columns. It has no RMS column, a single epoch time replaces
              // the start time and span, and a satellite count is added. The row calls below pass
              // the values in this order.
              HtmlHelper.WriteTableOpen(w);
              w.WriteLine("<TR>");
              w.WriteLine("<TH vAlign=center align=center>ID</TH>");
              w.WriteLine("<TH vAlign=center align=center>" + Resources.strName + "</TH>");
              w.WriteLine("<TH vAlign=center align=center>" + Resources.strTime + "</TH>");
              w.WriteLine("<TH vAlign=center align=center>" + Resources.strStatus + "</TH>");
              w.WriteLine("<TH vAlign=center align=center>" + Resources.strMode + "</TH>");
              w.WriteLine("<TH vAlign=center align=center>Ratio</TH>");
              w.WriteLine("<TH vAlign=center align=center>" + Resources.strSats + "</TH>");
              w.WriteLine("<TH vAlign=center align=center>" + Resources.strHorizontalstd + Unit.GetLabel("(mm)") + "</TH>");
              w.WriteLine("<TH vAlign=center align=center>" + Resources.strVerticalStd + Unit.GetLabel("(mm)") + "</TH>");
              w.WriteLine("<TH vAlign=center align=center>WGS84-B</TH>");
              w.WriteLine("<TH vAlign=center align=center>WGS84-L</TH>");
              w.WriteLine("<TH vAlign=center align=center>WGS84-H(" + Unit.GetLabel("m") + ")</TH>");
              w.WriteLine("<TH vAlign=center align=center>North(" + Unit.GetLabel("m") + ")</TH>");
              w.WriteLine("<TH vAlign=center align=center>East(" + Unit.GetLabel("m") + ")</TH>");
              w.WriteLine("<TH vAlign=center align=center>Up(" + Unit.GetLabel("m") + ")</TH>");
              w.WriteLine("</THEAD>");
              // This loop works like the stop loop. It skips entries that are not PPK results,
              // puts the go epochs of all PPK results into one table, and restarts the ID at 1 for
              // each result.
              for (int i = 0; i < line.SolveResultManage.DynamicResultList.Count; i++)
              {
                  if (line.SolveResultManage.DynamicResultList[i] is DynamicSlovePPKResult)
                  {
                      DynamicSlovePPKResult results = line.SolveResultManage.DynamicResultList[i] as DynamicSlovePPKResult;
                      for (int ii = 0; ii < results.GoResults.Count; ii++)
                      {
                          // Each go result is one epoch, and its time comes from Gt rather than
                          // from a start/end pair.
                          OneRTKResult goResult = results.GoResults[ii];
                          double b = goResult.b;
                          double l = goResult.l;
                          double H = goResult.h;
                          double n1 = goResult.N;
                          double n2 = goResult.E;
                          double n3 = goResult.U;

                          string oCKStr = string.Empty;
                          // Go results use the same code-to-text mapping as the periods, with the
                          // same empty text for unknown codes.
                          if (goResult.ResultCk == 0)
                          {
                              oCKStr = Resources.strNotSolved;
                          }
                          else if (goResult.ResultCk == 1)
                          {
                              oCKStr = Resources.strSolveFailed;
                          }
                          else if (goResult.ResultCk == 2)
                          {
                              oCKStr = Resources.strFailed;
                          }
                          else if (goResult.ResultCk == 3)
                          {
                              oCKStr = Resources.strPassed;
                          }

                          // As with the stops, only the strPassed text avoids the red row.
                          if (oCKStr == Resources.strPassed)
                          {
                              // The scaling matches the stop table: Ratio divided by 10, standard
                              // deviations divided by 10000 before the mm conversion. SateNum is
                              // written unchanged.
                              HtmlHelper.WriteTableLine(w, (ii + 1).ToString(), goResult.PtName,
                                  Document.GetLocalTime(goResult.Gt.datetime).ToString(), oCKStr, goResult.GetStrSolveStaus(),
                                  (goResult.Ratio / 10d).ToString("0.0"), goResult.SateNum.ToString(),
                                  Unit.Convert("mm", goResult.Std_Hori / 10000d).ToString("f1"),
                                  Unit.Convert("mm", goResult.Std_Ver / 10000d).ToString("f1"),
                                  Coord.Radian2DMS(3, b, true, true),
                                  Coord.Radian2DMS(3, l, true, false),
                                  Unit.Convert("m", H).ToString("f4"),
                                  Unit.Convert("m", n1).ToString("f4"),
                                  Unit.Convert("m", n2).ToString("f4"),
                                  Unit.Convert("m", n3).ToString("f4"));
                          }
                          else
                          {
                              // These arguments mirror the passed row and must change together
                              // with it.
                              HtmlHelper.WriteTableLineRed(w, (ii + 1).ToString(), goResult.PtName, Document.GetLocalTime(goResult.Gt.datetime).ToString(),
                                oCKStr, goResult.GetStrSolveStaus(),
                                (goResult.Ratio / 10d).ToString("0.0"), goResult.SateNum.ToString(),
                                Unit.Convert("mm", goResult.Std_Hori / 10000d).ToString("f1"),
                                Unit.Convert("mm", goResult.Std_Ver / 10000d).ToString("f1"),
                                Coord.Radian2DMS(3, b, true, true),
                                Coord.Radian2DMS(3, l, true, false),
                                Unit.Convert("m", H).ToString("f4"),
                                Unit.Convert("m", n1).ToString("f4"),
                                Unit.Convert("m", n2).ToString("f4"),
                                Unit.Convert("m", n3).ToString("f4"));

                          }

                      }
                  }
              }
              HtmlHelper.WriteTableClose(w);

              // Closing the writer flushes the main file; nothing is written to disk before this
              // point for this file.
              w.WriteLine("</font></body></html>");
              w.Close();

          }

          /// <summary>
          /// A Word report is written only when the result list is non-empty and its first entry
          /// has the type that matches the solve mode. Only index 0 is checked. In every other case
          /// the method returns without writing anything and without telling the user.
          /// </summary>
          public static void OutPutDynamicWordReport(string Title, DynamicLine line,string outputPath, PostProjectDoc ProcessMain)
          {
              if (line.SolveResultManage.SolveMode == DynamicSloveMode.RTD && line.SolveResultManage.DynamicResultList.Count > 0)
              {
                  if (line.SolveResultManage.DynamicResultList[0] is DynamicSloveRTDResult)
                  {
                      OutPutDynamicWordReportRTD(Title, line, outputPath, ProcessMain);
                  }
              }
              else if (line.SolveResultManage.SolveMode == DynamicSloveMode.StopAndGo && line.SolveResultManage.DynamicResultList.Count > 0)
              {
                  if (line.SolveResultManage.DynamicResultList[0] is DynamicSloveStopAndGoResult)
                  {
                      OutPutDynamicWordReportStopandGo(Title, line, outputPath, ProcessMain);
                  }
              }
              else if (line.SolveResultManage.SolveMode == DynamicSloveMode.PPK && line.SolveResultManage.DynamicResultList.Count > 0)
              {
                  if (line.SolveResultManage.DynamicResultList[0] is DynamicSlovePPKResult)
                  {
                      // Exceptions from the PPK writer are caught here and shown as the
                      // strPPKReportWarn message, so the caller never sees them. Exceptions from
                      // the RTD and stop-and-go writers are not caught here and reach the caller.
                      try
                      {
                          OutPutDynamicWordReportPPK(Title, line, outputPath, ProcessMain);
                      }
                      catch (Exception)
                      {
                          // The message box shows only the resource text; the exception itself is
                          // discarded.
                          MessageBox.Show(Resources.strPPKReportWarn);
                      }
                  }
              }
          }
    }
}
