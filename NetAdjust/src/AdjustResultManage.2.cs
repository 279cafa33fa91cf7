/*
 * Groups the four kinds of adjustment result (free network, WGS84 constrained, local constrained
 * and 2D plane) so they can be saved and loaded as one object. Each slot starts null and is filled
 * independently. Serialization stores each slot under its own key, null included, and each
 * non-null result writes its own fields through its own GetObjectData.
 */
using System;
using System.Runtime.Serialization;

namespace NetAdjust
{
    /// <summary>
    /// 用来管理平差结果的类
    /// </summary>
    [Serializable()]
    public class AdjustResultManage : ISerializable
    {
        /// <summary>
        /// 自由网平差结果
        /// </summary>
        public AdjustFreeResult AdjustResultFree = null;
        /// <summary>
        /// WGS84约束平差计算处理结果
        /// </summary>
        public AdjustWGS84ConstrantResult AdjustResult84Cont = null;
        /// <summary>
        /// 地方坐标约束平差计算处理结果
        /// </summary>
        public AdjustLocalConstrantResult AdjustResultLocalCont = null;
        /// <summary>
        /// 二维平面约束平差计算处理结果
        /// </summary>
        public Adjust2DResult AdjustResult2D = null;

        public AdjustResultManage()
        { }

        /// <summary>
        /// Every key is always written, so every GetValue finds its name even when the stored
        /// result was null. In that case the field is restored as null.
        /// </summary>
        public AdjustResultManage(SerializationInfo info, StreamingContext context)
        {
            this.AdjustResultFree = (AdjustFreeResult)info.GetValue("AdjustResultFree", typeof(AdjustFreeResult));
            this.AdjustResult84Cont = (AdjustWGS84ConstrantResult)info.GetValue("AdjustResult84Cont", typeof(AdjustWGS84ConstrantResult));
            this.AdjustResultLocalCont = (AdjustLocalConstrantResult)info.GetValue("AdjustResultLocalCont", typeof(AdjustLocalConstrantResult));
            this.AdjustResult2D = (Adjust2DResult)info.GetValue("AdjustResult2D", typeof(Adjust2DResult));
        }
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("AdjustResultFree", this.AdjustResultFree);
            info.AddValue("AdjustResult84Cont", this.AdjustResult84Cont);
            info.AddValue("AdjustResultLocalCont", this.AdjustResultLocalCont);
            info.AddValue("AdjustResult2D", this.AdjustResult2D);
        }
    }
}
