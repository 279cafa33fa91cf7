/*
 * Declares state for a windowed polynomial fit, but each public method sets its out value to false
 * or 0 and returns status 0 whatever time and values are passed. A caller therefore gets no slip,
 * a sigma of 0 and a fitted value of 0.
 */
using System.Runtime.CompilerServices;
using Algorithm;
using GPSData;
namespace IonoMultipath
{
    /// <summary>
    /// 多项式拟合
    /// </summary>
    public class CPolyFit
    {
        private Matrix designMatrix;
        private Matrix observationMatrix;
        private Matrix coefficientMatrix;
        private readonly int fitOrder;
        private readonly int windowSize;
        private int pointCount;
        private int startIndex;
        private double[] fitTimes;
        private double[] fitValues;
        private bool isFitted;
        private double referenceTime;
        private double fitSigma;
        private double threshold;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CPolyFit()
        {
        }

        /// <summary>
        /// Status 0 with isSlip false is the only result, for any observation, ambiguity or
        /// ambiguity RMS.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Detect(GPStime gt, double obsValue, double amb, double ambRms, out bool isSlip)
        {
            isSlip = false;
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int UpdateFitFactor(GPStime gt, double obsValue, out double sigma)
        {
            sigma = 0;
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetFitValue(GPStime gt, out double polyValue)
        {
            polyValue = 0;
            return 0;
        }
    }
}
