/*
 * Holds a north, east and up bias plus a NOAZI array, and rebuilds them from serialized data by
 * field name.
 */
using System;
using System.Runtime.Serialization;

namespace AntennaAndReceiver
{
    [Serializable()]
    public class BiasAndNOAZI : ISerializable
    {
        public double biasN;
        public double biasE;
        public double biasU;
        public double[] NOAZI;

        /// <summary>
        /// The caller sets the NOAZI length; the parameterless constructor leaves NOAZI null.
        /// </summary>
        public BiasAndNOAZI(int n) => this.NOAZI = new double[n];

        public BiasAndNOAZI()
        {
        }

        /// <summary>
        /// A missing key makes GetValue throw rather than leave a default.
        /// </summary>
        public BiasAndNOAZI(SerializationInfo info, StreamingContext context)
        {
            this.biasN = (double)info.GetValue("biasN", typeof(double));
            this.biasE = (double)info.GetValue("biasE", typeof(double));
            this.biasU = (double)info.GetValue("biasU", typeof(double));
            this.NOAZI = (double[])info.GetValue("NOAZI", typeof(double[]));
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
        }
    }
}
