/*
 * Produces an HTML report for a collection of GPS raw point records, and holds a small set of
 * report options that can be written to and read from a line-based text stream. The static report
 * method opens the target file as UTF-8 and writes a header table describing the datum, ellipsoid,
 * grid file and projection. It then writes one wide table row per record, with local and WGS84
 * coordinates of the point and of its base, followed by quality fields. Coordinate conversions go
 * through Coord with the datum and parameter objects passed in, except the base-to-grid step,
 * which reads the document-wide settings. The options class needs its Save and Read calls to keep
 * the same fixed line order.
 */
using System;
using System.Text;
using System.Security.Permissions;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using BaseObsData;
using QUADATIA.CoordLib;
using QUADATIA.Data;

namespace MELROTOR
{
    /// <summary>
    /// Generic over any GPSRawData subtype so the same report code serves each record kind; T also
    /// drives the as-cast that filters the collection entries.
    /// </summary>
    internal class RTKRawReportBuilder<T> where T:BaseObsData.GPSRawData
    {      
        /// <summary>
        /// Returns true only when the whole report was written and the writer closed without an
        /// exception. Any exception inside the body, such as a malformed projection line, is
        /// swallowed and yields false, leaving a partial file on disk. reversed flips the row
        /// order, timezone is passed to every getString call, and filename is used only as the page
        /// title.
        /// </summary>
        public static bool OutPutHtmlReport(BaseObsData.BaseCollection<T> data, QUADATIADatumPar myDatumPar,
                QUADATIATempPar myTempPar, bool reversed, string fileFullPath, double timezone,string filename)
        {
            bool RV = false;
            // Null or empty input returns false before the file is opened, so in that case no file
            // is created or overwritten.
            if (data == null || data.size() == 0)
            {
                return false;
            }
            // Created outside the try, so a bad path or access error from the constructor reaches
            // the caller instead of producing false; append is false, so an existing file is
            // overwritten.
            StreamWriter HtmlStream = new StreamWriter(fileFullPath, false, System.Text.Encoding.UTF8);

            try
            {
                HtmlStream.WriteLine("<HTML>");
                HtmlStream.WriteLine("<HEAD>");
                HtmlStream.WriteLine("<TITLE>" + filename + "</TITLE>");
                HtmlStream.WriteLine("<P><BR><FONT-SIZE:9pt><B>" + MELROTOR.Properties.Resources.strCoordinate + "<P>");
                HtmlStream.WriteLine("<TABLE border=0 cellSpacing=1 width=\"400\">");
                HtmlStream.WriteLine("<TBODY>");

                // The datum name comes from the document-wide project info rather than from
                // myDatumPar.
                HtmlHelper.WriteTableLine(HtmlStream, MELROTOR.Properties.Resources.strDatumName, Document.ProcessMain.ProInfo.datumName);
                // The header looks up the ellipsoid by the LocalEllips index, while the per-row
                // projections use the SouceEllips index.
                HtmlHelper.WriteTableLine(HtmlStream, MELROTOR.Properties.Resources.strEllipsoid, myTempPar.pEllipser[myDatumPar.LocalEllips].Name);
                HtmlHelper.WriteTableLine(HtmlStream, MELROTOR.Properties.Resources.strMajorAxis, myTempPar.pEllipser[myDatumPar.LocalEllips].A.ToString());
                HtmlHelper.WriteTableLine(HtmlStream, MELROTOR.Properties.Resources.strInverseFlattenning, myTempPar.pEllipser[myDatumPar.LocalEllips].F.ToString());
                HtmlHelper.WriteTableLine(HtmlStream, MELROTOR.Properties.Resources.strGridFile, myDatumPar.HGridFile);
                // Projection info is a CRLF-separated block. Its first non-empty line is the
                // method name, and each later line holds a label and a value separated by four
                // spaces. An empty block makes arrInfo[0] throw, which ends in a false result.
                string[] arrInfo = myDatumPar.GetProjectionInfo().Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                HtmlHelper.WriteTableLine(HtmlStream, MELROTOR.Properties.Resources.strProjectionMethod, arrInfo[0]);
                string[] strItems = new string[0];
                for (int l = 1; l < arrInfo.Length; l++)
                {
                    // A line without a four-space gap yields a single item, so strItems[1] throws
                    // and the report stops with false. Example: "Scale    0.9996" gives the label
                    // "Scale" and the value "0.9996".
                    strItems = arrInfo[l].Split(new string[] { "    " }, StringSplitOptions.RemoveEmptyEntries);
                    HtmlHelper.WriteTableLine(HtmlStream, strItems[0], strItems[1]);
                }
                HtmlHelper.WriteTableLine(HtmlStream, "", "");
                HtmlHelper.WriteTableClose(HtmlStream);
                // The SPs.GetString2 text goes into a preformatted block so its own line breaks
                // and spacing show as written.
                HtmlStream.WriteLine("<Pre style='font-size:9pt;font-weight:normal'>" + myDatumPar.SPs.GetString2() + "<P>");
                HtmlStream.WriteLine("<STYLE type=text/css>TABLE {\tFONT-SIZE: 9pt}</STYLE>");
                // The header cells below must match, in order and count (35), the data cells
                // written per row. Adding a column means adding a cell in the row code too, in
                // both branches of the base check.
                HtmlStream.WriteLine("<TABLE border=0 cellSpacing=1 width=\"3000\">");
                HtmlStream.WriteLine("<TBODY>");
                HtmlStream.WriteLine("<TR>");
                HtmlStream.WriteLine("<TH vAlign=center align=center>" + MELROTOR.Properties.Resources.strID + "</TH>");
                HtmlStream.WriteLine("<TH vAlign=center align=center>" + MELROTOR.Properties.Resources.Str_pointname + "</TH>");
                HtmlStream.WriteLine("<TH vAlign=center align=center>" + MELROTOR.Properties.Resources.strN + "</TH>");
                HtmlStream.WriteLine("<TH vAlign=center align=center>" + MELROTOR.Properties.Resources.strE + "</TH>");
                HtmlStream.WriteLine("<TH vAlign=center align=center>" + MELROTOR.Properties.Resources.strZ + "</TH>");
                HtmlStream.WriteLine("<TH vAlign=center align=center>" + MELROTOR.Properties.Resources.strB + "</TH>");
                HtmlStream.WriteLine("<TH vAlign=center align=center>" + MELROTOR.Properties.Resources.strL + "</TH>");
                HtmlStream.WriteLine("<TH vAlign=center align=center>" + MELROTOR.Properties.Resources.strH + "</TH>");
                HtmlStream.WriteLine("<TH vAlign=center align=center>" + MELROTOR.Properties.Resources.strN + "_WGS84</TH>");
                HtmlStream.WriteLine("<TH vAlign=center align=center>" + MELROTOR.Properties.Resources.strE + "_WGS84</TH>");
                HtmlStream.WriteLine("<TH vAlign=center align=center>" + MELROTOR.Properties.Resources.strZ + "_WGS84</TH>");
                HtmlStream.WriteLine("<TH vAlign=center align=center>" + MELROTOR.Properties.Resources.strB + "_WGS84</TH>");
                HtmlStream.WriteLine("<TH vAlign=center align=center>" + MELROTOR.Properties.Resources.strL + "_WGS84</TH>");
                HtmlStream.WriteLine("<TH vAlign=center align=center>" + MELROTOR.Properties.Resources.strH + "_WGS84</TH>");
                HtmlStream.WriteLine("<TH vAlign=center align=center>" + MELROTOR.Properties.Resources.strTargetH + "</TH>");
                HtmlStream.WriteLine("<TH vAlign=center align=center>" + MELROTOR.Properties.Resources.strBaseN + "</TH>");
                HtmlStream.WriteLine("<TH vAlign=center align=center>" + MELROTOR.Properties.Resources.strBaseE + "</TH>");
                HtmlStream.WriteLine("<TH vAlign=center align=center>" + MELROTOR.Properties.Resources.strBaseZ + "</TH>");
                HtmlStream.WriteLine("<TH vAlign=center align=center>" + MELROTOR.Properties.Resources.strBaseB + "</TH>");
                HtmlStream.WriteLine("<TH vAlign=center align=center>" + MELROTOR.Properties.Resources.strBaseL + "</TH>");
                HtmlStream.WriteLine("<TH vAlign=center align=center>" + MELROTOR.Properties.Resources.strBaseH + "</TH>");
                HtmlStream.WriteLine("<TH vAlign=center align=center>" + MELROTOR.Properties.Resources.strBaseN + "_WGS84</TH>");
                HtmlStream.WriteLine("<TH vAlign=center align=center>" + MELROTOR.Properties.Resources.strBaseE + "_WGS84</TH>");
                HtmlStream.WriteLine("<TH vAlign=center align=center>" + MELROTOR.Properties.Resources.strBaseZ + "_WGS84</TH>");
                HtmlStream.WriteLine("<TH vAlign=center align=center>" + MELROTOR.Properties.Resources.strBaseB + "_WGS84</TH>");
                HtmlStream.WriteLine("<TH vAlign=center align=center>" + MELROTOR.Properties.Resources.strBaseL + "_WGS84</TH>");
                HtmlStream.WriteLine("<TH vAlign=center align=center>" + MELROTOR.Properties.Resources.strBaseH + "_WGS84</TH>");
                HtmlStream.WriteLine("<TH vAlign=center align=center>" + MELROTOR.Properties.Resources.strSatNum + "</TH>");
                HtmlStream.WriteLine("<TH vAlign=center align=center>" + MELROTOR.Properties.Resources.strStartTime + "</TH>");
                HtmlStream.WriteLine("<TH vAlign=center align=center>" + MELROTOR.Properties.Resources.strEndTime + "</TH>");
                HtmlStream.WriteLine("<TH vAlign=center align=center>HRMS</TH>");
                HtmlStream.WriteLine("<TH vAlign=center align=center>VRMS</TH>");
                HtmlStream.WriteLine("<TH vAlign=center align=center>" + MELROTOR.Properties.Resources.strPDOP + "</TH>");
                HtmlStream.WriteLine("<TH vAlign=center align=center>" + MELROTOR.Properties.Resources.strECutoff + "</TH>");
                HtmlStream.WriteLine("<TH vAlign=center align=center>" + MELROTOR.Properties.Resources.strSolutionType + "</TH>");

                HtmlStream.WriteLine("</THEAD>");
                // size() is cast to int so it can serve as the loop bound and the index.
                int len = (int)data.size();
                for (int ii = 0; ii < len; ii++)
                {
                    // Maps the output position to a collection index. With len 5 and reversed set,
                    // ii 0..4 reads entries 4, 3, 2, 1, 0.
                    int i = (reversed) ? len - ii - 1 : ii;
                    // Entries that are not T come back null from the as-cast and get no row, but
                    // ii still advances. The ID column can therefore have gaps, for example 1, 3
                    // when the second entry is skipped.
                    T raw = data.get(i) as T;
                    if (raw != null)
                    {
                        // Scratch outputs for the conversions; the base branch reuses the same
                        // variables, so each row overwrites them.
                        double XX = 0, YY = 0, HH = 0, north2=0, east2=0, xx = 0, yy = 0, zz = 0, hhh = 0;
                        // Projects the ground latitude and longitude on the source ellipsoid with
                        // the datum's projection model and PPs, passing PPs.North and PPs.Eath. XX
                        // and YY fill the N_WGS84 and E_WGS84 columns.
                        Coord.Btox((Coord.ProjectionEnum)myDatumPar.ProjModel, myTempPar.pEllipser[myDatumPar.SouceEllips].A,
                            myTempPar.pEllipser[myDatumPar.SouceEllips].F, myDatumPar.PPs, raw.getGroundBLH().B,
                            raw.getGroundBLH().L, ref HH, ref XX, ref YY, myDatumPar.PPs.North, myDatumPar.PPs.Eath);
                        // Converts the record's grid N/E/Z into local latitude, longitude and
                        // height (north2, east2, hhh), which fill the B, L and H columns.
                        Coord.xyh2LocalXYZBLH(myDatumPar, myTempPar, raw.getNEZ().N, raw.getNEZ().E, raw.getNEZ().Z, ref north2, ref east2, ref hhh, ref xx, ref yy, ref zz);
                        HtmlStream.WriteLine("<TR>");
                        // ID is the 1-based output position, not the collection index, so it
                        // counts up even when reversed.
                        HtmlStream.WriteLine("<TD vAlign=center align=center><A>" + (ii + 1).ToString() + "</A></TD>");
                        HtmlStream.WriteLine("<TD vAlign=center align=center>" + raw.getName() + "</TD>");
                        HtmlStream.WriteLine("<TD vAlign=center align=center>" + raw.getString(FieldContent.North, 4, AngleType.DMS, false, timezone) + "</TD>");
                        HtmlStream.WriteLine("<TD vAlign=center align=center>" + raw.getString(FieldContent.East, 4, AngleType.DMS, false, timezone) + "</TD>");
                        HtmlStream.WriteLine("<TD vAlign=center align=center>" + raw.getString(FieldContent.Height, 4, AngleType.DMS, false, timezone) + "</TD>");
                        // Latitude calls of Dms.ToString pass true as the last argument and
                        // longitude calls pass false; keep that pairing when moving columns.
                        HtmlStream.WriteLine("<TD vAlign=center align=center>" + Dms.ToString(north2, AngleType.DMS, false, true) + "</TD>");
                        HtmlStream.WriteLine("<TD vAlign=center align=center>" + Dms.ToString(east2, AngleType.DMS, false, false) + "</TD>");
                        HtmlStream.WriteLine("<TD vAlign=center align=center>" + U.toString(4, hhh) + "</TD>");
                        // The six WGS84 cells are the projected N and E, then the ground height,
                        // then ground latitude, longitude and height again.
                        HtmlStream.WriteLine("<TD vAlign=center align=center>" + U.toString(4, XX) + "</TD>");
                        HtmlStream.WriteLine("<TD vAlign=center align=center>" + U.toString(4, YY) + "</TD>");
                        HtmlStream.WriteLine("<TD vAlign=center align=center>" + U.toString(4, raw.getGroundBLH().H) + "</TD>");
                        HtmlStream.WriteLine("<TD vAlign=center align=center>" + Dms.ToString(raw.getGroundBLH().B, AngleType.DMS, false, true) + "</TD>");
                        HtmlStream.WriteLine("<TD vAlign=center align=center>" + Dms.ToString(raw.getGroundBLH().L, AngleType.DMS, false, false) + "</TD>");
                        HtmlStream.WriteLine("<TD vAlign=center align=center>" + U.toString(4, raw.getGroundBLH().H) + "</TD>");
                        HtmlStream.WriteLine("<TD vAlign=center align=center>" + raw.getString(FieldContent.AntennaHeight, 4, AngleType.DMS, false, timezone) + "</TD>");
                        // A base position of exactly 0,0,0 is treated as absent. The twelve base
                        // columns are filled with formatted zeros so the later columns stay
                        // aligned with the header.
                        if (raw.getBaseBlh().B == 0 && raw.getBaseBlh().L == 0 && raw.getBaseBlh().H == 0)
                        {
                            HtmlStream.WriteLine("<TD vAlign=center align=center>" + U.toString(4, 0) + "</TD>");
                            HtmlStream.WriteLine("<TD vAlign=center align=center>" + U.toString(4, 0) + "</TD>");
                            HtmlStream.WriteLine("<TD vAlign=center align=center>" + U.toString(4, 0) + "</TD>");
                            HtmlStream.WriteLine("<TD vAlign=center align=center>" + Dms.ToString(0, AngleType.DMS, false, true) + "</TD>");
                            HtmlStream.WriteLine("<TD vAlign=center align=center>" + Dms.ToString(0, AngleType.DMS, false, false) + "</TD>");
                            HtmlStream.WriteLine("<TD vAlign=center align=center>" + U.toString(4, 0) + "</TD>");
                            HtmlStream.WriteLine("<TD vAlign=center align=center>" + U.toString(4, 0) + "</TD>");
                            HtmlStream.WriteLine("<TD vAlign=center align=center>" + U.toString(4, 0) + "</TD>");
                            HtmlStream.WriteLine("<TD vAlign=center align=center>" + U.toString(4, 0) + "</TD>");
                            HtmlStream.WriteLine("<TD vAlign=center align=center>" + Dms.ToString(0, AngleType.DMS, false, true) + "</TD>");
                            HtmlStream.WriteLine("<TD vAlign=center align=center>" + Dms.ToString(0, AngleType.DMS, false, false) + "</TD>");
                            HtmlStream.WriteLine("<TD vAlign=center align=center>" + U.toString(4, 0) + "</TD>");

                        }
                        else
                        {
                            double BaseNorth = 0, BaseEast = 0, Baseh = 0;
                            // Base grid coordinates are computed with the document-wide datum and
                            // parameter objects rather than the myDatumPar and myTempPar
                            // arguments.
                            Coord.BLHtoxyh(Document.ProcessMain.ProInfo.myDatumPar, Document.myTempPar, raw.getBaseBlh().B, raw.getBaseBlh().L,
                                 raw.getBaseBlh().H, ref BaseNorth, ref BaseEast, ref Baseh);
                            HtmlStream.WriteLine("<TD vAlign=center align=center>" + U.toString(4, BaseNorth) + "</TD>");
                            HtmlStream.WriteLine("<TD vAlign=center align=center>" + U.toString(4, BaseEast) + "</TD>");
                            HtmlStream.WriteLine("<TD vAlign=center align=center>" + U.toString(4, Baseh) + "</TD>");
                            // Converts the base grid values through the passed-in datum to local
                            // latitude, longitude and height, reusing north2, east2 and hhh from
                            // the point conversion.
                            Coord.xyh2LocalXYZBLH(myDatumPar, myTempPar, BaseNorth, BaseEast, Baseh, ref north2, ref east2, ref hhh, ref xx, ref yy, ref zz);
                            HtmlStream.WriteLine("<TD vAlign=center align=center>" + Dms.ToString(north2, AngleType.DMS, false, true) + "</TD>");
                            HtmlStream.WriteLine("<TD vAlign=center align=center>" + Dms.ToString(east2, AngleType.DMS, false, false) + "</TD>");
                            HtmlStream.WriteLine("<TD vAlign=center align=center>" + U.toString(4, hhh) + "</TD>");

                            // Projects the base latitude and longitude the same way as the point
                            // at the start of the row, overwriting XX and YY.
                            Coord.Btox((Coord.ProjectionEnum)myDatumPar.ProjModel, myTempPar.pEllipser[myDatumPar.SouceEllips].A, myTempPar.pEllipser[myDatumPar.SouceEllips].F,
                                myDatumPar.PPs, raw.getBaseBlh().B, raw.getBaseBlh().L, ref HH, ref XX, ref YY, myDatumPar.PPs.North, myDatumPar.PPs.Eath);

                            HtmlStream.WriteLine("<TD vAlign=center align=center>" + U.toString(4, XX) + "</TD>");
                            HtmlStream.WriteLine("<TD vAlign=center align=center>" + U.toString(4, YY) + "</TD>");
                            HtmlStream.WriteLine("<TD vAlign=center align=center>" + U.toString(4, raw.getBaseBlh().H) + "</TD>");

                            HtmlStream.WriteLine("<TD vAlign=center align=center>" + Dms.ToString(raw.getBaseBlh().B, AngleType.DMS, false, true) + "</TD>");
                            HtmlStream.WriteLine("<TD vAlign=center align=center>" + Dms.ToString(raw.getBaseBlh().L, AngleType.DMS, false, false) + "</TD>");
                            HtmlStream.WriteLine("<TD vAlign=center align=center>" + U.toString(4, raw.getBaseBlh().H) + "</TD>");
                        }

                        // The remaining eight cells, satellites to solution type, are written for
                        // every row whatever the base branch was.
                        HtmlStream.WriteLine("<TD vAlign=center align=center>" + raw.getString(FieldContent.NumberOfSatellites, 4, AngleType.DMS, false, timezone) + "</TD>");
                        HtmlStream.WriteLine("<TD vAlign=center align=center>" + raw.getString(FieldContent.StartTime, 4, AngleType.DMS, false, timezone) + "</TD>");
                        HtmlStream.WriteLine("<TD vAlign=center align=center>" + raw.getString(FieldContent.EndTime, 4, AngleType.DMS, false, timezone) + "</TD>");
                        // The HRMS cell combines the north and east errors as a root-sum-square:
                        // 0.003 and 0.004 give 0.005. The squares are computed in float before
                        // Math.Sqrt widens the sum to double.
                        float x1 = raw.getNrms();
                        float x2 = raw.getErms();
                        double Nrms = Math.Sqrt(x1 * x1 + x2 * x2);
                        HtmlStream.WriteLine("<TD vAlign=center align=center>" + U.toString(4, Nrms) + "</TD>");
                        HtmlStream.WriteLine("<TD vAlign=center align=center>" + raw.getString(FieldContent.hrms, 4, AngleType.DMS, false, timezone) + "</TD>");
                        HtmlStream.WriteLine("<TD vAlign=center align=center>" + raw.getString(FieldContent.Pdop, 4, AngleType.DMS, false, timezone) + "</TD>");
                        HtmlStream.WriteLine("<TD vAlign=center align=center>" + raw.getString(FieldContent.ElevationAngleCutoff, 4, AngleType.DMS, false, timezone) + "</TD>");
                        HtmlStream.WriteLine("<TD vAlign=center align=center>" + raw.getString(FieldContent.SolutionType, 4, AngleType.DMS, false, timezone) + "</TD>");
                        HtmlStream.WriteLine("</TR>");
                    }
                }

                HtmlStream.WriteLine("</TR></TBODY></TABLE>");
                HtmlStream.WriteLine("</font></body></html>");

                // Closing here flushes the buffered text before RV is set. A flush failure lands
                // in the catch and returns false, and the second close in finally is harmless for
                // StreamWriter.
                HtmlStream.Close();
                RV = true;
            }
            catch (Exception ex)
            {
                RV = false;
            }
            finally
            {
                // Releases the file handle on the failure path. Errors from this close are ignored
                // so they cannot change the result.
                if (HtmlStream != null)
                {
                    try
                    {
                        HtmlStream.Close();
                    }
                    catch (Exception ex1)
                    {
                    }
                }
            }
            return RV;
        }
    }

