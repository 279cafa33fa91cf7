/*
 * A small deterministic pseudo-random generator keeps its state in the static field r, and a
 * character-shifting cipher is built on it. Each Next method advances r by the same step and
 * scales the result. Encrypt and Decrypt reseed r from pwd and draw one value per printable
 * character, so Decrypt reverses Encrypt only with the same pwd. Because r is shared, any draw
 * made between or during these sequences changes every later value.
 */
using System;
using System.Text;

namespace QUADATIA.CoordLib
{

    public static class rand
    {
        /// <summary>
        /// Generator state, kept in [0, 65536) after each step; the initial value and any pwd
        /// assigned by Encrypt or Decrypt are reduced on the next draw.
        /// </summary>
        public static double r = 10;

        /// <summary>
        /// Reduces r modulo 65536, applies r = 2053*r + 13849, reduces again and returns r/65536,
        /// which lies in [0, 1). From r = 10: the first reduction leaves 10, the step gives 34379,
        /// and the result is 34379/65536 ≈ 0.5246.
        /// </summary>
        public static double Nextdouble()
        {
            int temInt;
            double base1 = 65536;
            double seed = 2053;
            double slope = 13849;
            temInt = (int)(r / base1);
            r = r - temInt * base1;
            r = seed * r + slope;
            temInt = (int)(r / base1);
            r = r - temInt * base1;
            double a = r / base1;
            return a;
        }

        /// <summary>
        /// Takes the same step as Nextdouble, scaled to [0, MaxValue).
        /// </summary>
        public static double Nextdouble(double MaxValue)
        {
            double b;
            int temInt;
            double base1 = 65536;
            double seed = 2053;
            double slope = 13849;
            temInt = (int)(r / base1);
            r = r - temInt * base1;
            r = seed * r + slope;
            temInt = (int)(r / base1);
            r = r - temInt * base1;
            b = r / base1;
            return b * MaxValue;
        }

        /// <summary>
        /// Truncates the scaled draw, so for a positive MaxValue the result lies in 0..MaxValue-1.
        /// </summary>
        public static int NextInt(int MaxValue)
        {
            int m;
            int temInt;
            double base1 = 65536;
            double seed = 2053;
            double slope = 13849;
            temInt = (int)(r / base1);
            r = r - temInt * base1;
            r = seed * r + slope;
            temInt = (int)(r / base1);
            r = r - temInt * base1;
            double b = r / base1;
            m = (int)(b * MaxValue);
            return m;
        }

        /// <summary>
        /// Only bytes 32..126 (95 values) are shifted, and only they consume a draw. rr lies in
        /// 0..95 because the draw is scaled by 96, and the sum wraps modulo 95. Example: 'A' (65)
        /// has offset 33; with r reseeded to 10 the first rr is 50, (33+50) % 95 = 83, and the
        /// output is 's' (115).
        /// </summary>
        public static string Encrypt(string str, double pwd)
        {
            // Reseeding makes the output depend only on str and pwd, not on earlier draws.
            r = pwd;
            int i;
            int minAsc = 32;
            int maxAsc = 126;

            int SpaceCount = maxAsc - minAsc + 1;
            byte[] ba = stringToBytes(str);
            for (i = 0; i < ba.Length; i++)
            {
                int c = ba[i];
                if (ba[i] >= minAsc && ba[i] <= maxAsc)
                {
                    c = c - minAsc;
                    int rr = (int)((SpaceCount + 1) * Nextdouble());
                    c += rr;
                    c = c % SpaceCount;
                    c = c + minAsc;
                    ba[i] = (byte)c;
                }
            }
            string s = bytesToString(ba);
            return s;
        }

        public static string Decrypt(string str, double pwd)
        {
            r = pwd;
            int i;
            int minAsc = 32;
            int maxAsc = 126;

            int SpaceCount = maxAsc - minAsc + 1;
            byte[] ba = stringToBytes(str);
            for (i = 0; i < ba.Length; i++)
            {
                int c = ba[i];
                if (ba[i] >= minAsc && ba[i] <= maxAsc)
                {
                    c = c - minAsc;
                    int rr = (int)((SpaceCount + 1) * Nextdouble());
                    c -= rr;
                    c %= SpaceCount;
                    // C# % keeps the sign of the dividend, so a negative remainder is moved back
                    // into 0..94 here.
                    if (c < 0) c += SpaceCount;
                    c = c + minAsc;
                    ba[i] = (byte)c;
                }
            }
            string s = bytesToString(ba);
            return s;
        }

        /// <summary>
        /// Keeps only the low byte of each char, so characters above 255 are altered before
        /// shifting. Shifted bytes stay within 32..126, so bytesToString maps them back to the same
        /// characters.
        /// </summary>
        private static byte[] stringToBytes(string s)
        {
            System.Char[] cs = s.ToCharArray();
            byte[] ba = new byte[cs.Length];
            int i;
            for (i = 0; i < cs.Length; i++)
                ba[i] = (byte)cs[i];
            return ba;
        }

        private static string bytesToString(byte[] ba)
        {
            string s = "";
            int i;
            for (i = 0; i < ba.Length; i++)
            {
                s += (char)ba[i];
            }
            return s;
        }
    }
}
