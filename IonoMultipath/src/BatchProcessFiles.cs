/*
 * Represents a batch as a list of OneFile jobs; fileN starts null.
 */
using System.Collections.Generic;

namespace IonoMultipath
{
    /// <summary>
    /// 批处理文件
    /// </summary>
    public class BatchProcessFiles
    {
        public List<OneFile> fileN;
    }
}
