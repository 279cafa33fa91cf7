/*
 * Holds one network point for adjustment: its name, input WGS84 Cartesian and local topocentric
 * positions, the adjusted results, two 3×3 deviation matrices, a connection flag and an optional
 * linked control point. The constructor and Clone call Clone or the Matrix copy constructor on
 * each position and matrix instead of assigning the references. Equality rests on the point name
 * alone. The ISerializable members write and read the same nine keys, so the two lists must change
 * together.
 */
using System;
using Position;
using System.Runtime.Serialization;
using QUADATIA.CoordLib;
using Algorithm;

namespace NetAdjust
{
    /// <summary>
    /// 平差点信息
    /// </summary>
    [Serializable]
    public class AdjustPoint : ISerializable
    {
        /// <summary>
        /// 平差点名称
        /// </summary>
        public string PName;
        /// <summary>
        /// WGS84空间直角坐标
        /// </summary>
        public SpatialPosition WGS84Pos = new SpatialPosition();
        /// <summary>
        /// WGS84大地坐标
        /// </summary>
        public GeoPosition WGS84GeoPos { set { WGS84Pos = value.ConvertToSpatialPosition(); } get { return WGS84Pos.ConvertToGeoPosition(); } }
        /// <summary>
        /// 本地站心坐标
        /// </summary>
        public PlanePosition LocalPos = new PlanePosition();
        /// <summary>
        /// WGS84空间直角坐标平差点
        /// </summary>
        public SpatialPosition WGS84PosAjusted = new SpatialPosition();
        /// <summary>
        /// 本地站心坐标平差点
        /// </summary>
        public PlanePosition LocalPosAjusted = new PlanePosition();
        /// <summary>
        /// 矢量空间坐标偏差
        /// </summary>
        public Matrix DXYZ = new Matrix(3, 3);
        /// <summary>
        /// 矢量平面坐标偏差
        /// </summary>
        public Matrix Dxyh = new Matrix(3, 3);
        /// <summary>
        /// 是否已经连通
        /// </summary>
        public bool isConnected = false;

        /// <summary>
        /// Optional link to a control point; null means none, and Clone copies it only when it is
        /// set.
        /// </summary>
        public ControlPoint RelatedCP = null;

        /// <summary>
        /// Both positions are cloned rather than assigned, so the caller's objects are not held by
        /// this point. The adjusted positions and both matrices keep their field initial values.
        /// </summary>
        public AdjustPoint(string name, SpatialPosition spaPos, PlanePosition planePos)
        {
            PName = name;
            WGS84Pos = spaPos.Clone();
            LocalPos = planePos.Clone();
            isConnected = false;
        }

        public override bool Equals(object obj)
        {
            // Two points are equal when their names match, whatever their coordinates. Comparing
            // with anything that is not an AdjustPoint, including null, throws ArgumentException.
            if (obj is AdjustPoint) return PName == (obj as AdjustPoint).PName; else throw new ArgumentException("obj is not AjustPoint");
        }

        public AdjustPoint Clone()
        {
            AdjustPoint temP = new AdjustPoint(PName, WGS84Pos.Clone(), LocalPos.Clone());
            temP.isConnected = isConnected;
            temP.WGS84PosAjusted = WGS84PosAjusted.Clone();
            temP.LocalPosAjusted = LocalPosAjusted.Clone();
            // The Matrix copy constructor gives the clone its own deviation matrices instead of
            // references to this point's.
            temP.DXYZ = new Matrix(DXYZ);
            temP.Dxyh = new Matrix(Dxyh);
            if (RelatedCP != null)
            {
                temP.RelatedCP = RelatedCP.Clone();
            }
            return temP;
        }

        #region SerializeInfo

        /// <summary>
        /// Deserialization constructor. It reads back each key written by GetObjectData by the same
        /// name, and a key that is absent makes the matching Get call throw.
        /// </summary>
        public AdjustPoint(SerializationInfo info, StreamingContext context)
        {
            PName = info.GetString("PName");
            isConnected = info.GetBoolean("isConnected");
            WGS84Pos = (SpatialPosition)info.GetValue("WGS84Pos", typeof(SpatialPosition));
            LocalPos = (PlanePosition)info.GetValue("LocalPos", typeof(PlanePosition));
            WGS84PosAjusted = (SpatialPosition)info.GetValue("WGS84PosAjusted", typeof(SpatialPosition));
            LocalPosAjusted = (PlanePosition)info.GetValue("LocalPosAjusted", typeof(PlanePosition));
            RelatedCP = (ControlPoint)info.GetValue("RelatedCP", typeof(ControlPoint));
            DXYZ = (Matrix)info.GetValue("DXYZ", typeof(Matrix));
            Dxyh = (Matrix)info.GetValue("Dxyh", typeof(Matrix));
        }

        /// <summary>
        /// Writes the nine values under fixed key names that the deserialization constructor reads
        /// back.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("PName", PName);
            info.AddValue("isConnected", isConnected);
            info.AddValue("WGS84Pos", WGS84Pos);
            info.AddValue("LocalPos", LocalPos);
            info.AddValue("WGS84PosAjusted", WGS84PosAjusted);
            info.AddValue("LocalPosAjusted", LocalPosAjusted);
            info.AddValue("RelatedCP", RelatedCP);
            info.AddValue("DXYZ", DXYZ);
            info.AddValue("Dxyh", Dxyh);
        }
        #endregion
    }
}
