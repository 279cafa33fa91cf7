/*
 * Describes one control point, identified by name. It records which WGS84 components and which
 * local plane components are known, their standard errors, and the positions themselves. The
 * Is…Control properties combine the umbrella flags with the per-component flags into the checks
 * other code asks for. The geodetic WGS84 view is converted from and to the stored spatial
 * position on each access. Equality and hashing use the name alone, and Clone plus ISerializable
 * provide copies and persistence.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using Position;

namespace NetAdjust
{
    /// <summary>
    /// 平差中的控制类
    /// </summary>
     [Serializable()]
    public class ControlPoint:ISerializable
    {
        /// <summary>
        /// 标记播发星历点是否被选中
        /// </summary>
        public bool IsSelected = false;
        /// <summary>
        /// 点名
        /// </summary>
        public string PointName = "";
        /// <summary>
        /// WGS84坐标是否已知
        /// </summary>
        public bool IsWGS84Controled = false;
        /// <summary>
        /// WGS84约束点的坐标类型
        /// </summary>
        public int WgsCoordType = 0;
        /// <summary>
        /// WGS84的 B L H各值是否获得
        /// </summary>
        public bool[] WGS84ControlItems = new bool[3];
        /// <summary>
        /// WGS84的 B L H各种误差
        /// </summary>
        public double[] WGS84ControlStd = new double[3];
        /// <summary>
        /// WGS84的 B L H
        /// </summary>
        public SpatialPosition WGS84SpaPos = new SpatialPosition();
        /// <summary>
        /// WGS84的 B L H
        /// </summary>
        public GeoPosition WGS84GeoPos
        {
            get
            {
                // Computed from WGS84SpaPos on each read; there is no separate geodetic field. The
                // setter replaces WGS84SpaPos with the converted value, so WGS84SpaPos is the only
                // stored form.
                return this.WGS84SpaPos.ConvertToGeoPosition();
            }
            set
            {
                this.WGS84SpaPos = value.ConvertToSpatialPosition();
            }
        }
        /// <summary>
        /// 地方坐标是否已知
        /// </summary>
        public bool IsLocalControled = false;
        /// <summary>
        /// 地方约束点的坐标类型
        /// </summary>
        public int LocalCPType = 0;
        /// <summary>
        /// 地方的Xq Yq Q 各值是否获得
        /// </summary>
        public bool[] LocalControlItems = new bool[3];
        /// <summary>
        /// 地方的Xq Yq Q 各种误差
        /// </summary>
        public double[] LocalControlStd = new double[3];
        /// <summary>
        /// 地方的Xq Yq Q
        /// </summary>
        public PlanePosition LocalPos = new PlanePosition();
        /// <summary>
        /// 点的备注信息
        /// </summary>
        public string Comment = "";
        /// <summary>
        /// X、Y、Z的常数项因子
        /// </summary>
        public static double NZ = 0.000001;

        /// <summary>
        /// 当地平面坐标N、E、U
        /// </summary>
        public double ux { get { return LocalPos.n; } }
        /// <summary>
        /// uy reads the east component of LocalPos and uz the up component, matching ux reading
        /// north.
        /// </summary>
        public double uy { get { return LocalPos.e; } }
        /// <summary>
        /// The control checks below need the umbrella flag and the per-component flags together.
        /// For example, with IsLocalControled true and LocalControlItems {true, true, false},
        /// IsTwoDimControl is true. IsElevationControl is then true only if the WGS84 height is
        /// known, that is, IsWGS84Controled and WGS84ControlItems[2] are both set.
        /// </summary>
        public double uz { get { return LocalPos.u; } }
        /// <summary>
        /// 控制的WGS84空间直角坐标
        /// </summary>
        public SpatialPosition ClampPos { get { return WGS84SpaPos; } }
        /// <summary>
        /// 当地平面控制（二维平差）
        /// </summary>
        public bool IsTwoDimControl { get { return IsLocalControled && LocalControlItems[0] && LocalControlItems[1]; } }
        /// <summary>
        /// WGS84三维控制
        /// </summary>
        public bool IsThreeDimControl { get { return IsWGS84Controled && WGS84ControlItems[0] && WGS84ControlItems[1] && WGS84ControlItems[2]; } }
        /// <summary>
        /// WGS84平面控制
        /// </summary>
        public bool IsPlaneControl { get { return IsWGS84Controled && WGS84ControlItems[0] && WGS84ControlItems[1]; } }
        /// <summary>
        /// 高程控制
        /// </summary>
        public bool IsElevationControl { get { return (IsWGS84Controled && WGS84ControlItems[2]) || (IsLocalControled && LocalControlItems[2]); } }

        /// <summary>
        /// Leaves every flag false and every array zeroed, so a point built this way counts as no
        /// kind of control until its flags are set.
        /// </summary>
        public ControlPoint()
        { }

        /// <summary>
        /// Creates a point whose WGS84 position is fully known with zero standard errors, and whose
        /// local position is stored but not marked as known. Such a point reports IsThreeDimControl
        /// and IsPlaneControl as true and IsTwoDimControl as false. Both positions are stored
        /// through their Clone methods.
        /// </summary>
        public ControlPoint(string PName
         , SpatialPosition SpaPos
         , PlanePosition localPos)
        {
            this.PointName = PName;
            this.IsWGS84Controled = true;
            this.WgsCoordType = 0;
            this.WGS84ControlItems[0] = true;
            this.WGS84ControlItems[1] = true;
            this.WGS84ControlItems[2] = true;

            this.WGS84ControlStd[0] = 0;
            this.WGS84ControlStd[1] = 0;
            this.WGS84ControlStd[2] = 0;

            this.WGS84SpaPos = SpaPos.Clone();

            IsLocalControled = false;
            this.LocalCPType = 0;
            this.LocalControlItems[0] = false;
            this.LocalControlItems[0] = false;
            this.LocalControlItems[0] = false;
            this.LocalControlStd[0] = 0;
            this.LocalControlStd[1] = 0;
            this.LocalControlStd[2] = 0;
            this.LocalPos = localPos.Clone();
            Comment = "";

        }

        /// <summary>
        /// 对两个平差控制点对象的相等判定
        /// </summary>
        /// <param name="obj">用来判定的控制点对象</param>
        /// <returns>如果两个控制点名称一致的话返回true</returns>
        public override bool Equals(object obj)
        {
            // Equality compares the point name only, so two points with the same name count as
            // equal whatever their coordinates. Any argument that is not a ControlPoint, null
            // included, gives false.
            if(obj is ControlPoint)
                return PointName.Equals(((ControlPoint)obj).PointName);
            else
                return false;
        }

        /// <summary>
        /// Hash code taken from the point name, matching Equals.
        /// </summary>
        public override int GetHashCode()
        {
            // A null name hashes to zero. Equal names give equal hashes, as Equals requires, so
            // points behave consistently as keys in hashed collections.
            return PointName == null ? 0 : PointName.GetHashCode();
        }
        /// <summary>
        /// 对控制点对象的克隆方法
        /// </summary>
        /// <returns>克隆出的控制点对象</returns>
         public ControlPoint Clone()
        {
            // The constructor marks every WGS84 component known with zero error. The loops below
            // then overwrite those defaults with this point's own flags and errors, so the copy
            // matches even when only some components are known. IsSelected is not copied, so a
            // clone starts unselected.
            ControlPoint newcp = new ControlPoint(this.PointName, this.WGS84SpaPos.Clone(), this.LocalPos.Clone());
            newcp.IsWGS84Controled = this.IsWGS84Controled;
            newcp.WgsCoordType = this.WgsCoordType;
            int indx = 0;
            for (indx = 0; indx < 3; indx++)
            {
                newcp.WGS84ControlItems[indx] = this.WGS84ControlItems[indx];
                newcp.WGS84ControlStd[indx] = this.WGS84ControlStd[indx];
            }
            newcp.IsLocalControled = this.IsLocalControled;
            newcp.LocalCPType = this.LocalCPType;
            for (indx = 0; indx < 3; indx++)
            {
                newcp.LocalControlItems[indx] = this.LocalControlItems[indx];
                newcp.LocalControlStd[indx] = this.LocalControlStd[indx];
            }
            newcp.Comment = this.Comment;
            return newcp;
        }

        /// <summary>
        /// Reads the keys GetObjectData writes. Only Comment is optional: its read is wrapped so
        /// that a stream without that key still loads, leaving Comment at its empty-string initial
        /// value. Any other missing key throws.
        /// </summary>
        public ControlPoint(SerializationInfo info, StreamingContext context)
        {
            this.IsSelected = info.GetBoolean("IsSelected");
            this.PointName = info.GetString("PointName");
            this.IsWGS84Controled = info.GetBoolean("IsWGS84Controled");
            this.WgsCoordType = info.GetInt32("WgsCoordType");
            this.WGS84ControlItems = (bool[])info.GetValue("WGS84ControlItems",typeof(bool[]));
            this.WGS84ControlStd = (double[])info.GetValue("WGS84ControlStd", typeof(double[]));
            this.WGS84SpaPos = (SpatialPosition)info.GetValue("WGS84SpaPos", typeof(SpatialPosition));
            this.IsLocalControled = info.GetBoolean("IsLocalControled");
            this.LocalCPType = info.GetInt32("LocalCPType");
            this.LocalControlItems = (bool[])info.GetValue("LocalControlItems", typeof(bool[]));
            this.LocalControlStd = (double[])info.GetValue("LocalControlStd", typeof(double[]));
            this.LocalPos = (PlanePosition)info.GetValue("LocalPos", typeof(PlanePosition));
            try
            {
                this.Comment = info.GetString("Comment");
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Writes every instance field by name, Comment included. The static NZ is not instance
        /// data, is not written, and is shared by all points.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("IsSelected", this.IsSelected);
            info.AddValue("PointName", this.PointName);
            info.AddValue("IsWGS84Controled", this.IsWGS84Controled);
            info.AddValue("WgsCoordType", this.WgsCoordType);
            info.AddValue("WGS84ControlItems", this.WGS84ControlItems);
            info.AddValue("WGS84ControlStd", this.WGS84ControlStd);
            info.AddValue("WGS84SpaPos", this.WGS84SpaPos);
            info.AddValue("IsLocalControled", this.IsLocalControled);
            info.AddValue("LocalCPType", this.LocalCPType);
            info.AddValue("LocalControlItems", this.LocalControlItems);
            info.AddValue("LocalControlStd", this.LocalControlStd);
            info.AddValue("LocalPos", this.LocalPos);
            info.AddValue("Comment", this.Comment);
        }
    }
}
