/*
 * Declares a decoder type that keeps compile-time constants for time conversion, powers of two
 * written as decimal literals, and the CRC-24Q generator polynomial. Alongside them it keeps
 * per-instance message flags, a raw byte buffer with start, end and bit-start positions, and three
 * work buffers. Every method carries NoInlining, so the JIT keeps each one as its own call frame.
 * Because the constants are const, their values are copied into calling assemblies at compile
 * time, and those callers must be rebuilt to see a change.
 */
using System;
using System.Runtime.CompilerServices;
using GPSData;

namespace IonoMultipath
{
    public class TaidouDecoder
    {

        #region  

        /// <summary>
        /// This value is rounded to 13 decimals, so it differs from Math.PI and from the pi literal
        /// in CSIDecode2 in the last digits. Mixing them in one computation gives slightly
        /// different results.
        /// </summary>
        public const double PI = 3.1415926535898;
        public const double PI_2 = 1.5707963267949;
        public const int SEC_OF_MIN = 60;
        public const int SEC_OF_HOUR = 3600;
        public const int SEC_OF_DAY = 86400;
        /// <summary>
        /// 7 * 86400 = 604800.
        /// </summary>
        public const int SEC_OF_WEEK = 604800;
        public const double JD_19800106 = 2444244.5;
        /// <summary>
        /// The two Julian dates are 2453736.5 - 2444244.5 = 9492 days apart. That is exactly 1356
        /// weeks, or 9492 * 86400 = 820108800 seconds.
        /// </summary>
        public const double JD_20060101 = 2453736.5;
        public const double NUM_2P3 = 8; // 2^3
        public const double NUM_2P4 = 16; // 2^4
        public const double NUM_2P6 = 64; // 2^6
        public const double NUM_2P11 = 2048; // 2^11
        public const double NUM_2P12 = 4096; // 2^12
        public const double NUM_2P14 = 16384; // 2^14
        public const double NUM_2P15 = 32768; // 2^15
        public const double NUM_2P16 = 65536; // 2^16
        public const double NUM_2P17 = 131072; // 2^17
        public const double NUM_2P24 = 16777216; // 2^24
        public const double NUM_2P26 = 67108864; // 2^26
        public const double NUM_2P28 = 268435456; // 2^28
        public const double NUM_2P32 = 4294967296;// 2^32
        /// <summary>
        /// The literal is 24 above the exact 2^60. Doubles near 2^60 are spaced 256 apart, so it
        /// still parses to exactly 2^60.
        /// </summary>
        public const double NUM_2P60 = 1152921504606847000;// 2^60
        public const double NUM_2N0 = 1; // 2^0
        /// <summary>
        /// Through 2^-21 each literal is the complete decimal expansion, so each parses to the
        /// exact power of two.
        /// </summary>
        public const double NUM_2N5 = 0.03125; // 2^-5
        public const double NUM_2N6 = 0.015625; // 2^-6
        public const double NUM_2N11 = 0.00048828125; // 2^-11
        public const double NUM_2N19 = 0.0000019073486328125;	// 2^-19
        public const double NUM_2N20 = 0.00000095367431640625;	// 2^-20
        public const double NUM_2N21 = 0.000000476837158203125;	// 2^-21
        /// <summary>
        /// From here on the literals stop at about 15 significant digits. They need not equal the
        /// exact powers of two that CSIDecode2 builds by division, so values scaled through the two
        /// classes may not match bit for bit.
        /// </summary>
        public const double NUM_2N23 = 0.000000119209289550781;	// 2^-23
        public const double NUM_2N24 = 0.0000000596046447753906;	// 2^-24
        public const double NUM_2N27 = 0.00000000745058059692383;	// 2^-27
        public const double NUM_2N29 = 0.00000000186264514923096;	// 2^-29
        public const double NUM_2N30 = 0.000000000931322574615479;	// 2^-30
        public const double NUM_2N31 = 0.000000000465661287307739;	// 2^-31
        public const double NUM_2N32 = 0.000000000232830643653869;	// 2^-32
        public const double NUM_2N33 = 0.000000000116415321826935;	// 2^-33
        public const double NUM_2N38 = 0.00000000000363797880709171;	// 2^-38
        public const double NUM_2N43 = 0.000000000000113686837721616;	// 2^-43
        public const double NUM_2N50 = 0.888178419700125e-15;	// 2^-50
        public const double NUM_2N55 = 0.277555756156289e-16;	// 2^-55
        public const double NUM_2N66 = 0.135525271560688e-19;	// 2^-66

        /// <summary>
        /// Bit 24 is set, so the value is 25 bits wide. It carries the x^24 term of the degree-24
        /// polynomial together with the low 24 bits 0x864CFB.
        /// </summary>
        public const UInt64 POLY24 = 0x01864CFBUL; // CRC-24Q

        #endregion
        public bool _bIs_3001Finished = false;
        public bool _bIs_30031Finished = false;
        public bool _bIs_30032Finished = false;
        public bool _bIs_30033Finished = false;

        private byte[] raw_data;
        private int _d_size;
        private int start_ptr;
        private int end_ptr;
        private int raw_bit_start_ptr;
        private byte[] _workBuffer1;
        private byte[] _workBuffer2;
        private byte[] _workBuffer3;

        #region  

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ParseByte(Byte ReadByt)
        {
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetMessage()
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckMessage()
        {
            return true;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public int DecodeObs()
        {
            return 0;

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int DecodeEphemeris()
        {
            return 0;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetRawBitString(byte[] raw_data, int startIndex, int length)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] ReadBytes(string fPath)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RotateWords(UInt64[] data)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Byte[] InterleaveBytes(Byte[] byteData, Int32 count)
        {
            return null;
        }
        #endregion
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Boolean isCRCValid(Byte[] crc1, Byte[] crc2)
        {
            return true;
        }

        #region      
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EpochObserv[] GetGNSSEpochdatas()
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public NavData[] GetGPSNdatas()
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public GLONav[] GetGLONdatas()
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CMPNav[] GetCMPNdatas()
        {
            return null;
        }
        #endregion  

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SaveL1Rinex(string obsPath)
        {
        }

    }
}
