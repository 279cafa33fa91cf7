/*
 * Holds the result of a WGS84-constrained adjustment and derives its control points from the used
 * points it inherits, without storing them separately.
 */
using System;
using System.Collections.Generic;
using NetAdjust;
using System.Runtime.Serialization;

namespace NetAdjust
{
    [Serializable]
    public class AdjustWGS84ConstrantResult : AdjustBaseResult
    {
        /// <summary>
        /// Builds a new list on every read, in UsedPoints order, skipping points whose RelatedCP is
        /// null, so adding to or removing from the returned list leaves UsedPoints unchanged.
        /// </summary>
        public List<ControlPoint> ControlPoints
        {
            get
            {
                List<ControlPoint> ret = new List<ControlPoint>();
                for (int i = 0; i < this.UsedPoints.Count; i++)
                {
                    if (this.UsedPoints[i].RelatedCP != null)
                    {
                        ret.Add(this.UsedPoints[i].RelatedCP);
                    }
                }
                return ret;
            }
        }

        public AdjustWGS84ConstrantResult() : base()
        {
        }

        // public 构造函数 :
        // 
        // SerializationInfo 和 StreamingContext 类的实例集向基类的构造函数递归传播，
        // 直至其中一个基类实现了实现 ISerializable 接口的构造函数并调用该接口。因此，
        // 在开始反序列化一个类时，将打开该类的反序列化构造函数，然后其他构造函数将继续在继承树的相反方向反序列化该对象。
        public AdjustWGS84ConstrantResult(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Writes no fields of its own, since ControlPoints is recomputed from UsedPoints rather
        /// than stored.
        /// </summary>
        protected override void WriteObjectData(SerializationInfo info, StreamingContext cxt)
        {
        }
    }


}
