/*
 * Holds SNR arrays, their sigma values, count arrays and a byte threshold, and controls how they
 * are binary serialized. GetObjectData writes each field under a string key, and the serialization
 * constructor reads the same keys back with matching types, so both methods must list identical
 * names and types.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;



namespace IonoMultipath
{
    [Serializable]
    public class SnrInfo : ISerializable //2012.09.23 二进制化输出
    {
        public byte degThreshold;

        public double[] snr1;//主动观测量的snr
        public float snr1Sigma; //值越小越好
        public double[] snr2;//被动观测量的snr
        public float snr2Sigma;
        public int[] snrCount1;
        public int[] snrCount2;

        public double[] snr3;//主动观测量的snr
        public float snr3Sigma; //值越小越好
        public int[] snrCount3;

        /// <summary>
        /// Declaring the serialization constructor removes the implicit default one, so this keeps
        /// plain construction available.
        /// </summary>
        public SnrInfo() { }
        /// <summary>
        /// The formatter calls this during deserialization, and GetValue throws if a key is absent,
        /// so a stream lacking any key here, such as snr3, fails.
        /// </summary>
        public SnrInfo(SerializationInfo info, StreamingContext ctxt)
        {
            this.degThreshold = (byte)info.GetValue("degThreshold", typeof(byte));

            this.snr1 = (double[])info.GetValue("snr1", typeof(double[]));
            this.snr1Sigma = (float)info.GetValue("snr1Sigma", typeof(float));
            this.snr2 = (double[])info.GetValue("snr2", typeof(double[]));
            this.snr2Sigma = (float)info.GetValue("snr2Sigma", typeof(float));
            this.snrCount1 = (int[])info.GetValue("snrCount1", typeof(int[]));
            this.snrCount2 = (int[])info.GetValue("snrCount2", typeof(int[]));


            this.snr3 = (double[])info.GetValue("snr3", typeof(double[]));
            this.snr3Sigma = (float)info.GetValue("snr3Sigma", typeof(float));
            this.snrCount3 = (int[])info.GetValue("snrCount3", typeof(int[]));
        }

        /// <summary>
        /// Any new field must be added both here and in the constructor above, or it is lost on a
        /// round trip.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            info.AddValue("degThreshold", this.degThreshold);

            info.AddValue("snr1", this.snr1);
            info.AddValue("snr1Sigma", this.snr1Sigma);
            info.AddValue("snr2", this.snr2);
            info.AddValue("snr2Sigma", this.snr2Sigma);
            info.AddValue("snrCount1", this.snrCount1);
            info.AddValue("snrCount2", this.snrCount2);

            info.AddValue("snr3", this.snr3);
            info.AddValue("snr3Sigma", this.snr3Sigma);
            info.AddValue("snrCount3", this.snrCount3);
        }
    }
}
