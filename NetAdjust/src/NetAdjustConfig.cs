using System;
using System.Runtime.Serialization;
using CMathClass;
using System.Xml.Serialization;

namespace NetAdjust
{
    /// <summary>
    /// 网平差配置
    /// </summary>
    [Serializable()]
    public class NetAdjustConfig:ISerializable 
    {
        #region 属性
        /// <summary>
        /// 判断不合格边联系着的点是否为独立网
        /// 若为true，那么不合格边联系点即使处于独立网中，也能参与平差
        /// </summary>
        public bool IsUneligibleLineJoinAjust;
        /// <summary>
        /// 自由网平差方式
        /// </summary>
        public int FreeAjustType = 0;

        /// <summary>
        /// This flag has no summary and is never set inside this class. Field initializers run
        /// before every constructor body, including the serialization constructor, so a new
        /// instance always starts with this false. The same holds for the other defaults here:
        /// FreeAjustType and BaslineDType at 0, robust estimation on, k0 at 1.5 and k1 at 4.0.
        /// </summary>
        public bool isCalcuedSevenParm = false;
        /// <summary>
        /// 高程拟合方式
        /// </summary>
        public int HeightFitMod;
        /// <summary>
        /// 固定误差
        /// </summary>
        public double FixedTolerance;
        /// <summary>
        /// 比较误差
        /// </summary>
        public double ScaledTolerance;
        /// <summary>
        /// 置信度
        /// </summary>
        public double SignificaceLevel;
        /// <summary>
        /// 基线的相对精度
        /// </summary>
        public double BSStdLoef;
        /// <summary>
        /// 基线验后方差值的确定
        /// </summary>
        public int BaslineDType = 0;
        /// <summary>
        /// 固定误差基线方差
        /// </summary>
        public double FixedBaselineStdX;
        /// <summary>
        /// 比例误差基线方差
        /// </summary>
        public double ScaledBaselineStdX;
        /// <summary>
        /// 固定误差基线方差
        /// </summary>
        public double FixedBaselineStdY;
        /// <summary>
        /// 比例误差基线方差
        /// </summary>
        public double ScaledBaselineStdY;
        /// <summary>
        /// 固定误差基线方差
        /// </summary>
        public double FixedBaselineStdZ;
        /// <summary>
        /// 比例误差基线方差
        /// </summary>
        public double ScaledBaselineStdZ;
        /// <summary>
        /// 是否用抗差估计
        /// </summary>
        public bool IsUsedKangchaMode = true;

        /// <summary>
        /// 抗差估计参数k0
        /// 根据文献 -《摄影测量学》.王之卓.武汉测绘科技大学出版社.1996.PP151 选取1.0~1.5
        /// </summary>
        public float Kangcha_k0 = 1.5f;

        /// <summary>
        /// 抗差估计参数k1
        /// 根据文献 -《摄影测量学》.王之卓.武汉测绘科技大学出版社.1996.PP151 选取3.0~8.0
        /// </summary>
        public float Kangcha_k1 = 4.0f;
        #endregion

        #region 构造函数
        /// <summary>
        /// 无参构造函数
        /// </summary>
        public NetAdjustConfig()
        { 
            
        }
        #endregion
        #region 构造函数
        /// <summary>
        /// 有参构造函数
        /// </summary>
        public NetAdjustConfig(SerializationInfo info, StreamingContext context)
        {
            
        }
        #endregion

        #region ISerializable 成员
        /// <summary>
        /// 序列化
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
        }
        #endregion
    }
}
