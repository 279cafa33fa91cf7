using System;
using System.Collections.Generic;
using TropAndIon;
using Position;

namespace GPSData
{
    public class SdObsData : BaseObsData
    {
        /// <summary>
        /// Only satellites listed here take part in the solution.
        /// </summary>
        public List<int> prnForSolve;                           //星历参与解算的卫星号
        public double[] AEle, BEle, AAzi, BAzi;
        public SpatialPosition[] ASatePos;
        public SpatialPosition[] BSatePos;                      //两站接收到的卫星位置
        public double[] SdG, SdI, SdT;                          //双差残差
        private TropType TropDelayType;
        public double[] CM;
        /// <summary>
        /// The troposphere model type is fixed per instance at construction.
        /// </summary>
        public SdObsData(TropType tropdelaytype)
        {
        }

        /// <summary>
        /// 双差数据中不包含伪距单差信息
        /// </summary>
        /// <param name="AUdData"></param>
        /// <param name="BUdData"></param>
        public void GetDataFromUdObsData(UdObsData AUdData, UdObsData BUdData)
        {
        }
        /// <summary>
        /// 双差观测值方程改正及参数估计
        /// </summary>
        /// <param name="dIonoCoef"></param>
        /// <param name="Prn"></param>
        /// <param name="PosA"></param>
        /// <param name="PosB"></param>
        /// <param name="dPartS">待估参数的系数数组</param>
        /// <param name="dS">观测改正值</param>

        public void GetPhaseModSdf(double dIonoCoef, Int32 Prn, SpatialPosition PosA, SpatialPosition PosB, out double[] dPartS, out double dS)
        {
            // Always three coefficients, one per estimated parameter.
            dPartS = new double[3];
            dS = 0.0;
        }

        #region 求解双差固定解
        /// <summary>
        /// 双差观测值方程改正及参数估计
        /// </summary>
        /// <param name="dIonoCoef"></param>
        /// <param name="Prn"></param>
        /// <param name="PosA"></param>
        /// <param name="PosB"></param>
        /// <param name="dPartS">待估参数的系数数组</param>
        /// <param name="dS">观测改正值</param>
        /// <param name="dS_Ps">观测改正值-LS残差值</param>
        public void GetPhaseModSdf(double dIonoCoef, Int32 Prn, SpatialPosition PosA, SpatialPosition PosB, out double[] dPartS, out double dS, out double dS_Ps)
        {
            // Out parameters must be assigned on every path, so all three start at zero.
            dPartS = new double[3];
            dS = 0.0;
            dS_Ps = 0.0;
        }
        #endregion 求解双差固定解
    }


}
