/*
 * Holds one satellite's navigation record as a plain mutable object with public fields and no
 * constructor, validation or behavior. Whoever fills it must set every value, and each numeric
 * field stays zero until then.
 */
using System;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;

namespace IonoMultipath
{
    public class GpsSat
    {
        /// <summary>
        /// TOC is the only field typed as DateTime, while TOE and TransmissionTime are raw doubles,
        /// so comparing them with TOC needs a conversion this class does not provide.
        /// </summary>
        public DateTime TOC;

        //each satellite data
        public short Prn;
        public double Clockd;
        public double Clockv;
        public double Clocka;
        public double IODE;
        public double Crs;
        public double deltan;
        public double MeanAnomaly;
        public double Cuc;
        public double Eccentricity;
        public double Cus;
        public double SqrtA;
        public double TOE;
        public double Cic;
        public double Omega;
        public double Cis;
        public double Inclination;
        public double Crc;
        public double ArgumentOfPerigee;
        public double Omegadot;
        public double Idot;
        public double L2Codes;
        public double GpsWeek;
        public double L2PCodeFlag;
        public double SateN;
        public double SateHealth;
        public double TGD;
        public double IODC;
        public double TransmissionTime;
    }
}
