/*
 * Keeps one static linear congruential sequence and uses it to shift printable ASCII characters in
 * Encrypt and undo the shift in Decrypt.
 */
using System;
namespace QUADATIA.CoordLib
{
	public static class rand
	{
		/// <summary>
		/// Shared state of the sequence: seeded to 10, reset to the password by Encrypt and
		/// Decrypt, and advanced by every call.
		/// </summary>
		public static double r;
		public static double Nextdouble()
		{
			int i;
			double M = 65536.0, a = 2053.0, c = 13849.0;
			// Reduces r modulo 65536, steps r = (2053·r + 13849) mod 65536 and returns r/65536, a
			// value in [0, 1).
			i = (int)(r / M);
			r -= (i * M);
			r = (a * r + c);
			i = (int)(r / M);
			r -= (i * M);
			double temp = r / M;
			return (double)(temp);
		}

		static rand()
		{
			r = 10;
		}
		public static double Nextdouble(double MaxValue)
		{
			int i;
			double M = 65536.0, a = 2053.0, c = 13849.0;
			i = (int)(r / M);
			r -= (i * M);
			r = (a * r + c);
			i = (int)(r / M);
			r -= (i * M);
			double temp = r / M;
			return (double)(temp) * (double)MaxValue;
		}
		public static int NextInt(int MaxValue)
		{
			int i;
			double M = 65536.0, a = 2053.0, c = 13849.0;
			i = (int)(r / M);
			r -= (i * M);
			r = (a * r + c);
			i = (int)(r / M);
			r -= (i * M);
			double temp = r / M;
			// Truncates toward zero: temp 0.37 with MaxValue 10 gives 3.
			return (int)(temp * MaxValue);
		}
		public static String Encrypt(String str, double pwd)
		{
			r = pwd;
			int begin = 32;
			int end = 126;
			int width = end - begin + 1;
			byte[] temp = StringToBytes(str);
			for (int i = 0; i < temp.Length; i++)
			{
				int x = temp[i];
				if (temp[i] >= begin && temp[i] <= end)
				{
					// Only codes 32–126 (95 symbols) are shifted, by y in 0..95 modulo 95; e.g.
					// 'A' (65) with y 10 becomes 75, 'K'.
					x = x - begin; int y = (int)((width + 1) * Nextdouble()); x = (x + y) % width; x = x + begin; temp[i] = (byte)x;
				}
			}
			return BytesToString(temp);
		}
		public static String Decrypt(String str, double pwd)
		{
			r = pwd; int begin = 32; int end = 126; int width = end - begin + 1;
			byte[] temp = StringToBytes(str);
			for (int i = 0; i < temp.Length; i++)
			{
				int x = temp[i];
				if (temp[i] >= begin && temp[i] <= end)
				{
					// Replays the same y sequence from the same seed and subtracts, adding 95 to
					// negatives: 75 with y 10 gives 65 again.
					x = x - begin; int y = (int)((width + 1) * Nextdouble()); x = (x - y) % width; if (x < 0) x = x + width; x = x + begin; temp[i] = (byte)x;
				}
			}
			return BytesToString(temp);
		}
		private static byte[] StringToBytes(string str)
		{
			char[] charstr = str.ToCharArray(); byte[] result = new byte[charstr.Length];
			for (int i = 0; i < charstr.Length; i++)
			{
				// The cast keeps only the low byte of each char.
				result[i] = (byte)charstr[i];
			}
			return result;
		}
		private static string BytesToString(byte[] temp)
		{
			string str = ""; for (int i = 0; i < temp.Length; i++)
			{
				str = str + (char)temp[i];
			}
			return str;
		}
	}
}
