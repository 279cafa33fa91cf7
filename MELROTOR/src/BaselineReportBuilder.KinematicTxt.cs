/*
 * Writes a fixed-width plain-text report for one kinematic line into a file. The report has three
 * parts: first the reference station's identity, coordinates, receiver and antenna; then the
 * project's datum and projection settings; then one or two result tables chosen by the line's
 * solve mode. Data flows one way, from the DynamicLine and the PostProjectDoc through the
 * formatting helpers Tool.myPadLeft, Unit, Coord.Radian2DMS and Document.GetLocalTime, into a
 * single StreamWriter. That writer is opened at the start of the method and closed at its end.
 * Each table is built as one header string plus one row string per result, so the column widths in
 * a header and in its rows must stay in step.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;

using SideBar;
using QUADATIA.CoordLib;
using Graphic;
using PostProcess;

namespace MELROTOR
{
    public partial class BaselineReportBuilder : iBuilder
    {
        /// <summary>
        /// 输出报告
        /// </summary>
        /// <param name="ProcessMain"></param>
        /// <param name="outputPath"></param>
        public static void OutPutDynamicTxtReport(string Title, PostProcess.DynamicLine line, string outputPath, PostProcess.PostProjectDoc ProcessMain)
        {
            // The file at outputPath is created or overwritten, since append is false, and is
            // written as UTF-8. Every later WriteLine goes through this one writer, and the text
            // is only complete on disk after the Close at the end of the method.
            StreamWriter sw = new StreamWriter(outputPath, false, System.Text.Encoding.UTF8);

            //  基本信息
            sw.WriteLine("    {0}     ",Title);
            // The reference heading is padded on the right to 30 characters with String.PadRight.
            // The labelled lines below use Tool.myPadLeft with the same width of 30 instead.
            sw.WriteLine(Properties.Resources.lbReference.PadRight(30, ' '));

            // Every station line follows one pattern: a resource label in a 30-character field,
            // then the value appended with no separator. A label longer than the field pushes its
            // value out of line. All values here come from line.RefObsfile, so this block
            // describes the reference observation file and its station.
            sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbMarkername, 30) + line.RefObsfile.ObsStationName);
            // The marker name comes from the observation file object itself, while the marker code
            // comes from its header (OFileHeader).
            sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbMarkercode, 30) + line.RefObsfile.OFileHeader.MarkerNumber);
            // X, Y and Z are passed through Unit.Convert with "m" and printed with four decimals.
            // The label gets its unit suffix from Unit.GetLabel with the same unit text, so the
            // value and its label are meant to follow one unit setting.
            sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbWGS84X + Unit.GetLabel("(m):"), 30) + Unit.Convert("m", line.RefObsfile.ObsStation.WGSSpatialPosition.x).ToString("f4"));
            sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbWGS84Y + Unit.GetLabel("(m):"), 30) + Unit.Convert("m", line.RefObsfile.ObsStation.WGSSpatialPosition.y).ToString("f4"));
            sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbWGS84Z + Unit.GetLabel("(m):"), 30) + Unit.Convert("m", line.RefObsfile.ObsStation.WGSSpatialPosition.z).ToString("f4"));
            // Latitude and longitude are held in radians and turned into degree-minute-second text
            // by Coord.Radian2DMS, called with 3 as its first argument. The latitude and longitude
            // calls differ only in their last argument.
            sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbWGS84latitude, 30) + Coord.Radian2DMS(3, line.RefObsfile.ObsStation.WGSGeoPosition.b, true, true));
            sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbWGS84longitude, 30) + Coord.Radian2DMS(3, line.RefObsfile.ObsStation.WGSGeoPosition.l, true, false));
            // The ellipsoidal height comes from the WGS84 geodetic position, while the next three
            // lines print the station's local plane north, east and up components.
            sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbWGS84height + Unit.GetLabel("(m):"), 30) + Unit.Convert("m", line.RefObsfile.ObsStation.WGSGeoPosition.h).ToString("f4"));
            // These three labels use the suffix "(m)" without the colon that the WGS84 labels
            // above carry.
            sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbNorth + Unit.GetLabel("(m)"), 30) + Unit.Convert("m", line.RefObsfile.ObsStation.LocalPlanePosition.n).ToString("f4"));
            sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbEast + Unit.GetLabel("(m)"), 30) + Unit.Convert("m", line.RefObsfile.ObsStation.LocalPlanePosition.e).ToString("f4"));
            sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbUp + Unit.GetLabel("(m)"), 30) + Unit.Convert("m", line.RefObsfile.ObsStation.LocalPlanePosition.u).ToString("f4"));
            // Receiver type and version are read from the header's rover entry, and the serial
            // number from RoverID, all on the reference file's header.
            sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbReceivertype, 30) + line.RefObsfile.OFileHeader.rover.ReceiverType);
            sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbReceiverversion, 30) + line.RefObsfile.OFileHeader.rover.Version);
            sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbReceiverSN, 30) + line.RefObsfile.OFileHeader.RoverID);
            // The antenna type is written through ToString, so its text is whatever that type's
            // ToString yields.
            sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbAntennatype, 30) + line.RefObsfile.OFileHeader.ant.TYPE.ToString());
            sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbAntennaSN, 30) + line.RefObsfile.OFileHeader.ant.SERIAL_No);
            // The antenna height is converted and formatted like the coordinates, with four
            // decimals after Unit.Convert with "m".
            sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbAntennaheight + Unit.GetLabel("(m)"), 30) + Unit.Convert("m", line.RefObsfile.OFileHeader.AntiHeight).ToString("f4"));
            // GetHTypeString maps the header's AntHType to the text shown after the measured-to
            // label.
            sw.WriteLine(Tool.myPadLeft(Properties.Resources.lbMeasuredto, 30) + GetHTypeString(line.RefObsfile.OFileHeader.AntHType));


            // A line holding one space separates the station block from section 2. The station
            // block itself carries no "1." prefix.
            sw.WriteLine(" ");

            // Section 2 is read entirely from ProcessMain.ProInfo, not from the line, so it is the
            // same for every line of the project.
            sw.WriteLine("2." + Properties.Resources.strCoordinateSetting);
            sw.WriteLine(Tool.myPadLeft(Properties.Resources.strDatumName, 30) + ProcessMain.ProInfo.datumName);
                        
            // The ellipsoid is found by using myDatumPar.LocalEllips as an index into
            // myTempPar.pEllipser, so that index must be within the array or this line throws. The
            // name, the major axis A and the inverse flattening F all come from the same entry and
            // are written with default ToString, with no fixed decimals.
            sw.WriteLine(Tool.myPadLeft(Properties.Resources.strEllipsoid, 30) + ProcessMain.ProInfo.myTempPar.pEllipser[ProcessMain.ProInfo.myDatumPar.LocalEllips].Name);
            sw.WriteLine(Tool.myPadLeft(Properties.Resources.strMajorAxis, 30) + ProcessMain.ProInfo.myTempPar.pEllipser[ProcessMain.ProInfo.myDatumPar.LocalEllips].A);
            sw.WriteLine(Tool.myPadLeft(Properties.Resources.strInverseFlattenning, 30) + ProcessMain.ProInfo.myTempPar.pEllipser[ProcessMain.ProInfo.myDatumPar.LocalEllips].F);
            // The grid file name is written as stored; if it is empty, only the label appears.
            sw.WriteLine(Tool.myPadLeft(Properties.Resources.strGridFile, 30) + ProcessMain.ProInfo.myDatumPar.HGridFile);

            // The projection text is whatever GetProjectionInfo on the datum parameters returns,
            // written after its label on one line.
            sw.WriteLine(Tool.myPadLeft(Properties.Resources.strProjectionMethod, 30) + ProcessMain.ProInfo.myDatumPar.GetProjectionInfo());

            // An empty line closes section 2. Everything after this point depends on the solve
            // mode.
            sw.WriteLine("");

            
            // At most one of the three branches runs, picked by SolveMode, and each also needs at
            // least one entry in DynamicResultList. For any other mode, or for an empty list, the
            // report ends after section 2. Only the first entry of the list is ever read.
            if (line.SolveResultManage.SolveMode == PostProcess.DynamicSloveMode.RTD && line.SolveResultManage.DynamicResultList.Count > 0)
            {
                // The 'is' test guards the 'as' cast below. If the first entry is some other
                // result type, nothing is written for this mode and no exception is raised.
                if (line.SolveResultManage.DynamicResultList[0] is PostProcess.DynamicSloveRTDResult)
                {
                    // The cast cannot yield null here, because the 'is' check above already
                    // passed.
                    PostProcess.DynamicSloveRTDResult RTDResults = line.SolveResultManage.DynamicResultList[0] as PostProcess.DynamicSloveRTDResult;

                    // The RTD section 3 lists period ("Stop") results; section 4 below lists epoch
                    // ("Go") results from the same result object.
                    sw.WriteLine("3."+Properties.Resources.strRTDReport + "  Stop");
                    // The column widths are 5, 10, 25, 20, 10, 10, 10, 15, 25, 25, 25, 25, 15, 15,
                    // 15 and 10, which makes 16 columns. The row built in the loop uses the same
                    // widths in the same order, so a column added or resized in one must be
                    // matched in the other.
                    string header = Tool.myPadLeft("ID", 5) + Tool.myPadLeft(Properties.Resources.strName, 10) + Tool.myPadLeft(Properties.Resources.lbStarttime, 25) + Tool.myPadLeft(Properties.Resources.strTimeSpan, 20) +
                        Tool.myPadLeft(Properties.Resources.strStatus, 10) + Tool.myPadLeft(Properties.Resources.strMode, 10) + Tool.myPadLeft("Ratio", 10) + Tool.myPadLeft("RMS[" + Unit.GetLabel("mm") + "]", 15) + Tool.myPadLeft(Properties.Resources.strHorizontalstd + Unit.GetLabel("(mm)"), 25) + Tool.myPadLeft(Properties.Resources.strVerticalStd + Unit.GetLabel("(mm)"), 25) +
                        Tool.myPadLeft("WGS84-B", 25) + Tool.myPadLeft("WGS84-L", 25) + Tool.myPadLeft("WGS84-H(" + Unit.GetLabel("m") + ")", 15) + Tool.myPadLeft("North(" + Unit.GetLabel("m") + ")", 15) + Tool.myPadLeft("East(" + Unit.GetLabel("m") + ")", 15) + Tool.myPadLeft("Up(" + Unit.GetLabel("m") + ")", 10);
                    sw.WriteLine(header);

                    // Each period gives one row. The ID column is the loop index plus one, so
                    // numbering starts at 1 whatever the period names are.
                    for (int i = 0; i < RTDResults.PeriodResults.Count; i++)
                    {
                        // OnePeriodResult supplies the name, start and end time, check code,
                        // ratio, precision figures and coordinates for one row.
                        PostProcess.OnePeriodResult period = RTDResults.PeriodResults[i];

                        // b and l are angles in radians for Coord.Radian2DMS; h, n, e and u are
                        // lengths that go through Unit.Convert with "m".
                        double b = period.b;
                        double l = period.l;
                        double h = period.h;
                        double n = period.N;
                        double e = period.E;
                        double u = period.U;

                        // status stays empty for any ResultCk other than 0 to 3, which leaves a
                        // blank status column rather than raising an error. The same four-way
                        // mapping is repeated in every table below that has a status column.
                        string status = "";

                        if (period.ResultCk == 0)
                        {
                            status = Properties.Resources.strNotSolved;
                        }
                        else if (period.ResultCk == 1)
                        {
                            status = Properties.Resources.strSolveFailed;
                        }
                        else if (period.ResultCk == 2)
                        {
                            status = Properties.Resources.strFailed;
                        }
                        else if (period.ResultCk == 3)
                        {
                            status = Properties.Resources.strPassed;
                        }

                        // Ratio is divided by 10 and printed with one decimal, so a stored 35
                        // appears as 3.5. Rms and the horizontal and vertical deviations are
                        // divided by 10000 before Unit.Convert with "mm", so a stored Rms of 125
                        // enters Convert as 0.0125. The span is EndTime minus StTime, printed to
                        // one decimal. The start time goes through Document.GetLocalTime and
                        // default ToString, so its text follows the current culture.
                        string strResult = Tool.myPadLeft((i + 1).ToString(), 5) + Tool.myPadLeft(period.PtName, 10) + Tool.myPadLeft(Document.GetLocalTime(period.StTime.datetime).ToString(), 25) + Tool.myPadLeft((period.EndTime - period.StTime).ToString("0.0"), 20) +
                                        Tool.myPadLeft(status, 10) + Tool.myPadLeft(period.GetStrSolveStaus(), 10) + Tool.myPadLeft((period.Ratio / 10.0).ToString("0.0"), 10) + Tool.myPadLeft(Unit.Convert("mm", period.Rms / 10000.0).ToString("0.0"), 15) + Tool.myPadLeft(Unit.Convert("mm",period.Std_Hori / 10000.0).ToString("f1"), 25) + Tool.myPadLeft(Unit.Convert("mm",period.Std_Ver / 10000.0).ToString("f1"), 25) + 
                                        Tool.myPadLeft(Coord.Radian2DMS(3, b, true, true), 25) + Tool.myPadLeft(Coord.Radian2DMS(3, l, true, false), 25) + Tool.myPadLeft(Unit.Convert("m",h).ToString("f4"), 15) + Tool.myPadLeft(Unit.Convert("m",n).ToString("f4"), 15) + Tool.myPadLeft(Unit.Convert("m",e).ToString("f4"), 15) + Tool.myPadLeft(Unit.Convert("m",u).ToString("f4"), 10);
                        
                        sw.WriteLine(strResult);
                    }

                    // Section 4 lists the epoch results of the same RTD object. Unlike section 3,
                    // it has no ID, status, mode or ratio column, but it does have a satellite
                    // count.
                    sw.WriteLine("4." + Properties.Resources.strRTDReport + "  Go");
                    // The widths are 10, 25, 10, 15, 25, 25, 25, 25, 15, 15, 15 and 10, and they
                    // must match the row built at the end of the loop below.
                    string header1 = Tool.myPadLeft(Properties.Resources.strName, 10) + Tool.myPadLeft(Properties.Resources.strTime, 25) + Tool.myPadLeft(Properties.Resources.strSats, 10) + Tool.myPadLeft("RMS[" + Unit.GetLabel("mm") + "]", 15) + Tool.myPadLeft(Properties.Resources.strHorizontalstd + Unit.GetLabel("(mm)"), 25) + Tool.myPadLeft(Properties.Resources.strVerticalStd + Unit.GetLabel("(mm)"), 25) +
                        Tool.myPadLeft("WGS84-B", 25) + Tool.myPadLeft("WGS84-L", 25) + Tool.myPadLeft("WGS84-H(" + Unit.GetLabel("m") + ")", 15) + Tool.myPadLeft("North(" + Unit.GetLabel("m") + ")", 15) + Tool.myPadLeft("East(" + Unit.GetLabel("m") + ")", 15) + Tool.myPadLeft("Up(" + Unit.GetLabel("m") + ")", 10);

                    sw.WriteLine(header1);

                    // This loop reads EpochResults, whose items are OneEpochResult. Their name and
                    // satellite fields are spelled ptName and SatNum, unlike the period and RTK
                    // result fields.
                    for (int i = 0; i < RTDResults.EpochResults.Count; i++)
                    {
                        PostProcess.OneEpochResult epoch = RTDResults.EpochResults[i];

                        double b = epoch.b;
                        double l = epoch.l;
                        double h = epoch.h;
                        double n = epoch.N;
                        double e = epoch.E;
                        double u = epoch.U;

                        // Epoch rows divide Rms and both deviations by 10000, as the period rows
                        // do. The time uses default ToString after GetLocalTime.
                        string strResult = Tool.myPadLeft(epoch.ptName, 10) + Tool.myPadLeft(Document.GetLocalTime(epoch.Gt.datetime).ToString(), 25) + Tool.myPadLeft(epoch.SatNum.ToString(), 10) + Tool.myPadLeft(Unit.Convert("mm", epoch.Rms / 10000.0).ToString("f1"), 15) + Tool.myPadLeft(Unit.Convert("mm", epoch.Std_Hori / 10000.0).ToString("f1"), 25) + Tool.myPadLeft(Unit.Convert("mm", epoch.Std_Ver / 10000.0).ToString("f1"), 25) +
                                        Tool.myPadLeft(Coord.Radian2DMS(3, b, true, true), 25) + Tool.myPadLeft(Coord.Radian2DMS(3, l, true, false), 25) + Tool.myPadLeft(Unit.Convert("m", h).ToString("f4"), 15) + Tool.myPadLeft(Unit.Convert("m", n).ToString("f4"), 15) + Tool.myPadLeft(Unit.Convert("m", e).ToString("f4"), 15) + Tool.myPadLeft(Unit.Convert("m", u).ToString("f4"), 10);
                        sw.WriteLine(strResult);
                    }
                }
            }
            else if (line.SolveResultManage.SolveMode == PostProcess.DynamicSloveMode.StopAndGo && line.SolveResultManage.DynamicResultList.Count > 0)
            {
                // The StopAndGo branch repeats the RTD layout for its period table, but reads a
                // DynamicSloveStopAndGoResult and titles the section with strStopReport.
                if (line.SolveResultManage.DynamicResultList[0] is PostProcess.DynamicSloveStopAndGoResult)
                {
                    // The heading is written only after the type check succeeds, so a mismatched
                    // result type leaves no orphan heading.
                    sw.WriteLine("3." + Properties.Resources.strStopReport + "  Stop");
                    PostProcess.DynamicSloveStopAndGoResult StopAndGoResults = line.SolveResultManage.DynamicResultList[0] as PostProcess.DynamicSloveStopAndGoResult;

                    // The widths are the same 16 as the RTD period header, matched by the row
                    // built in the loop.
                    string header = Tool.myPadLeft("ID", 5) + Tool.myPadLeft(Properties.Resources.strName, 10) + Tool.myPadLeft(Properties.Resources.lbStarttime, 25) + Tool.myPadLeft(Properties.Resources.strTimeSpan, 20) +
                     Tool.myPadLeft(Properties.Resources.strStatus, 10) + Tool.myPadLeft(Properties.Resources.strMode, 10) + Tool.myPadLeft("Ratio", 10) + Tool.myPadLeft("RMS[" + Unit.GetLabel("mm") + "]", 15) + Tool.myPadLeft(Properties.Resources.strHorizontalstd + Unit.GetLabel("(mm)"), 25) + Tool.myPadLeft(Properties.Resources.strVerticalStd + Unit.GetLabel("(mm)"), 25) +
                     Tool.myPadLeft("WGS84-B", 25) + Tool.myPadLeft("WGS84-L", 25) + Tool.myPadLeft("WGS84-H(" + Unit.GetLabel("m") + ")", 15) + Tool.myPadLeft("North(" + Unit.GetLabel("m") + ")", 15) + Tool.myPadLeft("East(" + Unit.GetLabel("m") + ")", 15) + Tool.myPadLeft("Up(" + Unit.GetLabel("m") + ")", 10);
                    sw.WriteLine(header);

                    // There is one numbered row per stop period, with ID i + 1 as in the RTD
                    // table.
                    for (int i = 0; i < StopAndGoResults.PeriodResults.Count; i++)
                    {
                        PostProcess.OnePeriodResult period = StopAndGoResults.PeriodResults[i];

                        double b = period.b;
                        double l = period.l;
                        double h = period.h;
                        double n = period.N;
                        double e = period.E;
                        double u = period.U;

                        string status = "";

                        // This uses the same ResultCk to status mapping as the RTD period rows;
                        // codes outside 0 to 3 print blank.
                        if (period.ResultCk == 0)
                        {
                            status = Properties.Resources.strNotSolved;
                        }
                        else if (period.ResultCk == 1)
                        {
                            status = Properties.Resources.strSolveFailed;
                        }
                        else if (period.ResultCk == 2)
                        {
                            status = Properties.Resources.strFailed;
                        }
                        else if (period.ResultCk == 3)
                        {
                            status = Properties.Resources.strPassed;
                        }

                        // The layout matches the RTD period row: Ratio divided by 10, Rms and
                        // deviations divided by 10000 before conversion to "mm", and coordinates
                        // with four decimals.
                        string strResult = Tool.myPadLeft((i + 1).ToString(), 5) + Tool.myPadLeft(period.PtName, 10) + Tool.myPadLeft(Document.GetLocalTime(period.StTime.datetime).ToString(), 25) + Tool.myPadLeft((period.EndTime - period.StTime).ToString("0.0"), 20) +
                                        Tool.myPadLeft(status, 10) + Tool.myPadLeft(period.GetStrSolveStaus(), 10) + Tool.myPadLeft((period.Ratio / 10.0).ToString("0.0"), 10) + Tool.myPadLeft(Unit.Convert("mm", period.Rms / 10000.0).ToString("0.0"), 15) + Tool.myPadLeft(Unit.Convert("mm", period.Std_Hori / 10000.0).ToString("f1"), 25) + Tool.myPadLeft(Unit.Convert("mm", period.Std_Ver / 10000.0).ToString("f1"), 25) +
                                        Tool.myPadLeft(Coord.Radian2DMS(3, b, true, true), 25) + Tool.myPadLeft(Coord.Radian2DMS(3, l, true, false), 25) + Tool.myPadLeft(Unit.Convert("m", h).ToString("f4"), 15) + Tool.myPadLeft(Unit.Convert("m", n).ToString("f4"), 15) + Tool.myPadLeft(Unit.Convert("m", e).ToString("f4"), 15) + Tool.myPadLeft(Unit.Convert("m", u).ToString("f4"), 10);


                        sw.WriteLine(strResult);
                    }

                    // Section 4 for StopAndGo reads GoResults, whose items are OneRTKResult, not
                    // OneEpochResult.
                    sw.WriteLine("4." + Properties.Resources.strStopReport + "  Go");
                    // There are 17 columns with widths 5, 10, 25, 10, 10, 10, 10, 10, 15, 25, 25,
                    // 25, 25, 15, 15, 15 and 10. Satellites and DOP sit between Ratio and RMS, and
                    // the row below keeps that order.
                    string header1 = Tool.myPadLeft("ID", 5) + Tool.myPadLeft(Properties.Resources.strName, 10) + Tool.myPadLeft(Properties.Resources.strTime, 25) +
                     Tool.myPadLeft(Properties.Resources.strStatus, 10) + Tool.myPadLeft(Properties.Resources.strMode, 10) + Tool.myPadLeft("Ratio", 10) + Tool.myPadLeft(Properties.Resources.strSats, 10) + Tool.myPadLeft("DOP", 10) +
                     Tool.myPadLeft("RMS[" + Unit.GetLabel("mm") + "]", 15) + Tool.myPadLeft(Properties.Resources.strHorizontalstd + Unit.GetLabel("(mm)"), 25) + Tool.myPadLeft(Properties.Resources.strVerticalStd + Unit.GetLabel("(mm)"), 25) +
                     Tool.myPadLeft("WGS84-B", 25) + Tool.myPadLeft("WGS84-L", 25) + Tool.myPadLeft("WGS84-H(" + Unit.GetLabel("m") + ")", 15) + Tool.myPadLeft("North(" + Unit.GetLabel("m") + ")", 15) + Tool.myPadLeft("East(" + Unit.GetLabel("m") + ")", 15) + Tool.myPadLeft("Up(" + Unit.GetLabel("m") + ")", 10);

                    sw.WriteLine(header1);

                    // Each Go result gives one row, numbered from 1.
                    for (int i = 0; i < (StopAndGoResults.GoResults).Count; i++)
                    {
                        PostProcess.OneRTKResult epoch = StopAndGoResults.GoResults[i];

                        double b = epoch.b;
                        double l = epoch.l;
                        double h = epoch.h;
                        double n = epoch.N;
                        double e = epoch.E;
                        double u = epoch.U;

                        string status = "";

                        // This is the same status mapping, applied to each Go epoch's ResultCk.
                        if (epoch.ResultCk == 0)
                        {
                            status = Properties.Resources.strNotSolved;
                        }
                        else if (epoch.ResultCk == 1)
                        {
                            status = Properties.Resources.strSolveFailed;
                        }
                        else if (epoch.ResultCk == 2)
                        {
                            status = Properties.Resources.strFailed;
                        }
                        else if (epoch.ResultCk == 3)
                        {
                            status = Properties.Resources.strPassed;
                        }

                        // Dop, like Ratio, is divided by 10 and shown to one decimal, so a stored
                        // 18 prints as 1.8. The satellite count is read from SateNum. There is no
                        // span column, because each row is a single epoch time.
                        string strResult = Tool.myPadLeft((i + 1).ToString(), 5) + Tool.myPadLeft(epoch.PtName, 10) + Tool.myPadLeft(Document.GetLocalTime(epoch.Gt.datetime).ToString(), 25) + Tool.myPadLeft(status, 10) +
                                        Tool.myPadLeft(epoch.GetStrSolveStaus(), 10) + Tool.myPadLeft((epoch.Ratio / 10.0).ToString("0.0"), 10) + Tool.myPadLeft(epoch.SateNum.ToString(), 10) + Tool.myPadLeft((epoch.Dop / 10.0).ToString("0.0"), 10) + 
                                        Tool.myPadLeft(Unit.Convert("mm",epoch.Rms / 10000.0).ToString("0.0"), 15) + Tool.myPadLeft(Unit.Convert("mm",epoch.Std_Hori / 10000.0).ToString("f1"), 25) + Tool.myPadLeft(Unit.Convert("mm",epoch.Std_Ver / 10000.0).ToString("f1"), 25) +
                                        Tool.myPadLeft(Coord.Radian2DMS(3, b, true, true), 25) + Tool.myPadLeft(Coord.Radian2DMS(3, l, true, false), 25) + Tool.myPadLeft(Unit.Convert("m",h).ToString("f4"), 15) + Tool.myPadLeft(Unit.Convert("m",n).ToString("f4"), 15) + Tool.myPadLeft(Unit.Convert("m",e).ToString("f4"), 15) + Tool.myPadLeft(Unit.Convert("m",u).ToString("f4"), 10);
                        sw.WriteLine(strResult);
                    }
                }
            }
            else if (line.SolveResultManage.SolveMode == PostProcess.DynamicSloveMode.PPK && line.SolveResultManage.DynamicResultList.Count > 0)
            {
                // The PPK branch has the same period-then-Go structure, reading a
                // DynamicSlovePPKResult.
                if (line.SolveResultManage.DynamicResultList[0] is PostProcess.DynamicSlovePPKResult)
                {
                    // The PPK stop heading is strStopReport on its own, with no "3." prefix and no
                    // "Stop" suffix, unlike the other two modes.
                    sw.WriteLine(Properties.Resources.strStopReport);

                    // Despite its name, RTKResults holds the PPK result object for both tables
                    // below.
                    PostProcess.DynamicSlovePPKResult RTKResults = line.SolveResultManage.DynamicResultList[0] as PostProcess.DynamicSlovePPKResult;
                    
                    // These are the same 16 period columns and widths as in the other modes.
                    string header = Tool.myPadLeft("ID", 5) + Tool.myPadLeft(Properties.Resources.strName, 10) + Tool.myPadLeft(Properties.Resources.lbStarttime, 25) + Tool.myPadLeft(Properties.Resources.strTimeSpan, 20) +
                      Tool.myPadLeft(Properties.Resources.strStatus, 10) + Tool.myPadLeft(Properties.Resources.strMode, 10) + Tool.myPadLeft("Ratio", 10) + Tool.myPadLeft("RMS[" + Unit.GetLabel("mm") + "]", 15) + Tool.myPadLeft(Properties.Resources.strHorizontalstd + Unit.GetLabel("(mm)"), 25) + Tool.myPadLeft(Properties.Resources.strVerticalStd + Unit.GetLabel("(mm)"), 25) +
                      Tool.myPadLeft("WGS84-B", 25) + Tool.myPadLeft("WGS84-L", 25) + Tool.myPadLeft("WGS84-H(" + Unit.GetLabel("m") + ")", 15) + Tool.myPadLeft("North(" + Unit.GetLabel("m") + ")", 15) + Tool.myPadLeft("East(" + Unit.GetLabel("m") + ")", 15) + Tool.myPadLeft("Up(" + Unit.GetLabel("m") + ")", 10);
                    sw.WriteLine(header);

                    for (int i = 0; i < RTKResults.PeriodResults.Count; i++)
                    {
                        PostProcess.OnePeriodResult period = RTKResults.PeriodResults[i];

                        double b = period.b;
                        double l = period.l;
                        double h = period.h;
                        double n = period.N;
                        double e = period.E;
                        double u = period.U;

                        string status = "";

                        // This is the same mapping from ResultCk to status text; unknown codes
                        // leave the column blank.
                        if (period.ResultCk == 0)
                        {
                            status = Properties.Resources.strNotSolved;
                        }
                        else if (period.ResultCk == 1)
                        {
                            status = Properties.Resources.strSolveFailed;
                        }
                        else if (period.ResultCk == 2)
                        {
                            status = Properties.Resources.strFailed;
                        }
                        else if (period.ResultCk == 3)
                        {
                            status = Properties.Resources.strPassed;
                        }

                        // The period row is built exactly as in the RTD and StopAndGo tables,
                        // including the scaling by 10 and by 10000.
                        string strResult = Tool.myPadLeft((i + 1).ToString(), 5) + Tool.myPadLeft(period.PtName, 10) + Tool.myPadLeft(Document.GetLocalTime(period.StTime.datetime).ToString(), 25) + Tool.myPadLeft((period.EndTime - period.StTime).ToString("0.0"), 20) +
                                        Tool.myPadLeft(status, 10) + Tool.myPadLeft(period.GetStrSolveStaus(), 10) + Tool.myPadLeft((period.Ratio / 10.0).ToString("0.0"), 10) + Tool.myPadLeft(Unit.Convert("mm",period.Rms / 10000.0).ToString("0.0"), 15) + Tool.myPadLeft(Unit.Convert("mm",period.Std_Hori / 10000.0).ToString("f1"), 25) + Tool.myPadLeft(Unit.Convert("mm",period.Std_Ver / 10000.0).ToString("f1"), 25) +
                                        Tool.myPadLeft(Coord.Radian2DMS(3, b, true, true), 25) + Tool.myPadLeft(Coord.Radian2DMS(3, l, true, false), 25) + Tool.myPadLeft(Unit.Convert("m",h).ToString("f4"), 15) + Tool.myPadLeft(Unit.Convert("m",n).ToString("f4"), 15) + Tool.myPadLeft(Unit.Convert("m",e).ToString("f4"), 15) + Tool.myPadLeft(Unit.Convert("m",u).ToString("f4"), 10);


                        sw.WriteLine(strResult);
                    }

                    // The Go heading here puts the mode name before strGoReport instead of reusing
                    // the stop report text.
                    sw.WriteLine("4. PPK  " + Properties.Resources.strGoReport);
                    // This header widens ID to 7 and Mode to 13, and has no satellite or DOP
                    // column. The row at the end of the loop uses the same 7 and 13, which keeps
                    // the columns aligned.
                    string header1 = Tool.myPadLeft("ID", 7) + Tool.myPadLeft(Properties.Resources.strName, 10) + Tool.myPadLeft(Properties.Resources.strTime, 25) +
                      Tool.myPadLeft(Properties.Resources.strStatus, 10) + Tool.myPadLeft(Properties.Resources.strMode, 13) + Tool.myPadLeft("Ratio", 10) + Tool.myPadLeft("RMS[" + Unit.GetLabel("mm") + "]", 15) + Tool.myPadLeft(Properties.Resources.strHorizontalstd + Unit.GetLabel("(mm)"), 25) + Tool.myPadLeft(Properties.Resources.strVerticalStd + Unit.GetLabel("(mm)"), 25) +
                      Tool.myPadLeft("WGS84-B", 25) + Tool.myPadLeft("WGS84-L", 25) + Tool.myPadLeft("WGS84-H(" + Unit.GetLabel("m") + ")", 15) + Tool.myPadLeft("North(" + Unit.GetLabel("m") + ")", 15) + Tool.myPadLeft("East(" + Unit.GetLabel("m") + ")", 15) + Tool.myPadLeft("Up(" + Unit.GetLabel("m") + ")", 10);

                    sw.WriteLine(header1);
                    for (int i = 0; i < (RTKResults.GoResults).Count; i++)
                    {
                        // Each PPK Go entry is a OneRTKResult, the same type as the StopAndGo Go
                        // rows.
                        PostProcess.OneRTKResult epoch = RTKResults.GoResults[i];

                        double b = epoch.b;
                        double l = epoch.l;
                        double h = epoch.h;
                        double n = epoch.N;
                        double e = epoch.E;
                        double u = epoch.U;

                        string status = "";

                        // This status mapping matches the other tables; ResultCk outside 0 to 3
                        // prints blank.
                        if (epoch.ResultCk == 0)
                        {
                            status = Properties.Resources.strNotSolved;
                        }
                        else if (epoch.ResultCk == 1)
                        {
                            status = Properties.Resources.strSolveFailed;
                        }
                        else if (epoch.ResultCk == 2)
                        {
                            status = Properties.Resources.strFailed;
                        }
                        else if (epoch.ResultCk == 3)
                        {
                            status = Properties.Resources.strPassed;
                        }

                        // The time here uses the explicit pattern "yyyy/MM/dd HH:mm:ss.ff", giving
                        // hundredths of a second, unlike the default ToString used in the other
                        // tables. Ratio is divided by 10 and Rms and the deviations by 10000, as
                        // before.
                        string strResult = Tool.myPadLeft((i + 1).ToString(), 7) + Tool.myPadLeft(epoch.PtName, 10) + Tool.myPadLeft(Document.GetLocalTime(epoch.Gt.datetime).ToString("yyyy/MM/dd HH:mm:ss.ff"), 25) + Tool.myPadLeft(status, 10) +
                                        Tool.myPadLeft(epoch.GetStrSolveStaus(), 13) + Tool.myPadLeft((epoch.Ratio / 10.0).ToString("0.0"), 10) + Tool.myPadLeft(Unit.Convert("mm",epoch.Rms / 10000.0).ToString("0.0"), 15) + Tool.myPadLeft(Unit.Convert("mm",epoch.Std_Hori / 10000.0).ToString("f1"), 25) + Tool.myPadLeft(Unit.Convert("mm",epoch.Std_Ver / 10000.0).ToString("f1"), 25) +
                                        Tool.myPadLeft(Coord.Radian2DMS(3, b, true, true), 25) + Tool.myPadLeft(Coord.Radian2DMS(3, l, true, false), 25) + Tool.myPadLeft(Unit.Convert("m",h).ToString("f4"), 15) + Tool.myPadLeft(Unit.Convert("m",n).ToString("f4"), 15) + Tool.myPadLeft(Unit.Convert("m",e).ToString("f4"), 15) + Tool.myPadLeft(Unit.Convert("m",u).ToString("f4"), 10);
                        sw.WriteLine(strResult);
                    }
                }

               
            }

            // WriteLine with Environment.NewLine writes that newline and then another, so the
            // report ends with blank lines. This runs whether or not any result table was written.
            sw.WriteLine(Environment.NewLine);

            // Close flushes the buffered text and releases the file handle, after which the report
            // is complete on disk.
            sw.Close();
        }
    }
}
