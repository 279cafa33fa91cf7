/*
 * Parses an antenna calibration file into the shared static list Antcal, with one OneAntCal record
 * per antenna block. Antenna objects then copy the nadir grid (ZEN1, ZEN2, DZEN) and the frequency
 * count for a matching type from that list. Read must run before the two-argument constructor,
 * because that constructor only searches entries already in Antcal. Antenna also serializes itself
 * through ISerializable, carrying only its type, its frequency count and its B_N bias array.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using CMathAligorithm;
using GPSData;
using System.Collections.Generic;

namespace AntennaAndReceiver
{
    /// <summary>
    /// 天线一个频率下的参数：包括nadir角（ZEN1-ZEN2,间隔：DZEN ）与方位角（0-360,间隔：DAZI)
    /// </summary>
    public class OneAntCal
    {
        /// <summary>
        /// 天线类型
        /// </summary>
        public string m_AntType;
        /// <summary>
        /// 该类型天线的频率
        /// </summary>
        public int NUMBER_OF_FREQUENCIES;

        /// <summary>
        /// 天线矩阵nadir角参数
        /// </summary>
        public double ZEN1;
        /// <summary>
        /// Upper nadir bound and nadir step of the grid; Read takes them from zero-based header
        /// tokens 6 and 7, after ZEN1 from token 5.
        /// </summary>
        public double ZEN2;
        public double DZEN;

        /// <summary>
        /// 天线矩阵方位角位参数
        /// </summary>
        public OneFreqCal[] m_OneAntCal;
        public double DAZI;
    }

    /// <summary>
    /// 定义了天线的参数类，至于具体加载什么样式的天线类型需要以文件形式另外添加
    /// </summary>
    [Serializable]
    public class Antenna : ISerializable
    {
        /// <summary>
        ///天线校正:频率数反应出GPS那个频率--------第几组数反应出天线型号， 第几个数反应出dzen
        /// </summary>
        public static List<OneAntCal> Antcal = new List<OneAntCal>();


        /// <summary>
        /// Key for the lookup in the two-argument constructor; Antcal entries hold at most 15
        /// characters, so a longer type here never matches.
        /// </summary>
        public string TYPE;
        /// <summary>
        /// 序列号
        /// </summary>
        public string SERIAL_No;
        /// <summary>
        /// DAZI 	 方位角参数
        /// </summary>
        public double DAZI;
        /// <summary>
        /// NADIR角参数
        /// </summary>
        public double ZEN1;
        public double ZEN2;
        public double DZEN;
        /// <summary>
        /// 频率
        /// </summary>
        public int NUMBER_OF_FREQUENCIES;
        
        /// <summary>
        /// SINEX代号
        /// </summary>
        public string SINEX_CODE;
        public FileStream fileStream;

        StreamReader streamR;
        /// <summary>
        /// 是否有天线模型
        /// </summary>
        public bool isHaveAntaData;

        /// <summary>
        /// PCO/PCV改正结构体,PCO单位：毫米
        /// </summary>
        public BiasAndNOAZI[] B_N;
        /// <summary>
        /// 天线文件
        /// </summary>
        byte[] antennaInfo;

        /// <summary>
        /// 创建对象
        /// </summary>
        /// <param name="data"></param>
        public Antenna(byte[] data)
        {
            this.antennaInfo = data;
                      
        }
        /// <summary>
        /// 设置当前天线类型
        /// </summary>
        /// <param name="type"></param>
        public Antenna(string type)
        {
            TYPE = type ;
        }
        /// <summary>
        /// 读取天线矫正文件
        /// </summary>
        /// <param name="dic"></param>
        public static void Read(string dic)
        {
            {
                // Content holds the whitespace-separated tokens of the current block's header
                // line; FromTime and ToTime receive its validity dates.
                string[] Content;
                StreamReader StreamR;
                bool isFound;
                DateTime FromTime = new DateTime(), ToTime = new DateTime();
                // Read appends to Antcal without clearing it, so reading the same file twice
                // stores every block twice.
                FileStream fs = new FileStream(dic, FileMode.Open, FileAccess.Read, FileShare.Read);
                StreamR = new StreamReader(fs);
                string line;                
                // Each pass reads one antenna block and appends one entry to the shared static
                // list, until the end of the stream.
                while (StreamR.Peek() > -1)
                {
                    // The new record is always the last element, so each assignment below
                    // addresses Antcal[Antcal.Count - 1]; a parse error throws after the record is
                    // added, which leaves a partly filled entry in the list.
                    Antcal.Add(new OneAntCal());
                    // Only the first 60 characters are parsed, and Substring(0, 60) throws on a
                    // shorter line, so every line Read parses must be at least 60 characters long;
                    // the header must also yield at least 8 tokens for Content[7].
                    line = StreamR.ReadLine().Substring(0, 60);
                    Content = line.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    // The type name is cut to 15 characters, e.g. a 20-character token keeps only
                    // its first 15.
                    if (Content[0].Length >= 15)
                    {
                        Antcal[Antcal.Count - 1].m_AntType = Content[0].Substring(0, 15);
                    }
                    else
                    {
                        Antcal[Antcal.Count - 1].m_AntType = Content[0];
                    }


                    // Token 1 is the frequency count, and it also sizes m_OneAntCal.
                    if (!StrToInt(Content[1], ref Antcal[Antcal.Count - 1].NUMBER_OF_FREQUENCIES))
                    {
                        throw new Exception("Antenna file " + dic + " install wrong!");
                    }
                    Antcal[Antcal.Count - 1].m_OneAntCal = new OneFreqCal[Antcal[Antcal.Count - 1].NUMBER_OF_FREQUENCIES];
                    // Token 3 is the start date and must parse; token 4 is the end date, and an
                    // unparsable or NONE value falls back to the current clock time.
                    if (!StrToDate(Content[3], ref FromTime))
                    {
                        throw new Exception("Date cannot handle in " + dic);
                    }
                    if (!StrToDate(Content[4], ref ToTime))
                    {
                        ToTime = DateTime.Now;
                    }
                    // double.TryParse uses the current culture here, so how these numbers are read
                    // depends on the thread's number format.
                    if (!double.TryParse(Content[5], out Antcal[Antcal.Count - 1].ZEN1))
                    {
                        throw new Exception("ZEN1 wrong in " + dic);
                    }

                    if (!double.TryParse(Content[6], out Antcal[Antcal.Count - 1].ZEN2))
                    {
                        throw new Exception("ZEN2 wrong in " + dic);
                    }

                    if (!double.TryParse(Content[7], out Antcal[Antcal.Count - 1].DZEN))
                    {
                        throw new Exception("DZEN wrong in " + dic);
                    }

                    //读到带有"END OF FREQUENCY"为止
                    while (StreamR.Peek() > -1)
                    {
                        line = StreamR.ReadLine().Substring(0, 60).Trim();
                        if (line.Contains("END OF FREQUENCY"))
                            break;
                    }

                    // Scans for a line whose characters 4 to 13 read "START OF A" and skips lines
                    // shorter than 13 characters; this loop has no end-of-stream check, so if the
                    // marker is absent ReadLine returns null and the call throws.
                    do
                    {

                        isFound = false;
                        line = StreamR.ReadLine().Substring(0, 60).Trim();
                        if (line.Length >= 13)
                        {
                            if (line.Substring(3, 10) == "START OF A")
                            {
                                isFound = true;
                            }
                        }
                    }
                    while (isFound == false);

                    // The three lines after the START OF A line are read and discarded without
                    // being inspected.
                    StreamR.ReadLine();
                    StreamR.ReadLine();

                    StreamR.ReadLine();
                    // Skips the rest of the block up to its END OF ANTENNA line; the outer loop
                    // then starts the next block on the following line.
                    while (true)
                    {
                        line = StreamR.ReadLine().Substring(0, 60).Trim();
                        if (line.Contains("END OF ANTENNA"))
                            break;
                    }

                    continue;

                }
                StreamR.Close();
                fs.Close();
            }
        }
        /// <summary>
        /// 获得开始时间或终止时间时间
        /// </summary>
        /// <param name="str"></param>
        /// <param name="time"></param>
        /// <returns></returns>
        private static bool StrToDate(string str, ref DateTime time)
        {
            // Returns false for an empty string or for any string containing NONE; otherwise the
            // layout is fixed-width YYYYMMDDHH with optional MM and SS, so "20040101120530" gives
            // 2004-01-01 12:05:30 and "2004010112" gives 12:00:00.
            if (str == "")
            {
                return false;
            }
            if (str.IndexOf("NONE", 0, str.Length) != -1)
            {
                return false;
            }
            int year = 0, month = 0, day = 0, hour = 0, minute = 0, second = 0;
            // A non-empty string shorter than 10 characters makes Substring throw instead of
            // returning false, and an out-of-range field such as month 13 makes the DateTime
            // constructor throw.
            if (!StrToInt(str.Substring(0, 4), ref year))
            {
                return false;
            }
            if (!StrToInt(str.Substring(4, 2), ref month))
            {
                return false;
            }
            if (!StrToInt(str.Substring(6, 2), ref day))
            {
                return false;
            }
            if (!StrToInt(str.Substring(8, 2), ref hour))
            {
                return false;
            }
            if (str.Length >= 12)
            {
                if (!StrToInt(str.Substring(10, 2), ref minute))
                {
                    return false;
                }
            }
            if (str.Length >= 14)
            {
                if (!StrToInt(str.Substring(12, 2), ref second))
                {
                    return false;
                }
            }
            time = new DateTime(year, month, day, hour, minute, second);
            return true;
        }
        /// <summary>
        /// 字符串转换成整型
        /// </summary>
        /// <param name="str"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private static bool StrToInt(string str, ref int value)
        {
            // Returns true and sets value only when int.Parse succeeds; on empty input, on a
            // string containing NUOLL, or on any parse exception it returns false and leaves value
            // unchanged.
            if (str == "")
            {
                return false;
            }
            if (str.IndexOf("NUOLL", 0, str.Length) != -1)
            {
                return false;
            }
            try
            {
                value = int.Parse(str);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 解码
        /// </summary>
        /// <param name="str"></param>
        /// <param name="n"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private static int Decodef(string str, int n, ref double value)
        {
            if (str == "")
            {
                return 0;
            }
            int k = 0;
            value = 0;
            for (int i = 0; i < n; i++)
            {
                if (str[i] != ' ')
                {
                    if (k == 0)
                    {
                        value = double.Parse(str[i].ToString());
                    }
                    else
                    {
                        value = value * 10.0 + double.Parse(str[i].ToString());
                        k++;
                    }
                }
                else
                {
                    k++;
                }
                if (k >= 2)
                {
                    value = value * System.Math.Pow(10, k);
                }
            }
            return 1;
        }

        //构造函数
        /// <summary>
        /// 根据天线类型从已加载的校正表中取参数
        /// </summary>
        /// <param name="antFileName"></param>
        /// <param name="type"></param>
        public Antenna(string antFileName, string type)
        {
            // Scans every entry, so when several records share the type the last one wins; if
            // nothing matches, or Read has not run, the fields keep their defaults and
            // isHaveAntaData stays false.
            this.TYPE = type;
            foreach (OneAntCal aCal in Antcal)
            {
                if (aCal.m_AntType == TYPE)
                {
                    NUMBER_OF_FREQUENCIES = aCal.NUMBER_OF_FREQUENCIES;
                    ZEN1 = aCal.ZEN1;
                    ZEN2 = aCal.ZEN2;
                    DZEN = aCal.DZEN;
                    this.isHaveAntaData = true;
                }
            }
        }
        /// <summary>
        /// 天线构造函数
        /// </summary>
        public Antenna()
        {
            isHaveAntaData = false;
        }
        /// <summary>
        /// 反序列化天线数据
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public Antenna(SerializationInfo info, StreamingContext context)
        {
            // Reads back only the three values that GetObjectData writes; every other field,
            // including SERIAL_No and the nadir grid, comes out at its default.
            TYPE = (string)info.GetValue("Type", typeof(string));
            NUMBER_OF_FREQUENCIES = (int)info.GetValue("NUMBER_OF_FREQUENCIES", typeof(int));
            BiasAndNOAZI[] bn = (BiasAndNOAZI[])info.GetValue("Bias", typeof(BiasAndNOAZI[]));
            // The stored array is copied element by element into a new B_N of the same length; a
            // null stored array leaves B_N null.
            if (bn != null)
            {
                int dim0 = bn.GetLength(0);
                B_N = new BiasAndNOAZI[dim0];
                for (int i = 0; i < dim0; i++)
                {
                    B_N[i] = bn[i];
                }
            }

        }
        /// <summary>
        /// 天线数据序列化
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // These key names must stay in step with the deserialization constructor.
            info.AddValue("Type", TYPE);
            info.AddValue("NUMBER_OF_FREQUENCIES", NUMBER_OF_FREQUENCIES);
            info.AddValue("Bias", B_N);
        }
    }
}
