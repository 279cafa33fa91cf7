/*
 * Keeps one static list of FillGloNav entries, empty at start and shared process-wide.
 */
using System.Collections.Generic;

namespace IonoMultipath
{
    public class FillGloNavList
    {
        public static List<FillGloNav> fillNavList = new List<FillGloNav>();
    }
}
