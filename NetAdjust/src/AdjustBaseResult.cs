/*
 * Common result container for every adjustment kind. It holds the point and line lists, their used
 * subsets, the a posteriori unit-weight error, and the chi-square test value, limits and outcome.
 * GetObjectData is not virtual: it writes these fields and then calls the virtual WriteObjectData
 * hook. A subclass therefore adds its own keys by overriding the hook, and reads them in a
 * constructor that chains to the deserialization constructor here.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace NetAdjust
{
    /// <summary>
    /// 所有平差计算结果的基类
    /// </summary>
    [Serializable()]
    public class AdjustBaseResult : ISerializable
    {
        /// <summary>
        /// 平差结果中每一个点的坐标，因为是组成了基线向量，所以每一个点都会有个平差坐标，包括被约束点
        /// </summary>
        public List<AdjustPoint> Points = new List<AdjustPoint>();
        /// <summary>
        /// 平差结果中每一条向量信息除了包括基线分量，还包括基线组成过程中的坐标的改正数和精度信息
        /// </summary>
        public List<Adjust3DLine> Lines = new List<Adjust3DLine>();
        /// <summary>
        /// 所有用到的平差点的列表，包括约束点
        /// </summary>
        public List<AdjustPoint> UsedPoints = new List<AdjustPoint>();
        /// <summary>
        /// 所有用到的平差向量的列表，也就是经检核后的可用向量
        /// </summary>
        public List<Adjust3DLine> Used3dLines = new List<Adjust3DLine>();
        /// <summary>
        /// 某次平差的后验单位权中误差
        /// </summary>
        public double FCB = 0;
        /// <summary>
        /// x2检核计算量
        /// </summary>
        public double X2CheckValue = 0;
        /// <summary>
        /// x2检核的限值
        /// </summary>
        public double[] X2CheckLimit = new double[2];
        /// <summary>
        /// 标记平差计算是否满足x2检核
        /// </summary>
        public bool IsX2checkEligible = false;


        public AdjustBaseResult()
        { }

        /// <summary>
        /// Reads the same keys GetObjectData writes. Subclasses reach this through base(info,
        /// context) before reading their own keys, so a key missing here makes the whole subclass
        /// load fail.
        /// </summary>
        public AdjustBaseResult(SerializationInfo info, StreamingContext context)
        {
            this.Points = (List<AdjustPoint>)info.GetValue("Points", typeof(List<AdjustPoint>));
            this.Lines = (List<Adjust3DLine>)info.GetValue("Lines", typeof(List<Adjust3DLine>));
            this.UsedPoints = (List<AdjustPoint>)info.GetValue("UsedPoints", typeof(List<AdjustPoint>));
            this.Used3dLines = (List<Adjust3DLine>)info.GetValue("Used3dLines", typeof(List<Adjust3DLine>));
            this.FCB = info.GetDouble("FCB");
            this.X2CheckValue = info.GetDouble("X2CheckValue");
            this.X2CheckLimit = (double[])info.GetValue("X2CheckLimit", typeof(double[]));
            this.IsX2checkEligible = info.GetBoolean("IsX2checkEligible");
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Points", this.Points);
            info.AddValue("Lines", this.Lines);
            info.AddValue("UsedPoints", this.UsedPoints);
            info.AddValue("Used3dLines", this.Used3dLines);
            info.AddValue("FCB", FCB);
            info.AddValue("X2CheckValue", X2CheckValue);
            info.AddValue("X2CheckLimit", X2CheckLimit);
            info.AddValue("IsX2checkEligible", IsX2checkEligible);
            // Runs after the common keys are written, so subclass keys are added last. Those keys
            // must not reuse a name from above, because AddValue throws on a duplicate name.
            this.WriteObjectData(info, context);
        }

        /// <summary>
        /// Default hook that adds nothing, so a result type with no extra state need not override
        /// it.
        /// </summary>
        protected virtual void WriteObjectData(SerializationInfo info, StreamingContext cxt)
        {
            return;
        }


    }
}
