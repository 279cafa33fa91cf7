/*
 * Loads datum and projection parameters into QUADATIADatumPar objects and reads the lookup lists
 * used alongside them. ReadDatumPar parses a datum text file through the object's own DataTextOut.
 * It then resolves each referenced grid file under GeoPath and loads its header with ZHDBINHead.
 * The Get*Head methods load a single grid header on demand. ReadDC2Datum builds parameters from a
 * fixed-width, tag-prefixed record file and matches the ellipsoid against a caller-supplied table;
 * ReadEllipses and ReadCountry read comma-separated lists whose name column depends on whether the
 * UI culture is Chinese.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Globalization;
using System.Text;
using System.Collections.Generic;

namespace QUADATIA.CoordLib
{
    public static class DatumReader
    {
        /// <summary>
        /// Converts with the current culture's number format, and returns 0 on any failure,
        /// including null, so an unparsable ellipsoid axis or flattening becomes 0 rather than an
        /// exception.
        /// </summary>
        private static double ParseDouble(string a) {
            try {
                return System.Convert.ToDouble(a);
            } catch {
                return 0;
            }
        }

        /// <summary>
        /// Returns null and sets succeed to false if parsing fails or any grid header read throws.
        /// On success every enabled grid has its header loaded and its FilePath set to GeoPath, a
        /// backslash and the stored file name.
        /// </summary>
        public static QUADATIADatumPar ReadDatumPar(string szFile, ref bool succeed, string GeoPath)
        {
            StreamReader reader = null;
            try
            {
                QUADATIADatumPar datumPar = new QUADATIADatumPar();
                StreamWriter sw = null;
                reader = new StreamReader(szFile);
                // DataTextOut is given a null writer and false, so it is used here only to fill
                // datumPar from the reader; -1 signals a parse failure.
                int nRet = datumPar.DataTextOut(sw, reader, false);
                if (nRet == -1) { succeed = false; reader.Close(); return null; }

                reader.Close();

                string szExtend = "";
                string filePath = "";

                // A primary plane grid is loaded only for PaneModel 3 and a name longer than 3
                // characters, so the last three characters can be read as the format extension.
                if (datumPar.PaneModel == 3 && datumPar.XYGridFile.Length > 3)
                {
                    // The extension picks the header format: ZGD 1, XYG 2, HGT 3, IMG 4,
                    // case-insensitive. Any other extension leaves nType at 0. For example
                    // "china.xyg" becomes "XYG" and type 2.
                    szExtend = datumPar.XYGridFile.Substring(datumPar.XYGridFile.Length - 3, 3);
                    szExtend = szExtend.ToUpper();
                    int nType = 0;
                    switch (szExtend)
                    {
                        case "ZGD": { nType = 1; break; }
                        case "XYG": { nType = 2; break; }
                        case "HGT": { nType = 3; break; }
                        case "IMG": { nType = 4; break; }
                    }

                    filePath = GeoPath + "\\" + datumPar.XYGridFile;
                    ZHDBINHead.ReadXYGridFileHead(filePath, nType, ref datumPar.pXYGrid);

                    datumPar.pXYGrid.FilePath = filePath;

                }
                //副参数
                if (datumPar.XYGridFile2 != "" && datumPar.IsEnable2ndXYGrid != 0 && datumPar.XYGridFile2.Length > 3)
                {
                    szExtend = datumPar.XYGridFile2.Substring(datumPar.XYGridFile2.Length - 3, 3);
                    szExtend = szExtend.ToUpper();
                    int nType = 0;
                    switch (szExtend)
                    {
                        case "ZGD": { nType = 1; break; }
                        case "XYG": { nType = 2; break; }
                        case "HGT": { nType = 3; break; }
                        case "IMG": { nType = 4; break; }
                    }

                    filePath = GeoPath + "\\" + datumPar.XYGridFile2;
                    ZHDBINHead.ReadXYGridFileHead(filePath, nType, ref datumPar.pXYGrid2);

                    datumPar.pXYGrid2.FilePath = filePath;

                }

                // The height grid is loaded only when HeightModel is 3, using the same
                // extension-to-type mapping as the plane grids.
                if (datumPar.HeightModel == 3 && datumPar.HGridFile.Length > 3)
                {
                    if (datumPar.HGridFile.Length != 0)
                    {
                        szExtend = datumPar.HGridFile.Substring(datumPar.HGridFile.Length - 3, 3);
                        szExtend = szExtend.ToUpper();
                        int nType = 0;
                        switch (szExtend)
                        {
                            case "ZGD": { nType = 1; break; }
                            case "XYG": { nType = 2; break; }
                            case "HGT": { nType = 3; break; }
                            case "IMG": { nType = 4; break; }
                        }

                        filePath = GeoPath + "\\" + datumPar.HGridFile;
                        ZHDBINHead.ReadHGridFileHead(filePath, nType, ref datumPar.pHFixGrid);
                        datumPar.pHFixGrid.FilePath = filePath;
                    }
                }
                //梯度格网
                if (datumPar.BGridFile != "" && datumPar.IsEnableBGrid != 0 && datumPar.BGridFile.Length > 3)
                {
                    int nType = 4;
                    filePath = GeoPath + "\\" + datumPar.BGridFile;
                    ZHDBINHead.ReadHGridFileHead(filePath, nType, ref datumPar.pBFixGrid);
                    datumPar.pBFixGrid.FilePath = filePath;
                }
                if (datumPar.LGridFile != "" && datumPar.IsEnableLGrid != 0 && datumPar.LGridFile.Length > 3)
                {
                    int nType = 4;//图片
                    filePath = GeoPath + "\\" + datumPar.LGridFile;
                    ZHDBINHead.ReadHGridFileHead(filePath, nType, ref datumPar.pLFixGrid);
                    datumPar.pLFixGrid.FilePath = filePath;
                }
                succeed = true;
                return datumPar;
            }
            catch (Exception)
            {
                succeed = false;
                if (reader != null)
                    reader.Close();
                return null;
            }
        }
        /// <summary>
        /// Builds the path as ProjPath, a backslash, DatumName and ".zdtm". If ProjPath is not an
        /// existing directory, succeed is false and a fresh, unfilled QUADATIADatumPar is returned
        /// instead of null.
        /// </summary>
        public static QUADATIADatumPar ReadProjectDatumPar(string GeoPath, string ProjPath, string DatumName, ref bool succeed)
        {
            QUADATIADatumPar datumPar = new QUADATIADatumPar();
            string datumFile = ProjPath + "\\" + DatumName + ".zdtm";
            succeed = false;

            if (!succeed)
            {
                if (System.IO.Directory.Exists(ProjPath))
                {
                    // On a failed read this replaces datumPar with null, so callers must check
                    // succeed before using the result.
                    datumPar = DatumReader.ReadDatumPar(datumFile, ref succeed, GeoPath);
                }
                else
                    succeed = false;
            }
            return datumPar;
        }
        /// <summary>
        /// Reloads only the primary plane grid header into pXYGrid. Names that are empty or shorter
        /// than 3 characters are skipped silently, and unlike ReadDatumPar the grid's FilePath is
        /// not updated.
        /// </summary>
        public static void GetXYGridHead(string GeoPath, ref QUADATIADatumPar datumPar)
        {
            if (datumPar.XYGridFile == "" || datumPar.XYGridFile.Length<3)
                return;
            string datumfile = GeoPath + "\\" + datumPar.XYGridFile;
            string szExtend = datumPar.XYGridFile.Substring(datumPar.XYGridFile.Length - 3, 3);
            szExtend = szExtend.ToUpper();
            int nType = 0;
            switch (szExtend)
            {
                case "ZGD": { nType = 1; break; }
                case "XYG": { nType = 2; break; }
                case "HGT": { nType = 3; break; }
                case "IMG": { nType = 4; break; }
            }
            ZHDBINHead.ReadXYGridFileHead(datumfile, nType, ref datumPar.pXYGrid);
        }
        /// <summary>
        /// Same as GetXYGridHead but for the secondary grid file and pXYGrid2; the enable flag is
        /// not consulted here.
        /// </summary>
        public static void GetXYGrid2Head(string GeoPath, ref QUADATIADatumPar datumPar)
        {
            if (datumPar.XYGridFile2 == "" || datumPar.XYGridFile2.Length < 3)
                return;
            string datumfile = GeoPath + "\\" + datumPar.XYGridFile2;
            string szExtend = datumPar.XYGridFile2.Substring(datumPar.XYGridFile2.Length - 3, 3);
            szExtend = szExtend.ToUpper();
            int nType = 0;
            switch (szExtend)
            {
                case "ZGD": { nType = 1; break; }
                case "XYG": { nType = 2; break; }
                case "HGT": { nType = 3; break; }
                case "IMG": { nType = 4; break; }
            }
            ZHDBINHead.ReadXYGridFileHead(datumfile, nType, ref datumPar.pXYGrid2);
        }

        /// <summary>
        /// Returns false for an empty name, otherwise the result of the header reader. A name of
        /// one or two characters makes Substring throw, and that exception reaches the caller.
        /// </summary>
        public static bool GetHGridHead(string GeoPath, ref QUADATIADatumPar datumPar)
        {
            if (datumPar.HGridFile == "")
                return false;
            else
            {
                string datumfile = GeoPath + "\\" + datumPar.HGridFile;
                string szExtend = datumPar.HGridFile.Substring(datumPar.HGridFile.Length - 3, 3);
                szExtend = szExtend.ToUpper();
                int nType = 0;
                switch (szExtend)
                {
                    case "ZGD": { nType = 1; break; }
                    case "XYG": { nType = 2; break; }
                    case "HGT": { nType = 3; break; }
                    case "IMG": { nType = 4; break; }
                }
                bool bFlag = ZHDBINHead.ReadHGridFileHead(datumfile, nType, ref datumPar.pHFixGrid);
                return bFlag;
            }
        }

        /// <summary>
        /// Reads a file of fixed-width records. The first four characters of each line name the
        /// record type and numeric fields sit at fixed offsets, mostly 16 characters wide. Parse
        /// errors and lines shorter than four characters throw out of this method, and unknown tags
        /// are ignored.
        /// </summary>
        public static QUADATIADatumPar ReadDC2Datum(string filePath,QUADATIATempPar tempPar)
        {
            System.IO.StreamReader fs = new StreamReader(filePath, System.Text.Encoding.Default);
            QUADATIADatumPar datumPar = new QUADATIADatumPar();

            while (!fs.EndOfStream)
            {
                string szLine = fs.ReadLine();
                // A line shorter than 4 characters makes this Substring throw.
                string szHead = szLine.Substring(0, 4);
                switch (szHead)
                {
                    case "ProC":
                        {
                            // The projection code is taken from the single character at offset 4.
                            int nProjCode = int.Parse(szLine.Substring(4, 1));
                            bool bValidProj = nProjCode == 3 || nProjCode == 4 || nProjCode == 5
                                || nProjCode == 6 || nProjCode == 10 || nProjCode == 19;
                            if (!bValidProj)
                            {
                                // For a code outside the accepted set, a message box is shown and
                                // the record is skipped, so no projection parameters are set from
                                // it.
                                MessageBox.Show("投影方式不正确，不是标准等角正、斜切圆锥投影");
                                break;
                            }

                            // Latitude and longitude fields are given in degrees and converted to
                            // radians, e.g. 120 becomes about 2.0944.
                            double db1 = double.Parse(szLine.Substring(5, 16)) * Math.PI / 180;
                            double db2 = double.Parse(szLine.Substring(21, 16)) * Math.PI / 180;
                            double  d3 = double.Parse(szLine.Substring(37, 16));
                            double  d4 = double.Parse(szLine.Substring(53, 16));
                            double  d5 = double.Parse(szLine.Substring(69, 16));
                            double  d6 = double.Parse(szLine.Substring(85, 16));
                            double  d7 = double.Parse(szLine.Substring(101, 16));
                            double db2_1 = double.Parse(szLine.Substring(117, 16)) * Math.PI / 180;
                            double db2_2 = double.Parse(szLine.Substring(133, 16)) * Math.PI / 180;
                            // The file's projection codes map to different ProjModel values: 3 to
                            // 4, 4 to 3, 5 to 6, 6 to 7, 10 to 8, 19 to 11.
                            switch (nProjCode)
                            {
                                case 3: { datumPar.ProjModel = 4; break; }
                                case 4: { datumPar.ProjModel = 3; break; }
                                case 5: { datumPar.ProjModel = 6; break; }
                                case 6: { datumPar.ProjModel = 7; break; }
                                case 10: { datumPar.ProjModel = 8; break; }
                                case 19: { datumPar.ProjModel = 11; break; }
                                case 7:
                                case 8:
                                case 9:
                                default: { break; }

                            }

                            // The field at offset 69 becomes the false easting and the one at 53
                            // the false northing. The single latitude at offset 5 is used for both
                            // Bc and Bo.
                            datumPar.PPs.EF = d5;
                            datumPar.PPs.NF = d4;
                            datumPar.PPs.B1 = db2_1;
                            datumPar.PPs.B2 = db2_2;
                            datumPar.PPs.Ko = d7;
                            datumPar.PPs.PH = d6;
                            datumPar.PPs.Bc = db1;
                            datumPar.PPs.Bo = db1;
                            datumPar.PPs.Lo = db2;
                            break;
                        }

                    case "ProS":
                        {
                            break;
                        }

                    case "ProA":
                        {
                            // Semi-major axis and flattening are compared for exact equality
                            // against each ellipsoid in tempPar, and the first match wins.
                            double da = double.Parse(szLine.Substring(4, 16));
                            double db = double.Parse(szLine.Substring(20, 16));

                            int nTip;
                            nTip = -1;
                            for (int i = 0; i < tempPar.pEllipser.Length; i++)
                            {
                                if (tempPar.pEllipser[i].A == da && tempPar.pEllipser[i].F - db == 0)
                                {
                                    nTip = i;
                                    break;
                                }
                            }
                            if (nTip == -1)
                            {
                                // With no exact match the loop moves on to the next line and
                                // LocalEllips keeps its previous value.
                                continue;
                            }

                            datumPar.LocalEllips = nTip;
                            break;
                        }

                    case "TECC":
                        {
                            // Type 1 selects ConvertModel 0 and type 2 selects ConvertModel 1.
                            // Other types leave ConvertModel unchanged, but the seven parameters
                            // are still stored.
                            int nType = int.Parse(szLine.Substring(4, 1));
                            if (nType == 1) { datumPar.ConvertModel = 0; }
                            else if (nType == 2) { datumPar.ConvertModel = 1; }
                            // Rotations are scaled by 3600, so a value of 0.001 becomes 3.6.
                            double dw1 = double.Parse(szLine.Substring(37, 16)) * 3600;
                            double dw2 = double.Parse(szLine.Substring(53, 16)) * 3600;
                            double dw3 = double.Parse(szLine.Substring(69, 16)) * 3600;
                            double d1 = double.Parse(szLine.Substring(85, 16));
                            double d2 = double.Parse(szLine.Substring(101, 16));
                            double d3 = double.Parse(szLine.Substring(117, 16));
                            // The scale is stored as parts per million offset from 1, e.g.
                            // 1.000002 gives (1.000002 - 1) * 1000000 = 2.
                            double d4 = (double.Parse(szLine.Substring(133, 16)) - 1) * 1000000;
                            datumPar.SPs.DX = d1;
                            datumPar.SPs.DY = d2;
                            datumPar.SPs.DZ = d3;
                            datumPar.SPs.sWX = dw1;
                            datumPar.SPs.sWY = dw2;
                            datumPar.SPs.sWZ = dw3;
                            datumPar.SPs.K = d4;
                            break;
                        }
                    case "TFXY":
                        {
                            double d1 = double.Parse(szLine.Substring(4, 16));
                            double d2 = double.Parse(szLine.Substring(20, 16));
                            double dx = double.Parse(szLine.Substring(36, 16));
                            double dy = double.Parse(szLine.Substring(52, 16));
                            // Rotation is converted from degrees to radians; the first two fields
                            // are the origin X0 and Y0. Reading this record switches PaneModel to
                            // 2.
                            double da = double.Parse(szLine.Substring(68, 16)) * Math.PI / 180;
                            double dK = double.Parse(szLine.Substring(84, 16));


                            datumPar.PaneModel = 2;
                            datumPar.TFPs.DX = dx;
                            datumPar.TFPs.DY = dy;
                            datumPar.TFPs.K = dK;
                            datumPar.TFPs.T = da;
                            datumPar.TFPs.X0 = d1;
                            datumPar.TFPs.Y0 = d2;
                            break;
                        }
                    case "TVGD":
                        {
                            int nType = int.Parse(szLine.Substring(4, 1));
                            //大地高单点
                            if (nType == 1)
                            {
                                // The first field is stored as N0 and the second as E0. Both
                                // gradients are scaled by 1000000, so 0.000003 becomes 3. Reading
                                // this record switches HeightModel to 2.
                                double d1 = double.Parse(szLine.Substring(5, 16));
                                double d2 = double.Parse(szLine.Substring(21, 16));
                                double dh = double.Parse(szLine.Substring(37, 16));
                                double dx = double.Parse(szLine.Substring(53, 16)) * 1000000;
                                double dy = double.Parse(szLine.Substring(69, 16)) * 1000000;

                                datumPar.HeightModel = 2;
                                datumPar.THPs.E0 = d2;
                                datumPar.THPs.N0 = d1;
                                datumPar.THPs.H0 = dh;
                                datumPar.THPs.Kb = dx;
                                datumPar.THPs.Kl = dy;
                            }
                            break;
                        }

                }
            }
            fs.Close();
            return datumPar;
        }

        /// <summary>
        /// Returns null if the file cannot be opened or any line fails to split as expected,
        /// because the whole read is inside one try block.
        /// </summary>
        public static QUADATIAEllipser[] ReadEllipses(string szEllipseFile)
        {
            try
            {
                List<QUADATIAEllipser> ellipsers = new List<QUADATIAEllipser>();

                // Compares the first two letters of the UI culture name to choose which column
                // supplies the ellipsoid name.
                bool isChinese = (System.Globalization.CultureInfo.CurrentUICulture.Name.Substring(0, 2) == "zh");//有可能是中文版
                Encoding encoding = Encoding.ASCII;
                try
                {
                    // Code page 936 is tried first, and if it is unavailable on this system the
                    // file is read as ASCII.
                    encoding = Encoding.GetEncoding(936);// GB2312，没怎么测试出来头部乱码
                }
                catch
                {
                    encoding = Encoding.ASCII;
                }
                using (StreamReader pFile = new StreamReader(szEllipseFile,encoding))
                {
                    // The first line is read and discarded as a header.
                    string szText = pFile.ReadLine();
                    while ((szText = pFile.ReadLine()) != null)
                    {
                        string[] strs=new string[5];
                        int nLen = szText.Length;
                        int index = 1;
                        int nTip = 0;
                        int begin = 0;
                        // A field is stored only when a comma or carriage return follows it, and
                        // at most five fields are kept. Scanning starts at index 1, so the first
                        // character is never taken as a separator. In "a,b,c,d," the fields are a,
                        // b, c and d.
                        for (; index < nLen; index++)
                        {
                            if (szText[index] == ',' || szText[index] == '\r')
                            {
                                if (nTip >= strs.Length)
                                    break;
                                strs[nTip++] = szText.Substring(begin, index - begin);
                                begin = index + 1;
                            }
                        }

                        QUADATIAEllipser ellipser = new QUADATIAEllipser();

                        // Column 0 holds the name for a Chinese UI and column 1 for others. Column
                        // 2 is the semi-major axis and column 3 the flattening.
                        if (isChinese) ellipser.Name = strs[0].Trim();
                        else
                            ellipser.Name = strs[1].Trim();
                        ellipser.A = ParseDouble(strs[2]);
                        ellipser.F = ParseDouble(strs[3]);
                        ellipsers.Add(ellipser);
                    }
                }
                // The result array holds new objects with Name, A and F copied from the parsed
                // list, in file order.
                QUADATIAEllipser[] pEllipsers = new QUADATIAEllipser[ellipsers.Count];
                pEllipsers = new QUADATIAEllipser[ellipsers.Count];
                for (int i = 0; i < pEllipsers.Length; i++)
                {
                    pEllipsers[i] = new QUADATIAEllipser();
                    pEllipsers[i].Name = ellipsers[i].Name;
                    pEllipsers[i].A = ellipsers[i].A;
                    pEllipsers[i].F = ellipsers[i].F;
                }
                return pEllipsers;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Each line is split at its first comma. The text before it is the non-Chinese name and
        /// the text after it is the Chinese name. There is no header line, and null is returned if
        /// anything throws.
        /// </summary>
        public static string[] ReadCountry(string szCountryFile)
        {
            try
            {
                List<string> countries = new List<string>();

                bool isChinese = (System.Globalization.CultureInfo.CurrentUICulture.Name.Substring(0, 2) == "zh");//有可能是中文版
                Encoding encoding = Encoding.ASCII;
                try
                {
                    encoding = Encoding.GetEncoding(936);// GB2312，没怎么测试出来头部乱码
                }
                catch
                {
                    encoding = Encoding.ASCII;
                }
                using (StreamReader pFile = new StreamReader(szCountryFile, encoding))
                {
                    string szText;
                    while ((szText = pFile.ReadLine()) != null)
                    {
                        string[] strs = new string[2];
                        int nLen = szText.Length;
                        // A line without a comma gives -1 here; the Substring then throws and the
                        // whole method returns null.
                        int index = szText.IndexOf(',');
                        strs[0] = szText.Substring(0, index).Trim();
                        strs[1] = szText.Substring(index + 1, nLen - index - 1).Trim() ;

                        if (isChinese)
                        {
                            countries.Add(strs[1]);
                        }
                        else
                        {
                            countries.Add(strs[0]);
                        }
                    }
                }
                string[] newContries = new string[countries.Count];
                for (int i = 0; i < newContries.Length; i++)
                {
                    newContries[i] = countries[i];
                }
                return newContries;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
