/*
 * Extends the shared adjustment result with the list of plane baselines and a datum parameter
 * slot, and exposes ControlPoints as a filtered view of UsedPoints. Serialization reuses the base
 * class: its GetObjectData writes the common fields and then calls the WriteObjectData override
 * here, which adds only Ajust2DLines, so newDatumPar is not part of the saved data.
 */
using System;
using System.Collections.Generic;
using Position;
using System.Runtime.Serialization;
using QUADATIA.CoordLib;
using Algorithm;

namespace NetAdjust
{
    /// <summary>
    /// 二维平面约束平差计算处理结果
    /// </summary>
    [Serializable()]
    public class Adjust2DResult : AdjustBaseResult
    {
        /// <summary>
        /// 约束点列表，其实也是所有的控制点列表(排除不予解的点)，增加这个属性是为了更方便获取
        /// </summary>
        public List<ControlPoint> ControlPoints
        {
            get
            {
                // Builds a fresh list on every read, keeping the order of UsedPoints and skipping
                // points whose RelatedCP is null. Adding to or removing from the returned list
                // does not change the result object.
                List<ControlPoint> con = new List<ControlPoint>();
                for (int i = 0; i < this.UsedPoints.Count; i++)
                {
                    if (this.UsedPoints[i].RelatedCP != null)
                        con.Add(this.UsedPoints[i].RelatedCP);
                }
                return con;
            }
        }
        public List<Adjust2DLine> Ajust2DLines = new List<Adjust2DLine>();
        /// <summary>
        /// 最终计算得到的七参数值
        /// </summary>
        public QUADATIADatumPar newDatumPar = null;

        public Adjust2DResult()
        { }

        public Adjust2DResult(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.Ajust2DLines = (List<Adjust2DLine>)info.GetValue("Ajust2DLines", typeof(List<Adjust2DLine>));
        }

        protected override void WriteObjectData(SerializationInfo info, StreamingContext cxt)
        {
            info.AddValue("Ajust2DLines", this.Ajust2DLines);
        }

    }
}
