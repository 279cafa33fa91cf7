/*
 * Builds the sky-plot track list. For every stored epoch it computes the azimuth, elevation and S1
 * signal strength of the GPS, GLONASS and BeiDou satellites that the detail update puts above the
 * cutoff. Broadcast ephemerides are loaded into the satellite classes first.
 */
using System;
using System.Linq;
using GPSData;
using Position;

namespace PostProcess
{
    public partial class ObsFile
    {
        /// <summary>
        /// 由工程中保存的历元与文件的广播星历，在测站近似坐标（文件头没有则取测站坐标）上算出各历元
        /// 地平以上卫星的方位角、高度角（度）与S1信噪比，填入SatetrackList
        /// </summary>
        public void iReadSateArray()
        {
            PutinEphemeris();
            SpatialPosition pos = OFileHeader.ApproxPos;
            // An all-zero header position means none was recorded, so the station coordinate is
            // used instead.
            if (pos.x == 0 && pos.y == 0 && pos.z == 0)
                pos = ObsStation.WGSSpatialPosition;
            UdObsData ud = new UdObsData(0, new[] { 1, 1, 1, 0, 0, 0 }, TropAndIon.TropType.Hopfield);
            SateTrackList list = new SateTrackList();
            // The stored sampling interval goes straight into the track list.
            foreach (EpochObserv epoch in ReadEpochs(out list.Interval))
            {
                ud.GetFromRaw(epoch);
                // A cutoff of 0 lists every satellite above the horizon.
                ud.UpdateDetailInfo(pos, 0);
                // A satellite name is the system letter chosen by GetSatSys's index plus the array
                // index minus its offset. For example, index 40 gets the number 40-35 = 05.
                OneEpochSateTrack ep = new OneEpochSateTrack { Time = ud.EpochTime.Clone() };
                // 观测数组的序号：GPS为PRN，GLONASS为PRN+35，北斗为PRN+67
                foreach (int prn in ud.prnForL1AboveCutAngle.Union(ud.prnForL2AboveCutAngle).OrderBy(p => p))
                    ep.Sates.Add(new OneSateTrack
                    {
                        Prn = "GRC"[Constant.GetSatSys(prn)] + (prn < 35 ? prn : prn < 67 ? prn - 35 : prn - 67).ToString("00"),
                        Azimuth = ud.Azi[prn] * 180 / Math.PI,
                        Elevation = ud.Ele[prn] * 180 / Math.PI,
                        SNR = ud.S1[prn]
                    });
                list.datas.Add(ep);
            }
            // Stored files always hold at least one epoch, because AddObsFile rejects files
            // without any, so datas[0] exists.
            list.StartTime = list.datas[0].Time.Clone();
            list.EndTime = list.datas[list.datas.Count - 1].Time.Clone();
            SatetrackList = list;
        }
    }
}
