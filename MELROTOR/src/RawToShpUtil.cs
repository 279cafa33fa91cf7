/*
 * Writes a collection of GPS points as a shapefile set: a .shp of pointZ geometry, a .shx index, a
 * .dbf table with two text columns and a .prj projection text. writeShapeFile opens the three
 * binary streams into fields that the helpers share, computes the bounding box and writes headers
 * holding length placeholders. It then appends each point to .shp and its index entry to .shx in
 * one pass, fills the dbf rows and writes the .prj from the datum parameters. Close runs last: it
 * patches the lengths and closes the streams. Failures come back as a message string, and an empty
 * string means success.
 */
using System;
using System.Text;
using System.IO;
using BaseObsData;
using System.Windows.Forms;

namespace MELROTOR
{
    /// <summary>
    /// T must derive from GPSRawData, which supplies getNEZ for coordinates and
    /// getName/getDescription for the two attribute columns.
    /// </summary>
    public class RawToShpUtil<T> where T : GPSRawData
    {
        /// <summary>
        /// The three output streams are opened by writeShapeFile and used by every write helper at
        /// the stream's current position, so the helpers must run in the order writeShapeFile calls
        /// them, and one instance serves one export at a time.
        /// </summary>
        FileStream shpBW;
        FileStream dbfBW;
        FileStream shxBW;
        /// <summary>
        /// Datum and projection parameters kept from the constructor and used only to build the
        /// .prj text.
        /// </summary>
        private QUADATIA.CoordLib.QUADATIADatumPar mQuadatiaDatumPar;
       /// <summary>
       /// Names of the two dBASE text columns; only the first 11 bytes of each reach the field
       /// descriptor.
       /// </summary>
       public static string PT_NAME_TAG = "pt_name";
        public static string DEC_TAG = "pt_dec";
        /// <summary>
        /// Width in bytes of both text columns; the descriptor stores it in one byte, so it must
        /// stay at or below 255, and each dbf row is twice this plus one byte long.
        /// </summary>
        public static int TEXT_FIELD_LENGTH = 254;

        /// <summary>
        /// Set only here, so every output is a pointZ file with X, Y, Z and a zero M per point.
        /// </summary>
        private ShapeTypes _shapeType = ShapeTypes.pointZ;

