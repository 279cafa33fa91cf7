/*
 * Reads and writes lists of ControlPoint records in two families of files, chosen by an integer
 * type. Type 0 selects an XML format with one Point element per point. Types 1, 2 and 3 select
 * comma-separated lines holding geodetic latitude/longitude/height, north/east/up or east/north/up
 * values. ReadCPFile and OutputCPFile only dispatch on that type to the private readers and
 * writers. The readers catch any failure and return null, while the writers return false on
 * failure and true on success. Only points whose IsSelected flag is set are written. The text
 * formats carry just the name, three coordinates and the comment, so on reading the control flags
 * come from the file type and the standard deviations keep ControlPoint's own values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;
using QUADATIA.CoordLib;
using Position;

namespace NetAdjust
{

    /// <summary>
    /// 已知点成果文件数据流存取类
    /// </summary>
    public class CPFileStream
    {
        #region 公共方法

        /// <summary>
        /// 读取已知点控制文件
        /// </summary>
        /// <param name="fileType">文件类型（功能键；0：海星达格式；1：WGS-84大地坐标格式点成果；2：NEU格式点成果；3：ENU格式点成果）</param>
        /// <param name="CPFilePath">控制点文件路径</param>
        /// <returns>已知点列表</returns>
        public static List<ControlPoint> ReadCPFile(int fileType, string CPFilePath)
        {
            // Any type outside 0–3 returns null, the same value a failed read gives, so null
            // covers both cases.
            if (fileType == 0)
            {
                return ReadLanteRiaCPFile(CPFilePath);
            }
            else if (fileType == 1 || fileType == 2 || fileType == 3)
            {
                // Types 1–3 share one line reader, which branches on the type for every line.
                return ReadUSACPFile(fileType, CPFilePath);
            }
            else
            { return null; }
        }

        /// <summary>
        /// 输出已知点数据文件
        /// </summary>
        /// <param name="fileType">文件类型（功能键；0：海星达格式；1：WGS-84大地坐标格式点成果；2：NEU格式点成果；3：ENU格式点成果）</param>
        /// <param name="CPFilePath">控制点文件路径</param>
        /// <param name="CPoints">已知点列表</param>
        /// <param name="Ver">文件格式版本号</param>
        /// <returns></returns>
        public static bool OutputCPFile(int fileType, string CPFilePath, List<ControlPoint> CPoints,double Ver)
        {
            // A null list writes nothing and returns false. An empty list still goes on to write a
            // file that holds no points.
            if (CPoints == null)
                return false;

            if (fileType == 0)
                return OutputLanteRiaCPFile(CPFilePath, CPoints,Ver);
            else if (fileType == 1 || fileType == 2 || fileType == 3)
            {
               // The text writer also checks the file extension, so a type in range can still
               // return false.
               return OutputUSACPFile(CPFilePath, CPoints, fileType,Ver);
            }
            else
                return false;
        }
        #endregion

        #region 存取海星达格式

        /// <summary>
        /// 读取海星达格式已知点文件
        /// </summary>
        /// <param name="CPFilePath">已知点文件路径</param>
        /// <returns>已知点列表</returns>
        private static List<ControlPoint> ReadLanteRiaCPFile(string CPFilePath)
        {
            // A file whose root version is not "1.0" skips the loop and yields this empty list
            // rather than null.
            List<ControlPoint> CPoints = new List<ControlPoint>();
            XmlDocument doc = new XmlDocument();
            // Clearing the resolver stops Load from fetching external DTDs or entities that the
            // file refers to.
            doc.XmlResolver = null;

            try
            {
                doc.Load(CPFilePath);
                string Version = doc.DocumentElement.GetAttribute("version");
                if (Version == "1.0")
                {
                    // Each child of the root is read as one Point element. Every attribute below
                    // except Comment is required: a missing or unparsable one throws into the
                    // outer catch, which discards all points read so far.
                    for (int i = 0; i < doc.DocumentElement.ChildNodes.Count; i++)
                    {
                        ControlPoint CP = new ControlPoint();
                        CP.PointName = doc.DocumentElement.ChildNodes[i].Attributes.GetNamedItem("PointName").Value;
                        CP.IsWGS84Controled = bool.Parse(doc.DocumentElement.ChildNodes[i].Attributes.GetNamedItem("IsWGS84Controled").Value);
                        string CoordType = doc.DocumentElement.ChildNodes[i].Attributes.GetNamedItem("WGS84CoordType").Value;
                        // Control items are three space-separated booleans, for example "True True
                        // False", as OutputLanteRiaCPFile writes them. Fewer than three parts
                        // throw.
                        string[] CI = doc.DocumentElement.ChildNodes[i].Attributes.GetNamedItem("WGS84ControlItems").Value.Split(new char[] { ' ' });
                        for (int j = 0; j < 3; j++)
                            CP.WGS84ControlItems[j] = bool.Parse(CI[j]);

                        double XorB = double.Parse(doc.DocumentElement.ChildNodes[i].Attributes.GetNamedItem("XorB").Value);
                        double YorL = double.Parse(doc.DocumentElement.ChildNodes[i].Attributes.GetNamedItem("YorL").Value);
                        double ZorH = double.Parse(doc.DocumentElement.ChildNodes[i].Attributes.GetNamedItem("ZorH").Value);
                        // XorB/YorL/ZorH are Cartesian x, y, z for "Spatial" and b, l, h for
                        // "Geodetic". Any other text sets neither the position nor WgsCoordType.
                        if (CoordType == "Spatial")
                        {
                            CP.WgsCoordType = 0;
                            CP.WGS84SpaPos = new SpatialPosition(XorB, YorL, ZorH);
                        }
                        else if (CoordType == "Geodetic")
                        {
                            CP.WgsCoordType = 1;
                            CP.WGS84GeoPos = new GeoPosition(XorB, YorL, ZorH);
                        }
                        CP.WGS84ControlStd[0] = double.Parse(doc.DocumentElement.ChildNodes[i].Attributes.GetNamedItem("XorBStd").Value);
                        CP.WGS84ControlStd[1] = double.Parse(doc.DocumentElement.ChildNodes[i].Attributes.GetNamedItem("YorLStd").Value);
                        CP.WGS84ControlStd[2] = double.Parse(doc.DocumentElement.ChildNodes[i].Attributes.GetNamedItem("ZorHStd").Value);

                        CP.IsLocalControled = bool.Parse(doc.DocumentElement.ChildNodes[i].Attributes.GetNamedItem("IsLocalControled").Value);

                        string LocalCPType = doc.DocumentElement.ChildNodes[i].Attributes.GetNamedItem("LocalCpType").Value;
                        // "Country" maps to LocalCPType 0 and "Region" to 1. The writer emits
                        // "Region" for every nonzero type, so other values come back as 1.
                        if (LocalCPType == "Country")
                        {
                            CP.LocalCPType = 0;
                        }
                        else if (LocalCPType == "Region")
                        {
                            CP.LocalCPType = 1;
                        }
                        CI = doc.DocumentElement.ChildNodes[i].Attributes.GetNamedItem("LocalControlItems").Value.Split(new char[] { ' ' });
                        for (int j = 0; j < 3; j++)
                            CP.LocalControlItems[j] = bool.Parse(CI[j]);

                        double n = double.Parse(doc.DocumentElement.ChildNodes[i].Attributes.GetNamedItem("n").Value);
                        double e = double.Parse(doc.DocumentElement.ChildNodes[i].Attributes.GetNamedItem("e").Value);
                        double u = double.Parse(doc.DocumentElement.ChildNodes[i].Attributes.GetNamedItem("u").Value);
                        // The local position is read as n, e, u, which is the same order the
                        // writer uses for the n, e and u attributes.
                        CP.LocalPos = new PlanePosition(n, e, u);
                        CP.LocalControlStd[0] = double.Parse(doc.DocumentElement.ChildNodes[i].Attributes.GetNamedItem("nStd").Value);
                        CP.LocalControlStd[1] = double.Parse(doc.DocumentElement.ChildNodes[i].Attributes.GetNamedItem("eStd").Value);
                        CP.LocalControlStd[2] = double.Parse(doc.DocumentElement.ChildNodes[i].Attributes.GetNamedItem("uStd").Value);



                        // Comment is optional. When the attribute is absent, GetNamedItem returns
                        // null and the Value access throws. The inner catch then leaves the
                        // point's own default comment and keeps the point.
                        try
                        {
                            CP.Comment = doc.DocumentElement.ChildNodes[i].Attributes.GetNamedItem("Comment").Value;
                        }
                        catch (Exception)
                        {
                        }

                        CPoints.Add(CP);
                    }
                }
            }
            catch (Exception)
            {
                // Any failure, such as a missing file, malformed XML or a bad attribute, discards
                // the whole list.
                return null;
            }
            return CPoints;
        }


        #endregion

        #region 存取USA格式

        /// <summary>
        /// 读取Total格式已知点文件
        /// </summary>
        /// <param name="fileType">文件类型（功能键；0：海星达格式；1：WGS-84大地坐标格式点成果；2：NEU格式点成果；3：ENU格式点成果）</param>
        /// <param name="CPFilePath">控制点文件路径</param>
        /// <returns>已知点列表</returns>
        private static List<ControlPoint> ReadUSACPFile(int fileType, string CPFilePath)
        {
            List<ControlPoint> Cps = new List<ControlPoint>();
            try
            {
                StreamReader sr = null;
                // The file is decoded with the system default code page. This constructor still
                // honours a byte order mark, so a UTF-16 .txt file written by OutputUSACPFile is
                // read with its own encoding.
                sr = new StreamReader(CPFilePath, System.Text.Encoding.Default);
                string strLine = "";
                while (!sr.EndOfStream)
                {
                    strLine = sr.ReadLine();
                    // Fields are split on every comma, including commas inside quotes. Only fields
                    // 0–4 are used, so any text after a fifth comma is ignored.
                    string[] SLine = strLine.Split(new char[] { ',' });
                    // Lines with fewer than five fields, such as blank lines, are skipped instead
                    // of failing the read.
                    if (SLine.Length < 5)//至少包括可编辑点的相应5项内容
                        continue;
                    ControlPoint CP = new ControlPoint();

                    // Null characters are removed from each field before use, and a line whose
                    // name is then empty is skipped.
                    CP.PointName = SLine[0].Replace("\0", "");
                    if (CP.PointName == null || CP.PointName == "")
                        continue;
                    // Type 1 makes a WGS84 control point on all three components with geodetic
                    // input, and turns off local control.
                    if (fileType == 1)
                    {
                        CP.IsWGS84Controled = true;
                        CP.IsLocalControled = false;
                        CP.WgsCoordType = 1;
                        CP.WGS84ControlItems = new bool[] { true, true, true };
                        // The writer wraps each angle in double quotes and uses 'd' for the degree
                        // sign. Here 'd' becomes '°' again, and the two Remove calls drop the
                        // first and last characters, which are those quotes.
                        string LatStr = SLine[1].Replace("d", "°").Replace("\0", "");
                        LatStr = LatStr.Remove(0, 1);
                        LatStr = LatStr.Remove(LatStr.Length - 1, 1);
                        double Lat = Coord.DMSParser(7,LatStr);
                        string LonStr = SLine[2].Replace("d", "°").Replace("\0", "");
                        LonStr = LonStr.Remove(0, 1);
                        LonStr = LonStr.Remove(LonStr.Length - 1, 1);
                        double Lon = Coord.DMSParser(7,LonStr);
                        double h = double.Parse(SLine[3].Replace("\0", ""));
                        // The geodetic values are stored only as a Cartesian position through
                        // ConvertToSpatialPosition.
                        CP.WGS84SpaPos = new GeoPosition(Lat, Lon, h).ConvertToSpatialPosition();

                    }
                    else if (fileType == 2 || fileType == 3)
                    {
                        CP.IsWGS84Controled = false;
                        CP.IsLocalControled = true;
                        CP.LocalCPType = 0;
                        CP.LocalControlItems = new bool[] { true, true, true };
                        // The two types differ only in field order: type 2 has north in field 1
                        // and east in field 2, and type 3 has them swapped. Up is field 3 in both.
                        if (fileType == 2)
                        {
                            CP.LocalPos.n = double.Parse(SLine[1].Replace("\0", ""));
                            CP.LocalPos.e = double.Parse(SLine[2].Replace("\0", ""));
                            CP.LocalPos.u = double.Parse(SLine[3].Replace("\0", ""));
                        }
                        else if (fileType == 3)
                        {
                            CP.LocalPos.e = double.Parse(SLine[1].Replace("\0", ""));
                            CP.LocalPos.n = double.Parse(SLine[2].Replace("\0", ""));
                            CP.LocalPos.u = double.Parse(SLine[3].Replace("\0", ""));
                        }
                    }
                    // Field 4 is the comment. For a line "P1,100.000,200.000,10.000,note", this
                    // gives "note".
                    CP.Comment = SLine[4].Replace("\0", "");
                    Cps.Add(CP);
                }
                sr.Close();
            }
            catch (Exception)
            {
                // Any parse or IO error returns null, dropping every point read so far.
                return null;
            }
            return Cps;
        }
        #endregion

        #region 输出海星达格式

        /// <summary>
        /// 输出海星达格式已知点数据文件
        /// </summary>
        /// <param name="CPFilePath">控制点文件路径</param>
        /// <param name="ControlPoints">已知点列表</param>
        /// <param name="Ver">文件格式版本号</param>
        private static bool OutputLanteRiaCPFile(string CPFilePath, List<ControlPoint> ControlPoints,double Ver)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // The document starts from an empty ControlPoint root. The path attribute records
                // the target path, and ReadLanteRiaCPFile does not read it back.
                doc.LoadXml("<ControlPoint> </ControlPoint>");
                XmlAttribute Attr = doc.CreateAttribute("path");
                Attr.Value = CPFilePath;
                doc.DocumentElement.Attributes.Append(Attr);
                Attr = doc.CreateAttribute("version");
                // The "0.0##" format keeps at least one decimal and up to three, so 1 becomes
                // "1.0" and 1.25 becomes "1.25". The reader loads points only when the version is
                // "1.0".
                Attr.Value = Ver.ToString("0.0##");
                doc.DocumentElement.Attributes.Append(Attr);

                // The loop runs from the last point to the first and appends each one. Point
                // elements therefore appear in reverse list order, and a later read returns them
                // reversed.
                for (int i = ControlPoints.Count - 1; i >= 0; i--)
                {
                    if (ControlPoints[i].IsSelected)
                    {
                        XmlElement Node = doc.CreateElement("Point");
                        Attr = doc.CreateAttribute("PointName");
                        Attr.Value = ControlPoints[i].PointName;
                        Node.Attributes.Append(Attr);
                        Attr = doc.CreateAttribute("IsWGS84Controled");
                        Attr.Value = ControlPoints[i].IsWGS84Controled.ToString();
                        Node.Attributes.Append(Attr);
                        Attr = doc.CreateAttribute("WGS84CoordType");
                        // Any WgsCoordType other than 0 is written as "Geodetic", together with
                        // the geodetic coordinates below.
                        if (ControlPoints[i].WgsCoordType == 0)
                        {
                            Attr.Value = "Spatial";
                        }
                        else
                        {
                            Attr.Value = "Geodetic";
                        }
                        Node.Attributes.Append(Attr);
                        Attr = doc.CreateAttribute("WGS84ControlItems");
                        // The booleans are joined with single spaces to match the reader's Split
                        // on ' '.
                        Attr.Value = ControlPoints[i].WGS84ControlItems[0].ToString() + " " + ControlPoints[i].WGS84ControlItems[1] + " " + ControlPoints[i].WGS84ControlItems[2].ToString();
                        Node.Attributes.Append(Attr);

                        if (ControlPoints[i].WgsCoordType == 0)
                        {
                            Attr = doc.CreateAttribute("XorB");
                            // "#.0000" keeps four decimals and drops a zero integer part, so 0 is
                            // written as ".0000", which double.Parse reads back as 0.
                            Attr.Value = ControlPoints[i].WGS84SpaPos.x.ToString("#.0000");
                            Node.Attributes.Append(Attr);
                            Attr = doc.CreateAttribute("YorL");
                            Attr.Value = ControlPoints[i].WGS84SpaPos.y.ToString("#.0000");
                            Node.Attributes.Append(Attr);
                            Attr = doc.CreateAttribute("ZorH");
                            Attr.Value = ControlPoints[i].WGS84SpaPos.z.ToString("#.0000");
                            Node.Attributes.Append(Attr);
                        }
                        else
                        {
                            Attr = doc.CreateAttribute("XorB");
                            // Latitude and longitude get fifteen decimals, and height gets four.
                            Attr.Value = ControlPoints[i].WGS84GeoPos.b.ToString("#.000000000000000");
                            Node.Attributes.Append(Attr);
                            Attr = doc.CreateAttribute("YorL");
                            Attr.Value = ControlPoints[i].WGS84GeoPos.l.ToString("#.000000000000000");
                            Node.Attributes.Append(Attr);
                            Attr = doc.CreateAttribute("ZorH");
                            Attr.Value = ControlPoints[i].WGS84GeoPos.h.ToString("#.0000");
                            Node.Attributes.Append(Attr);
                        }

                        Attr = doc.CreateAttribute("XorBStd");
                        Attr.Value = ControlPoints[i].WGS84ControlStd[0].ToString("#.0000");
                        Node.Attributes.Append(Attr);
                        Attr = doc.CreateAttribute("YorLStd");
                        Attr.Value = ControlPoints[i].WGS84ControlStd[1].ToString("#.0000");
                        Node.Attributes.Append(Attr);
                        Attr = doc.CreateAttribute("ZorHStd");
                        Attr.Value = ControlPoints[i].WGS84ControlStd[2].ToString("#.0000");
                        Node.Attributes.Append(Attr);

                        Attr = doc.CreateAttribute("IsLocalControled");
                        Attr.Value = ControlPoints[i].IsLocalControled.ToString();
                        Node.Attributes.Append(Attr);
                        Attr = doc.CreateAttribute("LocalCpType");
                        // Every nonzero LocalCPType is written as "Region".
                        if (ControlPoints[i].LocalCPType == 0)
                        {
                            Attr.Value = "Country";
                        }
                        else
                        {
                            Attr.Value = "Region";
                        }
                        Node.Attributes.Append(Attr);
                        Attr = doc.CreateAttribute("LocalControlItems");
                        Attr.Value = ControlPoints[i].LocalControlItems[0].ToString() + " " + ControlPoints[i].LocalControlItems[1] + " " + ControlPoints[i].LocalControlItems[2].ToString();
                        Node.Attributes.Append(Attr);
                        Attr = doc.CreateAttribute("n");
                        // The local n, e and u values and all six standard deviations use the same
                        // four-decimal "#.0000" format.
                        Attr.Value = ControlPoints[i].LocalPos.n.ToString("#.0000");
                        Node.Attributes.Append(Attr);
                        Attr = doc.CreateAttribute("e");
                        Attr.Value = ControlPoints[i].LocalPos.e.ToString("#.0000");
                        Node.Attributes.Append(Attr);
                        Attr = doc.CreateAttribute("u");
                        Attr.Value = ControlPoints[i].LocalPos.u.ToString("#.0000");
                        Node.Attributes.Append(Attr);

                        Attr = doc.CreateAttribute("nStd");
                        Attr.Value = ControlPoints[i].LocalControlStd[0].ToString("#.0000");
                        Node.Attributes.Append(Attr);
                        Attr = doc.CreateAttribute("eStd");
                        Attr.Value = ControlPoints[i].LocalControlStd[1].ToString("#.0000");
                        Node.Attributes.Append(Attr);
                        Attr = doc.CreateAttribute("uStd");
                        Attr.Value = ControlPoints[i].LocalControlStd[2].ToString("#.0000");
                        Node.Attributes.Append(Attr);

                        Attr = doc.CreateAttribute("Comment");
                        Attr.Value = ControlPoints[i].Comment;
                        Node.Attributes.Append(Attr);

                        doc.DocumentElement.AppendChild(Node);
                    }
                }
                // Save writes the built document to CPFilePath and replaces any file already
                // there.
                doc.Save(CPFilePath);
            }
            catch (Exception)
            {
                // Any exception while building or saving the document returns false.
                return false;
            } return true;
        }

        #endregion

        #region 输出USA格式

        /// <summary>
        /// 输出USA格式已知点数据文件
        /// </summary>
        /// <param name="CPFilePath">控制点文件路径</param>
        /// <param name="ControlPoints">已知点列表</param>
        /// <param name="filetype">文件类型，1为WGS84坐标类型，2为NEU类型，3为ENU类型</param>
        /// <param name="Ver">文件格式版本号</param>
        private static bool OutputUSACPFile(string CPFilePath, List<ControlPoint> ControlPoints, int filetype,double Ver)
        {
            try
            {
                StreamWriter sw = null;
                // The extension is compared case-sensitively and picks the encoding: .csv uses the
                // system default code page and .txt uses UTF-16. Any other extension, including
                // ".CSV", opens no writer and returns false.
                if (Path.GetExtension(CPFilePath) == ".csv")
                {
                    // The false argument overwrites rather than appends.
                    sw = new StreamWriter(CPFilePath, false, System.Text.Encoding.Default);
                }
                else if (Path.GetExtension(CPFilePath) == ".txt")
                {
                    sw = new StreamWriter(CPFilePath, false, System.Text.Encoding.Unicode);
                }
                else
                {
                    return false;
                }

                // Unlike the XML writer, this loop keeps list order.
                for (int i = 0; i < ControlPoints.Count; i++)
                {
                    if (ControlPoints[i].IsSelected)
                    {
                        string CPInf = "";
                        CPInf = ControlPoints[i].PointName + ",";
                        if (filetype == 1)
                        {
                            GeoPosition geopos = ControlPoints[i].WGS84GeoPos;
                            // Both angles go through Coord.Radian2DMS with 7 as the first
                            // argument, the same value that ReadUSACPFile passes to DMSParser.
                            string StrLat = Coord.Radian2DMS(7, geopos.b, false, true);
                            string StrLon = Coord.Radian2DMS(7, geopos.l, false, false);
                            // '°' becomes 'd', and each angle is wrapped in double quotes followed
                            // by the field comma. The reader undoes both steps.
                            StrLat = "\"" + StrLat.Replace("°", "d") + "\",";
                            StrLon = "\"" + StrLon.Replace("°", "d") + "\",";

                            // "0.000" keeps a leading zero and three decimals, so a height of 0.5
                            // is written as "0.500".
                            CPInf = CPInf + StrLat + StrLon + geopos.h.ToString("0.000") + ",";
                        }
                        else if (filetype == 2)
                        {
                            PlanePosition planepos = ControlPoints[i].LocalPos;
                            // "##0.000" likewise keeps at least one integer digit, so 0.25 is
                            // written as "0.250".
                            CPInf = CPInf + planepos.n.ToString("##0.000") + "," + planepos.e.ToString("##0.000") + "," + planepos.u.ToString("0.000") + ",";
                        }
                        else if (filetype == 3)
                        {
                            PlanePosition planepos = ControlPoints[i].LocalPos;
                            // ENU writes east before north, matching the field order the reader
                            // expects for type 3.
                            CPInf = CPInf + planepos.e.ToString("##0.000") + "," + planepos.n.ToString("##0.000") + "," + planepos.u.ToString("0.000") + ",";
                        }
                        // With the comment appended, each line has the name, three values and the
                        // comment: the five fields the reader needs.
                        CPInf = CPInf + ControlPoints[i].Comment;
                        sw.WriteLine(CPInf);
                    }
                }
                // Closing the writer flushes the buffered lines to the file.
                sw.Close();
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        #endregion
    }
}
