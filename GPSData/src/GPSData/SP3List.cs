/*
 * Stores values per satellite number, each as a time-sorted list from GPStime to double. The whole
 * nested structure is serialized under the single key "datas".
 */
using CMathAligorithm;
using Position;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GPSData
{
    [Serializable()]
    public class SP3List : ISerializable
    {
        /// <summary>
        /// The outer key is the satellite number. Inner lists stay ordered by GPStime, so GPStime
        /// must be comparable for entries to be added.
        /// </summary>
        public SortedList<int, SortedList<GPStime, double>> datas = new SortedList<int, SortedList<GPStime, double>>();

        public void AddPrnValue(int prn, GPStime gt, double value)
        {
        }

        public SP3List()
        {
        }

        public SP3List(SerializationInfo info, StreamingContext context)
        {
            this.datas = (SortedList<int, SortedList<GPStime, double>>)info.GetValue("datas", typeof(SortedList<int, SortedList<GPStime, double>>));
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("datas", this.datas, typeof(SortedList<int, SortedList<GPStime, double>>));
        }
    }
}
