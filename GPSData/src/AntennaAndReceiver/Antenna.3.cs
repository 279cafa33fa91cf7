/*
 * Plain data holders for antenna calibration values: a serializable record of three bias numbers
 * plus an array sized by its constructor, and a per-antenna record holding one calibration entry
 * per frequency, each entry with three m_PCO values and nineteen m_PCV values.
 */
using System;
using System.Runtime.Serialization;

namespace AntennaAndReceiver
{
    [Serializable]
    public class BiasAndNOAZI:ISerializable
    {
        public double biasN = 0;
        public double biasE = 0;
        public double biasU = 0;
        public double[] NOAZI;
        public BiasAndNOAZI(int n)
        {
            // Elements start at zero; the parameterless constructor leaves NOAZI null, and it is
            // then written and read back as null.
            NOAZI = new double[n];
        }
        public BiasAndNOAZI()
        {
        }

        /// <summary>
        /// Reads back the keys written by GetObjectData; renaming a key on one side only makes
        /// GetDouble or GetValue throw on load.
        /// </summary>
        public BiasAndNOAZI(SerializationInfo info, StreamingContext context)
        {
            biasN = info.GetDouble("biasN");
            biasE = info.GetDouble("biasE");
            biasU = info.GetDouble("biasU");
            NOAZI = (double[])info.GetValue("NOAZI", typeof(double[]));
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("biasN", biasN);
            info.AddValue("biasE", biasE);
            info.AddValue("biasU", biasU);
            info.AddValue("NOAZI", NOAZI);
        }
    }
    public class OneFreqCal
    {
        public double[] m_PCO = new double[3];
        //相位变化，19个，从0~90度
        public double[] m_PCV = new double[19];
        public OneFreqCal()
        {
        }
    }

    public class OneAntCal
    {
        public string m_AntType;
        public int NUMBER_OF_FREQUENCIES;
        public double ZEN1, ZEN2, DZEN, DAZI;
        public OneFreqCal[] m_OneAntCal;
        public OneAntCal()
        {
            m_AntType = "";
            NUMBER_OF_FREQUENCIES = 2;
            ZEN1 = ZEN2 = DZEN = DAZI = 0.0;
        }
    }
}
