using System;

namespace QUADATIA.CoordLib
{

    /// <summary>
    /// 大地坐标结构
    /// </summary>
    public struct QUADATIACalusSeven
    {
        private string m_Name;

        /// <summary>
        /// 纬度
        /// </summary>
        private double m_B;

        /// <summary>
        /// 经度
        /// </summary>
        private double m_L;

        /// <summary>
        /// 大地高
        /// </summary>
        private double m_H;

        /// <summary>
        /// 投影值
        /// </summary>
        private double m_x;
        private double m_y;

        public double dDH;

        /// <summary>
        /// 纬度
        /// </summary>
        public double B { get { return m_B; } set { m_B = value; } }
        /// <summary>
        /// 经度
        /// </summary>
        public double L { get { return m_L; } set { m_L = value; } }
        /// <summary>
        /// 大地高
        /// </summary>
        public double H { get { return m_H; } set { m_H = value; } }
        /// <summary>
        /// 投影X坐标值
        /// </summary>
        public double x { get { return m_x; } set { m_x = value; } }
        /// <summary>
        /// 投影Y坐标
        /// </summary>
        public double y { get { return m_y; } set { m_y = value; } }

        /// <summary>
        /// 椭球高
        /// </summary>
        public double h{get{return dDH;} set{dDH=value;}}
    }

    /// <summary>
    /// 大地坐标分带
    /// </summary>
    public struct QUADATIACalusFour
    {
        private string m_Name;
        private double m_SX;

        private double m_SY;

        /// <summary>
        /// 分带值X 
        /// </summary>
        private double m_DX;

        /// <summary>
        /// 分带值Y 
        /// </summary>
        private double m_DY;
        /// <summary>
        /// 系统坐标值X
        /// </summary>
        public double SX { get { return m_SX; } set { m_SX = value; } }
        /// <summary>
        /// 系统坐标值Y
        /// </summary>
        public double SY { get { return m_SY; } set { m_SY = value; } }
        /// <summary>
        /// 分带X
        /// </summary>
        public double DX { get { return m_DX; } set { m_DX = value; } }
        /// <summary>
        /// 分带Y
        /// </summary>
        public double DY { get { return m_DY; } set { m_DY = value; } }
    }

    /// <summary>
    /// 空间直角坐标
    /// </summary>
    public struct QUADATIACalusH
    {
        /// <summary>
        /// X
        /// </summary>
        private double m_X;

        /// <summary>
        /// Y
        /// </summary>
        private double m_Y;

        /// <summary>
        /// Z
        /// </summary>
        private double m_Z;
        /// <summary>
        /// H
        /// </summary>
        private double m_H;

        /// <summary>
        /// X
        /// </summary>
        public double X { get { return m_X; } set { m_X = value; } }
        /// <summary>
        /// Y
        /// </summary>
        public double Y { get { return m_Y; } set { m_Y = value; } }
        /// <summary>
        /// Z
        /// </summary>
        public double Z { get { return m_Z; } set { m_Z = value; } }
        /// <summary>
        /// H
        /// </summary>
        public double H { get { return m_H; } set { m_H = value; } }
    }
}
