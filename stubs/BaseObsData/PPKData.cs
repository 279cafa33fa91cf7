// Stand-in for the post-processed (PPK) result record of the field controller's data library (BaseObsData): one
// epoch of a Hi-RTK PPK file, the 60-byte little-endian record that MELROTOR's GisDynamicInfoExport writes.
using System;

namespace BaseObsData
{
    [Serializable]
    public class PPKData
    {
        public DateTime StoreTime;
        /// <summary>解的类型：1单点，2浮点，4固定，5仅载波，其他为RTD</summary>
        public int PosType;
        /// <summary>WGS84，弧度与米</summary>
        public Blh BLH84 = new Blh();
        /// <summary>北、东、高程方向的中误差（米）</summary>
        public double sdx, sdy, sdz;
        public int SatNum;
        /// <summary>基准站位置与流动站天线高：记录里没有，为0</summary>
        public double baseb, basel, baseh, roverAntHeight;

        /// <summary>
        /// 读offset起的一条记录：int解的类型（Hi-RTK：1固定，2浮点，3 RTD，6单点，7无解），int年、月、日、时、分、秒，
        /// double B、L（弧度）、H，ushort PDOP，short卫星数，ushort平面与高程中误差（0.1毫米）。
        /// 无解或时间不成立的记录不读。
        /// </summary>
        public static bool TryParse(byte[] buf, int offset, out PPKData data)
        {
            data = null;
            int[] posTypes = { 0, 4, 2, 3, 0, 0, 1 };
            int sol = BitConverter.ToInt32(buf, offset);
            if (sol < 1 || sol >= posTypes.Length || posTypes[sol] == 0)
                return false;
            int[] t = new int[6];
            for (int i = 0; i < 6; i++)
                t[i] = BitConverter.ToInt32(buf, offset + 4 + 4 * i);
            if (t[0] < 1 || t[0] > 9999 || t[1] < 1 || t[1] > 12 || t[2] < 1 || t[2] > DateTime.DaysInMonth(t[0], t[1])
                || t[3] < 0 || t[3] > 23 || t[4] < 0 || t[4] > 59 || t[5] < 0 || t[5] > 59)
                return false;
            data = new PPKData();
            data.PosType = posTypes[sol];
            data.StoreTime = new DateTime(t[0], t[1], t[2], t[3], t[4], t[5]);
            data.BLH84 = new Blh(BitConverter.ToDouble(buf, offset + 28), BitConverter.ToDouble(buf, offset + 36), BitConverter.ToDouble(buf, offset + 44));
            data.SatNum = BitConverter.ToInt16(buf, offset + 54);
            // 平面中误差平分到北与东
            data.sdx = data.sdy = BitConverter.ToUInt16(buf, offset + 56) / 1e4 / Math.Sqrt(2);
            data.sdz = BitConverter.ToUInt16(buf, offset + 58) / 1e4;
            return true;
        }
    }
}
