/*
 * Represents a DXF circle with center, elevation, radius, colour and layer, and lets it be read,
 * written, drawn and hit-tested. Read collects group code/value pairs until the next 0 and builds
 * the circle with the group 10 value in field y and the group 20 value in field x. Save writes the
 * fields back in the same crossed order, so a read followed by a save keeps each number under its
 * original code.
 */
using System;
using System.Drawing;
using System.Globalization;
using Graphic;

namespace AutoDXF
{
    public class Circle : Geometry
    {
        public double x;
        public double y;
        public double z;
        public double radius;
        /// <summary>
        /// Reports hidden when the colour is negative and visible otherwise, including colour 0.
        /// </summary>
        public bool IsLayerVisible
        {
            get
            {
                if (this.color < 0)
                    return false;
                else
                    return true;
            }
        }
        public Circle(double x, double y, double z, double radius, int color, Layer layer)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.color = color;
            this.radius = radius;
            this.layer = layer;
        }

        public double GetDistance(double x, double y)
        {
            // Returns the absolute difference between the squared distance to the center and the
            // squared radius, not a length: center (0,0), radius 2 and point (3,0) give |9 - 4| =
            // 5, and any point on the circle gives 0.
            return Math.Abs((this.x - x) * (this.x - x) + (this.y - y) * (this.y - y) - this.radius * this.radius);
        }

        public override Envelope GetBoundingBox()
        {
            // The box spans one radius each way from the center, passed as x+r, x-r, y+r, y-r.
            Envelope envelope = new Envelope(this.x + this.radius, this.x - this.radius, this.y + this.radius, this.y - this.radius);
            return envelope;
        }
        public static new Circle Read(System.IO.StreamReader sr)
        {
            string text;
            //ÑÕÉ«
            int color = 0;
            // MaxValue marks center coordinates and radius not yet read; elevation and colour
            // default to 0.
            double radius = double.MaxValue;
            double x1 = double.MaxValue;
            double y = double.MaxValue;
            double z = 0;
            Layer ly = null;
            //循环判断是否存在点集
            while ((text = sr.ReadLine().Trim()) != "0")
            {
                // Codes and values are read in pairs, so a value line of 0 does not end the loop.
                // Only a code line of 0 does, and that line is consumed.
                string lastText = text;
                text = sr.ReadLine().Trim();
                switch (lastText.ToUpper().Trim())
                {
                    case "8":
                        ly = Tables.GetLayerbyName(text);
                        break;
                    case "10":
                        x1 = double.Parse(text, CultureInfo.InvariantCulture);
                        break;
                    case "20":
                        y = double.Parse(text, CultureInfo.InvariantCulture);
                        break;
                    case "30":
                        z = double.Parse(text, CultureInfo.InvariantCulture);
                        break;
                    case "40":
                        radius = double.Parse(text, CultureInfo.InvariantCulture);
                        break;
                    case "62":
                        color = int.Parse(text);
                        break;
                    default:
                        break;
                }
            }
            // A circle missing its center or its radius yields null, which callers skip.
            if (x1 == double.MaxValue || y == double.MaxValue || radius == double.MaxValue)
                return null;
            // x1 holds group 10 and is passed as field y, and y holds group 20 and is passed as
            // field x.
            return new Circle(y, x1, z, radius, color, ly);
        }

        public override void Draw(Graphics g, Pen pen, Brush brush, Font font, Convertor convertor)
        {
            int X = 0;
            int Y = 0;
            convertor.Grid2Screen(x, y, ref X, ref Y);
            // The radius is scaled by convertor.k into pixels, and the ellipse box starts one
            // radius left of and above the screen center: with k 2 and radius 5 the box is 20 wide
            // and starts at X-10.
            float radius1 = (float)(this.radius * convertor.k);
            g.DrawEllipse(pen, X - radius1, Y - radius1, radius1 * 2, radius1 * 2);
        }

        public override void Save(System.IO.StreamWriter sw)
        {
            sw.WriteLine("0");
            sw.WriteLine("CIRCLE");
            if (layer != null)
            {
                sw.WriteLine("8");
                sw.WriteLine(this.layer.name);
            }
            // Elevation is not written, and the 62 colour is written even when it is 0.
            sw.WriteLine("10");
            sw.WriteLine(this.y.ToString(CultureInfo.InvariantCulture));
            sw.WriteLine("20");
            sw.WriteLine(this.x.ToString(CultureInfo.InvariantCulture));
            sw.WriteLine("40");
            sw.WriteLine(this.radius.ToString(CultureInfo.InvariantCulture));
            sw.WriteLine("62");
            sw.WriteLine(this.color.ToString());
        }    
    }
}
