/*
 * Bundles an input file path string, dt and nested lists of MpData for drawing.
 */
using System.Collections.Generic;
using GPSData;

namespace IonoMultipath
{
    public class DrawData  //为保存绘图数据添加的类
    {
        public string inputOFile;
        public double dt;
        public List <List<MpData>> mpDataAllSvs;
    }
}
