/*
 * Holds one plane baseline between two named points: its dx/dy components, its covariance matrix,
 * and the input, adjusted and residual standard errors that an adjustment writes back onto it. The
 * observed length, the adjusted length and the ppm difference between them are computed on each
 * read, not stored. Persistence uses ISerializable. GetObjectData writes values under fixed key
 * names and the matching constructor reads those same keys back, so the two lists must be changed
 * together.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using Algorithm;

namespace NetAdjust
{
    /// <summary>
    /// 2维平面约束平差中的基线向量
    /// </summary>
    [Serializable()]
    public class Adjust2DLine : ISerializable
    {
        /// <summary>
        /// 起点
        /// </summary>
        public string stPoint;
        /// <summary>
        /// 终点
        /// </summary>
        public string endPoint;
        /// <summary>
        /// 边名称
        /// </summary>
        public string LineName;
        /// <summary>
        /// 向量中平面距离分量DX
        /// </summary>
        public double Dx;
        /// <summary>
        /// 向量中平面距离分量DY
        /// </summary>
        public double Dy;
        /// <summary>
        /// 基线向量的协方差阵
        /// </summary>
        public Matrix Dxy;
        /// <summary>
        /// 基线向量dx的输入中误差（后验）
        /// </summary>
        public double Dx_Input_STD;
        /// <summary>
        /// 基线向量dy的输入中误差（后验）
        /// </summary>
        public double Dy_Input_STD;
        /// <summary>
        /// 基线向量dx的平差后的值
        /// </summary>
        public double Dx_Adjusted;
        /// <summary>
        /// 基线向量dy的平差后的值
        /// </summary>
        public double Dy_Adjusted;
        /// <summary>
        /// 基线向量dx的平差后的中误差
        /// </summary>
        public double Dx_Adjusted_STD;
        /// <summary>
        /// 基线向量dy的中误差
        /// </summary>
        public double Dy_Adjusted_STD;
        /// <summary>
        /// 基线向量dx的残差的中误差
        /// </summary>
        public double Dx_VV_STD;
        /// <summary>
        /// 基线向量dy的残差的中误差
        /// </summary>
        public double Dy_VV_STD;

        /// <summary>
        /// 南方向上的线值残差对观测值的导数。
        /// </summary>
        public double dVdN;

        /// <summary>
        /// 东方向上的线值残差对观测值的导数。
        /// </summary>
        public double dVdE;

        /// <summary>
        /// Pope限差。
        /// </summary>
        public double taulimit;
        /// <summary>
        /// 平差好的边长值。
        /// </summary>
        public double AdjustedLineLength
        { get { return Math.Sqrt(Math.Pow(this.Dx_Adjusted, 2) + Math.Pow(this.Dy_Adjusted, 2)); } }

        /// <summary>
        /// 相对误差（ppm）。
        /// </summary>
        public double RalativeError
        { get { return (this.AdjustedLineLength - this.LineLength) / this.AdjustedLineLength * 1e6; } } //相对误差
        /// <summary>
        /// 基线的长度
        /// </summary>
        public double LineLength
        {
            // Observed length from the raw components, which RalativeError above also uses: Dx = 3
            // and Dy = 4 give 5. RalativeError is (adjusted − observed) / adjusted × 1e6. An
            // adjusted 1000.000 m against an observed 999.998 m gives +2 ppm. While Dx_Adjusted
            // and Dy_Adjusted are both still zero, the division yields NaN, or −Infinity if the
            // observed length is non-zero.
            get
            {
                return Math.Sqrt(Dx * Dx + Dy * Dy);
            }
        }
        /// <summary>
        /// 是否参与了加入已知点的平差
        /// </summary>
        public bool IsJoinAdjust=true;
        /// <summary>
        /// 向量是否通过了tau检验
        /// </summary>
        public bool IsTauEigible = false;

        /// <summary>
        /// Takes the observed components and their covariance, and stores a new Matrix built from
        /// the Dxy argument. The standard-error and adjusted fields stay at zero until an
        /// adjustment fills them. The flags keep their initial values: joined to the adjustment,
        /// tau test not passed.
        /// </summary>
        public Adjust2DLine(string LineName, string stPoint, string endPoint, double dx, double dy, Matrix Dxy)
        {
            this.stPoint = stPoint;
            this.endPoint = endPoint;
            this.LineName = LineName;
            this.Dx = dx;
            this.Dy = dy;
            this.Dxy = new Matrix(Dxy);
        }

        /// <summary>
        /// Deserialization constructor that reads each key GetObjectData writes, under the same
        /// names. If a stream lacks any one of these keys, the SerializationInfo getter throws and
        /// the object cannot be loaded.
        /// </summary>
        public Adjust2DLine(SerializationInfo info, StreamingContext context)
        {
            this.stPoint = info.GetString("stPoint");
            this.endPoint = info.GetString("endPoint");
            this.LineName = info.GetString("LineName");
            this.Dx = info.GetDouble("Dx");
            this.Dy = info.GetDouble("Dy");
            this.Dxy = (Matrix)info.GetValue("Dxy", typeof(Matrix));
            this.Dx_Input_STD = info.GetDouble("Dx_Input_STD");
            this.Dy_Input_STD = info.GetDouble("Dy_Input_STD");
            this.Dx_Adjusted = info.GetDouble("Dx_Adjusted");
            this.Dy_Adjusted = info.GetDouble("Dy_Adjusted");
            this.Dx_Adjusted_STD = info.GetDouble("Dx_Adjusted_STD");
            this.Dy_Adjusted_STD = info.GetDouble("Dy_Adjusted_STD");
            this.Dx_VV_STD = info.GetDouble("Dx_VV_STD");
            this.Dy_VV_STD = info.GetDouble("Dy_VV_STD");
            this.IsJoinAdjust = info.GetBoolean("IsJoinAdjust");
            this.IsTauEigible = info.GetBoolean("IsTauEigible");
        }
        /// <summary>
        /// Writes the observation, its covariance matrix, the standard errors, the adjusted values
        /// and both flags under fixed key names. dVdN, dVdE and taulimit are not among them, so on
        /// a restored object they hold zero.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("stPoint", this.stPoint);
            info.AddValue("endPoint", this.endPoint);
            info.AddValue("LineName", this.LineName);
            info.AddValue("Dx", this.Dx);
            info.AddValue("Dy", this.Dy);
            info.AddValue("Dxy", this.Dxy);
            info.AddValue("Dx_Input_STD", this.Dx_Input_STD);
            info.AddValue("Dy_Input_STD", this.Dy_Input_STD);
            info.AddValue("Dx_Adjusted", this.Dx_Adjusted);
            info.AddValue("Dy_Adjusted", this.Dy_Adjusted);
            info.AddValue("Dx_Adjusted_STD", this.Dx_Adjusted_STD);
            info.AddValue("Dy_Adjusted_STD", this.Dy_Adjusted_STD);
            info.AddValue("Dx_VV_STD", this.Dx_VV_STD);
            info.AddValue("Dy_VV_STD", this.Dy_VV_STD);
            info.AddValue("IsJoinAdjust", this.IsJoinAdjust);
            info.AddValue("IsTauEigible", this.IsTauEigible);
        }
    }
}
