/*
 * Describes one processing job as four file paths plus an SFileData created with each instance.
 */
namespace IonoMultipath
{
    /// <summary>
    /// 处理一次文件
    /// </summary>
    public class OneFile
    {
        public string obsFile;
        public string gpsNavFile;
        public string gloNavFile;
        public string cmpNavFile;
        public SFileData sData = new SFileData();
    }
}
