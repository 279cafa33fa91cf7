using System;
using System.Xml.Serialization;
using Basic;
using Algorithm;
using Position;
using System.Runtime.Serialization;

namespace NetAdjust
{
    /// <summary>
    /// 二维平差线向量信息。
    /// </summary>
    [Serializable]
    public class Adjust2DLine : ISerializable
    {
        /// <summary>
        /// 起始点点名。
        /// </summary>
        public string stPoint;

        /// <summary>
        /// 终止点点名。
        /// </summary>
        public string endPoint;

        /// <summary>
        /// 线向量的装配名称。
        /// </summary>
        public string LineName;

        /// <summary>
        /// 线向量的距离改正数，即输入的南方向上的线值减去计算南方向上的线值。
        /// </summary>
        public double Dx;

        /// <summary>
        /// 线向量的方向改正数，即输入的东方向上的线值减去计算东方向上的线值。
        /// </summary>
        public double Dy;

        /// <summary>
        /// 线向量的存储内部构造矩阵(DxDy)T。
        /// </summary>
        public Matrix Dxy;

        /// <summary>
        /// 输入南方向上的线值方差，用于输出平差前的中误差等计算。从协方差矩阵中获得。
        /// </summary>
        public double Dx_Input_STD;

        /// <summary>
        /// 输入东方向上的线值方差，用于输出平差前的中误差等计算。从协方差矩阵中获得。
        /// </summary>
        public double Dy_Input_STD;

        /// <summary>
        /// 平差后南方向上的线值，增加线值数据的改正数。
        /// </summary>
        public double Dx_Adjusted;

        /// <summary>
        /// 平差后东方向上的线值，增加线值数据的改正数。
        /// </summary>
        public double Dy_Adjusted;

        /// <summary>
        /// 平差后南方向上的线值方差。
        /// </summary>
        public double Dx_Adjusted_STD;

        /// <summary>
        /// 平差后东方向上的线值方差。
        /// </summary>
        public double Dy_Adjusted_STD;

        /// <summary>
        /// 平差后计算的南方向上的线值残差。
        /// </summary>
        public double Dx_VV_STD;

        /// <summary>
        /// 平差后计算的东方向上的线值残差。
        /// </summary>
        public double Dy_VV_STD;


        /// <summary>
        /// 是否是联结边。
        /// </summary>
        public bool IsJoinAdjust; //是否是联结边。

        /// <summary>
        /// Tau检验是否通过，通过为True。
        /// </summary>
        public bool IsTauEigible;

        /// <summary>
        /// 边长值，根据Dx,Dy计算得到。
        /// </summary>
        public double LineLength
        { get { return Math.Sqrt(Math.Pow(this.Dx, 2) + Math.Pow(this.Dy, 2)); } }


        /// <summary>
        /// 构造函数，生成一个二维平差的线元素。
        /// </summary>
        /// <param name="LineName">线名称</param>
        /// <param name="stPoint">起始点点名</param>
        /// <param name="endPoint">终止点点名</param>
        /// <param name="dx">南北方向值</param>
        /// <param name="dy">东西方向值</param>
        /// <param name="Dxy">(dx dy)的矩阵表示</param>
        public Adjust2DLine(string LineName, string stPoint, string endPoint, double dx, double dy, Matrix Dxy)
        {
            // Only the names, components and matrix are set here. The adjusted values, variances,
            // taulimit and both flags keep their defaults (0 and false) after construction.
            this.LineName = LineName;
            this.stPoint = stPoint;
            this.endPoint = endPoint;

            // Dx and Dy feed LineLength; for example, 3 and 4 give 5. RalativeError divides by
            // AdjustedLineLength. If both adjusted components are 0, the result is NaN (input
            // length also 0) or negative infinity.
            this.Dx = dx;
            this.Dy = dy;
            // Stores the result of Dxy.Clone() rather than the caller's reference. A null Dxy
            // throws NullReferenceException. A clone that is not a Matrix leaves the field null.
            this.Dxy = Dxy.Clone() as Matrix;
        }

        #region Serialization Interface
        /// <summary>
        /// The formatter calls this when reading the object back. The signature must stay as it is
        /// for ISerializable.
        /// </summary>
        public Adjust2DLine(SerializationInfo info, StreamingContext context)
        {

        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
        }
        #endregion

    }
}
