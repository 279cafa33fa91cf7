/*
 * Loads GPS and GLONASS broadcast ephemerides from a binary file into the two shared static lists,
 * replacing their contents. The file holds a GPS record count and that many NavData records, then
 * a GLONASS count and that many GLONav records, read in that order.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;   //序列化的接口
using System.IO;
using System.Windows.Forms;

namespace GPSData
{
    /// <summary>
    /// 静静的星历文件。
    /// 系列化静静的星历文件，实现星历数据的二进制可读非文本方式。
    /// </summary>
    public class SatelliteSerializeChange
    {
        /// <summary>
        /// 从二进制文件读取GPS与GLONASS播发星历
        /// </summary>
        /// <param name="EphBindataPath"></param>
        public static void SerializeChangeTo(string EphBindataPath)
        {
            // Both lists are emptied before the file is opened, so a failed read leaves them empty
            // or only partly filled.
            Satellite.broadcastEphemeris.Clear();   //先把播发星历列表清空
            GloSatellite.EphemerisLists.Clear();
            try
            {
                FileStream fs = File.Open(EphBindataPath, FileMode.Open);
                BinaryFormatter bin = new BinaryFormatter { Binder = new ProjectFileBinder() };


                int i = 0;
                int num_of_navData = (int)bin.Deserialize(fs);  //返回GPS播发星历个数
                for (i = 0; i < num_of_navData; i++)
                {
                    NavData navData_temp = (NavData)bin.Deserialize(fs);
                    // Records are added directly rather than through PutinBroadcastEphemeris, so
                    // duplicate PRN and epoch pairs are all kept.
                    Satellite.broadcastEphemeris.Add(navData_temp);
                }

                //返回GLO播发星历个数
                int num_of_GLOnavData = (int)bin.Deserialize(fs);
                //返回文件中的数据
                for (i = 0; i < num_of_GLOnavData; i++)
                {
                    GLONav GLOnavData_temp = (GLONav)bin.Deserialize(fs);
                    GloSatellite.EphemerisLists.Add(GLOnavData_temp);
                }
                fs.Close();
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
