/*
 * Holds binary scale factors and orbit constants as public static doubles, which the static
 * constructor fills once before the type is first used, plus per-instance flags and buffer fields.
 * Most factors are derived from one another by repeated division, starting from 2^-5. A change to
 * an early value therefore carries down the chain. The statics are public and not readonly, so
 * every instance shares them and any code can overwrite them, GPSWeek included.
 */
using System;
using GPSData;

namespace IonoMultipath
{
    public class CSIDecode2
    {

        public static double FCONST;
        public static double TWOM5;         // 2^-5
        public static double TWOM11;        // 2^-11
        public static double TWOM19;        // 2^-19
        public static double TWOM20;        // 2^-20
        public static double TWOM21;        // 2^-21
        public static double TWOM23;        // 2^-23
        public static double TWOM24;        // 2^-24
        public static double TWOM27;        // 2^-27
        public static double TWOM29;        // 2^-29
        public static double TWOM30;        // 2^-30
        public static double TWOM31;        // 2^-31
        public static double TWOM33;        // 2^-33
        public static double TWOM38;        // 2^-38
        public static double TWOM43;        // 2^-43
        public static double TWOM50;        // 2^-50
        public static double TWOM55;        // 2^-55
        public static double TWOM3125;      // 2^-31/4
        public static double TWOP11;        // 2^11
        public static double TWOP12;        // 2^12
        public static double TWOP14;        // 2^14
        public static double TWOP16;        // 2^16
        public static double TWOP12_INTEGER;    //2^12 
        public static double TWOP16_INTEGER;    //2^16

        public static double PITWOM31;      //    PI * 2^-31
        public static double PITWOM43;      //    PI * 2^-43
        public static double RootGM;        //    sqrt (GM)
        public static double OMEGA;
        public static int GPSWeek;

        public int StationID = 0;

        public bool _bIs_1004Finished = false;
        public bool _bIs_1012Finished = false;
        public bool _bIs_1019Finished = false;
        public bool _bIs_1020Finished = false;
        public bool _bIs_1005Finished = false;
        public bool _bIs_ION_Finished = false;
        private byte[] raw_data;
        private int _d_size;
        private int start_ptr;
        private int end_ptr;

        /// <summary>
        /// Runs once, before the first static access or the first instance. The order matters
        /// because each later factor reads an earlier one. A field read before its own assignment
        /// would still hold 0 and would silently zero the rest of its chain.
        /// </summary>
        static CSIDecode2()
        {
            FCONST = -4.442807633e-10;
            TWOM5 = 0.03125;
            // 2^-5 / 64 = 2^-5 * 2^-6 = 2^-11. Each following step divides by the power of two
            // that closes the gap in exponents, for example TWOM19 = 2^-11 / 2^8.
            TWOM11 = TWOM5 / 64.0;
            TWOM19 = TWOM11 / 256.0;
            TWOM20 = TWOM19 / 2.0;
            TWOM21 = TWOM20 / 2.0;
            TWOM23 = TWOM21 / 4.0;
            TWOM24 = TWOM23 / 2.0;
            TWOM27 = TWOM24 / 8.0;
            // Derived from TWOM23, not from TWOM27: 2^-23 / 64 = 2^-29.
            TWOM29 = TWOM23 / 64.0;
            TWOM30 = TWOM29 / 2.0;
            TWOM31 = TWOM30 / 2.0;
            TWOM33 = TWOM31 / 4.0;
            TWOM38 = TWOM33 / 32.0;
            TWOM43 = TWOM38 / 32.0;
            TWOM50 = TWOM43 / 128.0;
            TWOM55 = TWOM50 / 32.0;
            // 0.25 * 2^-31 = 2^-33, the same value as TWOM33 reached by a different path.
            TWOM3125 = 0.25 * TWOM31;
            TWOP11 = 2048.0;
            TWOP12 = TWOP11 * 2.0;
            TWOP14 = TWOP12 * 4.0;
            TWOP16 = TWOP14 * 4.0;
            // These literals equal TWOP12 and TWOP16 above: 2048 * 2 = 4096 and 4096 * 4 * 4 =
            // 65536.
            TWOP12_INTEGER = 4096.0;
            TWOP16_INTEGER = 65536.0;
            // Folds pi into the scale, so a single multiplication by a raw value yields value * pi
            // * 2^-31.
            PITWOM31 = 3.141592653589793 * TWOM31;
            PITWOM43 = 3.141592653589793 * TWOM43;
            // The square of this value is about 3.986e14, which fits the sqrt(GM) note on the
            // field.
            RootGM = 19964980.54094;
            OMEGA = 7.2921151467e-5;
            // GPSWeek is static, so this 0 is the starting value seen by every instance until
            // other code assigns it.
            GPSWeek = 0;
        }
        private int msg_length;

        #region   
        public GPSData.EpochObserv[] GetGNSSEpochdatas()
        {
            return null;
        }
        public GPSData.NavData[] GetGPSNdatas()
        {
            return null;
        }

        public GPSData.GLONav[] GetGLONdatas()
        {
            return null;
        }

        public void ParseByte(Byte ReadByt)
        {
        }

        public void ParseByteArray(byte[] ReadByts, int start, int length)
        {
        }

        private void ResetFrame()
        {

        }

        private bool CheckFrame()
        {
            return true;
        }

        #endregion

        public static int CSIcheckSum(byte[] buf)
        {
            return 0;
        }

        public int Change(byte[] dat, int idx, int i4Length)
        {
            return 0;
        }

        public static void MACRO_SET_UPPER(ref ushort word_to_set)
        {
        }

        public static void MACRO_MAKE_EPH_WORD(ref ushort e_wd, int w1, int b1, int w2, int b2, byte[,] hex_ephemeris)
        {
        }
    }
}
