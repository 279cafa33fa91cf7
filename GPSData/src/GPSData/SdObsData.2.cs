/*
 * Forms single differences between two stations (station B minus station A) for one epoch, then
 * models them for a position solution. GetDataFromUdObsData must run first: it keeps only PRNs
 * seen at both stations, differences the observations and model terms, and copies each station's
 * satellite positions, elevations and azimuths into the per-PRN arrays. GetPhaseModSdf then reuses
 * those arrays, recomputes B's geometry and delays from the given coordinates, and returns the
 * modelled difference and its partials.
 */
using System;
using System.Collections.Generic;
namespace GPSData
{
    /// <summary>
    /// 单差观测值的离散数据.很多观测值是为了形成有意义的数据结构而被多余地保留下来,
    /// 都出于方便,速度应该感觉不出来.
    /// </summary>
    public class SdObsData : BaseObsData
    {
        /// <summary>
        /// 观测卫星的高度角，方位角
        /// </summary>
        public double[] AEle, BEle, AAzi, BAzi;

        public Position.SpatialPosition[] ASatePos, BSatePos;
        public double[] SdG, SdI;

        /// <summary>
        /// Set at construction and passed to every troposphere call in GetPhaseModSdf.
        /// </summary>
        private TropAndIon.TropType TropDelayType;

        public double[] SdT;
        public double[] CM;

        public List<int> prnForSolve = new List<int>();

        public SdObsData(TropAndIon.TropType tropdelaytype)
        {
            AEle = new double[103]; BEle = new double[103];
            AAzi = new double[103]; BAzi = new double[103];
            ASatePos = new Position.SpatialPosition[103];
            BSatePos = new Position.SpatialPosition[103];

            SdG = new double[103];
            SdI = new double[103]; SdT = new double[103];

            CM = new double[103];

            // Each slot gets its own position object, so a PRN that is never copied in still holds
            // a non-null default position.
            for (int i = 0; i < 103; i++)
            {
                ASatePos[i] = new Position.SpatialPosition();
                BSatePos[i] = new Position.SpatialPosition();
            }
            TropDelayType = tropdelaytype;
        }

        /// <summary>
        /// 从原始观测量中提取出单差原始观测量
        /// </summary>
        /// <param name="AUdData"></param>
        /// <param name="BUdData"></param>
        public void GetDataFromUdObsData(UdObsData AUdData, UdObsData BUdData)
        {
            int i = 0; int j = 0;
            int prn = 0;

            // The epoch is the mean of both stations' seconds, rounded with Math.Round's default
            // to-even rule, and the week comes from A only. For example, 100.2 and 100.6 give
            // 100.4 and then 100; 100.0 and 101.0 give 100.5 and then 100.
            double epochSecond = (AUdData.EpochTime.Second + BUdData.EpochTime.Second) / 2.0;
            EpochTime = new GPStime(AUdData.EpochTime.Week, Math.Round(epochSecond));

            prnAll.Clear();
            // Each PRN list becomes the intersection of A's and B's lists in A's order; PRNs seen
            // only at B are dropped.
            for (i = 0; i < AUdData.prnAll.Count; i++)
            {
                prn = AUdData.prnAll[i];
                if (BUdData.prnAll.Contains(prn))
                {
                    prnAll.Add(prn);
                }
            }
            prnForL1AboveCutAngle.Clear();
            for (i = 0; i < AUdData.prnForL1AboveCutAngle.Count; i++)
            {
                prn = AUdData.prnForL1AboveCutAngle[i];
                if (BUdData.prnForL1AboveCutAngle.Contains(prn))
                {
                    prnForL1AboveCutAngle.Add(prn);
                }
            }
            prnForL2AboveCutAngle.Clear();
            for (i = 0; i < AUdData.prnForL2AboveCutAngle.Count; i++)
            {
                prn = AUdData.prnForL2AboveCutAngle[i];
                if (BUdData.prnForL2AboveCutAngle.Contains(prn))
                {
                    prnForL2AboveCutAngle.Add(prn);
                }
            }
            prnForL1L2AboveCutAngle.Clear();
            for (i = 0; i < AUdData.prnForL1L2AboveCutAngle.Count; i++)
            {
                prn = AUdData.prnForL1L2AboveCutAngle[i];
                if (BUdData.prnForL1L2AboveCutAngle.Contains(prn))
                {
                    prnForL1L2AboveCutAngle.Add(prn);
                }
            }

            // Only PRNs common to both stations are written; slots for other PRNs keep whatever an
            // earlier epoch left there.
            for (i = 0; i < prnAll.Count; i++)
            {
                prn = prnAll[i];
                CA[prn] = BUdData.CA[prn] - AUdData.CA[prn];
                CY[prn] = BUdData.CY[prn] - AUdData.CY[prn];
                L1[prn] = BUdData.L1[prn] - AUdData.L1[prn];
                L2[prn] = BUdData.L2[prn] - AUdData.L2[prn];
                channel[prn] = BUdData.channel[prn];
                // CM starts as the code difference.
                CM[prn] = CA[prn];

                AEle[prn] = AUdData.Ele[prn];
                BEle[prn] = BUdData.Ele[prn];
                AAzi[prn] = AUdData.Azi[prn];
                BAzi[prn] = BUdData.Azi[prn];
                ASatePos[prn] = AUdData.SatePos[prn].Clone();
                BSatePos[prn] = BUdData.SatePos[prn].Clone();
                SdG[prn] = BUdData.G[prn] - AUdData.G[prn];
                SdI[prn] = BUdData.I[prn] - AUdData.I[prn];
                SdT[prn] = BUdData.T[prn] - AUdData.T[prn];
            }

        }

