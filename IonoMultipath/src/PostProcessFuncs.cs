using System.Collections.Generic;
using IonoMultipath;

namespace PostProcess
{
    /// <summary>
    /// 观测数据的卫星统计
    /// </summary>
    public static class PostProcessFuncs
    {
        /// <summary>
        /// Satellites of the epochs: those tracked without a complete observation, the number of
        /// complete observations of each satellite that has one, and the number of times each
        /// satellite lost lock (a gap of more than Param.dataGap seconds between its epochs).
        /// </summary>
        public static void GetNumOfWithoutNumTable(List<EpochGnssObserv> obs, out List<int> withoutPrns, out Dictionary<int, int> svTable, out Dictionary<int, int> slipTable)
        {
            withoutPrns = new List<int>();
            svTable = new Dictionary<int, int>();
            slipTable = new Dictionary<int, int>();
            Dictionary<int, GPSData.GPStime> last = new Dictionary<int, GPSData.GPStime>();
            foreach (EpochGnssObserv epoch in obs)
                for (int i = 0; i < epoch.obsnum; i++)
                {
                    GnssObserv o = epoch.GnssObservN[i];
                    if (GnssDataCompleteness.TestCompleteOfObsLite(o))
                        svTable[o.Prn] = (svTable.ContainsKey(o.Prn) ? svTable[o.Prn] : 0) + 1;
                    else if (!withoutPrns.Contains(o.Prn))
                        withoutPrns.Add(o.Prn);
                    if (last.ContainsKey(o.Prn) && GnssIonMp.IdentifyDataGap(epoch.epochTime, last[o.Prn]))
                        slipTable[o.Prn] = (slipTable.ContainsKey(o.Prn) ? slipTable[o.Prn] : 0) + 1;
                    last[o.Prn] = epoch.epochTime;
                }
            Dictionary<int, int> complete = svTable;
            withoutPrns.RemoveAll(prn => complete.ContainsKey(prn));
        }
    }
}
