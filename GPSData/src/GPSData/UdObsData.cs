/*
 * Extends BaseObsData with per-satellite arrays for signal strength, elevation, azimuth, satellite
 * position, velocity, clock, geometry factor and delays. It also keeps the orbit type, the used
 * systems and the troposphere model given at construction. GetSinglePosition runs a SingleAlg
 * solution over this object. It then copies the position, BLH, residuals, cofactors and clock
 * error into the inherited fields.
 */
using AntennaAndReceiver;
using CMathAligorithm;
using Position;

namespace GPSData
{
    public class UdObsData : BaseObsData
    {
        public int OrbitType;
        public int[] UsedSystem;
        public TropAndIon.TropType Troptype;
        public double[] SignalStrength1;
        public double[] SignalStrength2;
        public double[] Elevation;
        public double[] Azimuth;
        public SpatialPosition[] SatePos;
        public double[] VelocityX;
        public double[] VelocityY;
        public double[] VelocityZ;
        public double[] SateClk;
        public double[] GeometryFactor;
        public double[] IonoDelay;
        public double[] TropDelay;

        /// <summary>
        /// Each array gets SatelliteCount + 1 slots so that satellites are indexed from 1, as the
        /// copy loop in GetSinglePosition does. The size uses SatelliteCount as the base class set
        /// it, and a later change to that count does not resize these arrays.
        /// </summary>
        public UdObsData(int orbtype, int[] usedsys, TropAndIon.TropType troptype)
        {
            this.SignalStrength1 = new double[base.SatelliteCount + 1];
            this.SignalStrength2 = new double[base.SatelliteCount + 1];
            this.Elevation = new double[base.SatelliteCount + 1];
            this.Azimuth = new double[base.SatelliteCount + 1];
            this.SatePos = new SpatialPosition[base.SatelliteCount + 1];
            this.VelocityX = new double[base.SatelliteCount + 1];
            this.VelocityY = new double[base.SatelliteCount + 1];
            this.VelocityZ = new double[base.SatelliteCount + 1];
            this.SateClk = new double[base.SatelliteCount + 1];
            this.GeometryFactor = new double[base.SatelliteCount + 1];
            this.IonoDelay = new double[base.SatelliteCount + 1];
            this.TropDelay = new double[base.SatelliteCount + 1];
            this.OrbitType = orbtype;
            this.UsedSystem = usedsys;
            for (int i = 0; i < this.SignalStrength1.Length; i++)
            {
                this.SignalStrength1[i] = 0.0;
                this.SignalStrength2[i] = 0.0;
                this.Elevation[i] = 0.0;
                this.Azimuth[i] = 0.0;
                // Each slot gets its own SpatialPosition, so no two satellites share one instance.
                this.SatePos[i] = new SpatialPosition();
                this.VelocityX[i] = 0.0;
                this.VelocityY[i] = 0.0;
                this.VelocityZ[i] = 0.0;
                this.SateClk[i] = 0.0;
                this.GeometryFactor[i] = 0.0;
                this.IonoDelay[i] = 0.0;
                this.TropDelay[i] = 0.0;
            }
            this.Azimuth[0] = 0.0;
            this.SignalStrength1[0] = 0.0;
            this.SignalStrength2[0] = 0.0;
            this.Troptype = troptype;
        }

        public void GetFromRaw(EpochObserv rawobs)
        {
        }

        public void GetFromRaw(EpochObserv rawobs, EpochPosResult OneEpochResult)
        {
        }

        public void UpdateDetailInfo(SpatialPosition StationPos, double cutAngleMin)
        {
        }

        /// <summary>
        /// Xyz, Blh, Config and the cofactors are overwritten whether or not the solver succeeds.
        /// Per-satellite values and ClkError are copied only when it returns true.
        /// </summary>
        public bool GetSinglePosition(double trueAntiHeight, out EpochPosResult siglePosResult)
        {
            SingleAlg singleAlg = new SingleAlg();
            bool flag = singleAlg.StartCompute(this.Troptype, this.UsedSystem, this, trueAntiHeight);
            this.Xyz = singleAlg.Ept;
            this.Blh = singleAlg.Blh;
            this.Config = singleAlg.resNeu;
            for (int i = 0; i < 4; i = checked(i + 1))
            {
                for (int j = 0; j < 4; j = checked(j + 1))
                {
                    if (singleAlg.CovDXyz != null)
                    {
                        // The solver's matrix is 1-based, so element [i+1, j+1] fills the 0-based
                        // 4x4 cofactor block; for example, [1,1] goes to [0,0]. When CovDXyz is
                        // null, the earlier cofactors are kept.
                        this.CofactorXyz[i, j] = singleAlg.CovDXyz[i + 1, j + 1];
                    }
                }
            }
            siglePosResult = new EpochPosResult();
            if (flag)
            {
                siglePosResult.CaculateResult(this);
                // Copies only S1 and VX for satellites 1 through SatelliteCount, so slot 0 is
                // never written here.
                for (int i = 1; i <= this.SatelliteCount; i = checked(i + 1))
                {
                    this.SignalStrength1[i] = singleAlg.S1[i];
                    this.VelocityX[i] = singleAlg.VX[i];
                }
                this.ClkError = singleAlg.resClk;
            }
            return flag;
        }
    }
}
