/*
 * Represents a single-line DXF text with position, elevation, optional height, colour, layer and
 * string. Every construction widens static x/y bounds shared by all Text objects; init resets
 * them, and getLIMMIN and getLIMMAX return them as points. Read gathers group pairs until a 0 or 9
 * code line and, like the circle reader, puts group 10 into field y and group 20 into field x.
 * Save writes them back in that order with fixed elevation, height and colour.
 */
using System;
using System.IO;
using System.Globalization;
using Graphic;

namespace AutoDXF
{
    public class Text : Geometry
    {
        public string strLine;
        public double x;
        public double y;
        public double z;
        public double TextHeight;
        /// <summary>
        /// Running bounds over every Text built since the last init; the extreme starting values
        /// mean the first text sets both the min and the max.
        /// </summary>
        public static double x_min = double.MaxValue; 
        public static double x_max = double.MinValue; 
        public static double y_min = double.MaxValue;
        public static double y_max = double.MinValue;

        public int getColor()
        {
            return this.color;
        }
        public Text(double x,double y,double z,int color,Layer layer,string str)
        {
            // With texts at x 3 and 7, x_min ends at 3 and x_max at 7.
            if (x < x_min) x_min = x;
            if (x > x_max) x_max = x;

            if (y < y_min) y_min = y;
            if (y > y_max) y_max = y;

            this.x = x;
            this.y = y;
            this.z = z;
            this.color = color;
            this.layer = layer;
            this.strLine = str;
        }
        public Text(double x, double y, double z, double h, int color, Layer layer, string str) : this(x, y, z, color, layer, str)
        {
            this.TextHeight = h;
        }
        /**
            * 返回边界
            * */
        public override Envelope GetBoundingBox()
        {
            Envelope envelope = new Envelope(this.x, this.x, this.y, this.y);
            return envelope;
        }
        public static void init()
        {
            x_min = double.MaxValue;
            x_max = double.MinValue;
            y_min = double.MaxValue;
            y_max = double.MinValue;
        }
        /// <summary>
        /// If no text has been built since init, these return MaxValue for the minimum and MinValue
        /// for the maximum.
        /// </summary>
        public static Point getLIMMIN()
        {
            return new Point(x_min, y_min,1, 0, null);
        }
        public static Point getLIMMAX()
        {
            return new Point(x_max, y_max, 1, 0, null);
        }
        /// <summary>
        /// Both tests read this.x; y is not checked.
        /// </summary>
        public bool isInit()
        {
            return this.x != double.MaxValue && x != double.MinValue;
        }
        public static new Text Read(StreamReader sr)
        {
            string text;
            //颜色
            int color = 0;
            // MaxValue marks a coordinate not yet read; z and colour default to 0 and the string
            // to empty.
            double x = double.MaxValue;
            double y = double.MaxValue;
            double z = 0;
            Layer ly = null;
            string str="";
            //循环判断是否存在点集
            while ((text = sr.ReadLine().Trim()) != "0" && text!="9")
            {
                string lastText = text;
                text = sr.ReadLine().Trim();
                switch (lastText.ToUpper())
                {
                    case "8":
                        ly = Tables.GetLayerbyName(text);
                        break;
                    case "10":
                        x = double.Parse(text, CultureInfo.InvariantCulture);
                        break;
                    case "20":
                        y = double.Parse(text, CultureInfo.InvariantCulture);
                        break;
                    case "30":
                        z = double.Parse(text, CultureInfo.InvariantCulture);
                        break;
                    case "62":
                        color = int.Parse(text);
                        break;
                    case "1":
                        str = text;
                        break;
                }
            }
            if (x == double.MaxValue || y == double.MaxValue)
                return null;
            // The bounds are updated with these crossed values, and TextHeight stays 0 because
            // group 40 is not read.
            return new Text(y, x, z, color, ly,str);
        }
        public override void Draw(System.Drawing.Graphics g, System.Drawing.Pen pen, System.Drawing.Brush brush, System.Drawing.Font font, Convertor convertor)
        {
            int X = 0;
            int Y = 0;
            convertor.Grid2Screen(x, y, ref X, ref Y);
            // DrawString places the string's top-left corner at the screen point; TextHeight is
            // not used.
            g.DrawString(strLine, font, brush, X, Y);
        }

        public override void Save(System.IO.StreamWriter sw)
        {
            sw.WriteLine("0");
            sw.WriteLine("TEXT");

            // Without a layer, the text is written on LayerText.
            if (layer != null)
            {
                sw.WriteLine("8");
                sw.WriteLine(layer.name);
            }
            else
            {
                sw.WriteLine("8");
                sw.WriteLine("LayerText");
            }
            sw.WriteLine("100");
            sw.WriteLine("AcDbText");

            sw.WriteLine("10");
            sw.WriteLine(this.y.ToString(CultureInfo.InvariantCulture));
            sw.WriteLine("20");
            sw.WriteLine(this.x.ToString(CultureInfo.InvariantCulture));
            // Elevation 0.0 and height 7.0 are written whatever z and TextHeight hold.
            sw.WriteLine(" 30");
            sw.WriteLine("0.0");
            sw.WriteLine(" 40");
            sw.WriteLine("7.0");
            //颜色

            sw.WriteLine("62");
            // Colour is always written as 1, not this.color.
            sw.WriteLine(1);
            sw.WriteLine("1");
            sw.WriteLine(strLine);
            sw.WriteLine("100");
            sw.WriteLine("AcDbText");
        }
    }
}
