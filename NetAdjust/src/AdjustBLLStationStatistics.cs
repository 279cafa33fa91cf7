using CMathAligorithm;

using CoordLib;

namespace NetAdjust

{
    /// <summary>
    /// Marks a message as plain content, an error or an alarm; an unset value defaults to Content.
    /// </summary>
    public enum AdjustInfoType { Content, Error, Alarm }
    /// <summary>
    /// 平差软件类型
    /// </summary>
    public enum AdjustType
    {
        /// <summary>
        /// 无基准平差，即网平差
        /// </summary>
        FreeAjust,
        /// <summary>
        /// 无约束平差，即是带约束平差
        /// </summary>
        WGS84ConstrantAdjust,
        /// <summary>
        /// 局部坐标系平差
        /// </summary>
        LocalConstrantAdjust,
        /// <summary>
        /// 平面坐标系平差
        /// </summary>
        Local2DAdjust
    }
}
