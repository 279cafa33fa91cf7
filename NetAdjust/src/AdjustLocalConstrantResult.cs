/*
 * Local-coordinate constrained result. It adds a flag for whether seven parameters were solved, a
 * datum parameter slot, and a ControlPoints view over UsedPoints. Only the flag is added to the
 * saved data through the WriteObjectData hook, so newDatumPar is null on a restored object.
 */
using System;
using System.Collections.Generic;
using Position;
using System.Runtime.Serialization;
using QUADATIA.CoordLib;
namespace NetAdjust
{
    /// <summary>
    /// 地方坐标约束平差计算处理结果
    /// </summary>
    [Serializable()]
    public class AdjustLocalConstrantResult : AdjustBaseResult
    {
        /// <summary>
        /// 当进行空间向量约束平差后，是否自动依据控制点解算了七参数，
        /// </summary>
        public bool isCalcuedSevenParm = false;
        /// <summary>
        /// 最终计算得到的七参数值
        /// </summary>
        public QUADATIADatumPar newDatumPar = null;
        /// <summary>
        /// 约束点列表，其实也是所有的控制点列表(排除不予解的点)，增加这个属性是为了更方便获取
        /// </summary>
        public List<ControlPoint> ControlPoints
        {
            get
            {
                // Rebuilt on each read from UsedPoints in order, leaving out entries whose
                // RelatedCP is null. An empty UsedPoints gives an empty list, never null.
                List<ControlPoint> con = new List<ControlPoint>();
                for (int i = 0; i < this.UsedPoints.Count; i++)
                {
                    if (this.UsedPoints[i].RelatedCP != null)
                        con.Add(this.UsedPoints[i].RelatedCP);
                }
                return con;
            }
        }

        public AdjustLocalConstrantResult()
        { }

        public AdjustLocalConstrantResult(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.isCalcuedSevenParm = info.GetBoolean("isCalcuedSevenParm");
        }
        protected override void WriteObjectData(SerializationInfo info, StreamingContext cxt)
        {
            info.AddValue("isCalcuedSevenParm", this.isCalcuedSevenParm);
        }


    }
}
