using System.ComponentModel;
using System.Runtime.InteropServices;



//////////////////////////////////////////////////////////////////////////
// 基础数据结构（函数参数）
namespace QUADATIA.CoordLib
{
    /// <summary>
    /// 定义了高斯平面坐标的数据结构
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct ZHDXY
    {
        /// <summary>
        /// 横坐标值Y，单位：米
        /// </summary>
        [DescriptionAttribute("横坐标值Y，单位：米")]
        private double Y;

        /// <summary>
        /// 纵坐标值X，单位：米
        /// </summary>
        [DescriptionAttribute("纵坐标值X，单位：米")]
        private double X;

        /// <summary>
        /// 椭球高，单位米
        /// </summary>
        [DescriptionAttribute("椭球高，单位米")]
        private double H;

        /// <summary>
        /// 垂线偏差南北分量 单位秒
        /// </summary>
        [DescriptionAttribute("垂线偏差南北分量 单位角秒")]
        private double NVerticaldeflection;

        /// <summary>
        /// 垂线偏差东西分量 单位秒
        /// </summary>
        [DescriptionAttribute("垂线偏差东西分量 单位角秒")]
        private double EVerticaldeflection;

        /// <summary>
        /// 大地高，单位米
        /// </summary>
        [DescriptionAttribute("大地高，单位：米")]
        private double m_fGH;

        /// <summary>
        /// 正常高，单位米
        /// </summary>
        [DescriptionAttribute("正常高，单位：米")]
        private double m_fNH;

        /// <summary>
        /// Field order, including this trailing reserve, fixes the marshalled layout of eight
        /// doubles in 64 bytes. Y comes before X, so keep this order.
        /// </summary>
        private double m_fReserve;
    }
}