    /// <summary>
    /// Options for an adjustment report: an output format string and seven switches, all on by
    /// default, stored as one value per line.
    /// </summary>
    public class AdjustReportConfig
    {
        /// <summary>
        /// Written as the first line and read back, but Read does not branch on it; the line layout
        /// stays the same whatever value it holds.
        /// </summary>
        public int version = 1;
        /// <summary>
        /// Writes nine lines in a fixed order, with bools as "True" or "False". The format string
        /// is written as is, so a value containing a line break would shift every later field when
        /// read back.
        /// </summary>
        public void Save(StreamWriter fs)
        {
            fs.WriteLine(version.ToString());
            fs.WriteLine(format);
            fs.WriteLine(BaselinesInputinWGS84.ToString());
            fs.WriteLine(WGS84ControlPointsInput.ToString());
            fs.WriteLine(AdjustedBaselinesinWGS84.ToString());
            fs.WriteLine(BaselineResiduals.ToString());
            fs.WriteLine(AdjustedPointsinWGS84XYZ.ToString());
            fs.WriteLine(AdjustedPointsinWGS84BLH.ToString());
            fs.WriteLine(AdjustedPointsinLocalNEU.ToString());

        }
        /// <summary>
        /// Reads the nine lines in the order Save writes them, so a reorder in one must be mirrored
        /// in the other. A non-numeric or non-boolean line throws FormatException, and a missing
        /// line at end of stream throws ArgumentNullException. Fields read before the failure keep
        /// their new values.
        /// </summary>
        public void Read(StreamReader fs)
        {
            version = int.Parse(fs.ReadLine());
            format = fs.ReadLine();
            BaselinesInputinWGS84 = bool.Parse(fs.ReadLine());
            WGS84ControlPointsInput = bool.Parse(fs.ReadLine());
            AdjustedBaselinesinWGS84 = bool.Parse(fs.ReadLine());
            BaselineResiduals = bool.Parse(fs.ReadLine());
            AdjustedPointsinWGS84XYZ = bool.Parse(fs.ReadLine());
            AdjustedPointsinWGS84BLH = bool.Parse(fs.ReadLine());
            AdjustedPointsinLocalNEU = bool.Parse(fs.ReadLine());
        }
        /// <summary>
        /// Free text written and read back as one whole line.
        /// </summary>
        public string format = "txt";
        public bool BaselinesInputinWGS84 = true;
        public bool WGS84ControlPointsInput = true;
        public bool AdjustedBaselinesinWGS84 = true;
        public bool BaselineResiduals = true;
        public bool AdjustedPointsinWGS84XYZ = true;
        public bool AdjustedPointsinWGS84BLH = true;
        public bool AdjustedPointsinLocalNEU = true;
    }
}
