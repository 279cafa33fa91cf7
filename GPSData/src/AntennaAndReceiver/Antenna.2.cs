/*
 * Loads antenna phase-centre calibrations and exposes one antenna's per-frequency offsets and
 * zenith-dependent variations. The static Read fills the shared Antcal list from a fixed-column
 * text file and then from an ANTEX-style file in the same folder. The type-only constructor copies
 * the first matching Antcal entry into the instance fields and B_N, so Read must run first; while
 * Antcal is empty it finds nothing. A second constructor scans one given file for the type
 * instead, and the parameterless one builds fixed defaults. GetObjectData and the serialization
 * constructor carry the calibration fields, but not the streams or the static list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Runtime.Serialization;
namespace AntennaAndReceiver
{
    [Serializable]
    public class Antenna : ISerializable
    {
        public string TYPE;
        public string SERIAL_No;
        /// <summary>
        /// Azimuth step copied from the calibration; the loaders fill only the no-azimuth values,
        /// so no azimuth-dependent table is built from it.
        /// </summary>
        public double DAZI;
        /// <summary>
        /// ZEN1, ZEN2 and DZEN are the start, end and step of the zenith grid, and every loader
        /// sizes the NOAZI array as (ZEN2 - ZEN1) / DZEN + 1, e.g. 0, 90 and 5 give 19.
        /// </summary>
        public double ZEN1;
        public double ZEN2;
        public double DZEN;
        public int NUMBER_OF_FREQUENCIES;
        public string SINEX_CODE;
        /// <summary>
        /// Set true only when a matching calibration record was found; test it before trusting B_N
        /// and the grid fields.
        /// </summary>
        public bool isHaveAntaData = false;

        public FileStream fileStream;
        StreamReader streamR;
        /// <summary>
        /// One entry per frequency, holding the biasN, biasE and biasU offsets and the NOAZI
        /// pattern, all scaled by 1/1000 from the file values.
        /// </summary>
        public BiasAndNOAZI[] B_N;
        private byte[] antennaInfo;

        /// <summary>
        /// Static and shared by every instance: Read fills it and the type-only constructor
        /// searches it in order, so an entry from the first file wins over an ANTEX entry of the
        /// same type.
        /// </summary>
        public static List<OneAntCal> Antcal = new List<OneAntCal>();
        /// <summary>
        /// 反序列化数据
        /// </summary>
        /// <param name="data"></param>
        public Antenna(byte[] data)
        {
            // Only keeps the bytes; every calibration field stays at its default and
            // isHaveAntaData stays false.
            antennaInfo = data;
        }
        public Antenna(string type)
        {
            TYPE = type;
            isHaveAntaData = false;
            // A blank or "unknown" type is normalised to "unknown" and never looked up.
            if (type.Trim() == "unknown" || type.Trim() == "")
            {
                TYPE = "unknown";
            }
            else
            {
                if (Antcal.Count <= 0)
                    return;
                string type1;
                for (int i = 0; i < Antcal.Count; i++)
                {
                    // A type shorter than 20 characters is matched against the first
                    // space-separated token of the stored type, so "TRM29659.00" matches
                    // "TRM29659.00     NONE"; a longer type must equal the whole trimmed stored
                    // text.
                    if (type.Length < 20)
                    {
                        string[] charType = Antcal[i].m_AntType.Split(new char[]{' '},StringSplitOptions.RemoveEmptyEntries);
                        type1 = charType[0];
                    }
                    else
                    {
                        type1 = Antcal[i].m_AntType;
                    }
                    if (type1 == type)
                    {
                        isHaveAntaData = true;

                        DAZI = Antcal[i].DAZI;
                        ZEN1 = Antcal[i].ZEN1;
                        ZEN2 = Antcal[i].ZEN2;
                        DZEN = Antcal[i].DZEN;
                        NUMBER_OF_FREQUENCIES = Antcal[i].NUMBER_OF_FREQUENCIES;
                        B_N = new BiasAndNOAZI[NUMBER_OF_FREQUENCIES];
                        // Same grid count as the readers use; with the first file's fixed grid of
                        // 90, 0 and -5 it is (0 - 90) / -5 + 1 = 19, matching the 10 + 9 values
                        // read per frequency.
                        int zenitNumber = (int)((ZEN2 - ZEN1) / DZEN) + 1;
                        for (int j = 0; j < NUMBER_OF_FREQUENCIES; j++)
                        {
                            B_N[j] = new BiasAndNOAZI(zenitNumber);
                            // PCO slots 0, 1 and 2 are copied as north, east and up; Decodef has
                            // already scaled them by 0.001.
                            B_N[j].biasN = Antcal[i].m_OneAntCal[j].m_PCO[0];
                            B_N[j].biasE = Antcal[i].m_OneAntCal[j].m_PCO[1];
                            B_N[j].biasU = Antcal[i].m_OneAntCal[j].m_PCO[2];
                            for (int k = 0; k < zenitNumber; k++)
                            {
                                B_N[j].NOAZI[k] = Antcal[i].m_OneAntCal[j].m_PCV[k];
                            }
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Clears Antcal and appends entries from both files; each name is appended directly to
        /// dic, so dic needs its trailing separator. Any exception in either file empties Antcal
        /// again, which also discards the entries already taken from the first file.
        /// </summary>
        public static void Read(string dic)
        {
            Antcal.Clear();

            string str1 = dic + "ANTINFO_NGS.txt";
            string str2 = dic + "igs_08.atx";
            try
            {
                FileStream fileStream;
                StreamReader streamR;
                string line;
                string str;
                double[] x = new double[10];
                DateTime date = new DateTime();

                fileStream = new FileStream(str1, FileMode.Open, FileAccess.Read);
                streamR = new StreamReader(fileStream);

                // The first line is read and dropped before the loop.
                line = streamR.ReadLine();
                while (!streamR.EndOfStream)
                {
                    line = streamR.ReadLine();
                    // Lines with '|' in column 61 are skipped. Any other line is used as a record
                    // header only if it is non-empty, starts in column 0 and has a date in columns
                    // 72 to 79. A non-empty line shorter than 80 characters makes Substring throw,
                    // and the outer catch then clears Antcal.
                    if(line.Length > 61 && line[61] == '|')
                    {
                    }
                    else if ((line != "") && (line[0] != ' ') && (Antenna.StrToDate(line.Substring(72, 8), ref date)))
                    {
                        str = line.Substring(0, 20).Trim();
                        // For a NONE row the data lines are not read here; each of them goes
                        // through the header test on its own.
                        if (str == "NONE")
                        {
                            continue;
                        }

                        OneAntCal antCal = new OneAntCal();
                        antCal.m_AntType = str;
                        // This file has no grid header, so each entry gets a fixed zenith grid
                        // from 90 to 0 in steps of -5, no azimuth step and two frequencies.
                        antCal.ZEN1 = 90.0;
                        antCal.ZEN2 = 0.0;
                        antCal.DZEN = -5.0;
                        antCal.DAZI = 0.0;
                        antCal.NUMBER_OF_FREQUENCIES = 2;
                        antCal.m_OneAntCal = new OneFreqCal[2];

                        antCal.m_OneAntCal[0] = new OneFreqCal();
                        line = streamR.ReadLine();
                        // Each frequency takes three lines: three offsets, then ten and then nine
                        // pattern values filling m_PCV slots 0 to 18, so m_PCV must hold at least
                        // 19 values. A short line drops the whole entry through continue, and the
                        // lines already read are not checked again.
                        if (Decodef(line, 3, antCal.m_OneAntCal[0].m_PCO) != 3)
                        {
                            continue;
                        }

                        line = streamR.ReadLine();
                        if (Decodef(line, 10, antCal.m_OneAntCal[0].m_PCV) != 10)
                        {
                            continue;
                        }

                        line = streamR.ReadLine();
                        if (Decodef(line, 9, x) != 9)
                        {
                            continue;
                        }
                        for (int j = 0; j < 9; j++) antCal.m_OneAntCal[0].m_PCV[10 + j] = x[j];

                        antCal.m_OneAntCal[1] = new OneFreqCal();
                        line = streamR.ReadLine();
                        if (Decodef(line, 3, antCal.m_OneAntCal[1].m_PCO) != 3)
                        {
                            continue;
                        }

                        line = streamR.ReadLine();
                        if (Decodef(line, 10, antCal.m_OneAntCal[1].m_PCV) != 10)
                        {
                            continue;
                        }

                        line = streamR.ReadLine();
                        if (Decodef(line, 9, x) != 9)
                        {
                            continue;
                        }
                        for (int j = 0; j < 9; j++) antCal.m_OneAntCal[1].m_PCV[10 + j] = x[j];
                        Antcal.Add(antCal);
                    }
                }
                streamR.Close();
                fileStream.Close();

                fileStream = new FileStream(str2, FileMode.Open, FileAccess.Read);
                streamR = new StreamReader(fileStream);

                // Blocks between START OF ANTENNA and END OF ANTENNA are decoded. Labels are found
                // anywhere in the line and tested in order, so a line is handled by the first
                // label it contains.
                while ((line = streamR.ReadLine()) != null)
                {
                    if (line.Contains( "START OF ANTENNA"))
                    {
                        OneAntCal cal = new OneAntCal();
                        line = streamR.ReadLine();
                        // A block with no END OF ANTENNA reads on to the end of the file, where
                        // the null line throws and Read clears Antcal.
                        while (!line.Contains( "END OF ANTENNA"))
                        {
                            if (line.Contains( "TYPE / SERIAL NO"))
                            {
                                cal.m_AntType = line.Substring(0, 20).Trim();
                            }
                            else if (line.Contains( "DAZI"))
                            {
                                cal.DAZI = Double.Parse(line.Substring(0, 9).Trim());
                            }
                            else if (line.Contains( "ZEN1 / ZEN2 / DZEN"))
                            {
                                cal.ZEN1 = Double.Parse(line.Substring(0, 9).Trim());
                                cal.ZEN2 = Double.Parse(line.Substring( 9, 6).Trim());
                                cal.DZEN = Double.Parse(line.Substring( 15, 6).Trim());
                            }
                            else if (line.Contains( "# OF FREQUENCIES"))
                            {
                                cal.NUMBER_OF_FREQUENCIES = int.Parse(line.Substring(0, 6).Trim());
                                // Frequency blocks fill the slots in file order. k moves to the
                                // next slot at each END OF FREQUENCY, and the loop stops once
                                // NUMBER_OF_FREQUENCIES blocks are closed.
                                cal.m_OneAntCal = new OneFreqCal[cal.NUMBER_OF_FREQUENCIES];
                                for (int i = 0; i < cal.NUMBER_OF_FREQUENCIES; i++)
                                {
                                    cal.m_OneAntCal[i] = new OneFreqCal();
                                }
                                int k = 0;
                                do
                                {
                                    line = streamR.ReadLine();
                                    if (line.Contains( "START OF FREQUENCY"))
                                    {
                                        // Inside a do-while, continue jumps to the k test, so this
                                        // branch and the NOAZI failure branch below both just go
                                        // on to the next line.
                                        continue;
                                    }
                                    else if (line.Contains( "NORTH / EAST / UP"))
                                    {
                                        Decodef(line.Substring(0, 30).Trim(), 3, cal.m_OneAntCal[k].m_PCO);
                                    }
                                    else if (line.Contains( "NOAZI"))
                                    {
                                        // Needs the ZEN1 / ZEN2 / DZEN line earlier in the block.
                                        // Values follow an 8-character label in 8-character
                                        // columns, so 19 values use columns 8 to 159, and a
                                        // shorter line throws.
                                        int number = (int)((cal.ZEN2 - cal.ZEN1) / cal.DZEN) + 1;
                                        if (Decodef(line.Substring(8, 8 * number).Trim(), number, cal.m_OneAntCal[k].m_PCV) != number)
                                        {
                                            continue;
                                        }
                                    }
                                    else if (line.Contains( "END OF FREQUENCY"))
                                    {
                                        k++;
                                    }

                                } while (k < cal.NUMBER_OF_FREQUENCIES);
                            }

                            line = streamR.ReadLine();
                        }
                        // The entry is added even if some labels were missing; those fields keep
                        // whatever OneAntCal gave them.
                        Antcal.Add(cal);
                    }
                }
                streamR.Close();
                fileStream.Close();
            }
            catch (Exception)
            {
                Antcal.Clear();
            }
        }

        /// <summary>
        /// Uses Convert.ToDateTime, so the accepted formats follow the current culture; empty or
        /// unparsable text returns false and leaves time unchanged.
        /// </summary>
        private static bool StrToDate(string str, ref DateTime time)
        {
            if (str == "")
                return false;

            try
            {
                time = Convert.ToDateTime(str);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// A null string fails at Trim, and it and any conversion error, including overflow, return
        /// false with value unchanged.
        /// </summary>
        private static bool StrToInt(string str, ref int value)
        {
            try
            {
                str = str.Trim();
                value = Convert.ToInt32(str);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Zeroes the first n slots, then writes each space-separated token times 0.001, parsed
        /// with the current culture, from slot 0 onward and returns how many it wrote. The count
        /// can exceed n, and more tokens than value.Length throws; callers compare the count with n
        /// to reject short lines. Example: "1.5 -2.0 63.2" with n = 3 gives 0.0015, -0.002 and
        /// 0.0632 and returns 3.
        /// </summary>
        private static int Decodef(string str, int n, double[] value)
        {
            //n the max length of the array
            int i;
            for (i = 0; i < n; i++) value[i] = 0.0;
            char[] seperator;
            seperator = new char[] { ' ' };
            string[] array;
            array = str.Split(seperator, StringSplitOptions.RemoveEmptyEntries);
            for (i = 0; i < array.Length; i++)
            {
                value[i] = Convert.ToDouble(array[i]) * 0.001;
            }
            return i;
        }
        /// <summary>
        /// 根据天线型号读取达国外提供的天线改正参数文件。
        /// </summary>
        /// <param name="antFileName"></param>
        /// <param name="type"></param>
        public Antenna(string antFileName, string type)
        {
            TYPE = type;
            isHaveAntaData = false;
            if (type.Trim() == "unknown" || type.Trim() == "")
            {
                TYPE = "unknown";
            }
            else
            {
                try
                {
                    // Opened for reading only, so a read-only file can be loaded.
                    fileStream = new FileStream(antFileName, FileMode.Open, FileAccess.Read, FileShare.Read, 1024, true);
                    streamR = new StreamReader(fileStream);
                    string line;
                    while ((line = streamR.ReadLine()) != null)
                    {
                        // The first line starting with type selects the record. Later lines are
                        // scanned until SINEX CODE, so the DAZI, grid and frequency-count lines
                        // must come before it.
                        if (line.StartsWith(type))
                        {
                            isHaveAntaData = true;
                            while (true)
                            {
                                line = streamR.ReadLine();
                                // The scan has no end check; a record without "SINEX CODE" reads
                                // past its end and a null line throws into the catch.
                                if (line.Contains("DAZI"))
                                {
                                    DAZI = Double.Parse(line.Substring(0, 9));
                                }
                                else if (line.Contains("ZEN1 / ZEN2 / DZEN"))
                                {
                                    ZEN1 = Double.Parse(line.Substring(0, 9).Trim());
                                    ZEN2 = Double.Parse(line.Substring(9, 6).Trim());
                                    DZEN = Double.Parse(line.Substring(15, 6).Trim());
                                }
                                else if (line.Contains("# OF FREQUENCIES"))
                                {
                                    // B_N is sized here, so this line must come before SINEX CODE;
                                    // its entries are created only when a frequency's offset line
                                    // is found.
                                    NUMBER_OF_FREQUENCIES = Int32.Parse(line.Substring(0, 9).Trim());
                                    B_N = new BiasAndNOAZI[NUMBER_OF_FREQUENCIES];
                                }
                                else if (line.Contains( "SINEX CODE"))
                                {
                                    string linePCO, lineNO, line1;
                                    // Each frequency is read as exactly four lines (a start line,
                                    // the offset line, the NOAZI line and an end line), and all
                                    // four are consumed whether or not they match.
                                    for (int i = 0; i < NUMBER_OF_FREQUENCIES; i++)
                                    {
                                        line1 = streamR.ReadLine();
                                        linePCO = streamR.ReadLine();
                                        lineNO = streamR.ReadLine();
                                        line = streamR.ReadLine();
                                        int number = 0;
                                        if (linePCO.Contains( "NORTH / EAST / UP"))
                                        {
                                            number = (int)((ZEN2 - ZEN1) / DZEN) + 1;
                                            B_N[i] = new BiasAndNOAZI(number);
                                            // Offsets are taken from 11-character columns and
                                            // divided by 1000.
                                            B_N[i].biasN = Double.Parse(linePCO.Substring(0, 11).Trim()) / 1000;
                                            B_N[i].biasE = Double.Parse(linePCO.Substring(11, 11).Trim()) / 1000;
                                            B_N[i].biasU = Double.Parse(linePCO.Substring(22, 11).Trim()) / 1000;
                                        }
                                        if (lineNO.Contains( "NOAZI"))
                                        {
                                            string[] strArray = lineNO.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                                            // The first token is the NOAZI label, so a grid of 19
                                            // needs exactly 20 tokens; any other count leaves that
                                            // NOAZI as BiasAndNOAZI created it. If the offset line
                                            // was missing, number is 0 and B_N[i] stays null.
                                            if (strArray.Length - 1 == number)
                                            {
                                                for (int j = 0; j < number; j++)
                                                {
                                                    B_N[i].NOAZI[j] = Convert.ToDouble(strArray[j + 1]) / 1000;
                                                }
                                            }
                                            else continue;
                                        }

                                    }
                                    // Stops at the first matching antenna; the outer loop is
                                    // then left as well.
                                    break;
                                }
                            }
                            break;
                        }
                    }
                    streamR.Close();
                    fileStream.Close();
                }
                catch (Exception)
                {
                    // Any parse or read error marks the antenna as having no data, but fields set
                    // before the error keep their values.
                    isHaveAntaData = false;
                }
            }
        }
        public Antenna()
        {
            // A zenith grid from 0 to 90 in steps of 5 gives (90 - 0) / 5 + 1 = 19 NOAZI slots,
            // which is why 19 is passed below. Only the up offsets are non-zero, and
            // isHaveAntaData stays false.
            TYPE = "TRM29659.00";
            DAZI = 0.0;
            ZEN1 = 0.0;
            ZEN2 = 90.0;
            DZEN = 5.0;
            NUMBER_OF_FREQUENCIES = 2;
            SINEX_CODE = "IGS_01";

            B_N = new BiasAndNOAZI[NUMBER_OF_FREQUENCIES];
            for (int i = 0; i < NUMBER_OF_FREQUENCIES; i++)
            {
                B_N[i] = new BiasAndNOAZI(19);
            }
            B_N[0].biasN = 0.0;
            B_N[0].biasE = 0.0;
            B_N[0].biasU = 0.11;

            B_N[1].biasN = 0.000;
            B_N[1].biasE = 0.0;
            B_N[1].biasU = 0.128;

        }
        public Antenna(SerializationInfo info, StreamingContext context)
        {
            // Reads back the ten keys written by GetObjectData; renaming a key on only one side
            // breaks deserialization.
            this.TYPE = info.GetString("TYPE");
            this.SERIAL_No = info.GetString("SERIAL_No");
            this.DAZI = info.GetDouble("DAZI");
            this.ZEN1 = info.GetDouble("ZEN1");
            this.ZEN2 = info.GetDouble("ZEN2");
            this.DZEN = info.GetDouble("DZEN");
            this.NUMBER_OF_FREQUENCIES = info.GetInt32("NUMBER_OF_FREQUENCIES");
            this.SINEX_CODE = info.GetString("SINEX_CODE");
            this.isHaveAntaData = info.GetBoolean("isHaveAntaData");
            this.B_N = (BiasAndNOAZI[])info.GetValue("B_N", typeof(BiasAndNOAZI[]));

        }
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The streams, antennaInfo and the static Antcal list are not written, so a
            // deserialized instance has none of them.
            info.AddValue("TYPE", this.TYPE);
            info.AddValue("SERIAL_No", this.SERIAL_No);
            info.AddValue("DAZI", this.DAZI);
            info.AddValue("ZEN1", this.ZEN1);
            info.AddValue("ZEN2", this.ZEN2);
            info.AddValue("DZEN", this.DZEN);
            info.AddValue("NUMBER_OF_FREQUENCIES", this.NUMBER_OF_FREQUENCIES);
            info.AddValue("SINEX_CODE", this.SINEX_CODE);
            info.AddValue("isHaveAntaData", this.isHaveAntaData);
            info.AddValue("B_N", this.B_N);
        }
    }

}
