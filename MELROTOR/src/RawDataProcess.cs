/*
 * Replaces positions in a file of raw GPS records with PPK results, then saves the edited
 * collection back over the same file. The two private update overloads read a binary PPK result
 * file into a dictionary keyed by whole-second time strings, and match each record by its receive
 * time. The two public overloads take a PPK list and pass each record to replacePPKResult, which
 * averages the best results between the record's start and receive times. STATIC records are
 * skipped, and a result is applied only when compareSolType ranks it above the record's current
 * type. After the position is replaced, convert projects the ground coordinate into NEZ values.
 * The return codes are: the replaced count, -5 for an empty path, -3 when the raw load fails, -2
 * when there is no PPK data, and -1 when the save fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using BaseObsData;
using Position;
using QUADATIA.CoordLib;

namespace MELROTOR
{
    public class RawDataProcess
    {

        /// <summary>
        /// This is the dictionary path. Each record is matched by its receive time alone, so a
        /// single PPK epoch can replace it. Only the observation, type and NEZ are rewritten;
        /// unlike replacePPKResult, it does not touch base, precision or antenna fields.
        /// </summary>
        private static int update(String rawFilePath, String ppkFilePath, double timezone,
            QUADATIADatumPar datumPar, QUADATIATempPar tempPar)
        {
            if (rawFilePath.Equals("") || ppkFilePath.Equals(""))
            {
                return -5;
            }

            GPSRawdataCollection rawDatas = new GPSRawdataCollection();
            if (!rawDatas.loadFile(rawFilePath))
            {
                return -3;//加载原始数据失败
            }

            Dictionary<string, PPKData> ppkDic = new Dictionary<string, PPKData>();

            if (!loadPPKData(ppkFilePath, ref ppkDic))
            {
                return -2;//加载ppk结果文件失败
            }

            int count = 0;
            for (int i = 0; i < rawDatas.size(); i++)
            {
                GPSRawData data = rawDatas.get(i);
                if (ppkDic.Count > 0 && data.getType() != SolutionType.STATIC)
                {
                    // The converted value is used as DateTime ticks and formatted to whole
                    // seconds, the same key format that loadPPKData builds. For example, a record
                    // at 10:00:00.7 and a result at 10:00:00.2 both become the key ending
                    // 10:00:00.
                    string recTime = new DateTime(U.javaDateToDonetDate(timezone, data.getRecTime()))
                        .ToString("yyyy-MM-dd HH:mm:ss");
                    // A matching time is not enough on its own. The PPK type must also outrank the
                    // record's current type, so the declared order of SolutionType decides which
                    // results win.
                    if (ppkDic.ContainsKey(recTime) && compareSolType(data.getType(), ppkDic[recTime].PosType))
                    {
                        Blh blh = new Blh();
                        blh.B = ppkDic[recTime].BLH84.B;
                        blh.L = ppkDic[recTime].BLH84.L;
                        blh.H = ppkDic[recTime].BLH84.H;
                        data.setObs(blh);
                        data.setType(parsePPKType(ppkDic[recTime].PosType));

                        // getGroundBLH is read only after setObs. The resulting NEZ is stored as
                        // NEZ0 in both branches; without slope correction it is also stored as
                        // NEZ, otherwise NEZ is left to slopeCorrect.
                        Blh blh2 = data.getGroundBLH();
                        NEZ nez = convert(datumPar, tempPar, blh2);
                        if (data.isUseSlopeCorrect())
                        {
                            data.setNEZ0(nez);
                            data.slopeCorrect();
                        }
                        else
                        {
                            data.setNEZ0(nez);
                            data.setNEZ(nez);
                        }
                        count++;
                    }//end: if (ppkDic.ContainsKey(recTime) && ...)
                }//end: if (ppkDic.Count > 0 && ...)
            }//end: for (int i = 0; i < rawDatas.size(); i++)

            // The save overwrites the loaded file path. If the save fails, the result is -1 even
            // though records were already changed in memory.
            if (rawDatas.saveFile(rawFilePath))
            {
                return count;
            }
            else
            {
                return -1;//保存原始数据失败
            }
        }


        /// <summary>
        /// Follows the same flow as the int overload, but also returns the edited collection. The
        /// code goes out through result: on failure it is negative and the return is null, and on
        /// success it is the replaced count and the return is the saved collection.
        /// </summary>
        private static GPSRawdataCollection update(String rawFilePath, String ppkFilePath, double timezone,
            QUADATIADatumPar datumPar, QUADATIATempPar tempPar, ref int result)
        {
            if (rawFilePath.Equals("") || ppkFilePath.Equals(""))
            {
                result = -5;
                return null;
            }

            GPSRawdataCollection rawDatas = new GPSRawdataCollection();
            if (!rawDatas.loadFile(rawFilePath))
            {
                result = -3;
                return null;//加载原始数据失败
            }

            Dictionary<string, PPKData> ppkDic = new Dictionary<string, PPKData>();

            if (!loadPPKData(ppkFilePath,ref ppkDic))
            {
                result = -2;
                return null;//加载ppk结果文件失败
            }

            int count = 0;
            for (int i = 0; i < rawDatas.size(); i++)
            {
                GPSRawData data = rawDatas.get(i);
                if (ppkDic.Count > 0 && data.getType() != SolutionType.STATIC)
                {
                    string recTime = new DateTime(U.javaDateToDonetDate(timezone, data.getRecTime()))
                        .ToString("yyyy-MM-dd HH:mm:ss");
                    if (ppkDic.ContainsKey(recTime) && compareSolType(data.getType(), ppkDic[recTime].PosType))
                    {
                        Blh blh = new Blh();
                        blh.B = ppkDic[recTime].BLH84.B;
                        blh.L = ppkDic[recTime].BLH84.L;
                        blh.H = ppkDic[recTime].BLH84.H;
                        data.setObs(blh);
                        data.setType(parsePPKType(ppkDic[recTime].PosType));

                        Blh blh2 = data.getGroundBLH();
                        NEZ nez = convert(datumPar, tempPar, blh2);
                        if (data.isUseSlopeCorrect())
                        {
                            data.setNEZ0(nez);
                            data.slopeCorrect();
                        }
                        else
                        {
                            data.setNEZ0(nez);
                            data.setNEZ(nez);
                        }
                        count++;
                    }//end: if (ppkDic.ContainsKey(recTime) && ...)
                }//end: if (ppkDic.Count > 0 && ...)
            }//end: for (int i = 0; i < rawDatas.size(); i++)

            if (rawDatas.saveFile(rawFilePath))
            {
                result = count;
                return rawDatas;
            }
            else
            {
                result = -1;
                return null;
            }
        }


        /// <summary>
        /// This is the list path. An empty list is rejected up front with -2. Each non-STATIC
        /// record goes to replacePPKResult, which can merge several PPK epochs into one record.
        /// </summary>
        public static int update(String rawFilePath, List<PPKData> ppkDatas, double timezone,
            QUADATIADatumPar datumPar, QUADATIATempPar tempPar)
        {
            if (rawFilePath.Equals(""))
            {
                return -5;
            }
            if (ppkDatas.Count == 0)
            {
                return -2;
            }

            GPSRawdataCollection rawDatas = new GPSRawdataCollection();
            if (!rawDatas.loadFile(rawFilePath))
            {
                return -3;//加载原始数据失败
            }

            int count = 0;
            for (int i = 0; i < rawDatas.size(); i++)
            {
                GPSRawData data = rawDatas.get(i);
                if (data.getType() == SolutionType.STATIC)
                {
                    continue;
                }

                if (replacePPKResult(timezone, data, datumPar, tempPar, ppkDatas))
                {
                    count++;
                }
            }//end: for (int i = 0; i < rawDatas.size(); i++)

            if (rawDatas.saveFile(rawFilePath))
            {
                return count;
            }
            else
            {
                return -1;//保存原始数据失败
            }
        }


        /// <summary>
        /// Works like the list overload above, but also returns the saved collection. result
        /// carries the count or the negative code, and every failure returns null.
        /// </summary>
        public static GPSRawdataCollection update(String rawFilePath, double timezone, int lang,
            List<PPKData> ppkDatas, QUADATIADatumPar datumPar, QUADATIATempPar tempPar, ref int result)
        {
            if (rawFilePath.Equals(""))
            {
                result = -5;//库文件不能为空
                return null;
            }
            if (ppkDatas.Count == 0)
            {
                result = -2;//ppk结果文件解析错误
                return null;
            }

            GPSRawdataCollection rawDatas = new GPSRawdataCollection();
            if (!rawDatas.loadFile(rawFilePath))
            {
                result = -3;//库文件解析错误
                return null;
            }

            int count = 0;
            for (int i = 0; i < rawDatas.size(); i++)
            {
                GPSRawData data = rawDatas.get(i);
                if (data.getType() == SolutionType.STATIC)
                {
                    continue;
                }

                if (replacePPKResult(timezone, data, datumPar, tempPar, ppkDatas))
                {
                    count++;
                }
            }//end: for (int i = 0; i < rawDatas.size(); i++)

            if (rawDatas.saveFile(rawFilePath))
            {
                result = count;
                return rawDatas;
            }
            else
            {
                result = -1;
                return null;
            }
        }


        /// <summary>
        /// Reads the file in two passes. A text read checks that the first line carries a Ver:
        /// number; for versions 1.1 or higher the file is then reopened as bytes and scanned for
        /// fixed-size records. Returns true when ppkDic ends up non-empty; for lower versions
        /// nothing is parsed, so the result depends only on what ppkDic already held.
        /// </summary>
        public static bool loadPPKData(string ppkFilePath, ref Dictionary<string, PPKData> ppkDic)
        {
            StreamReader sr = File.OpenText(ppkFilePath);
            // An empty file, where Peek returns -1, fails before any parsing.
            if (sr.Peek() == -1)
            {
                sr.Close();
                return false;
            }

            string str = sr.ReadLine();
            // The version is everything after Ver: up to the line end, parsed with Double.Parse. A
            // first line without the tag fails the load.
            Match result = Regex.Match(str, @"Ver:([^\r\n]+)");
            double version = 0;
            if (result.Success)
            {
                version = Double.Parse(result.Groups[1].Value);
            }
            else
            {
                sr.Close();
                return false;
            }

            if (version >= 1.1)
            {
                sr.Close();
                // The text reader is closed before the binary open. The byte scan therefore starts
                // at offset 0 and passes over the header line itself.
                FileStream inputStream = File.Open(ppkFilePath, FileMode.Open);
                int hasRead = 0;
                // This is a 64 KB working buffer, and iRead counts how many of its bytes are
                // valid.
                byte[] listBuffer = new byte[1024 * 64];
                int iRead = inputStream.Read(listBuffer, 0, listBuffer.Length);
                bool isEOF = false;

                for (int i = 0; i < iRead; i++)
                {
                    // Refills the buffer when fewer than 1024 bytes remain past i: the unread tail
                    // moves to the front and the freed space is read from the stream. For example,
                    // iRead 65536 and i 64600 leave a 936-byte tail; up to 64600 bytes are read
                    // behind it, iRead becomes 936 + result1, and i = -1 makes the loop resume at
                    // 0. A zero-byte read sets isEOF, and the tail is then scanned without further
                    // refills.
                    if ((iRead - i) < 1024 && !isEOF)
                    {
                        byte[] buffer = new byte[1024 * 64 + i - iRead];
                        int result1 = inputStream.Read(buffer, 0, buffer.Length);
                        if (result1 > 0)
                        {
                            byte[] b = new byte[1024 * 64];
                            Array.Copy(listBuffer, i, b, 0, listBuffer.Length - i);
                            Array.Copy(buffer, 0, b, listBuffer.Length - i, buffer.Length);
                            b.CopyTo(listBuffer, 0);
                            iRead = iRead - i + result1;
                            i = -1;
                            continue;
                        }
                        isEOF = true;
                    }

                    try
                    {
                        // This is a small state machine. Bytes are ignored until the first LF (10),
                        // which ends the text header line (CR LF on Windows, LF alone on Linux).
                        // After that, only binary records are read.
                        switch (hasRead)
                        {
                            case 0:
                                {
                                    if (10 == listBuffer[i])
                                    {
                                        hasRead = 2;
                                    }

                                    break;
                                }
                            case 1:
                                {
                                    if (10 == listBuffer[i])
                                    {
                                        hasRead = 2;
                                    }
                                    break;
                                }
                            case 2:
                                {
                                    // A record needs 60 bytes starting at i. When fewer remain,
                                    // the byte is passed over without parsing.
                                    if ((iRead - (60 + i)) < 0)
                                    {
                                        continue;
                                    }
                                    PPKData ppkRst;
                                    // Keys use the same whole-second format as the raw records. A
                                    // later result in the same second is ignored, so the first one
                                    // read is kept.
                                    if (PPKData.TryParse(listBuffer, i, out ppkRst))
                                    {
                                        String keyTime = ppkRst.StoreTime.ToString("yyyy-MM-dd HH:mm:ss");
                                        if (!ppkDic.ContainsKey(keyTime))
                                        {
                                            ppkDic.Add(keyTime, ppkRst);//ppk是每秒1个结果,只可能有唯一的时间
                                        }
                                    }
                                    // Together with the loop's i++, this advances exactly 60 bytes
                                    // whether or not TryParse succeeded. The scan therefore relies
                                    // on records lying back to back after the header.
                                    i = i + 59; //滑动59个字节

                                    break;
                                }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                try{
                    inputStream.Close();
                }catch(Exception){
                }
            }
            else
            {
                sr.Close();
            }
            return ppkDic.Count > 0;
        }


        /// <summary>
        /// 合并原始观测数据和后处理解算数据
        /// 1、时统：取历元开始时刻至结束时刻之间的后处理结果；
        /// 2、数据融合：优先取固定解，其次类型5的解，再次浮点解，求平均值；
        /// </summary>
        public static bool replacePPKResult(double timezone, BaseObsData.GPSRawData rawdata, QUADATIA.CoordLib.QUADATIADatumPar datumPar, 
            QUADATIA.CoordLib.QUADATIATempPar tempPar, List<PPKData> ppkDatas)
        {
            #region 数据时统
            // Both window ends are cut to whole seconds. When they are equal, only the PPK entry
            // with exactly that second is considered.
            string startTime = new DateTime(U.javaDateToDonetDate(timezone, rawdata.getStartTime())).ToString("yyyy-MM-dd HH:mm:ss");
            string endTime = new DateTime(U.javaDateToDonetDate(timezone, rawdata.getRecTime())).ToString("yyyy-MM-dd HH:mm:ss");

            List<PPKData> confiPPK = new List<PPKData>();
            // start stays -1 until an entry matches startTime. end defaults to the last index, so
            // if no entry matches endTime, every entry after the start is eligible.
            int start = -1;
            int end = ppkDatas.Count - 1;
            // The scan relies on ppkDatas being in time order. It collects only after the first
            // startTime match and stops at the first endTime match. If startTime never matches,
            // confiPPK stays empty and the method returns false.
            for (int i = 0; i < ppkDatas.Count; i++)
            {
                if (ppkDatas[i].StoreTime.ToString("yyyy-MM-dd HH:mm:ss").Equals(startTime))
                {
                    start = i;
                    // Each entry in the window must still outrank the record's current type;
                    // lower-ranked epochs are dropped.
                    if (compareSolType(rawdata.getType(), ppkDatas[i].PosType))
                    {
                        confiPPK.Add(ppkDatas[i]);
                    }
                    if (startTime.Equals(endTime))
                    {
                        break;
                    }
                }
                
                if(!startTime.Equals(endTime) && start != -1){
                    // i > start skips the start entry, which was already handled above. Contains
                    // keeps the same object from being added twice.
                    if (i > start && i <= end)
                    {
                        if (compareSolType(rawdata.getType(), ppkDatas[i].PosType)
                            && !confiPPK.Contains(ppkDatas[i]))
                        {
                            confiPPK.Add(ppkDatas[i]);
                        }
                    }
                    // The endTime entry is collected before the break, so the window includes both
                    // ends. For example, 10:00:00 to 10:00:03 over a one-per-second list can
                    // gather four entries.
                    if (ppkDatas[i].StoreTime.ToString("yyyy-MM-dd HH:mm:ss").Equals(endTime))
                    {
                        end = i;
                        break;
                    }
                }
            }//end: for (int i = 0; i < ppkDatas.Count; i++)
            #endregion

            #region 数据融合
            if (confiPPK.Count == 0)
            {
                return false;
            }

            // Quality tiers are tried in turn: PosType 4 (FIX), then 5 (ONLY_CARRIER), then 2
            // (FLOAT). Only the first non-empty tier is averaged, so one fixed epoch outweighs any
            // number of float ones. Other types never contribute, and a window holding only them
            // returns false.
            List<PPKData> fixs = new List<PPKData>();
            foreach (PPKData ppkdata in confiPPK)
            {
                if (ppkdata.PosType == 4)
                {
                    fixs.Add(ppkdata);
                }
            }
            if (fixs.Count == 0)
            {
                foreach (PPKData ppkdata in confiPPK)
                {
                    if (ppkdata.PosType == 5)
                    {
                        fixs.Add(ppkdata);
                    }
                }
            }
            if (fixs.Count == 0)
            {
                foreach (PPKData ppkdata in confiPPK)
                {
                    if (ppkdata.PosType == 2)
                    {
                        fixs.Add(ppkdata);
                    }
                }
            }
            if (fixs.Count == 0)
            {
                return false;
            }

            // Coordinates, precisions and satellite counts are plain means. sats uses integer
            // division, so counts of 7 and 8 average to 7. Every entry in fixs shares one PosType,
            // which is taken from the first.
            double b = 0, l = 0, h = 0;
            float sdx = 0, sdy = 0, sdz = 0;
            int sats = 0;
            int type = fixs[0].PosType;
            foreach (PPKData data in fixs)
            {
                b += data.BLH84.B;
                l += data.BLH84.L;
                h += data.BLH84.H;
                sdx += (float)data.sdx;
                sdy += (float)data.sdy;
                sdz += (float)data.sdz;
                sats += data.SatNum;
            }//end: foreach (PPKData data in fixs)
            b = b / fixs.Count;
            l = l / fixs.Count;
            h = h / fixs.Count;
            sats = sats / fixs.Count;
            sdx = sdx / fixs.Count;
            sdy = sdy / fixs.Count;
            sdz = sdz / fixs.Count;

            Blh blh = new Blh(b, l, h);
            // The averaged rover and the first entry's base are both converted to spatial
            // positions. The baseline length is then the straight-line distance between them.
            Position.GeoPosition geop = new Position.GeoPosition(b, l, h);
            Position.SpatialPosition sp = geop.ConvertToSpatialPosition();

            rawdata.setObs(blh);
            // Base coordinates, antenna height and target height come only from the first selected
            // entry; the other entries add only to the averages.
            Blh baseBLH = new Blh(fixs[0].baseb, fixs[0].basel, fixs[0].baseh);
            Position.GeoPosition geopBase = new Position.GeoPosition(fixs[0].baseb, fixs[0].basel, fixs[0].baseh);
            Position.SpatialPosition spBase = geopBase.ConvertToSpatialPosition();

            rawdata.setBaseBlh(baseBLH);
            rawdata.setPrecise(sdx, sdy, sdz);
            rawdata.setSvsShared(sats);
            double station = Math.Sqrt(Math.Pow(spBase.x - sp.x, 2) + Math.Pow(spBase.y - sp.y, 2)
                + Math.Pow(spBase.z - sp.z, 2));
            rawdata.setStation(station);
            rawdata.setAntH(fixs[0].roverAntHeight);
            // Antenna height is marked perpendicular and both phase biases are set to zero,
            // replacing whatever the raw record held.
            rawdata.setAntHType(AntHeightType.PERPENDICULAR);
            rawdata.setTargetHeight(fixs[0].roverAntHeight);
            rawdata.getAntenna().setL1PhaseBias(0);
            rawdata.getAntenna().setL2PhaseBias(0);
            rawdata.setType(parsePPKType(type));

            // NEZ is derived only after the position and antenna fields are written, using the
            // same NEZ0/NEZ handling as the dictionary overloads.
            Blh blh2 = rawdata.getGroundBLH();
            NEZ nez = convert(datumPar, tempPar, blh2);
            if (rawdata.isUseSlopeCorrect())
            {
                rawdata.setNEZ0(nez);
                rawdata.slopeCorrect();
            }
            else
            {
                rawdata.setNEZ0(nez);
                rawdata.setNEZ(nez);
            } 

            return true;
            #endregion
        }


        /// <summary>
        /// Returns true when the record's type compares below the enum value mapped from the PPK
        /// code. The enum's declared order therefore decides which results may replace a record.
        /// </summary>
        private static bool compareSolType(BaseObsData.SolutionType type, int ppkType)
        {
            return type < parsePPKType(ppkType);
        }

        /// <summary>
        /// Any code other than 1, 2, 4 or 5, including 3, maps to RTD, so an unknown code still
        /// gets a type that compareSolType can rank.
        /// </summary>
        private static BaseObsData.SolutionType parsePPKType(int ppkType){
            if (ppkType == 1)
            {
                return BaseObsData.SolutionType.SINGLE;
            }
            else if (ppkType == 2)
            {
                return BaseObsData.SolutionType.FLOAT;
            }
            else if (ppkType == 4)
            {
                return BaseObsData.SolutionType.FIX;
            }
            else if (ppkType == 5)
            {
                return BaseObsData.SolutionType.ONLY_CARRIER;
            }
            else
            {
                return BaseObsData.SolutionType.RTD;
            }
        }

        /// <summary>
        /// A null ground position gives a null NEZ, which callers then store as NEZ0. Otherwise
        /// Coord.BLHtoxyh projects latitude, longitude and height into plane x, y and height
        /// through its ref arguments.
        /// </summary>
        private static NEZ convert(QUADATIADatumPar datum, QUADATIATempPar tempPar, Blh blh)
        {
            if (blh == null)
            {
                return null;
            }
            double x = 0.0, y = 0.0, h = 0.0;
            Coord.BLHtoxyh(datum, tempPar, blh.B, blh.L, blh.H, ref x, ref y, ref h);
            return new NEZ(x, y, h);
        }
    }
}
