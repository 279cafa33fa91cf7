/*
 * Holds one three-dimensional baseline between two named points: its component differences DX, DY
 * and DZ, a matrix given with them, input standard deviations, and the result and check fields
 * filled in after adjustment. The constructor sets the names, components and matrix; all other
 * fields keep their defaults until outside code assigns them. The class implements ISerializable:
 * the serialization constructor reads back, under the same keys, each value that GetObjectData
 * writes. LineLength is derived from the input components, and AdjustedLineLength from the
 * adjusted ones; RalativeError compares the two in parts per million.
 */
using System;
using System.Text;
using Algorithm;
namespace NetAdjust
{
    [Serializable]
    public class Adjust3DLine : System.Runtime.Serialization.ISerializable
    {
        #region 基本的域
        public string stPoint, endPoint, LineName;
        public double DX, DY, DZ;
        /// <summary>
        /// Its first three diagonal entries are raised to at least 1e-8 by the main constructor, so
        /// later uses of that diagonal see positive values.
        /// </summary>
        public Matrix DXYZ;
        /// <summary>
        /// Not set by the main constructor, so these stay 0 until assigned.
        /// </summary>
        public double DX_Input_STD, DY_Input_STD, DZ_Input_STD;
        #endregion
        #region 基线长度
        /// <summary>
        /// 基线长度
        /// </summary>
        public double LineLength
        {
            get
            {
                // Euclidean length of the input vector; for example DX=3, DY=4, DZ=12 gives
                // sqrt(9+16+144)=13.
                return Math.Sqrt(this.DX * this.DX + this.DY * this.DY + this.DZ * this.DZ);
            }
        }
        /// <summary>
        /// Defaults to true; neither constructor takes it as a parameter, but the serialization
        /// constructor restores the stored value.
        /// </summary>
        public bool IsJoinAdjust = true;
        #endregion
        #region 构造函数
        public Adjust3DLine(string LineName, string stPoint, string endPoint, double dx, double dy, double dz, Matrix DXYZ)
        {
            this.stPoint = stPoint;
            this.endPoint = endPoint;
            this.LineName = LineName;
            this.DX = dx;
            this.DY = dy;
            this.DZ = dz;
            // Any diagonal entry below 1e-8, including zero or a negative value, is replaced by
            // 1e-8; the indexer writes into the matrix object passed in before the field is built
            // from it.
            for (int i = 0; i < 3; i++)
            {
                if (DXYZ[i, i] < 1e-8)
                    DXYZ[i, i] = 1e-8;
            }
            this.DXYZ = new Matrix(DXYZ);
        }
        #endregion
        #region 关于序列化的构造函数
        /// <summary>
        /// Each key read here must match a key written by GetObjectData, since SerializationInfo
        /// throws when a requested key is absent; adding a field means adding it in both places.
        /// </summary>
        public Adjust3DLine(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            stPoint = info.GetString("stPoint");
            endPoint = info.GetString("endPoint");
            LineName = info.GetString("LineName");
            DX = info.GetDouble("DX");
            DY = info.GetDouble("DY");
            DZ = info.GetDouble("DZ");
            DXYZ = (Matrix)info.GetValue("DXYZ", typeof(Matrix));
            DX_Input_STD = info.GetDouble("DX_Input_STD");
            DY_Input_STD = info.GetDouble("DY_Input_STD");
            DZ_Input_STD = info.GetDouble("DZ_Input_STD");
            this.IsJoinAdjust = info.GetBoolean("IsJoinAdjust");
            DX_Adjusted = info.GetDouble("DX_Adjusted");
            DY_Adjusted = info.GetDouble("DY_Adjusted");
            DZ_Adjusted = info.GetDouble("DZ_Adjusted");
            DX_Adjusted_STD = info.GetDouble("DX_Adjusted_STD");
            DY_Adjusted_STD = info.GetDouble("DY_Adjusted_STD");
            DZ_Adjusted_STD = info.GetDouble("DZ_Adjusted_STD");
            DX_VV_STD = info.GetDouble("DX_VV_STD");
            DY_VV_STD = info.GetDouble("DY_VV_STD");
            DZ_VV_STD = info.GetDouble("DZ_VV_STD");

            dVdX = info.GetDouble("dVdX");
            dVdY = info.GetDouble("dVdY");
            dVdZ = info.GetDouble("dVdZ");

            IsTauEigible = info.GetBoolean("IsTauEigible");
        }

        /// <summary>
        /// Writes every field, including taulimit and the adjustment results, under the names the
        /// serialization constructor expects.
        /// </summary>
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("stPoint", stPoint);
            info.AddValue("endPoint", endPoint);
            info.AddValue("LineName", LineName);
            info.AddValue("DX", DX);
            info.AddValue("DY", DY);
            info.AddValue("DZ", DZ);
            info.AddValue("DXYZ", DXYZ);
            info.AddValue("DX_Input_STD", DX_Input_STD);
            info.AddValue("DY_Input_STD", DY_Input_STD);
            info.AddValue("DZ_Input_STD", DZ_Input_STD);
            info.AddValue("IsJoinAdjust", this.IsJoinAdjust);
            info.AddValue("DX_Adjusted", DX_Adjusted);
            info.AddValue("DY_Adjusted", DY_Adjusted);
            info.AddValue("DZ_Adjusted", DZ_Adjusted);
            info.AddValue("DX_Adjusted_STD", DX_Adjusted_STD);
            info.AddValue("DY_Adjusted_STD", DY_Adjusted_STD);
            info.AddValue("DZ_Adjusted_STD", DZ_Adjusted_STD);
            info.AddValue("DX_VV_STD", DX_VV_STD);
            info.AddValue("DY_VV_STD", DY_VV_STD);
            info.AddValue("DZ_VV_STD", DZ_VV_STD);

            info.AddValue("dVdX", dVdX);
            info.AddValue("dVdY", dVdY);
            info.AddValue("dVdZ", dVdZ);

            info.AddValue("IsTauEigible", IsTauEigible);

        }


        #endregion
        #region 与平差结果有关的域
        // 平差后的改正数
        public double DX_Adjusted, DY_Adjusted, DZ_Adjusted;
        //平差后的各方向的综合权倒数
        public double DX_Adjusted_STD, DY_Adjusted_STD, DZ_Adjusted_STD;
        //平差后残差中误差
        public double DX_VV_STD, DY_VV_STD, DZ_VV_STD;
        //dVdX,dVdY,dVdZ,是S检验合格重要数据。
        public double dVdX, dVdY, dVdZ;
        #endregion
        #region 初步检核
        //tau检核用到的东西
        public bool IsTauEigible = false;
        //Pope限差
        public double taulimit;
        /// <summary>
        /// 平差好的边长值。
        /// </summary>
        public double AdjustedLineLength
        { get { return Math.Sqrt(Math.Pow(this.DX_Adjusted, 2) + Math.Pow(this.DY_Adjusted, 2) + Math.Pow(this.DZ_Adjusted, 2)); } }
        /// <summary>
        /// 相对误差（ppm）。
        /// </summary>
        public double RalativeError
        { get { return (this.AdjustedLineLength - this.LineLength) / this.AdjustedLineLength * 1e6; } }
        #endregion

    }
}
