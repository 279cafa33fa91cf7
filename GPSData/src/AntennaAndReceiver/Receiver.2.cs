/*
 * Receiver holds three descriptive strings and serializes them by name through ISerializable.
 * GetTruePRPHeight turns a measured antenna height into a corrected height. It looks up a
 * horizontal offset and a vertical offset for the current ReceiverType in a text file beside the
 * executable, then applies them in the way the measurement mode selects. GetBottomHeight returns
 * the reading untouched.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using System.IO;
using System.Windows.Forms;

namespace AntennaAndReceiver
{
    /// <summary>
    /// 接收机
    /// </summary>
    [Serializable]
    public class Receiver : ISerializable
    { 
        /// <summary>
        /// 接收机类型
        /// </summary>
        public string ReceiverType = "unkown";
        /// <summary>
        /// 版本
        /// </summary>
        public string Version = "unkown";
        /// <summary>
        /// 注释
        /// </summary>
        public string Comment = "unkown";

        public Receiver()
        { 
                     
        }

        public Receiver(string iReceiverType, string Version, string Comment)
        { 
            ReceiverType = iReceiverType;
            this.Version = Version;
            this.Comment = Comment;
        }

        /// <summary>
        /// 返回ARP至天线底面高度(Slant Height)
        /// </summary>
        /// <param name="iType">0-L1,1-L2</param>
        /// <param name="dAntHighReaded"></param>
        /// <returns></returns>
        public bool GetBottomHeight(int iType, double dAntHighReaded, out double dTrueHigh)
        {
            // The slant height is passed through unchanged and true is always returned.
            dTrueHigh = dAntHighReaded;
            return true;
        }

        /// <summary>
        /// 计算相位中心高
        /// 首先将天线高换成两种形式，斜高和垂直高。
        /// </summary>
        /// <returns></returns>
        public bool GetTruePRPHeight(int iType,double dAntHighReaded,out double dTrueHigh)
        {
            dTrueHigh = dAntHighReaded;
            string path = Application.ExecutablePath;
            // Cuts the executable name off the path but keeps the trailing backslash, so a file
            // name can be appended directly.
            path = path.Substring(0, path.LastIndexOf("\\") + 1);

            double l = 0, h = 0;
            bool isFind = false;
            if (File.Exists(path + "HitAnt.ini"))
            {
                StreamReader sr = new StreamReader(path + "HitAnt.ini");
                // Scans for the first line containing ReceiverType as a substring; the next two
                // lines are parsed as l, then h. With no file or no match, l and h stay 0, the
                // correction below still runs with zeros, and false is returned.
                do
                {
                    string s = sr.ReadLine();
                    if (s.Contains(ReceiverType))
                    {
                        isFind = true;
                        s = sr.ReadLine();
                        l = double.Parse(s);
                        s = sr.ReadLine();
                        h = double.Parse(s);
                        break;
                    }
                } while (!sr.EndOfStream);
                sr.Close();
            }

            if (iType == 1)//侧面高，差出支杆
            { 
                // Mode 1 reduces a slant reading to a vertical one by Pythagoras. For example, a
                // reading of 1.5 with l = 0.9 gives sqrt(2.25 - 0.81) = 1.2, then h is added. When
                // l exceeds the reading, the root is clamped to 0, and a negative reading keeps
                // its sign.
                double val = dAntHighReaded * dAntHighReaded - l * l;
                if (val < 0) val = 0;
                val = Math.Sqrt(val);
                if (dAntHighReaded < 0) val = -val;
                dTrueHigh = val + h;
            }
            else if (iType == 0)//垂直杆高
            {
                dTrueHigh = dAntHighReaded + h;
            }
            else if (iType == 2)
            {
                // Mode 2 adds h and then a fixed extra height that only the four receiver type
                // strings tested below receive; any other type gets no extra.
                dTrueHigh = dAntHighReaded + h;
                double dHight = 0;
                if (ReceiverType == "HD-V8" || ReceiverType == "HD-V9")
                {
                    dHight = 0.063;
                }
                if (ReceiverType == "HD-V30" || ReceiverType == "iRTK")
                {
                    dHight = 0.0355;
                }
                dTrueHigh = dTrueHigh + dHight;
            }
            else if (iType == 3)
            {
                // Modes 3, 4 and any other value return the reading unchanged, ignoring l and h.
                dTrueHigh = dAntHighReaded;
 
            }
            else if (iType == 4)
            {
                dTrueHigh = dAntHighReaded;
            }
            else
            {
                dTrueHigh = dAntHighReaded;
            }

            // The result reports only whether the receiver type was found in the file, not whether
            // a correction changed the height.
            return isFind;
        }

        /// <summary>
        /// Reads the same three keys that GetObjectData writes; renaming a key on one side breaks
        /// round-tripping of stored objects.
        /// </summary>
        public Receiver(SerializationInfo info, StreamingContext context)
        {
            ReceiverType = info.GetString("ReceiverType");
            Version = info.GetString("Version");
            Comment = info.GetString("Comment");
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("ReceiverType", ReceiverType);
            info.AddValue("Version", Version);
            info.AddValue("Comment", Comment);
        }
    }

}
