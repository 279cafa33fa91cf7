// Stand-in for the RTK raw point of the field controller's data library (BaseObsData), which can't be had here:
// one surveyed point with its solution, base, antenna, precision and codes, with only the members MELROTOR calls.
// Positions are WGS84 in radians and metres, grid coordinates in metres, times Java times (milliseconds from
// 1970-01-01 00:00:00 of the observation files' time scale).
using System;
using QUADATIA.Data;

namespace BaseObsData
{
    /// <summary>解的类型，按质量从低到高排列（RawDataProcess比较它们的先后）</summary>
    public enum SolutionType { STATIC, SINGLE, RTD, FLOAT, ONLY_CARRIER, FIX }

    /// <summary>量高方式</summary>
    public enum AntHeightType { PERPENDICULAR }

    /// <summary>大地坐标：B、L为弧度，H为米</summary>
    [Serializable]
    public class Blh
    {
        public double B, L, H;

        public Blh()
        {
        }

        public Blh(double b, double l, double h)
        {
            B = b;
            L = l;
            H = h;
        }
    }

    /// <summary>平面坐标与高程（米）</summary>
    [Serializable]
    public class NEZ
    {
        public double N, E, Z;

        public NEZ(double n, double e, double z)
        {
            N = n;
            E = e;
            Z = z;
        }
    }

    /// <summary>天线：半径与L1、L2相位中心高于天线参考点的量（米）</summary>
    [Serializable]
    public class Antenna
    {
        internal double radius, l1PhaseBias, l2PhaseBias;

        public void setL1PhaseBias(double bias)
        {
            l1PhaseBias = bias;
        }

        public void setL2PhaseBias(double bias)
        {
            l2PhaseBias = bias;
        }
    }

    /// <summary>
    /// 一个RTK测量点：观测的是天线L1相位中心的位置，减去天线高与相位中心高得到地面点；
    /// 倾斜测量（对中杆倾角不为0）时地面点的平面坐标再由倾角与倾斜方位改正。
    /// </summary>
    [Serializable]
    public class GPSRawData
    {
        internal string name = "", description = "";
        internal SolutionType type = SolutionType.SINGLE;
        internal long startTime, recTime;
        internal Blh obs = new Blh(), baseBlh = new Blh();
        internal NEZ nez = new NEZ(0, 0, 0);
        NEZ nez0;
        internal float nrms, erms, zrms;
        internal double pdop, ratio, station, antH, targetHeight, cutoff, baseAntH;
        /// <summary>对中杆的倾角与倾斜方位（从平面坐标北起算），度</summary>
        internal double tilt, tiltAzimuth;
        internal int svs;
        internal AntHeightType antHType = AntHeightType.PERPENDICULAR;
        internal Antenna antenna = new Antenna(), baseAntenna = new Antenna();
        internal string code1 = "", code2 = "", code3 = "", infoCode = "", lineCode = "";

        public string getName()
        {
            return name;
        }

        public string getDescription()
        {
            return description;
        }

        public SolutionType getType()
        {
            return type;
        }

        public void setType(SolutionType type)
        {
            this.type = type;
        }

        public long getStartTime()
        {
            return startTime;
        }

        public long getRecTime()
        {
            return recTime;
        }

        public void setObs(Blh blh)
        {
            obs = blh;
        }

        public Blh getBaseBlh()
        {
            return baseBlh;
        }

        public void setBaseBlh(Blh blh)
        {
            baseBlh = blh;
        }

        /// <summary>地面点：相位中心沿法线向下减去垂直天线高与L1相位中心高</summary>
        public Blh getGroundBLH()
        {
            return new Blh(obs.B, obs.L, obs.H - antH - antenna.l1PhaseBias);
        }

        public NEZ getNEZ()
        {
            return nez;
        }

        public void setNEZ(NEZ nez)
        {
            this.nez = nez;
        }

        /// <summary>未经倾斜改正的平面坐标（由getGroundBLH算得）</summary>
        public void setNEZ0(NEZ nez)
        {
            nez0 = nez;
        }

        public bool isUseSlopeCorrect()
        {
            return tilt != 0;
        }

