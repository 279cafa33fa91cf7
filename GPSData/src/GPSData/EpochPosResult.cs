/*
 * Stores one epoch's positioning solution: the number of satellites used, latitude, longitude and
 * height, receiver clock, their standard deviations, Cartesian standard deviations and PDOP, all
 * as float apart from the ushort count. It serializes through ISerializable using keys equal to
 * the field names.
 */
using System;
using System.Runtime.Serialization;

namespace GPSData
{
    [Serializable]
    public class EpochPosResult : ISerializable
    {
        public ushort usedNum = 0;//定位使用的卫星数
        public float b = 0.0f;//纬度
        public float l = 0.0f;//经度
        public float h = 0.0f;//高度
        public float clk = 0.0f;//接收机钟差
        public float Stdx = 0.0f;//纬度均方根
        public float Stdy = 0.0f;//经度均方根
        public float Stdh = 0.0f;//高度均方根
        public float StdClk = 0.0f;//接收机钟差均方根
        public float StdX = 0.0f;//X方均方根
        public float StdY = 0.0f;//Y方均方根
        public float StdZ = 0.0f;//Z方均方根
        public float PDOP = 0.0f;//几何误差

        public EpochPosResult()
        { }
        /// <summary>
        /// Must read exactly the keys and types that GetObjectData writes. usedNum is read as
        /// UInt16 and every other field as Single.
        /// </summary>
        public EpochPosResult(SerializationInfo info, StreamingContext context)
        {
            usedNum = info.GetUInt16("usedNum");
            b = info.GetSingle("b");
            l = info.GetSingle("l");
            h = info.GetSingle("h");
            clk = info.GetSingle("clk");
            Stdx = info.GetSingle("Stdx");
            Stdy = info.GetSingle("Stdy");
            Stdh = info.GetSingle("Stdh");
            StdClk = info.GetSingle("StdClk");
            StdX = info.GetSingle("StdX");
            StdY = info.GetSingle("StdY");
            StdZ = info.GetSingle("StdZ");
            PDOP = info.GetSingle("PDOP");
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("usedNum", usedNum);
            info.AddValue("b", b);
            info.AddValue("l", l);
            info.AddValue("h", h);
            info.AddValue("clk", clk);
            info.AddValue("Stdx", Stdx);
            info.AddValue("Stdy", Stdy);
            info.AddValue("Stdh", Stdh);
            info.AddValue("StdClk", StdClk);
            info.AddValue("StdX", StdX);
            info.AddValue("StdY", StdY);
            info.AddValue("StdZ", StdZ);
            info.AddValue("PDOP", PDOP);
        }
    }
}