        public void GetPhaseModSdf(double dIonoCoef, int Prn, Position.SpatialPosition PosA, Position.SpatialPosition PosB, out double[] dPartS, out double dS)
        {
            // The geometric difference is the range to B minus the range to A, each using that
            // station's own stored satellite position.
            double dRA = Position.SpatialPosition.Distance(ASatePos[Prn], PosA);
            double dRB = Position.SpatialPosition.Distance(BSatePos[Prn], PosB);
            SdG[Prn] = dRB - dRA;
            Position.PlanePosition planePos = BSatePos[Prn].ConvertToZxdp(PosB);
            // When n and e are both zero the elevation is set to π/2 rather than dividing by zero.
            // A's elevation and azimuth are not recomputed and come from GetDataFromUdObsData.
            if (planePos.n * planePos.n + planePos.e * planePos.e == 0)
            {
                BEle[Prn] = Math.PI / 2;
            }
            else
            {
                BEle[Prn] = Math.Atan(planePos.u / Math.Sqrt(planePos.n * planePos.n + planePos.e * planePos.e));
            }
            BAzi[Prn] = Constant.GetAziRad(planePos.n, planePos.e);
            // A's delays use the stored AEle and AAzi and B's use the fresh values; the results
            // overwrite the SdT and SdI differences copied in earlier.
            double dTAo = TropAndIon.TropDelay.GetTropDelay(TropDelayType, PosA, AEle[Prn]);
            double dTBo = TropAndIon.TropDelay.GetTropDelay(TropDelayType, PosB, BEle[Prn]);
            double dIAo = TropAndIon.IonDelay.GetIon(PosA, EpochTime.Second, AEle[Prn], AAzi[Prn]);
            double dIBo = TropAndIon.IonDelay.GetIon(PosB, EpochTime.Second, BEle[Prn], BAzi[Prn]);
            SdT[Prn] = dTBo - dTAo;
            SdI[Prn] = dIBo - dIAo;

            dPartS = new double[3];//单差偶然误差传播定律系数
            // Partials of dRB with respect to B's coordinates, which form the unit vector from the
            // satellite to B.
            dPartS[0] = (PosB.x - BSatePos[Prn].x) / dRB;
            dPartS[1] = (PosB.y - BSatePos[Prn].y) / dRB;
            dPartS[2] = (PosB.z - BSatePos[Prn].z) / dRB;

            // Example: SdG 2.0, SdT 0.05, SdI 0.3 and dIonoCoef 1 give dS = 2.0 + 0.05 - 0.3 =
            // 1.75.
            dS = SdG[Prn] + SdT[Prn] - dIonoCoef * SdI[Prn];
        }

    }
}