        /// <summary>
        /// 倾斜改正：天线偏离地面点杆长·sin(倾角)，方向为倾斜方位；getGroundBLH按竖直的杆减去了杆长，
        /// 实际只低了杆长·cos(倾角)
        /// </summary>
        public void slopeCorrect()
        {
            double pole = antH + antenna.l1PhaseBias, t = tilt * Math.PI / 180, a = tiltAzimuth * Math.PI / 180;
            nez = new NEZ(nez0.N - pole * Math.Sin(t) * Math.Cos(a), nez0.E - pole * Math.Sin(t) * Math.Sin(a), nez0.Z + pole * (1 - Math.Cos(t)));
        }

        /// <summary>北、东、高程方向的中误差（米）</summary>
        public void setPrecise(float n, float e, float z)
        {
            nrms = n;
            erms = e;
            zrms = z;
        }

        public float getNrms()
        {
            return nrms;
        }

        public float getErms()
        {
            return erms;
        }

        public void setSvsShared(int svs)
        {
            this.svs = svs;
        }

        /// <summary>到基准站的距离（米）</summary>
        public void setStation(double station)
        {
            this.station = station;
        }

        public void setAntH(double antH)
        {
            this.antH = antH;
        }

        public void setAntHType(AntHeightType type)
        {
            antHType = type;
        }

        public void setTargetHeight(double height)
        {
            targetHeight = height;
        }

        public Antenna getAntenna()
        {
            return antenna;
        }

        /// <summary>
        /// 一项的文字：角度按angle（hemisphere为真时以N/S、E/W代替正负号），其余数值保留digits位小数，
        /// 时间加上时区timezone（小时）
        /// </summary>
        public string getString(FieldContent field, int digits, AngleType angle, bool hemisphere, double timezone)
        {
            Blh ground = getGroundBLH();
            switch (field)
            {
                case FieldContent.X: return Dms.ToString(ground.B, angle, hemisphere, true, digits);
                case FieldContent.Y: return Dms.ToString(ground.L, angle, hemisphere, false, digits);
                case FieldContent.H: return U.toString(digits, ground.H);
                case FieldContent.RCX: return U.toString(digits, nez.N);
                case FieldContent.RCY: return U.toString(digits, nez.E);
                case FieldContent.RCZ: return U.toString(digits, nez.Z);
                case FieldContent.RCH: return U.toString(digits, obs.H);
                case FieldContent.BB: return Dms.ToString(baseBlh.B, angle, hemisphere, true, digits);
                case FieldContent.BL: return Dms.ToString(baseBlh.L, angle, hemisphere, false, digits);
                case FieldContent.BH: return U.toString(digits, baseBlh.H);
                case FieldContent.ANTH: return U.toString(digits, antH);
                case FieldContent.HT: return antHType.ToString();
                case FieldContent.HQ: return type.ToString();
                case FieldContent.Code1: return code1;
                case FieldContent.Code2: return code2;
                case FieldContent.Code3: return code3;
                case FieldContent.InfoCode: return infoCode;
                case FieldContent.LineCode: return lineCode;
                case FieldContent.Observtime: return Time(recTime, timezone);
                case FieldContent.StartTime: return Time(startTime, timezone);
                case FieldContent.AntennaRadius: return U.toString(digits, antenna.radius);
                case FieldContent.AntennaPhaseCenterHeight: return U.toString(digits, antenna.l1PhaseBias);
                case FieldContent.ElevationAngleCutoff: return U.toString(digits, cutoff);
                case FieldContent.BaseAntennaHeight: return U.toString(digits, baseAntH);
                case FieldContent.BaseAntennaRadius: return U.toString(digits, baseAntenna.radius);
                case FieldContent.BaseAntennaPhaseCenterHeight: return U.toString(digits, baseAntenna.l1PhaseBias);
                case FieldContent.NumberOfSatellites: return svs.ToString();
                case FieldContent.hrms: return U.toString(digits, zrms);
                case FieldContent.Pdop: return U.toString(digits, pdop);
                case FieldContent.Ratio: return U.toString(digits, ratio);
                default: return "";
            }
        }

        static string Time(long javaTime, double timezone)
        {
            return new DateTime(U.javaDateToDonetDate(timezone, javaTime)).ToString("yyyy-MM-dd HH:mm:ss");
        }
    }
}
