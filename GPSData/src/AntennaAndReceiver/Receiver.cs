/*
 * Holds a receiver's type, version and comment strings and supplies the antenna phase-centre
 * height used for a station; the height it returns is the read height itself, and its
 * ISerializable pair writes and reads no fields.
 */
using System;
using System.Runtime.Serialization;
using Algorithm; // 使用线性代数库

namespace AntennaAndReceiver
{
    /// <summary>
    /// 接收机
    /// </summary>
    [Serializable]
    public class Receiver:ISerializable
    {
        public string ReceiverType;
        public string Version;
        public string Comment;

        public Receiver() { }

        public Receiver(string iReceiverType, string Version, string Comment)
        {
        }
     
        /// <summary>
        /// 返回站心天线相位中心高
        /// </summary>
        /// <param name="iType">0-L1,1-L2</param>
        /// <param name="dAntHighReaded"></param>
        /// <returns></returns>
        public bool GetTruePRPHeight(int iType, double dAntHighReaded, out double dTrueHigh)
        {
            // Both iType values get the same answer: the read antenna height passes through
            // unchanged and the call always reports success.
            dTrueHigh = dAntHighReaded;
            return true;
        }
     
      
        #region ISerializable 成员

        public Receiver(SerializationInfo info, StreamingContext context)
        {
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {            
        }

        #endregion
    }
    
}
