/*
 * Free-network result: the common result fields plus fixedPoint. fixedPoint is saved through the
 * WriteObjectData hook and restored by the chained deserialization constructor. When it is null it
 * is stored as null and comes back as null.
 */
using System;
using System.Runtime.Serialization;

namespace NetAdjust
{
    /// <summary>
    /// 自由网平差的计算结果
    /// </summary>
    [Serializable()]
    public class AdjustFreeResult : AdjustBaseResult
    {

        /// <summary>
        /// 在执行自由网平差时，为了保证解算没有秩亏，因此固定一个点不变，这个点的平差坐标将作为约束点的初始坐标
        /// </summary>
        public AdjustPoint fixedPoint = null;

        public AdjustFreeResult()
        { }

        public AdjustFreeResult(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.fixedPoint = (AdjustPoint)info.GetValue("fixedPoint", typeof(AdjustPoint));
        }
        protected override void WriteObjectData(SerializationInfo info, StreamingContext cxt)
        {
            info.AddValue("fixedPoint", this.fixedPoint);
        }


    }
}
