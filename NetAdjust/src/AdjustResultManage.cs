/*
 * Keeps the four adjustment outcomes (free network, WGS84-constrained, local-constrained and 2D)
 * in one container and serializes whichever of them are present. Each outcome derives from
 * AdjustBaseResult, which holds the point and line lists, FCB, X2CheckValue with its limits and
 * its pass flag. Serialization starts at the container's GetObjectData, which adds each non-null
 * result as a value. Each result then writes itself through AdjustBaseResult.GetObjectData, which
 * hands off to the virtual WriteObjectData so that subclasses extend it by overriding and calling
 * base first.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Algorithm;
using Position;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace NetAdjust
{
    /// <summary>
    /// 所有闭合差信息。
    /// </summary>
    [Serializable]
    public class AdjustResultManage : ISerializable
    {
        /// <summary>
        /// Null until a free-network result is assigned; while null it is left out of serialization
        /// entirely.
        /// </summary>
        public AdjustFreeResult AdjustResultFree; //无自由网平差。

        public AdjustWGS84ConstrantResult AdjustResult84Cont;

        public AdjustLocalConstrantResult AdjustResultLocalCont;

        public Adjust2DResult AdjustResult2D;

        public AdjustResultManage()
        {
        }

        #region 序列化和反序列化相关
        public AdjustResultManage(SerializationInfo info, StreamingContext context)
            : base()
        {
        }

        /// <summary>
        /// Each non-null result is added under a key equal to its field name. A null result adds no
        /// key at all, so a missing key means that result was null when it was written.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            ///Free Adjust
            if (this.AdjustResultFree != null)
            {
                info.AddValue("AdjustResultFree", this.AdjustResultFree);
            }
            if (this.AdjustResult84Cont != null)
            {
                info.AddValue("AdjustResult84Cont", this.AdjustResult84Cont);
            }
            if (this.AdjustResultLocalCont != null)
            {
                info.AddValue("AdjustResultLocalCont", this.AdjustResultLocalCont);
            }
            if (this.AdjustResult2D != null)
            {
                info.AddValue("AdjustResult2D", this.AdjustResult2D);
            }
        }
        #endregion
    }

    /// <summary>
    /// 平差结果基本的信息。
    /// </summary>
    [Serializable]
    public class AdjustBaseResult : ISerializable
    {
        /// <summary>
        /// All four lists start as null rather than empty, so callers must check for null before
        /// iterating. The Used lists are held apart from the full Points and Lines lists.
        /// </summary>
        public List<AdjustPoint> Points = null;

        public List<Adjust3DLine> Lines = null;

        public List<AdjustPoint> UsedPoints = null;

        public List<Adjust3DLine> Used3dLines = null;

        public double FCB;

        public double X2CheckValue;

        /// <summary>
        /// The array length is not fixed here; it is whatever the code that fills X2CheckValue
        /// assigns.
        /// </summary>
        public double[] X2CheckLimit;

        public bool IsX2checkEligible;

        public AdjustBaseResult()
        {
        }

        #region 序列化和反序列化相关
        public AdjustBaseResult(SerializationInfo info, StreamingContext context)
            : base()
        {

        }

        /// <summary>
        /// This method is not virtual, so subclasses cannot replace it. It writes nothing itself
        /// and forwards to WriteObjectData, which each result type overrides to add its own values.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            //要求继承类，完成自己的结果序列化
            this.WriteObjectData(info, context);
        }

        /// <summary>
        /// Every override in this file calls this base version first, so any base-level values
        /// added here are written before the subclass's values.
        /// </summary>
        protected virtual void WriteObjectData(SerializationInfo info, StreamingContext cxt)
        {
        }
        #endregion
    }

    /// <summary>
    /// 无自由网平差结果信息。
    /// </summary>
    [Serializable]
    public class AdjustFreeResult : AdjustBaseResult
    {
        /// <summary>
        /// The free network's fixed point. It stays null until assigned.
        /// </summary>
        public AdjustPoint fixedPoint = null;

        public AdjustFreeResult()
            : base()
        {
        }

        #region 序列化和反序列化相关
        public AdjustFreeResult(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        protected override void WriteObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext cxt)
        {
            base.WriteObjectData(info, cxt);
        }
        #endregion

    }

    /// <summary>
    /// 1984椭球约束结果信息。
    /// </summary>
    [Serializable]
    public class AdjustWGS84ConstrantResult : AdjustBaseResult
    {
        private List<ControlPoint> controlPoints;

        /// <summary>
        /// There is no setter, so callers cannot replace the list. The getter returns the list
        /// reference itself, so callers can still add or remove entries.
        /// </summary>
        public List<ControlPoint> ControlPoints
        {
            get { return controlPoints; }
        }

        public AdjustWGS84ConstrantResult()
        { }

        #region 序列化和反序列化相关
        /// <summary>
        /// Passes the serialization data on to the base constructor, as the other result types'
        /// deserializing constructors also do.
        /// </summary>
        public AdjustWGS84ConstrantResult(SerializationInfo info, StreamingContext context):base(info,context)
         {

         }

        protected override void WriteObjectData(SerializationInfo info, StreamingContext cxt)
        {
            base.WriteObjectData(info, cxt);
        }
        #endregion
    }

    /// <summary>
    /// 地方系约束结果信息。使用Free网结果坐标与WGS84约束结果坐标的七参数进行转换。
    /// </summary>
    [Serializable]
    public class AdjustLocalConstrantResult : AdjustBaseResult
    {
        public AdjustLocalConstrantResult()
        { }

        private List<ControlPoint> controlPoints;

        public List<ControlPoint> ControlPoints
        {
            get { return controlPoints; }
        }

        public bool isCalcuedSevenParm;

        #region 序列化和反序列化相关
        public AdjustLocalConstrantResult(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }

        protected override void WriteObjectData(SerializationInfo info, StreamingContext cxt)
        {
            base.WriteObjectData(info, cxt);
        }
        #endregion
    }

    /// <summary>
    /// 二维平差结果信息。
    /// </summary>
    [Serializable]
    public class Adjust2DResult : AdjustBaseResult
    {
        private List<ControlPoint> controlPoints;

        public List<ControlPoint> ControlPoints
        {
            get { return controlPoints; }
        }

        /// <summary>
        /// The 2D line vectors of this result, held beside the 3D Lines it inherits from
        /// AdjustBaseResult.
        /// </summary>
        public List<Adjust2DLine> Ajust2DLines;

        public Adjust2DResult()
        {
        }

        #region 序列化和反序列化相关
        public Adjust2DResult(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        protected override void WriteObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext cxt)
        {
            base.WriteObjectData(info, cxt);
        }
        #endregion
    }
}
