/*
 * Holds one epoch of single-system observations: code (CA, CY), phase (L1, L2) and channel arrays
 * indexed directly by satellite PRN, plus the epoch time and PRN lists that mark which slots hold
 * data for each signal set.
 */
using System;
using System.Collections.Generic;
namespace GPSData
{
    /// <summary>
    /// 因为只有GPS单系统,暂把该类写成单系统
    /// </summary>
    public class BaseObsData
    {
        public double[] CA;
        public double[] CY;
        /// <summary>
        /// 的索引示例:L1[7],7对应prn.
        /// </summary>
        public double[] L1;
        public double[] L2;
        private GPStime epochTime;
        /// <summary>
        /// 通道数
        /// </summary>
        public short[] channel;

        /// <summary>
        /// 单历元观测数据的时间（共用）
        /// </summary>
        public GPStime EpochTime
        {
            get { return epochTime; }
            set { epochTime = value; }
        }

        /// <summary>
        /// 线性调频数组的索引，用来描述每历元观测值在观测值线性表中的位置。
        /// 非线性线性数组中不需要“Index”变量。
        /// </summary>
        private int indexOfList;

        /// <summary>
        /// 线性调频数组的索引，用来描述每历元观测值在观测值线性表中的位置。
        /// </summary>
        public int Index
        {
            get { return indexOfList; }
            set { indexOfList = value; }
        }


        public List<int> prnAll = new List<int>();
        public List<int> prnForL1AboveCutAngle = new List<int>();
        public List<int> prnForL2AboveCutAngle = new List<int>();
        public List<int> prnForL1L2AboveCutAngle = new List<int>();


        public BaseObsData()
        {
            // Each array gets 103 slots so that any PRN from 0 to 102 can be used as an index; a
            // larger PRN throws IndexOutOfRangeException.
            CA = new double[103];
            CY = new double[103];
            L1 = new double[103];
            L2 = new double[103];
            channel = new short[103];

            epochTime = new GPStime();
        }

    }
}
