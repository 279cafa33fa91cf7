using System.ComponentModel;
using System.Runtime.InteropServices;


//////////////////////////////////////////////////////////////////////////
// 基础数据结构（函数参数）
namespace QUADATIA.CoordLib
{
    #region 结构体定义
    /// <summary>
    /// 布尔沙七参数
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct ZHDITRFPar
    {
        /// <summary>
        /// 坐标从ITRF框架变换到HGCS的参数名称
        /// </summary>
        [DescriptionAttribute("坐标从ITRF框架变换到HGCS的参数名称")]
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        private string m_szITRF_PZ90;

        /// <summary>
        /// Tx 位移三参 单位 米 比，从GPS框架转换到Pz90
        /// </summary>
        [DescriptionAttribute("X坐标平移/位移-位移三参，单位米")]
        private double Tx;

        /// <summary>
        /// Ty 位移三参 单位 米 比，从GPS框架转换到Pz90
        /// </summary>
        [DescriptionAttribute("Y坐标平移/位移-位移三参，单位米")]
        private double Ty;

        /// <summary>
        /// Tz 位移三参 单位 米 比，从GPS框架转换到Pz90
        /// </summary>
        [DescriptionAttribute("Z坐标平移/位移-位移三参，单位米")]
        private double Tz;

        /// <summary>
        /// D 尺度因子四参 单位png 比，从GPS框架转换到Pz90
        /// </summary>
        [DescriptionAttribute("尺度因子四参，无量纲单位ppb")]
        private double Dm;

        /// <summary>
        /// Rx 旋转 单位加 角度单位　从ITRF94转换到Pz90 PZ90到ITRF94时为负数
        /// </summary>
        [DescriptionAttribute("X坐标旋转-旋转三参,单位弧度")]
        private double Rx;

        /// <summary>
        /// Ry 旋转 单位加 角度单位　从ITRF94转换到Pz90 PZ90到ITRF94时为负数
        /// </summary>
        [DescriptionAttribute("Y坐标旋转-旋转三参,单位弧度")]
        private double Ry;

        /// <summary>
        /// Rz 旋转 单位加 角度单位　从ITRF94转换到Pz90 PZ90到ITRF94时为负数
        /// </summary>
        [DescriptionAttribute("Z坐标旋转-旋转三参,单位弧度")]
        private double Rz;

        /// <summary>
        /// With sequential layout, field order fixes the marshalled record: a 64-byte ANSI name
        /// holding at most 63 characters plus a terminator, fourteen doubles in declared order,
        /// then the int flag. Reordering or inserting fields changes that layout.
        /// </summary>
        private double dTx;

        private double dTy;

        private double dTz;

        private double dDm;

        private double dRx;

        private double dRy;

        private double dRz;

        /// <summary>
        /// 方向标志，-1从Pz90坐标变换到GPS框架坐标框架；1从GPS坐标变换到Pz90坐标系
        /// </summary>
        [DescriptionAttribute("方向标志:Pz90变换到GPS框架下为-1；GPS框架变换到Pz90为1")]
        private int m_DirFlag;//方向
    }
    #endregion
}
