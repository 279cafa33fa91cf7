/*
 * Describes one control point: its name, its WGS84 geodetic position and, for each datum, a
 * controlled flag, a coordinate-type code, per-component selection flags and standard-deviation
 * arrays. The constructor stores a clone of the spatial position plus the coordinate-type codes of
 * both inputs; it keeps none of the plane position's coordinates. Clone copies every field to a
 * new instance but shares the position and the arrays with the source. Equality depends only on
 * the WGS84 position.
 */
using System;
using System.Xml.Serialization;
using Basic;
using Algorithm;
using Position;
using System.Runtime.Serialization;

namespace NetAdjust
{
    [Serializable]
    public class ControlPoint : ISerializable
    {
        /// <summary>
        /// 如果是控制点，并且参与了约束，那么这个值就代表1984约束结果。
        /// </summary>
        public Position.GeoPosition WGS84GeoPos { get; set; }

        public bool IsSelected;

        #region ground attribute
        /// <summary>
        /// 点名。
        /// </summary>
        public string PointName;

        #region A 基准坐标系
        public bool IsWGS84Controled;

        public int WgsCoordType;

        /// <summary>
        /// 大地坐标系统(B,L,H)中的哪一种参与了约束，0(B,L,H)，1(B,L),2(N)，3(E)，4(H)
        /// </summary>
        public bool[] WGS84ControlItems;

        /// <summary>
        /// 5种大地坐标中误差方差。不确定度构成。
        /// </summary>
        public double[] WGS84ControlStd;

        /// <summary>
        /// This field is static, so one tolerance value is shared by every ControlPoint, and
        /// changing it affects all of them.
        /// </summary>
        public static double CoordinateTolerance = 1e-06;
        #endregion A 基准坐标系

        #region B 地方坐标系
        public bool IsLocalControled;

        /// <summary>
        /// 地方坐标系统中的故宫控制点类型。0(N,E,H),1(N,E),2(X,Y),3(N),4(E),5(H),6(P),7(X),8(Y)
        /// </summary>
        public int LocalCPType;

        /// <summary>
        /// 地方坐标系统中那哪一种控制项参与了约束,
        /// 包括(B,L,H)14项，和(×,y)2种
        /// </summary>
        public bool[] LocalControlItems;

        /// <summary>
        /// 地方坐标系统9种投影坐标中误差均方差，平面或者地心直角坐标。不确定度构成。
        /// </summary>
        public double[] LocalControlStd;

        #endregion B 地方坐标系
        #endregion ground attribute
        #region 属性
        #endregion

        #region Other Attribute
        public string Comment;
        #endregion       
        #region 构造函数
        public ControlPoint()
        {
        }

        public ControlPoint(string PName,SpatialPosition SpaPos, PlanePosition localPos
            )
        {
            this.PointName = PName;
            // The clone keeps later changes to SpaPos from reaching this point. Because of the
            // `as` cast, the field becomes null rather than throwing when the clone is not a
            // GeoPosition.
            this.WGS84GeoPos = SpaPos.Clone() as Position.GeoPosition;
            this.WgsCoordType = (int)SpaPos.CoordType;
            // Only localPos's type code is read. The enum is cast to int to match the integer
            // codes listed on LocalCPType.
            this.LocalCPType = (int)localPos.CoordType;
        }
#endregion
        #region 序列化和反序列化相关
        /// <summary>
        /// Only WGS84GeoPos decides equality. Names, flags and local-datum data are ignored, so two
        /// points with different names but the same position compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            ControlPoint p2 = obj as ControlPoint;

            // Null or a non-ControlPoint object returns false before any position is compared.
            if (p2 == null) return false;

            if (this.WGS84GeoPos.Equals(p2.WGS84GeoPos)) return true;

            return false;
        }

        /// <summary>
        /// This is a shallow copy. WGS84GeoPos and the four arrays are the same references as in
        /// the source, so changing an element of newPoint.WGS84ControlStd also changes the
        /// original's. Unlike the constructor, this method does not clone the position.
        /// </summary>
        public ControlPoint Clone()
        {
            //首先复制Free结果的信息，然后是WGS84，最后是Local.
            ControlPoint newPoint = new ControlPoint();
            newPoint.PointName = this.PointName;
            newPoint.IsSelected = this.IsSelected;

            ///WGS84Result
            newPoint.WGS84GeoPos = this.WGS84GeoPos;
            newPoint.WgsCoordType = this.WgsCoordType;

            newPoint.IsWGS84Controled = this.IsWGS84Controled;
            newPoint.WGS84ControlItems = this.WGS84ControlItems;
            newPoint.WGS84ControlStd = this.WGS84ControlStd;

            ///LocalResult
            newPoint.IsLocalControled = this.IsLocalControled;
            newPoint.LocalCPType = this.LocalCPType;
            newPoint.LocalControlItems = this.LocalControlItems;
            newPoint.LocalControlStd = this.LocalControlStd;

            newPoint.Comment = this.Comment;

            return newPoint;
        }

        public ControlPoint(SerializationInfo info, StreamingContext context)
        {

        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
        }
        #endregion
    }
}
