/*
 * Loads coordinate-system setup data from text files into QUADATIADatumPar objects,
 * QUADATIAEllipser arrays and string arrays. ReadProjectDatumPar builds the .dam path and calls
 * ReadDatumPar. ReadDatumPar fills the parameter object through DataTextOut. Then, for each grid
 * the parameters enable, it maps the file's three-letter extension to a type code and reads that
 * grid's header from GeoPath into the matching grid field. GetXYGridHead, GetXYGrid2Head and
 * GetHGridHead repeat one such header read for an object that is already loaded. ReadDC2Datum
 * builds parameters from fixed-width tagged records instead, matching ellipsoids against a list
 * such as ReadEllipses returns; ReadEllipses and ReadCountry choose a Chinese or other-language
 * column by the UI culture.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using QUADATIA.CoordLib;
using System.Windows.Forms;

namespace QUADATIA.CoordSetCE
{
    public static class DatumReader
    {

         static double MyDoubleParse(string txt)
        {
            try
            {
                return Convert.ToDouble(txt);
            }
            catch
            {
                return 0;
            }

        }

        /// <summary>
        /// 读取数据配置文件
        /// </summary>
        /// <param name="szFile">配置文件路径</param>
        /// <returns>数据配置参数</returns>
        public static QUADATIADatumPar ReadDatumPar(string szFile, ref bool succeed, string GeoPath)
        {
            // succeed is set true only after every enabled grid header has been read. Any
            // exception along the way sets it false and returns null, so callers must check both
            // the flag and the returned reference.
            StreamReader strRead = null;
            try
            {
                QUADATIADatumPar datumPar = new QUADATIADatumPar();

                //读取配置文件
                StreamWriter strWrite = null;
                // The model numbers, grid names and enable flags tested below are whatever
                // datumPar holds after DataTextOut is handed this reader, a null writer and false.
                strRead = new StreamReader(szFile);
                datumPar.DataTextOut(strWrite, strRead, false);
                // Closed here on the normal path; the catch closes it again only if an exception
                // occurs, and closing a StreamReader twice does nothing further.
                strRead.Close();

                //读取格网文件头
                if (datumPar.PaneModel == 3 && datumPar.XYGridFile.Length > 3)
                {
                    // Only PaneModel 3 reads an XY grid, and the Length > 3 test keeps the
                    // three-character Substring in range. The last three letters, upper-cased,
                    // pick the type code: "China.grd" gives "GRD" and type 4, while an unlisted
                    // extension leaves type 0.
                    string file_ex;
                    int file_type = 0;
                    file_ex = datumPar.XYGridFile.Substring(datumPar.XYGridFile.Length - 3, 3);
                    file_ex = file_ex.ToUpper();
                    switch (file_ex)
                    {
                        case "ZGF":
                            file_type = 1;
                            break;
                        case "GGF":
                            file_type = 2;
                            break;
                        case "BIN":
                            file_type = 3;
                            break;
                        case "GRD":
                            file_type = 4;
                            break;
                        default:
                            break;
                    }
                    // Grid names are relative to GeoPath; the combined path is stored in the
                    // grid's FilePath after its header has been read.
                    string filepath = System.IO.Path.Combine(GeoPath, datumPar.XYGridFile);
                    ZHDBINHead.ReadXYGridFileHead(filepath, file_type, ref datumPar.pXYGrid);
                    datumPar.pXYGrid.FilePath = filepath;
                }

                // The second XY grid is read regardless of PaneModel, but only when it is named
                // and IsEnable2ndXYGrid is nonzero. Its header goes to pXYGrid2, separate from
                // pXYGrid, using the same extension-to-type mapping.
                if (datumPar.XYGridFile2 != "")
                {
                    if (datumPar.IsEnable2ndXYGrid != 0 && datumPar.XYGridFile2.Length > 3)
                    {
                        string file_ex;
                        int file_type = 0;
                        file_ex = datumPar.XYGridFile2.Substring(datumPar.XYGridFile2.Length - 3, 3);
                        file_ex = file_ex.ToUpper();
                        switch (file_ex)
                        {
                            case "ZGF":
                                file_type = 1;
                                break;
                            case "GGF":
                                file_type = 2;
                                break;
                            case "BIN":
                                file_type = 3;
                                break;
                            case "GRD":
                                file_type = 4;
                                break;
                            default:
                                break;
                        }
                        string filepath = System.IO.Path.Combine(GeoPath, datumPar.XYGridFile2);
                        ZHDBINHead.ReadXYGridFileHead(filepath, file_type, ref datumPar.pXYGrid2);
                        datumPar.pXYGrid2.FilePath = filepath;
                    }
                }

                if (datumPar.HeightModel == 3 && datumPar.HGridFile.Length > 3)
                {
                    // The height grid header is read when HeightModel is 3 and the name is longer
                    // than three characters. ReadHGridFileHead fills pHFixGrid, and the type code
                    // comes from the extension as above.
                    if (datumPar.HGridFile.Length != 0)
                    {
                        string file_ex;
                        int file_type = 0;
                        file_ex = datumPar.HGridFile.Substring(datumPar.HGridFile.Length - 3, 3);
                        file_ex = file_ex.ToUpper();
                        switch (file_ex)
                        {
                            case "ZGF":
                                file_type = 1;
                                break;
                            case "GGF":
                                file_type = 2;
                                break;
                            case "BIN":
                                file_type = 3;
                                break;
                            case "GRD":
                                file_type = 4;
                                break;
                            default:
                                break;
                        }
                        string filepath = System.IO.Path.Combine(GeoPath, datumPar.HGridFile);
                        ZHDBINHead.ReadHGridFileHead(filepath, file_type, ref datumPar.pHFixGrid);
                        datumPar.pHFixGrid.FilePath = filepath;
                    }
                }

                if (datumPar.BGridFile != "")
                {
                    if (datumPar.IsEnableBGrid != 0 && datumPar.BGridFile.Length > 3)
                    {
                        // The B and L correction grids are always read as type 4, whatever their
                        // extension. Each needs both a non-empty name and its enable flag set
                        // nonzero.
                        int file_type = 0;

                        file_type = 4;

                        string filepath = System.IO.Path.Combine(GeoPath, datumPar.BGridFile);
                        ZHDBINHead.ReadHGridFileHead(filepath, file_type, ref datumPar.pBFixGrid);
                        datumPar.pBFixGrid.FilePath = filepath;
                    }
                }

                if (datumPar.LGridFile != "")
                {
                    if (datumPar.IsEnableLGrid != 0 && datumPar.LGridFile.Length > 3)
                    {
                        int file_type = 0;

                        file_type = 4;

                        string filepath = System.IO.Path.Combine(GeoPath, datumPar.LGridFile);
                        ZHDBINHead.ReadHGridFileHead(filepath, file_type, ref datumPar.pLFixGrid);
                        datumPar.pLFixGrid.FilePath = filepath;
                    }
                }
                succeed = true;
                return datumPar;
            }
            catch (Exception)
            {
                // Unlike the missing-folder case in ReadProjectDatumPar, which returns a default
                // object, a read failure here returns null.
                succeed = false;
                if (strRead != null)
                    strRead.Close();
                return null;
            }
        }

        /// <summary>
        /// 读取数据配置文件
        /// </summary>
        /// <param name="GeoPath">系统地球参数库路径</param>
        /// <param name="ProjPath">文件数据配置文件路径</param>
        /// <param name="DatumName">数据配置文件名</param>
        /// <returns>数据配置参数</returns>
        public static QUADATIADatumPar ReadProjectDatumPar(string GeoPath, string ProjPath, string DatumName,ref bool succeed)
        {
            QUADATIADatumPar datumPar = new QUADATIADatumPar();
            // The setup file is ProjPath\DatumName.dam. If the folder does not exist, a new
            // default QUADATIADatumPar is returned with succeed false, not null.
            string szFile = System.IO.Path.Combine(ProjPath, DatumName + ".dam");
            succeed = false;
            if (succeed == false)
            {
                if (Directory.Exists(ProjPath) == true)
                {
                    // When the folder exists, ReadDatumPar's result replaces the default object,
                    // so a failed read yields null with succeed false.
                    datumPar = ReadDatumPar(szFile,ref succeed, GeoPath);
                }
                else
                {
                    succeed = false;
                }
            }
            return datumPar;
        }

        /// <summary>
        /// 读取GRF格网文件
        /// </summary>
        /// <param name="GeoPath"></param>
        /// <param name="datumPar"></param>
        public static void GetXYGridHead(string GeoPath, ref QUADATIADatumPar datumPar)
        {
            // Returns without change for an empty name or one under three characters; a name of
            // exactly three characters is read as its own extension. PaneModel is not checked
            // here, and pXYGrid.FilePath is not updated.
            if (datumPar.XYGridFile == "" || datumPar.XYGridFile.Length < 3)
                return;

            string GRF_Path = System.IO.Path.Combine(GeoPath, datumPar.XYGridFile);

            string file_ex;
            int file_type = 0;

            file_ex = datumPar.XYGridFile.Substring(datumPar.XYGridFile.Length - 3, 3);
            file_ex = file_ex.ToUpper();
            switch (file_ex)
            {
                case "ZGF":
                    file_type = 1;
                    break;
                case "GGF":
                    file_type = 2;
                    break;
                case "BIN":
                    file_type = 3;
                    break;
                case "GRD":
                    file_type = 4;
                    break;
                default:
                    break;
            }
            // Overwrites pXYGrid in the caller's object through the ref parameter; the type code
            // follows the same mapping as ReadDatumPar.
            ZHDBINHead.ReadXYGridFileHead(GRF_Path, file_type, ref datumPar.pXYGrid);
        }

        /// <summary>
        /// 读取GRF格网文件
        /// </summary>
        /// <param name="GeoPath"></param>
        /// <param name="datumPar"></param>
        public static void GetXYGrid2Head(string GeoPath, ref QUADATIADatumPar datumPar)
        {
            // Mirrors GetXYGridHead for XYGridFile2 and pXYGrid2; IsEnable2ndXYGrid is not
            // consulted, and FilePath is not updated.
            if (datumPar.XYGridFile2 == "" || datumPar.XYGridFile2.Length < 3)
                return;

            string GRF_Path = System.IO.Path.Combine(GeoPath, datumPar.XYGridFile2);

            string file_ex;
            int file_type = 0;

            file_ex = datumPar.XYGridFile2.Substring(datumPar.XYGridFile2.Length - 3, 3);
            file_ex = file_ex.ToUpper();
            switch (file_ex)
            {
                case "ZGF":
                    file_type = 1;
                    break;
                case "GGF":
                    file_type = 2;
                    break;
                case "BIN":
                    file_type = 3;
                    break;
                case "GRD":
                    file_type = 4;
                    break;
                default:
                    break;
            }
            ZHDBINHead.ReadXYGridFileHead(GRF_Path, file_type, ref datumPar.pXYGrid2);
        }

        public static bool GetHGridHead(string GeoPath, ref QUADATIADatumPar datumPar)
        {
            // Returns false for an empty name, and otherwise returns ReadHGridFileHead's result.
            // HeightModel is not checked here, and pHFixGrid.FilePath is not updated.
            if (datumPar.HGridFile == "")
                return false;

            string HGF_Path = System.IO.Path.Combine(GeoPath, datumPar.HGridFile);

            string file_ex;
            int file_type = 0;


            file_ex = datumPar.HGridFile.Substring(datumPar.HGridFile.Length - 3, 3);
            file_ex = file_ex.ToUpper();
            switch (file_ex)
            {
                case "ZGF":
                    file_type = 1;
                    break;
                case "GGF":
                    file_type = 2;
                    break;
                case "BIN":
                    file_type = 3;
                    break;
                case "GRD":
                    file_type = 4;
                    break;
                default:
                    break;
            }
            return ZHDBINHead.ReadHGridFileHead(HGF_Path, file_type, ref datumPar.pHFixGrid);
        }

        /// <summary>
        /// 读取DC2格式数据配置文件
        /// </summary>
        /// <param name="filePath">路径</param>
        /// <param name="tempPar">工程文件参数</param>
        /// <returns></returns>
        public static QUADATIADatumPar ReadDC2Datum(string filePath, QUADATIATempPar tempPar)
        {
            // Starts from a default object, and each record overwrites only the fields it sets.
            // Absent records therefore leave defaults, and a repeated tag replaces the earlier
            // values.
            QUADATIADatumPar datumPar = new QUADATIADatumPar();
            // Read with Encoding.Default; the reader is closed only after the loop finishes, and
            // the filled object is returned.
            StreamReader sr = new StreamReader(filePath, Encoding.Default);
            while (!sr.EndOfStream)
            {
                string datumStr = sr.ReadLine();
                // The first four characters tag each line. After the tag, values sit in fixed
                // 16-character slices, with a one-digit mode code at index 4 where the record has
                // one.
                switch (datumStr.Substring(0, 4))
                {
                    case "64TM":
                        // The projection code is the single digit at index 4, and its nine values
                        // follow in slices starting at 5, 21, 37 and so on up to 133.
                        int projectNum = int.Parse(datumStr.Substring(4, 1));
                        if(projectNum==3||projectNum==4||projectNum==5||
                            projectNum==6||projectNum==10||projectNum==19)
                        {
                            // Values multiplied by PI/180 are stored as radians, so 120 becomes
                            // about 2.0944.
                            double L0 = double.Parse(datumStr.Substring(5, 16))*Math.PI/180;
                            double B0 = double.Parse(datumStr.Substring(21, 16))*Math.PI/180;
                            double EF = double.Parse(datumStr.Substring(37, 16));
                            double NF = double.Parse(datumStr.Substring(53, 16));
                            double PH = double.Parse(datumStr.Substring(69, 16));
                            double KO = double.Parse(datumStr.Substring(85, 16));
                            double Zone = double.Parse(datumStr.Substring(101, 16));
                            double Lo=double.Parse(datumStr.Substring(117,16))*Math.PI/180;
                            double Bc = double.Parse(datumStr.Substring(133, 16)) * Math.PI / 180;
                            // Translates the DC2 projection code to this program's ProjModel: 3 to
                            // 4, 4 to 3, 5 to 6, 6 to 7, 10 to 8, and 19 to 11.
                            switch (projectNum)
                            {
                                case 3:
                                    datumPar.ProjModel = 4;
                                    break;
                                case 4:
                                    datumPar.ProjModel = 3;
                                    break;
                                case 5:
                                    datumPar.ProjModel = 6;
                                    break;
                                case 6:
                                    datumPar.ProjModel = 7;
                                    break;
                                case 10:
                                    datumPar.ProjModel = 8;
                                    break;
                                case 19:
                                    datumPar.ProjModel = 11;
                                    break;
                                case 7:
                                    break;
                                case 8:
                                    break;
                                case 9:
                                    break;
                            }
                            datumPar.PPs.EF = PH;
                            datumPar.PPs.NF = NF;
                            datumPar.PPs.B1 = Lo;
                            datumPar.PPs.B2 = Bc;
                            datumPar.PPs.Ko = Zone;//中央子午线缩放系数 
                            datumPar.PPs.PH = KO;
                            datumPar.PPs.Bc = L0;
                            datumPar.PPs.Bo = L0;
                            datumPar.PPs.Lo = B0;
                            continue;
                        }
                        // Any other code shows a message, leaves the projection fields as they
                        // were, and reading continues with the next line.
                        MessageBox.Show("Not Supported Projection Method !");
                        continue;
                    // C8TM records are skipped without reading any fields.
                    case "C8TM":
                        continue;
                    case "65TM":
                        // a and f are read from the slices at 4 and 20 and compared exactly
                        // against each tempPar.pEllipser entry. The first equal entry's index
                        // becomes LocalEllips, and a miss shows both values and keeps the old
                        // LocalEllips.
                        double a = double.Parse(datumStr.Substring(4, 16));
                        double f = double.Parse(datumStr.Substring(20, 16));
                        int localEllips = -1;
                        for (int i = 0; i < tempPar.pEllipser.Length; i++)//获取椭球名称
                        {
                            if (tempPar.pEllipser[i].A == a &&tempPar.pEllipser[i].F - f == 0)
                            {
                                localEllips = i;
                                break;
                            }
                        }
                        if (localEllips == -1)
                        {
                            MessageBox.Show(Resource.Txt_DCEllipsoidNotFind + ":a=" + a.ToString() + " ; f=" + f.ToString() + "!");
                        }
                        else
                        {
                            datumPar.LocalEllips = localEllips;
                        }
                        continue;
                    case "49TM":
                        // Mode 1 sets ConvertModel to 0 and mode 2 sets it to 1. Any other mode
                        // keeps ConvertModel unchanged, but the seven parameters below are still
                        // stored.
                        int moveMode = int.Parse(datumStr.Substring(4, 1));
                        if (moveMode == 1)
                        {
                            datumPar.ConvertModel = 0;
                        }
                        else if (moveMode == 2)
                        {
                            datumPar.ConvertModel = 1;
                        }
                        // The three rotations are multiplied by 3600 before being stored in SPs;
                        // the shifts DX, DY and DZ are stored as read.
                        double sWX = double.Parse(datumStr.Substring(37, 16)) * 3600;
                        double sWY = double.Parse(datumStr.Substring(53, 16)) * 3600;
                        double sWZ = double.Parse(datumStr.Substring(69, 16)) * 3600;
                        double DX = double.Parse(datumStr.Substring(85, 16));
                        double DY = double.Parse(datumStr.Substring(101, 16));
                        double DZ = double.Parse(datumStr.Substring(117, 16));
                        // The scale is stored as (value - 1) * 1,000,000, so a file value of
                        // 1.000002 gives K = 2.
                        double K = (double.Parse(datumStr.Substring(133, 16)) - 1) * 1000000;
                        datumPar.SPs.DX = DX;
                        datumPar.SPs.DY = DY;
                        datumPar.SPs.DZ = DZ;
                        datumPar.SPs.sWX = sWX;
                        datumPar.SPs.sWY = sWY;
                        datumPar.SPs.sWZ = sWZ;
                        datumPar.SPs.K = K;
                        continue;
                    case "50TM":
                        // A 50TM record switches PaneModel to 2 and fills TFPs. The angle t goes
                        // from degrees to radians, and the origin, shifts and scale are stored as
                        // read.
                        double x0=double.Parse(datumStr.Substring(4,16));
                        double y0=double.Parse(datumStr.Substring(20,16));
                        double dx=double.Parse(datumStr.Substring(36,16));
                        double dy=double.Parse(datumStr.Substring(52,16));
                        double t=double.Parse(datumStr.Substring(68,16))*Math.PI/180;
                        double k=double.Parse(datumStr.Substring(84,16));
                        datumPar.PaneModel = 2;
                        datumPar.TFPs.DX = dx;
                        datumPar.TFPs.DY = dy;
                        datumPar.TFPs.K = k;
                        datumPar.TFPs.T = t;
                        datumPar.TFPs.X0 = x0;
                        datumPar.TFPs.Y0 = y0;
                        continue;
                    case "81TM":
                        // Only height mode 1 is used: HeightModel becomes 2 and THPs is filled,
                        // with both slope values multiplied by 1,000,000. Records with any other
                        // mode change nothing.
                        int H3Model = int.Parse(datumStr.Substring(4, 1));
                        if (H3Model == 1)
                        {
                            double N0 = double.Parse(datumStr.Substring(5, 16));
                            double E0 = double.Parse(datumStr.Substring(21, 16));
                            double H0 = double.Parse(datumStr.Substring(37, 16));
                            double Kl = double.Parse(datumStr.Substring(53, 16)) * 1000000;
                            double Kb = double.Parse(datumStr.Substring(69, 16)) * 1000000;
                            datumPar.HeightModel = 2;
                            datumPar.THPs.E0 = E0;
                            datumPar.THPs.N0 = N0;
                            datumPar.THPs.H0 = H0;
                            datumPar.THPs.Kb = Kl;
                            datumPar.THPs.Kl = Kb;
                        }
                        continue;
                    // Unknown tags are ignored.
                    default:
                        continue;
                }
            }
            sr.Close();
            return datumPar;
        }

        #region  读取椭球参数文件

        /// <summary>
        /// 读取椭球参数
        /// </summary>
        /// <returns>椭球列表</returns>
        public static QUADATIAEllipser[] ReadEllipses(string szEllipseFile)
        {
            // Any exception, such as a missing file or a line with too few fields, shows the
            // message and stack trace and returns null. One bad line therefore loses the whole
            // list.
            try
            {
                List<QUADATIAEllipser> EllipserList = new List<QUADATIAEllipser>();
                bool is_Chiness = true;

                // UI cultures whose name starts with "zh" take the first column as the ellipsoid
                // name; every other culture takes the second.
                is_Chiness = (System.Globalization.CultureInfo.CurrentUICulture.Name.Substring(0, 2) == "zh");
                System.Text.Encoding en = System.Text.Encoding.ASCII;
                try
                {
                    // Code page 936 is tried first, and ASCII is used when that encoding is
                    // unavailable.
                    en = System.Text.Encoding.GetEncoding(936);
                }
                catch
                {
                    en = System.Text.Encoding.ASCII;
                }

                //从备份文件中读取椭球体列表	
                using (System.IO.StreamReader sr = new System.IO.StreamReader(szEllipseFile, en))
                {
                    string strLine;
                    strLine = sr.ReadLine();//这是第一行，备份文件里面没有设置为标题，跳过

                    while ((strLine = sr.ReadLine()) != null)
                    {

                        string[] split = new string[5];
                        int strLen = strLine.Length;
                        // Splits on ',' or '\r', scanning from index 1, and stores a field only
                        // when a separator follows it. For "a,b,6378137,298.257223563,x" the split
                        // holds a, b, 6378137 and 298.257223563, while "x" after the last comma is
                        // dropped.
                        int j = 1, index = 0, back_index = 0;
                        while (j < strLen)
                        {
                            if ((strLine[j] == ',') || (strLine[j] == '\r'))
                            {
                                // split holds only 5 entries; later fields are left out.
                                if (index >= split.Length)
                                    break;
                                split[index++] = strLine.Substring(back_index, j - back_index);
                                back_index = j + 1;
                            }
                            j++;
                        }

                        QUADATIAEllipser node = new QUADATIAEllipser();

                        // If the line has too few separators, the chosen name slot is still null
                        // and Trim throws, which ends the whole read through the catch.
                        if (is_Chiness == true)
                            node.Name = split[0].Trim();
                        else
                            node.Name = split[1].Trim();

                        // A missing or non-numeric A or F becomes 0 through MyDoubleParse rather
                        // than stopping the read.
                        node.A = MyDoubleParse(split[2]);
                        node.F = MyDoubleParse(split[3]);
                        EllipserList.Add(node);
                    }
                }

                // Every list entry is copied into a fresh QUADATIAEllipser carrying Name, A and F,
                // and the array is returned in file order.
                QUADATIAEllipser[] toArray = new QUADATIAEllipser[EllipserList.Count];
                toArray = new QUADATIAEllipser[EllipserList.Count];
                for (int i = 0; i < toArray.Length; i++)
                {
                    toArray[i] = new QUADATIAEllipser();
                    toArray[i].Name = EllipserList[i].Name;
                    toArray[i].A = EllipserList[i].A;
                    toArray[i].F = EllipserList[i].F;
                }
                return toArray;

            }
            catch (System.Exception exp)
            {
                MessageBox.Show(exp.Message);
                MessageBox.Show(exp.StackTrace);
            }
            return null;
        }

        /// <summary>
        /// 读取国家参数
        /// </summary>
        /// <returns>国家参数列表</returns>
        public static string[] ReadCountry(string szCountryFile)
        {
            try
            {
                // Each line is split at its first comma and both parts are trimmed. Under a "zh"
                // UI culture the text after the comma is kept, otherwise the text before it, so
                // "China,X" gives "X" under zh and "China" otherwise.
                List<string> countryList = new List<string>();
                bool is_Chiness = true;

                is_Chiness = (System.Globalization.CultureInfo.CurrentUICulture.Name.Substring(0, 2) == "zh");
                System.Text.Encoding en = System.Text.Encoding.ASCII;
                try
                {
                    en = System.Text.Encoding.GetEncoding(936);
                }
                catch
                {
                    en = System.Text.Encoding.ASCII;
                }

                //从国家列表文件中读取
                using (System.IO.StreamReader sr = new System.IO.StreamReader(szCountryFile, en))
                {
                    string strLine;

                    // Unlike ReadEllipses, the first line is read as data, not skipped as a
                    // header.
                    while ((strLine = sr.ReadLine()) != null)
                    {
                        string[] split = new string[2];

                        int strLen = strLine.Length;
                        // A line with no comma, a blank line included, makes IndexOf return -1.
                        // Substring then throws, and the method shows the error and returns null.
                        int i = strLine.IndexOf(',');
                        split[0] = strLine.Substring(0, i).Trim();
                        split[1] = strLine.Substring(i + 1, strLen - i - 1).Trim();

                        if (is_Chiness)
                        {
                            countryList.Add(split[1]);

                        }
                        else
                        {
                            countryList.Add(split[0]);
                        }
                    }
                }

                // Copies the list into an array in file order.
                string[] toArray = new string[countryList.Count];
                for (int i = 0; i < toArray.Length; i++)
                    toArray[i] = countryList[i];

                return toArray;
            }
            catch (System.Exception exp)
            {
                MessageBox.Show(exp.Message);
                MessageBox.Show(exp.StackTrace);
            }
            return null;
        }
        #endregion

    }

}
