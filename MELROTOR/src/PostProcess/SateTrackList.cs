/*
 * Serializable containers for one observation file's satellite tracks: a time span and interval,
 * then, per epoch, each satellite seen with its azimuth, elevation and signal-to-noise ratio. They
 * carry no logic, so keeping datas in time order is up to whoever fills them.
 */
using System;
using System.Collections.Generic;
using GPSData;

namespace PostProcess
{
    /// <summary>
    /// 观测文件的卫星轨迹：逐历元各卫星的方位角、高度角与信噪比，供天空图与SNR图使用
    /// </summary>
    [Serializable]
    public class SateTrackList
    {
        public GPStime StartTime = new GPStime();
        public GPStime EndTime = new GPStime();
        /// <summary>历元间隔（秒）</summary>
        public double Interval;
        /// <summary>按时间先后排列的各历元</summary>
        public List<OneEpochSateTrack> datas = new List<OneEpochSateTrack>();
    }

    /// <summary>一个历元可见的各卫星</summary>
    [Serializable]
    public class OneEpochSateTrack
    {
        public GPStime Time = new GPStime();
        public List<OneSateTrack> Sates = new List<OneSateTrack>();
    }

    /// <summary>一颗卫星在一个历元的位置与信噪比</summary>
    [Serializable]
    public class OneSateTrack
    {
        /// <summary>系统字母加PRN，如G05、R12、C07</summary>
        public string Prn = "";
        /// <summary>方位角与高度角（度）</summary>
        public double Azimuth, Elevation;
        /// <summary>信噪比（dB-Hz）</summary>
        public double SNR;
    }
}
