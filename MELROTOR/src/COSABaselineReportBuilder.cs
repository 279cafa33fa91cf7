/*
 * Writes the project's baseline and point results, read from the shared ProcessMain state, into
 * report files under ProcessMain.ProInfo.ReportDirect. The outputs are a fixed-width baseline text
 * report, a colon-separated ASC exchange file, a comma-separated points table, a KML placemark
 * file and DXF plots. The baseline writers walk ProcessMain.BaselineList and use the last result
 * of each solved static line. The point writers instead take two parallel lists from the caller: a
 * string array per point (name, mark number) and a double array per point read by index (latitude
 * and longitude in radians, height, N, E, U, then three scale factors). Each method sets its
 * output path before writing anything, and the fixed file names mean a later call overwrites the
 * earlier file; both DXF methods write the same file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using QUADATIA.DiffSolve.Document;
using QUADATIA.DiffSolve.PostProcess;
using QUADATIA.DiffSolve.Position;
using AutoDXF;
using Graphic;
using System.Windows.Forms;

namespace MELROTOR
{
    /// <summary>
    /// Exposes only static methods, so no builder instance state is kept; everything read comes
    /// from ProcessMain, the static flags of the option forms, or the arguments.
    /// </summary>
    public class COSABaselineReportBuilder : iBuilder
    {
        /// <summary>
        /// BaselineResult_COSA.txt
        /// </summary>
        /// <param name="outputPath"></param>
        public static bool OutPutReport(out string outputPath)
        {
            // The path is the report directory concatenated directly with the file name, so
            // ReportDirect must already end with a directory separator or the name is glued onto
            // the folder name.
            outputPath = "";
            outputPath = ProcessMain.ProInfo.ReportDirect + "BaselineResult_COSA.txt";
            // Opened with append set to false, so an existing report is replaced. The encoding is
            // ASCII, so any non-ASCII character in a station name is written as '?'.
            StreamWriter BLDataSW = new StreamWriter(outputPath, false, Encoding.ASCII);
            // A single title line precedes the data rows; no column header is written.
            BLDataSW.WriteLine("CosaGPS for TGO");
            // Only StaticLine entries produce rows; other baseline types in the list are passed
            // over without output.
            for (int i = 0; i < ProcessMain.BaselineList.Count; i++)
            {
                if (ProcessMain.BaselineList[i] is StaticLine)
                {
                    // 写入基线解算结果信息
                    StaticLine bl = ProcessMain.BaselineList[i] as StaticLine;
                    // Only IsHaveSolved is checked here, so a solved line gets a row even when
                    // IsSolveCorrect is false; the [GPS] section of OutPutASCfile requires both.
                    if (bl.SolveResultManage.IsHaveSolved)
                    {
                        // GetLastResult can still yield null after solving, and that case writes
                        // nothing for this line.
                        StaticSloveBaseResult result = bl.SolveResultManage.GetLastResult();
                        if (result != null)
                        {
                            // Both station names are left-aligned in 10 columns and DX, DY, DZ are
                            // right-aligned in 15 columns with 4 decimals. Six DXYZ elements
                            // follow, right-aligned in 20 columns: the diagonal [0,0], [1,1],
                            // [2,2] first, then [0,1], [0,2], [1,2]. Each is multiplied by 10000
                            // and printed with 14 decimals, so 0.0000012 becomes 0.012 and prints
                            // as 0.01200000000000. Alignment never truncates, so a name longer
                            // than 10 characters pushes later columns right.
                            string blLine = string.Format("{0,-10} {1,-10} {2,15} {3,15} {4,15}  {5,20} {6,20} {7,20} {8,20} {9,20} {10,20}",
                                bl.RefObsfile.ObsStationName,
                                bl.MovObsfile.ObsStationName,
                                result.DX.ToString("f4"),
                                result.DY.ToString("f4"),
                                result.DZ.ToString("f4"),

                                (result.DXYZ[0, 0] * 10000).ToString("f14"),
                                (result.DXYZ[1, 1] * 10000).ToString("f14"),
                                (result.DXYZ[2, 2] * 10000).ToString("f14"),
                                (result.DXYZ[0, 1] * 10000).ToString("f14"),
                                (result.DXYZ[0, 2] * 10000).ToString("f14"),
                                (result.DXYZ[1, 2] * 10000).ToString("f14"));
                            BLDataSW.WriteLine(blLine);
                        }
                    }
                }
            }
            // Closing flushes the buffered rows; an exception thrown earlier propagates to the
            // caller before this point.
            BLDataSW.Close();
            // Returns true whenever the method runs to the end; failures surface only as
            // exceptions.
            return true;
        }

        /// <summary>
        /// BaselineResult_TGO.asc
        /// </summary>
        /// <param name="outputPath"></param>
        public static void OutPutASCfile(out string outputPath)
        {
            // Uses the same directory concatenation as OutPutReport. All writing happens in one
            // try block, and on any exception the catch shows the error instead of rethrowing it.
            // The caller therefore gets no failure signal, and outputPath still names whatever
            // part of the file was written.
            outputPath = "";
            outputPath = ProcessMain.ProInfo.ReportDirect + "BaselineResult_TGO.asc";
            // Declared outside the try so the catch block can close the writer if it was created.
            System.IO.StreamWriter ASCfileSW = null;
            string str = "";
            try
            {
                // This constructor overwrites any existing file and uses the StreamWriter default
                // encoding, UTF-8 without a byte-order mark.
                ASCfileSW = new StreamWriter(outputPath);
                str = string.Format("[General]");
                ASCfileSW.WriteLine(str);
                // {0,4:f2} prints the version with two decimals, right-aligned to at least 4
                // characters.
                str = string.Format("Source= Lanteria Geomatics office, Version {0,4:f2}", ProcessMain.ProInfo.CurrentHitVersion);
                ASCfileSW.WriteLine(str);
                // ProjName receives the full executable path from ProInfo, not a short project
                // name.
                str = string.Format("ProjName={0}", ProcessMain.ProInfo.ProExeFullPath);
                ASCfileSW.WriteLine(str);
                str = string.Format("ProjCoordinateSystem=");
                ASCfileSW.WriteLine(str);
                str = string.Format("ProjCoordinateZone=");
                ASCfileSW.WriteLine(str);
                str = string.Format("ProjGeoidModel=");
                ASCfileSW.WriteLine(str);
                // Each embedded \n plus WriteLine's own line ending yields several header lines
                // from one string. Because \n is used rather than Environment.NewLine, these inner
                // lines end with a bare line feed while WriteLine appends the platform ending.
                str = string.Format("GPSVectors=MarkToMark\nCoordinateUnits=Meters\nElevationHeightUnits=Meters");
                ASCfileSW.WriteLine(str);
                str = string.Format("DistanceUnits=Meters\nAngularUnits=Radians\nAntennaHeights=Raw");
                ASCfileSW.WriteLine(str);
                // Separator=: declares the colon that divides every field in the sections below;
                // the trailing \n adds a blank line before [Stations].
                str = string.Format("PressureUnits=?\nTemperatureUnits=?\nMissingValue=?\nSeparator=:\n");
                ASCfileSW.WriteLine(str);
                str = string.Format("[Stations]");
                ASCfileSW.WriteLine(str);
                // i is shared by the three loops that follow, and each loop resets it to 0.
                int i = 0;
                for (i = 0; i < ProcessMain.StationList.Count; i++)
                {
                    Station station = ProcessMain.StationList[i];
                    string B0 = "N";
                    string L0 = "E";
                    GeoPosition gPos1 = station.WGSGeoPosition;
                    // A latitude greater than zero gives N; anything else, including exactly 0,
                    // gives S. Longitude works the same way with E and W. The printed angle is
                    // always the absolute value, so the sign is carried only by the letter.
                    if (gPos1.b > 0.0)
                    {

                        B0 = "N";
                    }
                    else
                    {
                        B0 = "S";
                    }
                    if (gPos1.l > 0.0)
                    {

                        L0 = "E";
                    }
                    else
                    {
                        L0 = "W";
                    }
                    // Angles are stored in radians and are converted to degrees with 9 decimals,
                    // followed by the hemisphere letter. For example, b = -0.5 rad gives
                    // -28.647889757 degrees, printed as 28.647889757S. Height uses 4 decimals,
                    // local plane n and e use 3 and u uses 4, and the trailing fields are
                    // constants.
                    str = string.Format("Station=2:?:{0}:{1:f9}{2}:{3:f9}{4}:{5:f4}:{6:f3}:{7:f3}:{8:f4}:0:0:0::",
                        station.StationName,
                        Math.Abs(gPos1.b * 180 / Math.PI),
                        B0,
                        Math.Abs(gPos1.l * 180 / Math.PI),
                        L0,
                        gPos1.h,
                        station.LocalPlanePosition.n,
                        station.LocalPlanePosition.e,
                        station.LocalPlanePosition.u);
                    ASCfileSW.WriteLine(str);
                }
                // WriteLine on "\n\n" leaves two empty lines plus the line ending, separating this
                // section from the next.
                ASCfileSW.WriteLine("\n\n");
                str = string.Format("[Keyed In Coordinates]");
                ASCfileSW.WriteLine(str);
                // The second pass writes each station's WGS latitude, longitude and height again
                // as keyed-in coordinates, with the same hemisphere rule but without the local
                // plane values.
                for (i = 0; i < ProcessMain.StationList.Count; i++)
                {
                    Station station = ProcessMain.StationList[i];
                    string B0 = "N";
                    string L0 = "E";
                    GeoPosition gPos1 = station.WGSGeoPosition;
                    if (gPos1.b > 0.0)
                    {

                        B0 = "N";
                    }
                    else
                    {
                        B0 = "S";
                    }
                    if (gPos1.l > 0.0)
                    {

                        L0 = "E";
                    }
                    else
                    {
                        L0 = "W";
                    }
                    str = string.Format("LLCoord=1:?:{0}:{1:f9}{2}:{3:f9}{4}:{5:f4}:?:U:U:U:E:W",
                        station.StationName,
                        Math.Abs(gPos1.b * 180 / Math.PI),
                        B0,
                        Math.Abs(gPos1.l * 180 / Math.PI),
                        L0,
                        gPos1.h);
                    ASCfileSW.WriteLine(str);
                }

                ASCfileSW.WriteLine("\n\n");
                str = string.Format("[GPS]");
                ASCfileSW.WriteLine(str);
                // Dynamic lines are skipped in this section.
                for (i = 0; i < ProcessMain.BaselineList.Count; i++)
                {
                    if (ProcessMain.BaselineList[i] is DynamicLine)
                    {
                        continue;
                    }
                    StaticLine bl = ProcessMain.BaselineList[i] as StaticLine;
                    // Here a vector needs both IsHaveSolved and IsSolveCorrect, so this section
                    // can list fewer baselines than the text report.
                    if (bl.SolveResultManage.IsHaveSolved && bl.SolveResultManage.IsSolveCorrect)
                    {
                        StaticSloveBaseResult result = bl.SolveResultManage.GetLastResult();
                        if (result != null)
                        {

                            // The vector line holds both station names and DX, DY, DZ with 4
                            // decimals. It then lists the six upper-triangle DXYZ elements in row
                            // order ([0,0], [0,1], [0,2], [1,1], [1,2], [2,2]) with 8 decimals and
                            // no scaling. This differs from the diagonal-first, times-10000 layout
                            // of OutPutReport.
                            str = string.Format("Vector=1:?:{0}:{1}:{2:f4}:{3:f4}:{4:f4}:{5:f8}:{6:f8}:{7:f8}:{8:f8}:{9:f8}:{10:f8}:?:?:",
                                bl.RefObsfile.ObsStationName,
                                bl.MovObsfile.ObsStationName,
                                result.DX,
                                result.DY,
                                result.DZ,
                                result.DXYZ[0, 0],
                                result.DXYZ[0, 1],
                                result.DXYZ[0, 2],
                                result.DXYZ[1, 1],
                                result.DXYZ[1, 2],
                                result.DXYZ[2, 2]);
                            // Ratio stays 0 unless the result is a StaticSloveFixedResult, so any
                            // other result type prints 0.0.
                            double ratio = 0;
                            if (result is StaticSloveFixedResult)
                            {
                                ratio = (result as StaticSloveFixedResult).Ratio;

                            }
                            double rms = result.Rms;
                            DateTime sTime = bl.StartTime.datetime;
                            DateTime eTime = bl.EndTime.datetime;
                            // This text is appended to the vector on the same line: ratio with 1
                            // decimal, rms with 14, then start and end time as day month year and
                            // hour minute seconds. Seconds include milliseconds, so 3 s and 250 ms
                            // prints as 3.250. Day 7 and month 3 print as 07 03, while the year
                            // uses plain d with no padding. The closing fields are the same fixed
                            // text for every vector.
                            string str2 = string.Format("Postprocessed:{0:f1}:{1:f14}:{2}:{3:d2} {4:d2} {5:d}:{6:d2} {7:d2} {8:f3}:{9:d2} {10:d2} {11:d}:{12:d2} {13:d2} {14:f3}:E:Static or fast static::Fixed:L1",
                                        ratio,//float N the solution ratio
                                        rms,//float rms 
                                        "?",
                                        sTime.Day,
                                        sTime.Month,
                                        sTime.Year,
                                        sTime.Hour,
                                        sTime.Minute,
                                        sTime.Second + sTime.Millisecond / 1000.0,
                                        eTime.Day,
                                        eTime.Month,
                                        eTime.Year,
                                        eTime.Hour,
                                        eTime.Minute,
                                        eTime.Second + eTime.Millisecond / 1000.0
                                        );
                            str += str2;

                            ASCfileSW.WriteLine(str);
                        }

                    }

                }
                // The remaining sections are written as bare headers separated by blank lines, so
                // the file ends with [Azimuths].
                str = string.Format("\n\n");
                ASCfileSW.WriteLine(str);
                str = string.Format("[Terrestrial]\n\n\n[Laser]\n\n\n[Level Run]\n\n\n[Reduced Observations]\n\n\n[Azimuths]");
                ASCfileSW.WriteLine(str);
                ASCfileSW.Close();
            }
            catch (Exception ex)
            {
                // Close is guarded because the exception may have come from the StreamWriter
                // constructor, which leaves the writer null.
                if (ASCfileSW != null)
                {
                    ASCfileSW.Close();
                }
                // The full exception text, including the stack trace, is shown to the user in a
                // message box.
                MessageBox.Show(ex.ToString());
            }

        }

        /// <summary>
        /// Points文件
        /// </summary>
        /// <param name="outputPath"></param>
        /// <param name="PtStrinfo"></param>
        /// <param name="PtDatainfo"></param>
        /// <param name="EXT"></param>
        /// <param name="isOutSF"></param>
        public static void OutPutPointsFile(out string outputPath, List<string[]> PtStrinfo, List<double[]> PtDatainfo, string EXT, bool isOutSF)
        {
            // The extension comes from the caller and is appended to Points, so an EXT of .csv
            // gives Points.csv. The writer overwrites any existing file and uses UTF-8, which
            // emits a byte-order mark.
            outputPath = "";
            outputPath = ProcessMain.ProInfo.ReportDirect + "Points" + EXT;
            StreamWriter PEZHsw = new StreamWriter(outputPath, false, Encoding.UTF8);
            string L = "";
            // The header is built from the static flags of frmPointFileOption in a fixed order:
            // name, mark number, B/L/H, N/E/Z, then three scale-factor captions when isOutSF is
            // true. Every column after the first is prefixed with a comma, so with IsPrintName off
            // the header starts with a comma. Each data row follows the same rule, which keeps the
            // columns lined up.
            if (frmPointFileOption.IsPrintName)
            {
                L = "Name";
            }
            if (frmPointFileOption.IsPrintCode)
            {
                L = L + ",MarkNumber";
            }
            if (frmPointFileOption.IsPrintBLH)
            {
                // Only H gets the length unit caption from Unit.GetLabel in this group; B and L
                // are angles and carry none.
                L = L + ",B,L,H" + Unit.GetLabel("(m)");
            }
            if (frmPointFileOption.IsPrintNEU)
            {
                L = L + ",N" + Unit.GetLabel("(m)");
                L = L + ",E" + Unit.GetLabel("(m)");
                L = L + ",Z" + Unit.GetLabel("(m)");
            }
            if (isOutSF == true)
            {
                // The three scale-factor captions come from the project's resource strings rather
                // than literals.
                L = L + "," + MELROTOR.Properties.Resources.strScale;
                L = L + "," + MELROTOR.Properties.Resources.strEleScaleFactor;
                L = L + "," + MELROTOR.Properties.Resources.strCombineScaleFactor;
            }
            PEZHsw.WriteLine(L);
            string PtInfo = "";
            // Rows are counted from PtStrinfo, so PtDatainfo needs at least as many entries. Each
            // entry needs 9 values when isOutSF is true, otherwise 6 when NEU is printed or 3 when
            // only BLH is printed. Each PtStrinfo entry needs 2 strings when IsPrintCode is set.
            for (int i = 0; i < PtStrinfo.Count; i++)
            {
                // Reset for each row so every line starts from an empty string.
                PtInfo = "";
                if (frmPointFileOption.IsPrintName)
                {

                    PtInfo = PtStrinfo[i][0];
                }
                if (frmPointFileOption.IsPrintCode)
                {
                    PtInfo = PtInfo + "," + PtStrinfo[i][1];
                }
                if (frmPointFileOption.IsPrintBLH)
                {
                    // Latitude and longitude at indices 0 and 1 are radians turned into
                    // degree-minute-second text by the same call, differing only in the last
                    // argument. Height at index 2 goes through Unit.Convert from metres and is
                    // printed with 4 decimals.
                    string bStr = QUADATIA.CoordLib.Coord.Radian2DMS(3, PtDatainfo[i][0], true, true);
                    string lStr = QUADATIA.CoordLib.Coord.Radian2DMS(3, PtDatainfo[i][1], true, false);
                    PtInfo += ","
                   + bStr + ","
                   + lStr + ","
                   + Unit.Convert("m", PtDatainfo[i][2]).ToString("f4");
                }
                // N, E and U at indices 3 to 5 go through the same unit conversion as height; the
                // header labels the third value Z.
                if (frmPointFileOption.IsPrintNEU)
                {
                    PtInfo += ","
                   + Unit.Convert("m", PtDatainfo[i][3]).ToString("f4") + ","
                   + Unit.Convert("m", PtDatainfo[i][4]).ToString("f4") + ","
                   + Unit.Convert("m", PtDatainfo[i][5]).ToString("f4");
                }
                // Scale factors at indices 6 to 8 are printed as stored with 10 decimals, without
                // any unit conversion.
                if (isOutSF == true)
                {
                    PtInfo = PtInfo + "," + PtDatainfo[i][6].ToString("f10");
                    PtInfo = PtInfo + "," + PtDatainfo[i][7].ToString("f10");
                    PtInfo = PtInfo + "," + PtDatainfo[i][8].ToString("f10");
                }

                PEZHsw.WriteLine(PtInfo);
            }
            PEZHsw.Close();
        }
        /// <summary>
        /// 写入KML格式文件(*.KML)
        /// </summary>
        public static void OutPutPointsFileKML(out string outputPath, List<string[]> PtStrinfo, List<double[]> PtDatainfo)
        {
            // Uses the fixed name Points.KML in the report directory; the file is UTF-8 and any
            // existing one is overwritten.
            outputPath = "";
            outputPath = ProcessMain.ProInfo.ReportDirect + "Points.KML";
            StreamWriter PEZHsw = new StreamWriter(outputPath, false, Encoding.UTF8);

            //头文件
            PEZHsw.WriteLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            // The root kml element and a Document follow, then six icon styles P0 to P5. These
            // styles differ only in colour and icon scale: 0.3 for P0 and 0.2 for the rest.
            PEZHsw.WriteLine("<kml xmlns=\"http://earth.google.com/kml/2.1\">");
            PEZHsw.WriteLine("<Document>");

            PEZHsw.WriteLine("<Style id=\"P0\">");
            PEZHsw.WriteLine("  <IconStyle>");
            PEZHsw.WriteLine("    <color>ff008000</color>");
            PEZHsw.WriteLine("    <scale>0.3</scale>");
            PEZHsw.WriteLine("    <Icon><href>http://maps.google.com/mapfiles/kml/pal2/icon18.png</href></Icon>");
            PEZHsw.WriteLine("  </IconStyle>");
            PEZHsw.WriteLine("</Style>");

            PEZHsw.WriteLine("<Style id=\"P1\">");
            PEZHsw.WriteLine("  <IconStyle>");
            PEZHsw.WriteLine("    <color>ff9acd32</color>");
            PEZHsw.WriteLine("    <scale>0.2</scale>");
            PEZHsw.WriteLine("    <Icon><href>http://maps.google.com/mapfiles/kml/pal2/icon18.png</href></Icon>");
            PEZHsw.WriteLine("  </IconStyle>");
            PEZHsw.WriteLine("</Style>");
            PEZHsw.WriteLine("<Style id=\"P2\">");
            PEZHsw.WriteLine("  <IconStyle>");
            PEZHsw.WriteLine("    <color>ffffa500</color>");
            PEZHsw.WriteLine("    <scale>0.2</scale>");
            PEZHsw.WriteLine("    <Icon><href>http://maps.google.com/mapfiles/kml/pal2/icon18.png</href></Icon>");
            PEZHsw.WriteLine("  </IconStyle>");
            PEZHsw.WriteLine("</Style>");
            PEZHsw.WriteLine("<Style id=\"P3\">");
            PEZHsw.WriteLine("  <IconStyle>");
            PEZHsw.WriteLine("    <color>ffff0000</color>");
            PEZHsw.WriteLine("    <scale>0.2</scale>");
            PEZHsw.WriteLine("    <Icon><href>http://maps.google.com/mapfiles/kml/pal2/icon18.png</href></Icon>");
            PEZHsw.WriteLine("  </IconStyle>");
            PEZHsw.WriteLine("</Style>");
            PEZHsw.WriteLine("<Style id=\"P4\">");
            PEZHsw.WriteLine("  <IconStyle>");
            PEZHsw.WriteLine("    <color>ff00ffff</color>");
            PEZHsw.WriteLine("    <scale>0.2</scale>");
            PEZHsw.WriteLine("    <Icon><href>http://maps.google.com/mapfiles/kml/pal2/icon18.png</href></Icon>");
            PEZHsw.WriteLine("  </IconStyle>");
            PEZHsw.WriteLine("</Style>");
            PEZHsw.WriteLine("<Style id=\"P5\">");
            PEZHsw.WriteLine("  <IconStyle>");
            PEZHsw.WriteLine("    <color>ffff00ff</color>");
            PEZHsw.WriteLine("    <scale>0.2</scale>");
            PEZHsw.WriteLine("    <Icon><href>http://maps.google.com/mapfiles/kml/pal2/icon18.png</href></Icon>");
            PEZHsw.WriteLine("  </IconStyle>");
            PEZHsw.WriteLine("</Style>");

            //实点
            PEZHsw.WriteLine("<Folder>");
            // Writes one placemark per entry of PtDatainfo, each referencing style P0. PtStrinfo
            // is indexed in parallel, so it must be at least as long.
            for (int i = 0; i < PtDatainfo.Count; i++)
            {
                PEZHsw.WriteLine("<Placemark>");
                PEZHsw.WriteLine("<name>{0}</name>", PtStrinfo[i]);
                PEZHsw.WriteLine("<styleUrl>#P0</styleUrl>");
                PEZHsw.WriteLine("<Point>");
                // KML coordinates are ordered longitude, latitude, altitude, so index 1 is written
                // before index 0. Both are converted from radians to degrees with 9 decimals, and
                // height at index 2 gets 3 decimals. For example, 2.0 rad becomes 114.591559026.
                // The width specifiers pad with leading spaces inside the element.
                PEZHsw.WriteLine("<coordinates>{0,13:F9},{1,12:F9},{2,5:F3}</coordinates>", PtDatainfo[i][1] * 180 / Math.PI, PtDatainfo[i][0] * 180 / Math.PI, PtDatainfo[i][2]);
                PEZHsw.WriteLine("</Point>");
                PEZHsw.WriteLine("</Placemark>");
            }
            PEZHsw.WriteLine("</Folder>");

            //总的尾文件
            PEZHsw.WriteLine("</Document>");
            PEZHsw.WriteLine("</kml>");
            // Flush pushes out the buffered closing tags before the file is closed.
            PEZHsw.Flush();
            PEZHsw.Close();
        }


        /// <summary>
        /// Adds one labelled marker to the drawing: a circle of the given colour index and a text
        /// entity holding StationName at the circle's x and y, both on layer1. North is the first
        /// coordinate argument and east the second, and every caller passes them in that order.
        /// </summary>
        private static void AddPoint(double n, double e, string StationName, int color, AutoDXF.Layer layer1, AutoDXF.DXF dxf)
        {
            // A zero in either coordinate shows an empty message box, but the point is still added
            // afterwards.
            if (n == 0 || e == 0)
            {
                MessageBox.Show("");
            }
            // The circle size and the text height are fixed constants, so markers do not scale
            // with the extent of the survey.
            Circle GP = new Circle(n, e, 0, 0.1, color, layer1);
            Text t = new Text(GP.x, GP.y, 0, 0.4, 0, layer1, StationName);
            dxf.entities.Add(GP);
            dxf.entities.Add(t);
        }


        /// <summary>
        /// DXF文件
        /// </summary>
        public static void OutPutDXFFile(out string outputPath, List<string[]> PtStrinfo, List<double[]> PtDatainfo)
        {
            // Plots every point with colour index 3, then walks the baselines. Solved and correct
            // dynamic lines add their epoch or go points in colour 2 when
            // frmDXFFileOption.IsPrintGo is set. Other baselines whose two station names both
            // appear in PtStrinfo are joined by a line in colour 5.
            outputPath = "";
            outputPath = ProcessMain.ProInfo.ReportDirect + "Plot.dxf";
            DXF dxf = new DXF();

            // All entities go on this single layer, and the table built from it is the only table
            // added to the drawing.
            Layer layer1 = new Layer("layer1", 1);
            List<Layer> layers = new List<Layer>();
            layers.Add(layer1);
            Table tb = new Table(layers);

            // The table origin is set to the first point's N and E (indices 3 and 4); with no
            // points it keeps the Table default.
            if (PtDatainfo.Count > 0)
            {
                tb.x0 = PtDatainfo[0][3];
                tb.y0 = PtDatainfo[0][4];
            }
            dxf.tables.Add(tb);

            //基线点
            for (int i = 0; i < PtDatainfo.Count; i++)
            {
                // The loop is bounded by PtDatainfo, so PtStrinfo must be at least as long.
                AddPoint(PtDatainfo[i][3], PtDatainfo[i][4], PtStrinfo[i][0], 3, layer1, dxf);
            }
            for (int i = 0; i < ProcessMain.BaselineList.Count; i++)
            {
                if (ProcessMain.BaselineList[i] is DynamicLine)
                {
                    DynamicLine tempBase = (DynamicLine)ProcessMain.BaselineList[i];
                    GeoPosition refGPos = tempBase.RefObsfile.ObsStation.WGSSpatialPosition;
                    // Unsolved dynamic lines contribute nothing, and neither do lines whose
                    // solution is not marked correct.
                    if (!(tempBase.SolveResultManage.IsHaveSolved))
                    {
                        continue;
                    }

                    if (!(tempBase.SolveResultManage.IsSolveCorrect))
                    {
                        continue;
                    }

                    // The solve mode decides which result type is expected. Only the first entry
                    // of DynamicResultList is used, and a mismatched type means the line adds
                    // nothing.
                    if (tempBase.SolveResultManage.SolveMode == DynamicSloveMode.RealTimeKinematic)
                    {
                        if (tempBase.SolveResultManage.DynamicResultList.Count > 0)
                        {
                            if (tempBase.SolveResultManage.DynamicResultList[0] is DynamicSloveRTDResult)
                            {
                                DynamicSloveRTDResult dynResult = tempBase.SolveResultManage.DynamicResultList[0] as DynamicSloveRTDResult;
                                if (frmDXFFileOption.IsPrintGo)
                                {
                                    //内插点
                                    for (int j = 0; j < dynResult.EpochResults.Count; j++)
                                    {
                                        // Every epoch is plotted under its ptName with no zero
                                        // filter. An epoch with N or E equal to 0 therefore
                                        // reaches the message box in AddPoint, unlike in the two
                                        // branches below.
                                        OneEpochResult epResult = dynResult.EpochResults[j];
                                        double B = epResult.b;
                                        double L = epResult.l;
                                        double H = epResult.h;
                                        double N = epResult.N;
                                        double E = epResult.E;
                                        double U = epResult.U;

                                        AddPoint(N, E, epResult.ptName, 2, layer1, dxf);
                                    }
                                }
                            }

                        }
                    }
                    else if (tempBase.SolveResultManage.SolveMode == DynamicSloveMode.StopAndGo)
                    {
                        if (tempBase.SolveResultManage.DynamicResultList.Count > 0)
                        {
                            if (tempBase.SolveResultManage.DynamicResultList[0] is DynamicSloveStopAndGoResult)
                            {
                                DynamicSloveStopAndGoResult dynResult = tempBase.SolveResultManage.DynamicResultList[0] as DynamicSloveStopAndGoResult;
                                if (frmDXFFileOption.IsPrintGo)
                                {
                                    //内插点
                                    for (int j = 0; j < dynResult.GoResults.Count; j++)
                                    {
                                        OneRTKResult goResult = dynResult.GoResults[j];
                                        double N = goResult.N;
                                        double E = goResult.E;
                                        double U = goResult.U;
                                        // Go points with N or E exactly 0 are left out of the
                                        // plot.
                                        if (N != 0.0 && E != 0.0)
                                        {
                                            AddPoint(N, E, goResult.PtName, 2, layer1, dxf);

                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (tempBase.SolveResultManage.SolveMode == DynamicSloveMode.PostProcessKinematic)
                    {
                        // Handled the same way as StopAndGo, reading GoResults from a
                        // DynamicSlovePPKResult instead.
                        if (tempBase.SolveResultManage.DynamicResultList.Count > 0)
                        {
                            if (tempBase.SolveResultManage.DynamicResultList[0] is DynamicSlovePPKResult)
                            {
                                DynamicSlovePPKResult dynResult = tempBase.SolveResultManage.DynamicResultList[0] as DynamicSlovePPKResult;
                                if (frmDXFFileOption.IsPrintGo)
                                {
                                    //内插点
                                    for (int j = 0; j < dynResult.GoResults.Count; j++)
                                    {
                                        OneRTKResult goResult = dynResult.GoResults[j];
                                        double N = goResult.N;
                                        double E = goResult.E;
                                        double U = goResult.U;
                                        if (N != 0.0 && E != 0.0)
                                        {
                                            AddPoint(N, E, goResult.PtName, 2, layer1, dxf);

                                        }
                                    }
                                }
                            }
                        }

                    }
                }
                else
                {
                    // A non-dynamic baseline is drawn only when both observation files and both of
                    // their stations exist, and both station names are found among the plotted
                    // points.
                    ObsFile refObsfile = null;
                    if (ProcessMain.BaselineList[i].RefObsfile != null)
                    {
                        refObsfile = ProcessMain.BaselineList[i].RefObsfile;
                        ObsFile movObsfile = null;
                        if (ProcessMain.BaselineList[i].MovObsfile != null)
                        {
                            movObsfile = ProcessMain.BaselineList[i].MovObsfile;
                            if (refObsfile.ObsStation != null && movObsfile.ObsStation != null)
                            {
                                double x1, y1, x2, y2;
                                x1 = y1 = x2 = y2 = 0;
                                //找到两点
                                int idx1, idx2;
                                idx1 = idx2 = -1;
                                // Names are matched by exact, case-sensitive comparison. If a name
                                // occurs more than once the last match wins, and a name that is
                                // not found leaves its index at -1, so no line is drawn.
                                for (int j = 0; j < PtStrinfo.Count; j++)
                                {
                                    if (PtStrinfo[j][0] == refObsfile.ObsStationName)
                                    {
                                        idx1 = j;
                                    }
                                    if (PtStrinfo[j][0] == movObsfile.ObsStationName)
                                    {
                                        idx2 = j;
                                    }
                                }
                                if (idx1 >= 0 && idx2 >= 0)
                                {
                                    {
                                        x1 = PtDatainfo[idx1][3];
                                        y1 = PtDatainfo[idx1][4];
                                        x2 = PtDatainfo[idx2][3];
                                        y2 = PtDatainfo[idx2][4];
                                        // The line runs from the reference station to the moving
                                        // station at z 0, using the same N-first, E-second
                                        // convention as AddPoint. Its color field is then set to
                                        // 5.
                                        Line line = new Line(x1, y1, 0, x2, y2, 0, 1, layer1);
                                        line.color = 5;
                                        dxf.entities.Add(line);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Saves to Plot.dxf, replacing any earlier plot.
            dxf.Save(outputPath);

        }
        /// <summary>
        /// DXF文件
        /// </summary>
        public static void OutPutDXFFile2(out string outputPath, List<string[]> PtStrinfo, List<double[]> PtDatainfo)
        {
            // Builds the same drawing as OutPutDXFFile and saves to the same Plot.dxf, so
            // whichever method runs last determines the file. The only difference is the
            // non-dynamic branch: each matched baseline adds its two end stations again as
            // colour-2 labelled circles instead of a connecting line.
            outputPath = "";
            outputPath = ProcessMain.ProInfo.ReportDirect + "Plot.dxf";
            DXF dxf = new DXF();

            Layer layer1 = new Layer("layer1", 1);
            List<Layer> layers = new List<Layer>();
            layers.Add(layer1);
            Table tb = new Table(layers);

            if (PtDatainfo.Count > 0)
            {
                tb.x0 = PtDatainfo[0][3];
                tb.y0 = PtDatainfo[0][4];
            }
            dxf.tables.Add(tb);

            //基线点
            for (int i = 0; i < PtDatainfo.Count; i++)
            {
                AddPoint(PtDatainfo[i][3], PtDatainfo[i][4], PtStrinfo[i][0], 3, layer1, dxf);
            }
            for (int i = 0; i < ProcessMain.BaselineList.Count; i++)
            {
                // Dynamic lines are handled exactly as in OutPutDXFFile: solved and correct only,
                // first result only, chosen by solve mode.
                if (ProcessMain.BaselineList[i] is DynamicLine)
                {
                    DynamicLine tempBase = (DynamicLine)ProcessMain.BaselineList[i];
                    GeoPosition refGPos = tempBase.RefObsfile.ObsStation.WGSSpatialPosition;
                    if (!(tempBase.SolveResultManage.IsHaveSolved))
                    {
                        continue;
                    }

                    if (!(tempBase.SolveResultManage.IsSolveCorrect))
                    {
                        continue;
                    }

                    if (tempBase.SolveResultManage.SolveMode == DynamicSloveMode.RealTimeKinematic)
                    {
                        if (tempBase.SolveResultManage.DynamicResultList.Count > 0)
                        {
                            if (tempBase.SolveResultManage.DynamicResultList[0] is DynamicSloveRTDResult)
                            {
                                DynamicSloveRTDResult dynResult = tempBase.SolveResultManage.DynamicResultList[0] as DynamicSloveRTDResult;
                                if (frmDXFFileOption.IsPrintGo)
                                {
                                    //内插点
                                    for (int j = 0; j < dynResult.EpochResults.Count; j++)
                                    {
                                        OneEpochResult epResult = dynResult.EpochResults[j];
                                        double B = epResult.b;
                                        double L = epResult.l;
                                        double H = epResult.h;
                                        double N = epResult.N;
                                        double E = epResult.E;
                                        double U = epResult.U;

                                        AddPoint(N, E, epResult.ptName, 2, layer1, dxf);
                                    }
                                }
                            }

                        }
                    }
                    else if (tempBase.SolveResultManage.SolveMode == DynamicSloveMode.StopAndGo)
                    {
                        if (tempBase.SolveResultManage.DynamicResultList.Count > 0)
                        {
                            if (tempBase.SolveResultManage.DynamicResultList[0] is DynamicSloveStopAndGoResult)
                            {
                                DynamicSloveStopAndGoResult dynResult = tempBase.SolveResultManage.DynamicResultList[0] as DynamicSloveStopAndGoResult;
                                if (frmDXFFileOption.IsPrintGo)
                                {
                                    //内插点
                                    for (int j = 0; j < dynResult.GoResults.Count; j++)
                                    {
                                        OneRTKResult goResult = dynResult.GoResults[j];
                                        double N = goResult.N;
                                        double E = goResult.E;
                                        double U = goResult.U;
                                        if (N != 0.0 && E != 0.0)
                                        {
                                            AddPoint(N, E, goResult.PtName, 2, layer1, dxf);

                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (tempBase.SolveResultManage.SolveMode == DynamicSloveMode.PostProcessKinematic)
                    {
                        if (tempBase.SolveResultManage.DynamicResultList.Count > 0)
                        {
                            if (tempBase.SolveResultManage.DynamicResultList[0] is DynamicSlovePPKResult)
                            {
                                DynamicSlovePPKResult dynResult = tempBase.SolveResultManage.DynamicResultList[0] as DynamicSlovePPKResult;
                                if (frmDXFFileOption.IsPrintGo)
                                {
                                    //内插点
                                    for (int j = 0; j < dynResult.GoResults.Count; j++)
                                    {
                                        OneRTKResult goResult = dynResult.GoResults[j];
                                        double N = goResult.N;
                                        double E = goResult.E;
                                        double U = goResult.U;
                                        if (N != 0.0 && E != 0.0)
                                        {
                                            AddPoint(N, E, goResult.PtName, 2, layer1, dxf);

                                        }
                                    }
                                }
                            }
                        }

                    }
                }
                else
                {
                    ObsFile refObsfile = null;
                    if (ProcessMain.BaselineList[i].RefObsfile != null)
                    {
                        refObsfile = ProcessMain.BaselineList[i].RefObsfile;
                        ObsFile movObsfile = null;
                        if (ProcessMain.BaselineList[i].MovObsfile != null)
                        {
                            movObsfile = ProcessMain.BaselineList[i].MovObsfile;
                            if (refObsfile.ObsStation != null && movObsfile.ObsStation != null)
                            {
                                double x1, y1, x2, y2;
                                x1 = y1 = x2 = y2 = 0;
                                //找到两点
                                int idx1, idx2;
                                idx1 = idx2 = -1;
                                for (int j = 0; j < PtStrinfo.Count; j++)
                                {
                                    if (PtStrinfo[j][0] == refObsfile.ObsStationName)
                                    {
                                        idx1 = j;
                                    }
                                    if (PtStrinfo[j][0] == movObsfile.ObsStationName)
                                    {
                                        idx2 = j;
                                    }
                                }
                                if (idx1 >= 0 && idx2 >= 0)
                                {
                                    {
                                        x1 = PtDatainfo[idx1][3];
                                        y1 = PtDatainfo[idx1][4];
                                        x2 = PtDatainfo[idx2][3];
                                        y2 = PtDatainfo[idx2][4];
                                        // A station shared by several baselines is added once per
                                        // baseline, on top of its colour-3 marker from the first
                                        // loop. The drawing therefore holds stacked duplicate
                                        // circles and labels at that spot.
                                        AddPoint(x1, y1, refObsfile.ObsStationName, 2, layer1, dxf);
                                        AddPoint(x2, y2, movObsfile.ObsStationName, 2, layer1, dxf);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Written to the same path as OutPutDXFFile, overwriting it.
            dxf.Save(outputPath);
        }
    }
}