        public RawToShpUtil(QUADATIA.CoordLib.QUADATIADatumPar datumPar) {
            mQuadatiaDatumPar = datumPar;
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="collection">待写文件的数据(应为W84坐标的数据)</param>
        public string writeShapeFile(string shpFile, BaseCollection<T> collection)
        {
            // Always writes the attribute table too; the toPoint flag of the private overload is
            // not reachable from outside.
            return writeShapeFile(shpFile, collection, false);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="toPoint">仅输出点文件，如果toPoint为true则输出一个无属性的shp文件</param>
        private string writeShapeFile(string shpFile, BaseCollection<T> collection, bool toPoint)
        {
            // Empty on success, otherwise the error text; callers must check it because no
            // exception escapes this method.
            string rtnStr = "";
            try
            {
                // Returning before any stream is opened leaves no files for a null or empty
                // collection, and it guarantees that get(0) below exists.
                if (collection == null || (collection.size()==0)) {
                    rtnStr = "data is null";
                    return rtnStr;
                }
                shpBW = new FileStream(shpFile, FileMode.Create, FileAccess.ReadWrite);

                // Sibling names replace the last three characters, so shpFile must end in a
                // three-letter extension; for example "roads.shp" gives "roads.dbf".
                string dbfName = shpFile.Substring(0, shpFile.Length - 3) + "dbf";
                dbfBW = new FileStream(dbfName, FileMode.Create, FileAccess.ReadWrite);

                string shxName = shpFile.Substring(0, shpFile.Length - 3) + "shx";
                shxBW = new FileStream(shxName, FileMode.Create, FileAccess.ReadWrite);

                double xMin, xMax, yMin, yMax;
                // Easting is used as X and northing as Y, as in writePoint; the box starts at the
                // first point and widens over the rest.
                xMin = collection.get(0).getNEZ().E;
                xMax = collection.get(0).getNEZ().E;
                yMin = collection.get(0).getNEZ().N;
                yMax = collection.get(0).getNEZ().N;
                for (int i = 1; i < collection.size(); i++)
                {
                    xMax = Math.Max(xMax, collection.get(i).getNEZ().E);
                    xMin = Math.Min(xMin, collection.get(i).getNEZ().E);
                    yMax = Math.Max(yMax, collection.get(i).getNEZ().N);
                    yMin = Math.Min(yMin, collection.get(i).getNEZ().N);
                }


                // Both headers are the same 100-byte block, whose file-length field is a
                // placeholder that Close overwrites once all records exist.
                writeShp_ShxHeader(shpBW, xMin, xMax, yMin, yMax, _shapeType);
               
                writeShp_ShxHeader(shxBW, xMin, xMax, yMin, yMax, _shapeType);

                // The dbf header must come first because it leaves the dbf stream at its end,
                // where writeDbfTable appends rows.
                writeDbfHeader(collection);
                writePoint(collection);
                if (!toPoint)
                {
                    writeDbfTable(collection);
                }


                // The .prj shares the shapefile's stem and is written through its own
                // StreamWriter, apart from the three binary streams.
                wrtiePrjFile(shpFile.Substring(0, shpFile.Length - 3) + "prj", mQuadatiaDatumPar);
                // Must run last: the length fields it patches are known only after every record is
                // written.
                Close(collection.size());
            }
            catch (Exception ex)
            {
                rtnStr = ex.Message;
            }
            return rtnStr;
        }


        private void writePoint(BaseCollection<T> collection)
        {
            // A pointZ record is 8 header bytes plus 36 content bytes (type 4, X and Y 16, Z 8, M
            // 8); the content length is stored as (44 - 8) / 2 = 18 sixteen-bit words.
            int len = 44;  //44字节=24为Z类型的长度 +4(num)+4(length)+4(type)+2*8(x,y)+8(m)
            if (collection != null)
            {
                int recordSize = collection.size();//一条记录数
                for (int i = 0; i < recordSize; i++)
                {
                    GPSRawData data = (GPSRawData)collection.get(i);
                    // Byte offset of this record, taken before writing so the .shx entry points at
                    // its start; the first record sits at 100, right after the header.
                    long pos = shpBW.Position;
                    // Record numbers start at 1 and are big-endian like the content length, as the
                    // shapefile format requires; the type and coordinates that follow are
                    // little-endian.
                    byte[] bs = toBigEndian(i + 1);//索引值
                    shpBW.Write(bs, 0, bs.Length);
                    bs = toBigEndian((len - 8) / 2);//记录长度 2个byte
                    shpBW.Write(bs, 0, bs.Length);
                    bs = BitConverter.GetBytes((int)_shapeType);//Shaptype 4 byte
                    shpBW.Write(bs, 0, bs.Length);
                    bs = BitConverter.GetBytes(data.getNEZ().E);//x 8byte
                    shpBW.Write(bs, 0, bs.Length);
                    bs = BitConverter.GetBytes(data.getNEZ().N);//y 8byte
                    shpBW.Write(bs, 0, bs.Length);
                    if (ShapeTypes.pointZ == _shapeType)
                    {
                        bs = BitConverter.GetBytes(data.getNEZ().Z);//z 8byte
                        shpBW.Write(bs, 0, bs.Length);
                    }
                    //z       m 
                    if (_shapeType == ShapeTypes.pointZ ||
                        _shapeType == ShapeTypes.pointM)
                    {
                        // M is not tracked, so zero is written.
                        bs = BitConverter.GetBytes((double)0);//m 8byte
                        shpBW.Write(bs, 0, bs.Length);
                    }
                    addShx((int)pos, len);
                }
            }
           

        }

     
        /// <summary>
        /// Builds an ESRI well-known-text projection string from the datum parameters and writes it
        /// to the .prj path, replacing any existing file.
        /// </summary>
        private void wrtiePrjFile(string filepath, QUADATIA.CoordLib.QUADATIADatumPar datumPar)
        {
            StringBuilder sb = new StringBuilder();
            string datumStr = "WGS_1984";
            string geoCSStr = "GCS_WGS_1984";
            string dStr = "D_WGS_1984";
            string spherStr = "WGS_1984";
            string spherZ0 = "6378137";
            string spherZ1 = "298.25722356300003";

            bool byZHB = false;
            string projecttionStr = "Gauss_Kruger";
            string factorStr = "";
            QUADATIA.CoordLib.QUADATIAProjPars ppar = datumPar.PPs;
            // WGS 1984 is the default; local ellipsoid code 0 or 1 with a Gauss-Kruger model
            // (ProjModel below 3) switches to Beijing 1954 or Xian 1980 and turns on the TOWGS84
            // shift.
            if (datumPar.LocalEllips == 0 && datumPar.ProjModel < 3)
            {
                byZHB = true;
                datumStr = "Beijing_1954";

                geoCSStr = "GCS_Beijing_1954";
                dStr = "D_Beijing_1954_Custom";
                spherStr = "Krasovsky_1940";
                spherZ0 = "6378245";
                spherZ1 = "298.3";
            }
            else if (datumPar.LocalEllips == 1 && datumPar.ProjModel < 3)
            {
                byZHB = true;
                datumStr = "Xian_1980";

                geoCSStr = "GCS_Xian_1980";
                dStr = "D_Xian_1980_Custom";
                spherStr = "Xian_1980";//UN
                spherZ0 = "6378140";
                spherZ1 = "298.257";
            }

            // The Gauss-Kruger and UTM branches set factorStr, which fills the False_Easting value
            // below.
            if (datumPar.ProjModel < 3)//gauss
            {
                factorStr = ppar.EF.ToString();
                // For example Beijing 1954 with ProjModel 1 is named Beijing_1954_GK, and WGS 1984
                // with ProjModel 4 becomes WGS_1984_UTM.
                datumStr = datumStr + "_GK";
                projecttionStr = "Gauss_Kruger";
            }
            else if (datumPar.ProjModel == 4)
            {
                factorStr = ppar.EF.ToString();
                datumStr = datumStr + "_UTM";
                projecttionStr = "Transverse_Mercator";
            }
            else
            {

                // ProjModel 3 and values above 4 land here, leaving factorStr empty, so the
                // False_Easting parameter is written without a value.
                datumStr = datumStr + "_Unknown";
                projecttionStr = "Unknown";

            }


            sb.Append("PROJCS[");
            sb.Append("\"");
            sb.Append(datumStr);
            sb.Append("\"");
            sb.Append(",");
            sb.Append("GEOGCS[");
            sb.Append("\"");
            sb.Append(geoCSStr);
            sb.Append("\"");
            sb.Append(",");
            sb.Append("DATUM[");
            sb.Append("\"");
            sb.Append(dStr);
            sb.Append("\"");
            sb.Append(",");
            sb.Append("SPHEROID[");
            sb.Append("\"");
            sb.Append(spherStr);
            sb.Append("\"");
            sb.Append(",");
            sb.Append(spherZ0);
            sb.Append(",");
            sb.Append(spherZ1);
            sb.Append("]");

            if (byZHB)
            {
                sb.Append(",");
                sb.Append("TOWGS84[");
                // Seven-parameter shift: translations with 4 decimals, rotations negated with 6
                // decimals and scale with 7; written only for the two local datums.
                sb.Append(U.toString(4,datumPar.SPs.DX));
                sb.Append(",");
                sb.Append(U.toString(4,datumPar.SPs.DY));
                sb.Append(",");
                sb.Append(U.toString(4,datumPar.SPs.DZ));
                sb.Append(",");
                sb.Append(U.toString(6, - datumPar.SPs.WX));
                sb.Append(",");
                sb.Append(U.toString(6,- datumPar.SPs.WY));
                sb.Append(",");
                sb.Append(U.toString(6,- datumPar.SPs.WZ));
                sb.Append(",");
                sb.Append(U.toString(7,datumPar.SPs.K));
                sb.Append("]");
            }




            sb.Append("]");
            // Closes the GEOGCS before the projection part, with angles in degrees (one degree is
            // pi/180 radians).
            sb.Append(",PRIMEM[\"Greenwich\",0.0],UNIT[\"Degree\",0.0174532925199433]");
            sb.Append("]");
            sb.Append(",");
            sb.Append("PROJECTION[");
            sb.Append("\"");
            sb.Append(projecttionStr);
            sb.Append("\"");
            sb.Append("]");
            sb.Append(",");
            sb.Append("PARAMETER[");
            sb.Append("\"");
            sb.Append("False_Easting");           
            sb.Append("\"");
            sb.Append(",");
            // Formatted with the plain double ToString rather than U.toString, unlike the other
            // parameters.
            sb.Append(factorStr);
            sb.Append("]");
            sb.Append(",");
            sb.Append("PARAMETER[");
            sb.Append("\"");
            sb.Append("False_Northing");
            sb.Append("\"");
            sb.Append(",");
            sb.Append(U.toString(4,ppar.FN));
            sb.Append("]");
            sb.Append(",");
            sb.Append("PARAMETER[");
            sb.Append("\"");
            sb.Append("Central_Meridian");
            sb.Append("\"");
            sb.Append(",");
            // Lo and Bo are held in radians and converted to degrees for the text.
            sb.Append(U.toString(9,arc2Angle(ppar.Lo)));
            sb.Append("]");
            sb.Append(",");
            sb.Append("PARAMETER[");
            sb.Append("\"");
            sb.Append("Scale_Factor");
            sb.Append("\"");
            sb.Append(",");
            sb.Append(U.toString(9,ppar.Ko));
            sb.Append("]");
            sb.Append(",");
            sb.Append("PARAMETER[");
            sb.Append("\"");
            sb.Append("Latitude_Of_Origin");
            sb.Append("\"");
            sb.Append(",");
            sb.Append(U.toString(9,arc2Angle(ppar.Bo)));
            sb.Append("]");
            sb.Append(",");
            sb.Append("UNIT[");
            sb.Append("\"");
            sb.Append("Meter");
            sb.Append("\"");
            sb.Append(",");
            sb.Append("1.0");
            sb.Append("]");
           
           

            sb.Append("]");

            // Encoding.Default is the system ANSI code page; the finally block closes the writer
            // even when Write throws.
            StreamWriter sw = new StreamWriter(filepath, false ,Encoding.Default);
            try
            {
                 sw.Write(sb.ToString());  
            }
            finally
            {
                sw.Close();
            }
        
        
        }
        /// <summary>
        /// Each .shx entry is 8 bytes: the record's offset and content length, both big-endian in
        /// 16-bit words; for the first pointZ record, offset 100 gives 50 and length 44 gives 18.
        /// </summary>
        private void addShx(int start, int len) {
            byte[] bs = toBigEndian(start / 2);//记录起始位置 2byte
            shxBW.Write(bs, 0, bs.Length);
            bs = toBigEndian((len - 8) / 2);//记录长度  2byte
            shxBW.Write(bs, 0, bs.Length);
        }

        /// <summary>
        /// Reverses the bytes only on little-endian hardware, so the result is big-endian on any
        /// platform.
        /// </summary>
        private static byte[] toBigEndian(int value)
        {
            byte[] bs = BitConverter.GetBytes(value);
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(bs);
            }
            return bs;
        }

       /// <summary>
       /// Patches the length field at byte 24 of each header with the total size in 16-bit words;
       /// with three pointZ records the .shp is 100 + 3 × 44 = 232 bytes, stored as 116, and the
       /// .shx is 100 + 3 × 8 = 124, stored as 62.
       /// </summary>
       private void Close(int recordCount)
        {
            //设置读入shp文件长度
            shpBW.Seek(24, SeekOrigin.Begin);
            byte[] bs = toBigEndian((int)shpBW.Length / 2);//shp文件长度
            shpBW.Write(bs, 0, bs.Length);

            //设置读入 shx长度 需要转化为int型
            shxBW.Seek(24, SeekOrigin.Begin);
            bs = toBigEndian((int)shxBW.Length / 2);//shx文件长度
            shxBW.Write(bs, 0, bs.Length);

            shpBW.Close();
            dbfBW.Close();
            shxBW.Close();
        }
        /// <summary>
        /// Writes the 100-byte shapefile header: a big-endian file code and 20 unused bytes, a
        /// length placeholder at byte 24, then the little-endian version, the type from _shapeType,
        /// the X/Y bounds and four Z and M bounds.
        /// </summary>
        private void writeShp_ShxHeader(FileStream bw, double xmin, double xmax, double ymin, double ymax, ShapeTypes shapeType)
        {
            byte[] bs = toBigEndian(9994);//shp文件编码 0x270a 1039
            bw.Write(bs, 0, bs.Length);
            for (int i = 0; i < 5; i++)
            {
                bs = BitConverter.GetBytes((int)0);
                bw.Write(bs, 0, bs.Length);
            }
            //5部分
            bs = BitConverter.GetBytes((int)0);//文件长度 4个byte 以2个byte为单位 后面再处理
            bw.Write(bs, 0, bs.Length);
            bs = BitConverter.GetBytes((int)1000);//版本 4byte
            bw.Write(bs, 0, bs.Length);
            bs = BitConverter.GetBytes((int)_shapeType);//shapeType类Z类型 4byte
            bw.Write(bs, 0, bs.Length);
            bs = BitConverter.GetBytes((double)xmin);//8byte 最小的x
            bw.Write(bs, 0, bs.Length);
            bs = BitConverter.GetBytes((double)ymin);//8byte 最小的y
            bw.Write(bs, 0, bs.Length);
            bs = BitConverter.GetBytes((double)xmax);//8byte 最大的x
            bw.Write(bs, 0, bs.Length);
            bs = BitConverter.GetBytes((double)ymax);//8byte 最大的y
            bw.Write(bs, 0, bs.Length);
            // bs still holds a zero double, so the three writes below reuse it for Z max, M min
            // and M max; Z bounds are not taken from the data.
            bs = BitConverter.GetBytes((double)0);//8byte Z的最小值
            bw.Write(bs, 0, bs.Length);
            //zmax
            //mmin
            //mmax
            bw.Write(bs, 0, bs.Length);
            bw.Write(bs, 0, bs.Length);
            bw.Write(bs, 0, bs.Length);
        }
        /// <summary>
        /// Writes a dBASE III header (version byte 0x03): a 32-byte main block, one 32-byte
        /// descriptor per text column and a 0x0D terminator. It then patches the header length at
        /// offset 8 and leaves the stream at its end for the rows.
        /// </summary>
        private void writeDbfHeader(BaseCollection<T> collection)
        {
            //头文件
            byte bSign = 0x03;//文件类型 4bye

            dbfBW.WriteByte(bSign);

            //15-17 要求为日期格式  4bye
            DateTime dt = DateTime.Now;
            // Last-update date as three bytes: year modulo 100, then month and day.
            byte[] bTemp ={ 
                            (byte)(dt.Year % 100),
                            (byte)(dt.Month), 
                            (byte)(dt.Day) 
                          };

            dbfBW.Write(bTemp, 0, bTemp.Length);

            int recordSize = collection.size();//一条记录数
            // Row count as a little-endian 32-bit int at offset 4, counting every item in the
            // collection.
            bTemp = BitConverter.GetBytes(recordSize);//记录长度 转化为小头形式
            dbfBW.Write(bTemp, 0, bTemp.Length);

            bTemp = BitConverter.GetBytes((short)0);//2byte 第二种方法还是确定字段长度，先写0 后面确定长度再写
            dbfBW.Write(bTemp, 0, bTemp.Length);

            int readlength = 0;//4bye 每条记录的字节长度
            //每条记录的字节总长度             
            readlength += RawToShpUtil<T>.TEXT_FIELD_LENGTH * 2;
           
            // Row length is 2 × 254 + 1 = 509 bytes; the extra byte is the leading 0x20 that
            // writeDbfTable puts before each row.
            readlength += 1;//1bye，结束标识\r

            bTemp = BitConverter.GetBytes((short)readlength);
            dbfBW.Write(bTemp, 0, bTemp.Length);

            // The rest of the 32-byte main block is reserved and flag bytes, written as zero
            // except for the 0x4D byte below.
            bTemp = new byte[2];//2b,参考只从0x13位置开始，视需要而定
            dbfBW.Write(bTemp, 0, bTemp.Length);
            byte bZero = 0;
            dbfBW.WriteByte(bZero);//1byte dbfcode  0/1
            bZero = 0;
            dbfBW.WriteByte(bZero);//1byte

            for (int i = 0; i < 3; i++)//12byte
            {
                bTemp = BitConverter.GetBytes(0);
                dbfBW.Write(bTemp, 0, bTemp.Length);
            }

            bZero = 0;
            dbfBW.WriteByte(bZero);//1byte reserved

            byte bPrj = 0x4d;//1byte 日本指定值，zh有自己的编码了？
            dbfBW.WriteByte(bPrj);

            bTemp = new byte[2];
            dbfBW.Write(bTemp, 0, bTemp.Length);

            //属性域 field

            for (int i = 0; i < 2; i++)//每个field 32bytes
            {
                string strname = (i == 0) ? RawToShpUtil<T>.PT_NAME_TAG : RawToShpUtil<T>.DEC_TAG;
                // Padded to 11 characters with nulls and cut to 11 bytes, the dBASE field-name
                // width.
                strname = U.padRight(strname, 11, '\0');
                byte[] bname = Encoding.Default.GetBytes(strname);
                dbfBW.Write(bname, 0, 11);

                // 0x43 is 'C', the dBASE character field type.
                byte bType = 0x43;//null C文本类型
                dbfBW.WriteByte(bType);

                int fieldLength = RawToShpUtil<T>.TEXT_FIELD_LENGTH;//字段度
                // Four zero bytes for the field data address, then the length byte (254) and a
                // zero decimal count.
                bTemp = BitConverter.GetBytes(0);
                dbfBW.Write(bTemp, 0, bTemp.Length);
                dbfBW.WriteByte((byte)(fieldLength & 0x000000ff));
                dbfBW.WriteByte((byte)(0x00));

                bTemp = BitConverter.GetBytes((short)0);
                dbfBW.Write(bTemp, 0, bTemp.Length);
                dbfBW.WriteByte(0);

                bTemp = new byte[10];//14字节 ，保留为00，8-02-xx后面测试发现都为0就可用

                byte bMDXFlag = 0;
                dbfBW.Write(bTemp, 0, bTemp.Length);
                dbfBW.WriteByte(bMDXFlag);
            }
            byte fieldEnd = 0x0D;
            dbfBW.WriteByte(fieldEnd);//1byte /r
            //融合 确定字段长度
            dbfBW.Seek(8, SeekOrigin.Begin);//定位第二种方法要求的字段度
            // The header length comes from the stream length at this point: 32 + 2 × 32 + 1 = 97
            // bytes.
            bTemp = BitConverter.GetBytes((short)(dbfBW.Length));
            dbfBW.Write(bTemp, 0, bTemp.Length);

            // Back to the end so writeDbfTable appends rows after the header.
            dbfBW.Seek(dbfBW.Length, SeekOrigin.Begin);//定位到末尾 

        }
        /// <summary>
        /// Each row is a 0x20 byte followed by the name and the description, each padded or cut to
        /// TEXT_FIELD_LENGTH bytes, so a row is 509 bytes.
        /// </summary>
        private void writeDbfTable(BaseCollection<T> collection)
        {
            for (int i = 0; i < collection.size(); i++)
            {
                T data = collection.get(i);
                // A null item writes no row.
                if (data != null)
                {
                    dbfBW.WriteByte(0x20);//开始标志 1byte

                    for (int j = 0; j < 2; j++)//2*50 byte
                    {
                        string str = (j == 0) ? data.getName() : data.getDescription();                        
                        writeString(str, RawToShpUtil<T>.TEXT_FIELD_LENGTH);
                        
                    }
                }

            }
        }
        /// <summary>
        /// Encodes with the system ANSI code page into a zero-filled buffer of len bytes: "P1"
        /// becomes 2 bytes and 252 zeros, and text longer than len bytes is cut at byte len, which
        /// can split a multi-byte character.
        /// </summary>
        private void writeString(string str,int len)
        {
            // A null string becomes empty before it is passed to GetBytes.
            if (str == "" || str == null)
            {
                str = "";
            }
            byte[] btemp = Encoding.Default.GetBytes(str);
            byte[] retBs = new byte[len];
            if (btemp.Length > retBs.Length)
            {
                Array.Copy(btemp, 0, retBs, 0, retBs.Length);
            }
            else
            {
                Array.Copy(btemp, 0, retBs, 0, btemp.Length);
            }
            dbfBW.Write(retBs, 0, retBs.Length);
        }
        /// <summary>
        /// Converts radians to degrees, e.g. 2.0420 × 180 / π ≈ 117.0.
        /// </summary>
        private double arc2Angle(double arc) {
            return arc * 180 / Math.PI;
        }
    
    }
}
