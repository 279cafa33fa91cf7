/*
 * Static helpers for a report and plotting layer. Text padding measures width in Encoding.Default
 * bytes so fixed-column reports line up. A recursive file search filters by extension. The planar
 * geometry helpers are GetSidePoint, which builds on GetAzimuth, and Distance. Two GDI+ routines
 * plot a series either against time or against sample index, and DrawPlotbyTime takes its vertical
 * range from FindMax/FindMin. The colour lookups read public static RGB tables, which are the only
 * shared state here. A few plain argument classes follow, each bundling a title with the objects
 * one kind of report needs.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using PostProcess;
using Graphic;
using System.Text;
using System.Text.RegularExpressions;//字符串分割
using System.Globalization;//设置日期显示方式
namespace MELROTOR
{
    /// <summary>
    /// 公用工具类
    /// </summary>
    public class Tool
    {
        /// <summary>
        /// Builds a run of iLength spaces by repeated concatenation; zero or a negative length
        /// gives an empty string, which is what the pad helpers rely on when no padding is needed.
        /// </summary>
        private static string SpaceStr(int iLength)
        {
            string tmpstr = string.Empty;
            if (iLength > 0)
            {
                for (int i = 0; i < iLength; i++)
                {
                    tmpstr = tmpstr + " ";
                }
            }
            return tmpstr;
        }

        /// <summary>
        /// 将字符串填充至指定宽度，并居中显示
        /// </summary>
        /// <param name="strTemp"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        public static string myPadCenter(string strTemp, int len)
        {
            // Width is counted in Encoding.Default bytes rather than chars, so a character that
            // encodes to two bytes takes two columns. Raising len to the byte length means an
            // over-long string is returned unpadded, never truncated.
            byte[] mybyte = System.Text.Encoding.Default.GetBytes(strTemp);
            len = Math.Max(len, mybyte.Length);
            // The odd leftover space goes to the right, e.g. "ab" padded to 7: bytes 2, left
            // (7-2)/2 = 2, right 7-2-2 = 3, giving two spaces, "ab", three spaces.
            int leftLength = (len - mybyte.Length) / 2;
            int rightLength = len - mybyte.Length - leftLength;

            // A space is one byte under Encoding.Default, so the byte round trip of SpaceStr
            // yields exactly leftLength spaces, and GetString with that count reads the whole
            // buffer.
            byte[] outBytes = System.Text.Encoding.Default.GetBytes(SpaceStr(leftLength));
            string charleft = System.Text.Encoding.Default.GetString(outBytes, 0, leftLength);
            byte[] outBytes2 = System.Text.Encoding.Default.GetBytes(SpaceStr(rightLength));
            string charright = System.Text.Encoding.Default.GetString(outBytes2, 0, rightLength);

            return charleft + strTemp + charright;
        }

        /// <summary>
        /// 将字符串填充至指定宽度，并左对齐
        /// </summary>
        /// <param name="strTemp"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        public static string myPadLeft(string strTemp, int len)
        {
            // Despite the name, the padding is appended after the text, so the text ends up
            // left-aligned; e.g. "abc" with len 5 gives "abc" plus two spaces.
            byte[] mybyte = System.Text.Encoding.Default.GetBytes(strTemp);
            len = Math.Max(len, mybyte.Length);
            // After the Math.Max above this is never negative, so SpaceStr and GetString get a
            // count of zero or more.
            int leftLength = len - mybyte.Length;

            byte[] outBytes = System.Text.Encoding.Default.GetBytes(SpaceStr(leftLength));
            string charleft = System.Text.Encoding.Default.GetString(outBytes, 0, leftLength);

            return strTemp + charleft;
        }

        /// <summary>
        /// 将字符串填充至指定宽度，并右对齐
        /// </summary>
        /// <param name="strTemp"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        public static string myPadRight(string strTemp, int len)
        {
            // Mirror of myPadLeft: the padding goes before the text, right-aligning it, e.g. "abc"
            // with len 5 gives two spaces then "abc".
            byte[] mybyte = System.Text.Encoding.Default.GetBytes(strTemp);
            len = Math.Max(len, mybyte.Length);
            // Byte-based like the other pad helpers, so multi-byte text gets fewer pad spaces than
            // its char count would suggest.
            int leftLength = len - mybyte.Length;

            byte[] outBytes = System.Text.Encoding.Default.GetBytes(SpaceStr(leftLength));
            string charleft = System.Text.Encoding.Default.GetString(outBytes, 0, leftLength);

            return charleft + strTemp;
        }


        /// <summary>
        /// 遍历指定目录及其子目录的指定后缀名的文件
        /// </summary>
        /// <param name="directory"></param>
        /// <param name="masks"></param>
        /// <param name="list"></param>
        public static void GetFileList(string directory, string[] masks, ref List<string> list)
        {
            // 文件夹下文件
            string[] files = Directory.GetFiles(directory, "*.*");
            // Each file is tested against every mask, and one Add happens per mask that matches,
            // so a file matched by two masks appears twice in list. The list is only appended to,
            // never cleared.
            foreach (string item in files)
            {
                foreach (string mask in masks)
                {
                    // Path.GetExtension includes the dot, so ".dat" is cut to "dat" below. A
                    // one-letter extension such as ".o" (length 2) keeps its dot and can only
                    // match a mask written as ".o". A file with no extension yields "".
                    string extenstion = Path.GetExtension(item).ToLower();
                    if (extenstion.Length >= 3)
                    {
                        // Keeping only the last three characters makes ".abcd" compare as "bcd",
                        // so masks are effectively three-character suffixes compared
                        // case-insensitively.
                        extenstion = extenstion.Substring(extenstion.Length - 3, 3);
                    }
                    // The "??o" mask is a special case. It is not a wildcard pattern; it accepts
                    // any path whose final character is 'o' or 'O', e.g. "x.20o" or "x.o".
                    if (extenstion == mask.ToLower())
                        list.Add(item);
                    else if (mask.ToLower() == "??o" && item.Substring(item.Length - 1, 1).ToLower() == "o")
                    {
                        list.Add(item);
                    }
                }
            }
            //子目录下文件，递归调用
            string[] directoryName = Directory.GetDirectories(directory);
            // Depth-first: all files of a directory are added before those of its subdirectories.
            // An unreadable directory propagates whatever exception Directory.GetFiles or
            // GetDirectories throws.
            foreach (string item in directoryName)
            {
                GetFileList(item, masks, ref list);
            }
        }

        /// <summary>
        /// 计算方位角
        /// </summary>
        /// <param name="X1"></param>
        /// <param name="Y1"></param>
        /// <param name="X2"></param>
        /// <param name="Y2"></param>
        /// <returns></returns>
        public static double GetAzimuth(double X1, double Y1, double X2, double Y2)
        {
            // The result is the counterclockwise angle in radians from the +X axis to the
            // direction P1→P2, in the range [0, 2π). For dx = 0 and dy = 0, dd is 0 and 0/0 gives
            // NaN, so identical points return NaN.
            double dx = X2 - X1;
            double dy = Y2 - Y1;
            double dd = Math.Pow(dx * dx + dy * dy, 0.5);
            double A = 0;
            // The four quadrant tests overlap on the axes; the later test overwrites the earlier
            // one but gives the same value, e.g. dx = -1, dy = 0 yields π from both the second and
            // third branch.
            if (dx > 0 && dy > 0)
                A = Math.Asin(dy / dd);
            // The second quadrant is measured from +Y: dx = -1, dy = 1 gives dd = √2, acos(0.707)
            // = π/4, so A = π/2 + π/4 = 3π/4.
            if (dx <= 0 && dy >= 0)
                A = Math.PI * 0.5 + Math.Acos(dy / dd);
            if (dx <= 0 && dy <= 0)
                A = Math.PI * 1.5 - Math.Acos(Math.Abs(dy) / dd);
            // For dx > 0 and dy = 0 no branch fires and A stays 0, which is the correct angle for
            // due +X.
            if (dx > 0 && dy < 0)
                A = Math.PI * 1.5 + Math.Asin(dx / dd);
            return A;
        }

        /// <summary>
        /// 计算距离
        /// </summary>
        /// <param name="X1"></param>
        /// <param name="Y1"></param>
        /// <param name="X2"></param>
        /// <param name="Y2"></param>
        /// <returns></returns>
        public static double Distance(double X1, double Y1, double X2, double Y2)
        {
            double dis = 0;
            dis = Math.Sqrt((X1 - X2) * (X1 - X2) + (Y1 - Y2) * (Y1 - Y2));
            return dis;
        }

        /// <summary>
        /// 根据角度和距离计算坐标
        /// </summary>
        /// <param name="X1"></param>
        /// <param name="Y1"></param>
        /// <param name="X2"></param>
        /// <param name="Y2"></param>
        /// <param name="direction"></param>
        /// <param name="Angel"></param>
        /// <param name="Dist"></param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        public static void GetSidePoint(double X1, double Y1, double X2, double Y2, int direction, double Angel, double Dist, ref double X, ref double Y)
        {
            // Point 2 is the pivot. The offset is built with its local x axis pointing along
            // P1→P2, then rotated into world axes and shifted to P2. A direction of -1 mirrors the
            // angle so it is measured clockwise instead; any other value keeps it
            // counterclockwise.
            if (direction == -1)
                Angel = 2 * Math.PI - Angel;
            // The incoming X and Y are ignored; the ref parameters are outputs only.
            X = Dist * Math.Cos(Angel);
            Y = Dist * Math.Sin(Angel);
            double Angel0 = GetAzimuth(X1, Y1, X2, Y2);
            // X0 keeps the unrotated x because X is overwritten on the next line before Y's
            // rotation uses it.
            double X0 = X;
            double cos = Math.Cos(Angel0);
            double sin = Math.Sin(Angel0);
            X = X0 * cos - Y * sin;
            Y = X0 * sin + Y * cos;
            // Worked case: P1 (0,0), P2 (1,0), Angel π/2, Dist 2 gives azimuth 0 and offset (0,2),
            // so the result is (1,2); with direction -1 the angle becomes 3π/2 and the result is
            // (1,-2).
            X = X + X2;
            Y = Y + Y2;
        }

        /// <summary>
        /// 求List中的最大值
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static double FindMax(List<double> data)
        {
            // An empty list returns Double.MinValue (the most negative double), and FindMin below
            // returns Double.MaxValue in that case.
            double max = Double.MinValue;
            for (int i = 0; i < data.Count; i++)
            {
                max = Math.Max(max, data[i]);
            }
            return max;
        }

        /// <summary>
        /// 求List中的最小值
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static double FindMin(List<double> data)
        {
            double min = Double.MaxValue;
            for (int i = 0; i < data.Count; i++)
            {
                min = Math.Min(min, data[i]);
            }
            return min;
        }

        /// <summary>
        /// 求List中的最大值
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public static double FindMax(List<double> values, int start, int end)
        {
            // The range is inclusive and is clamped to the list bounds. values[start] seeds the
            // result before the loop, so the clamped start must be a valid index. If start ends up
            // past end, the loop is skipped and values[start] is returned.
            start = Math.Max(0, start);
            end = Math.Min(values.Count - 1, end);
            // Seeding from values[start] instead of an extreme constant means the answer is always
            // an element of the list.
            double result = values[start];
            for (int i = start; i <= end; i++)
            {
                if (values[i] > result)
                    result = values[i];
            }
            return result;
        }

        /// <summary>
        /// 求List中的最小值
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public static double FindMin(List<double> values, int start, int end)
        {
            start = Math.Max(0, start);
            end = Math.Min(values.Count - 1, end);
            double result = values[start];
            for (int i = start; i <= end; i++)
            {
                if (values[i] < result)
                    result = values[i];
            }
            return result;
        }

        /// <summary>
        /// 绘制历史曲线图
        /// </summary>
        /// <param name="g0"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="map"></param>
        /// <param name="data"></param>
        /// <param name="pen1"></param>
        /// <param name="pen2"></param>
        /// <param name="font"></param>
        /// <param name="IsdrawLabel"></param>
        public static void DrawPlotbyTime(Graphics g0, DateTime start, DateTime end, Rectangle map, List<DateTime> times, List<double> data, Pen pen1, Pen pen2, Font font, string title, bool IsdrawLabel)
        {
            // The vertical range comes from the whole data list, so times[i] must exist for every
            // data index. Points whose times fall outside [start, end] are plotted beyond the map
            // edges.
            double max = Tool.FindMax(data);
            double min = Tool.FindMin(data);
            double n = (end - start).TotalSeconds;
            // A span under two seconds or fewer than two samples draws nothing at all, not even
            // the frame or title.
            if (n < 2 || data.Count < 2)
                return;
            // Pads the range by 10% on each side so the extreme points are not drawn on the
            // border, e.g. data 0..10 gives im = 1 and an axis of -1..11.
            double im = (max - min) / 10d;
            max += im;
            min -= im;
            int w = map.Width;
            int h = map.Height;
            // Clamping the span to at least 0.1 avoids dividing by zero when every value is equal.
            float a = (float)Math.Max(0.1, max - min);
            float b = map.Height;
            double c = Math.Max(0.1, n);
            double d = map.Width;

            Pen p = new Pen(Color.Black);
            Brush br = new SolidBrush(Color.Black);
            // The left axis is drawn solid before the pen switches to dashed for the frame, so the
            // later DashStyle change does not affect it.
            g0.DrawLine(p, map.Left, map.Top, map.Left, map.Bottom);
            p.DashStyle = DashStyle.Dash;
            Rectangle mapN = new Rectangle(map.X, map.Y, map.Width + 1, map.Height);
            g0.DrawRectangle(p, mapN);
            //画坐标
            if (IsdrawLabel)
            {
                // The labels show the padded max and min, not the raw data extremes, passed
                // through Unit.Convert and Unit.GetLabel for "m". Each is right-aligned so that it
                // ends 3 px before map.Right + 50.
                float maxWidth = g0.MeasureString(Unit.Convert("m", max).ToString("f1") + Unit.GetLabel("m"), font).Width;
                float minWidth = g0.MeasureString(Unit.Convert("m", min).ToString("f1") + Unit.GetLabel("m"), font).Width;
                g0.DrawString(Unit.Convert("m", max).ToString("f1") + Unit.GetLabel("m"), font, br, map.Right + 50 - maxWidth - 3, map.Top);
                g0.DrawString(Unit.Convert("m", min).ToString("f1") + Unit.GetLabel("m"), font, br, map.Right + 50 - minWidth - 3, map.Bottom - g0.MeasureString(0.ToString(), font).Height);
            }
            //画图
            Brush p_brush1 = new SolidBrush(pen1.Color);
            Brush p_brush2 = new SolidBrush(pen2.Color);
            float r = (float)Math.Max(1, w / c / 3);
            bool FirstIn = true;
            float _startX = 0, _startY = 0;
            for (int i = 0; i < data.Count; i++)
            {
                // Time maps linearly across the width, with start at map.Left and end at
                // map.Right; e.g. 30 s into a 60 s span on a 200 px map gives x = map.Left + 100.
                float x = (float)(map.Left + (times[i] - start).TotalSeconds / c * d);
                // The value axis is inverted for screen coordinates: min lands on map.Bottom and
                // max on map.Top.
                float y = (float)(map.Top + b - (float)(data[i] - min) / a * b);
                g0.DrawRectangle(pen1, x - 2, y - 2, 4, 4);
                g0.FillRectangle(p_brush1, x - 2, y - 2, 4, 4);
                // The first point only gets its marker; every later point also gets a segment from
                // the previous point, whose position is kept in _startX/_startY.
                if (FirstIn)
                {
                    FirstIn = false;
                }
                else
                {
                    g0.DrawLine(pen1, _startX, _startY, x, y);
                }
                _startX = x;
                _startY = y;
            }
            // The zero reference line is drawn only when the padded range straddles zero; h equals
            // b, so it uses the same mapping as the data points.
            if (min < 0 && max > 0)
            {
                Pen dashPen = new Pen(Color.LightGray);//灰色虚线 
                dashPen.DashStyle = DashStyle.Dash;
                _startX = map.Left;
                _startY = map.Top + h - (float)(0 - min) / a * h;

                float _endX = map.Left + w;
                g0.DrawLine(dashPen, _startX, _startY, _endX, _startY);//线
                g0.DrawString(0.ToString(), font, br, map.Right + 5, _startY);

            }
            g0.DrawString(title, font, br, map.Left, map.Top); //画标题
        }



        /// <summary>
        /// 绘制历史曲线图，画序号-差值图
        /// </summary>
        /// <param name="g0"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="map"></param>
        /// <param name="data"></param>
        /// <param name="pen1"></param>
        /// <param name="pen2"></param>
        /// <param name="font"></param>
        public static void DrawIndex(Graphics g0, int start, int end, Rectangle map, List<double> data, Pen pen1, Pen pen2, Font font, string title, bool IsdrawLabel, double min, double max)
        {
            // start and end are inclusive indices into data, so n counts points, e.g. 0..4 gives
            // 5. min and max come from the caller rather than from data, so values outside them
            // plot beyond the frame.
            int n = end - start + 1;
            if (n < 2)
                return;
            // Same 10% padding as DrawPlotbyTime, applied to the caller's bounds.
            double im = (max - min) / 10d;
            max += im;
            min -= im;
            int w = map.Width;
            int h = map.Height;
            // The 0.1 floor keeps a flat range (max equal to min) from dividing by zero.
            float a = (float)Math.Max(0.1, max - min);
            float b = map.Height;

            Pen p = new Pen(Color.Black);
            Brush br = new SolidBrush(Color.Black);
            g0.DrawLine(p, map.Left, map.Top, map.Left, map.Bottom);
            p.DashStyle = DashStyle.Dash;
            Rectangle mapN = new Rectangle(map.X, map.Y, map.Width + 5, map.Height);
            g0.DrawRectangle(p, mapN);
            //画坐标
            if (IsdrawLabel)
            {
                // Unlike the time plot, these labels are raw values with three decimals placed
                // just right of the map, with no unit conversion.
                g0.DrawString(max.ToString("f3"), font, br, map.Right + 5, map.Top);
                g0.DrawString(min.ToString("f3"), font, br, map.Right + 5, map.Bottom - g0.MeasureString(0.ToString(), font).Height);
            }
            //画图
            Brush p_brush1 = new SolidBrush(pen1.Color);
            Brush p_brush2 = new SolidBrush(pen2.Color);
            float r = (float)Math.Max(1d, (float)w / (float)(n - 1) / 3);
            float _startX = map.Left;
            // Drawing starts at data[start], and each step i reads data[start + i], so data must
            // hold at least end + 1 entries; the loop walks the range from start to end
            // inclusive.
            float _startY = map.Top + b - (float)(data[start] - min) / a * b;
            for (int i = 1; i < n; i++)
            {
                // Points are spread evenly, so the first sits on map.Left and the last on map.Left
                // + w; e.g. w = 100 and n = 5 give a step of 25 px.
                float _endX = map.Left + i * ((float)w / (float)(n - 1));
                float _endY = map.Top + b - (float)(data[start + i] - min) / a * b;
                g0.DrawLine(pen1, _startX, _startY, _endX, _endY);
                _startX = _endX;
                _startY = _endY;
            }
            // The zero line is drawn only when the padded range crosses zero, and it is labelled
            // "0.000" at its right end.
            if (min < 0 && max > 0)
            {
                Pen dashPen = new Pen(Color.LightGray);//灰色虚线 
                dashPen.DashStyle = DashStyle.Dash;
                _startX = map.Left;
                _startY = map.Top + b - (float)(0 - min) / a * b;

                float _endX = map.Left + w;
                g0.DrawLine(dashPen, _startX, _startY, _endX, _startY);//线
                g0.DrawString(0.ToString("f3"), font, br, map.Right + 5, _startY);

            }
            g0.DrawString(title, font, br, map.Left, map.Top); //画标题
        }
        /// <summary>
        /// 按百分比变换选色
        /// </summary>
        /// <param name="coul"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        public static Color GetColor(int coul, int max)
        {
            // Maps coul/max onto the 33-colour table; e.g. 50 of 100 gives p = 0.5, index 16, RGB
            // (5,253,252). coul equal to max gives 33, which wraps to row 0 in GetColor.
            double p = (float)coul / (float)max;
            // The cast truncates toward zero, so fractions just under a step boundary fall to the
            // lower colour.
            int coun = (int)(p * 33);
            return GetColor(coun);
        }
        /// <summary>
        /// 按序号变换选色
        /// </summary>
        /// <param name="coul"></param>
        /// <returns></returns>
        public static Color GetColor(int coul)
        {
            Color color;
            color = new Color();
            // Indices wrap every 33 to match the 33 rows of Jetcol (rows 0–32, the last one
            // black). C# % keeps the sign of the dividend, so coul must not be negative.
            coul %= 33;
            color = Color.FromArgb(Jetcol[coul, 0], Jetcol[coul, 1], Jetcol[coul, 2]);
            return color;
        }
        public static Color GetColor2(int coul)
        {
            // ACADcol is indexed directly with no wrap, so coul must already be a valid row. Both
            // tables are public and writable, so any change to them affects every later lookup.
            Color color = Color.FromArgb(ACADcol[coul, 0], ACADcol[coul, 1], ACADcol[coul, 2]);
            return color;
        }

        //渐变色带颜色
        public static int[,] Jetcol = new int[,] {
		    {247,4,0},{243,48,1},{255,95,0},{253,140,0},
            {250,193,0},{255,240,0},{222,255,0},{178,255,0},
            {125,255,0},{80,255,0},{31,251,3},{0,255,6},
            {3,253,65},{0,255,113},{1,255,156},{0,255,208},
            {5,253,252},{5,207,255},{0,159,255},{0,113,254},
            {0,63,255},{0,19,253},{27,0,255},{73,0,255},
            {128,0,250},{177,0,255},{222,0,255},{255,0,240},
            {254,0,195},{253,3,139},{250,0,97},{255,0,47},{0,0,0}};

        //AUTOCAD可用的颜色
        public static int[,] ACADcol = new int[,]{
		{255,0,0},{255,255,0},{0,255,0},{0,255,255},{0,0,255},{255,0,255},{255,0,0},{255,127,127},{165,82,82},{127,63,63},{76,38,38},{38,19,19},
		{255,63,0},{255,159,127},{165,103,82},{127,79,63},{76,47,38},{38,23,19},{255,127,0},{165,124,82},{127,63,0},{127,95,63},{76,38,0},{76,57,38},{38,19,0},{38,28,19},
		{255,191,0},{255,223,127},{165,124,0},{165,145,82},{127,95,0},{127,111,63},{76,57,0},{76,66,38},{38,28,0},{38,33,19},{255,255,0},{255,255,127},{165,165,0},
		{165,165,82},{127,127,0},{127,127,63},{76,76,0},{76,76,38},{38,38,0},{38,38,19},{191,255,0},{223,255,127},
		{124,165,0},{145,165,82},{95,127,0},{111,127,63},{57,76,0},{66,76,38},{28,38,0},{33,38,19},{127,255,0},{191,255,127},{82,165,0},{124,165,82},{63,127,0},{95,127,63},{38,76,0},{57,76,38},{19,38,0},{28,38,19},{63,255,0},{159,255,127},{41,165,0},{103,165,82},
		{31,127,0},{79,127,63},{19,76,0},{47,76,38},{9,38,0},{23,38,19},
		{0,255,0},{127,255,127},{0,165,0},{82,165,82},{0,127,0},{63,127,63},{0,76,0},{38,76,38},{0,38,0},{19,38,19},
		{0,255,63},{127,255,159},{0,165,41},{82,165,103},{0,127,31},{63,127,79},{0,76,19},{38,76,47},{0,38,9},{19,38,23},{0,255,127},{127,255,191},{0,165,82},
		{82,165,124},{0,127,63},{63,127,95},{0,76,38},{38,76,57},{0,38,19},{19,38,28},{0,255,191},{127,255,223},{0,165,124},{82,165,145},{0,127,95},{63,127,111},{0,76,57},
		{38,76,66},{0,38,28},{19,38,33},{0,255,255},{127,255,255},{0,165,165},{82,165,165},{0,127,127},{63,127,127},{0,76,76},{38,76,76},{0,38,38},{19,38,38},{0,191,255},{127,223,255},{0,124,165},{82,145,165},{0,95,127},{63,111,127},{0,57,76},{38,66,76},{0,28,38},{19,33,38},{0,127,255},{127,191,255},{0,82,165},
		{82,124,165},{0,63,127},{63,95,127},{0,38,76},{38,57,76},{0,19,38},{19,28,38},{0,63,255},{127,159,255},{0,41,165},{82,103,165},{0,31,127},{63,79,127},{0,19,76},{38,47,76},
		{0,9,38},{19,23,38},{0,0,255},{127,127,255},{0,0,165},{82,82,165},{0,0,127},{63,63,127},{0,0,76},{38,38,76},{0,0,38},{19,19,38},{63,0,255},{159,127,255},{41,0,165},
		{103,82,165},{31,0,127},{79,63,127},{19,0,76},{47,38,76},{9,0,38},{23,19,38},{127,0,255},{191,127,255},{82,0,165},{124,82,165},{63,0,127},{95,63,127},{38,0,76},{57,38,76},
		{19,0,38},{28,19,38},{191,0,255},{223,127,255},{124,0,165},{145,82,165},{95,0,127},{111,63,127},{57,0,76},{66,38,76},{28,0,38},{33,19,38},{255,0,255},{255,127,255},{165,0,165},
		{165,82,165},{127,0,127},{127,63,127},{76,0,76},{76,38,76},{38,0,38},{38,19,38},{255,0,191},{255,127,223},{165,0,124},{165,82,145},{127,0,95},{127,63,111},{76,0,57},{76,38,66},{38,0,28},{38,19,33},
		{255,0,127},{255,127,191},{165,0,82},{165,82,124},{127,0,63},{127,63,95},{76,0,38},{76,38,57},{38,0,19},{38,19,28},
		{255,0,63},{255,127,159},{165,0,41},{165,82,103},{127,0,31},{127,63,79},{76,0,19},{76,38,47},{38,0,9},{38,19,23},{84,84,84},{118,118,118},{152,152,152},{186,186,186},{220,220,220},{0,0,0}};
    }
    /// <summary>
    /// Holds the inputs for a baseline report: a title, the static line to report on, and its
    /// report configuration. It has no behaviour.
    /// </summary>
    public class BSLReportArgs
    {
        public string Title;
        public StaticLine line;
        public BaselineReportConfig cfg;
    }
    /// <summary>
    /// Holds the inputs for a project report: the processing document, the network adjustment
    /// engine and its configuration.
    /// </summary>
    public class PrjReportArgs
    {
        /// <summary>
        /// Lists four output formats: plain text, HTML, Word and PDF.
        /// </summary>
        public enum OutReportType { TxtType, HtmType, WordType, PDFType }
        public string Title;
        public PostProjectDoc ProcessMain;
        public NetAdjust.NetAdjustMain AjustMain;
        public NetAdjust.NetAdjustConfig adjcfg;
    }
    /// <summary>
    /// Holds the inputs for an adjustment report: one adjustment result plus the report and
    /// adjustment configurations.
    /// </summary>
    public class AdjReportArgs
    {
        public string Title;
        public NetAdjust.AdjustBaseResult result;
        public AdjustReportConfig cfg;
        public NetAdjust.NetAdjustConfig adjcfg;
    }
}
