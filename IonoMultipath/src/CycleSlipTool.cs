/*
 * Copies an epoch observation list into a new list when the first system flag is 1, and otherwise
 * returns -8 with a null output.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using GPSData;
namespace IonoMultipath
{
    /// <summary>
    /// 周跳工具
    /// </summary>
    public class CycleSlipTool
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int AddSlip(int prn, GPStime epochTime, int slipNum, List<EpochObserv> gnssObs, int freq, int[] sysMark, out List<EpochObserv> addGnssObs) {
            // Only sysMark[0] selects the outcome; a null gnssObs throws when Count is read.
            if (sysMark[0] == 1)
            {
                addGnssObs = new List<EpochObserv>();
                for (int i = 0; i < gnssObs.Count; i++)
                {
                    addGnssObs.Add(gnssObs[i]);
                }
                return 0;
            }
            addGnssObs = null;
            return -8;
        }
    }
}
