/*
 * Holds a DXF ARC entity. Read parses its group-code/value line pairs into an Arc, Draw renders it
 * on a GDI+ surface through a Convertor, and Save writes it back as DXF text. Read and Save both
 * exchange the file's 10 and 20 values with the object's y and x, so a read-then-save round trip
 * keeps the file's order. Angles stay as read and become GDI+ start and sweep values only at
 * drawing time.
 */
using System;
using System.Drawing;
using System.Globalization;
using Graphic;

namespace AutoDXF
{
    /// <summary>
    /// Arc angles are in degrees, in the same swapped x/y convention as Circle.
    /// </summary>
    public class Arc : Circle
    {
        /// <summary>
        /// Start angle in degrees, taken from group 50.
        /// </summary>
        float angle1;
        /// <summary>
        /// End angle in degrees, from group 51. The arc runs from angle1 to angle2, and Draw treats
        /// an angle2 below angle1 as wrapping past 360.
        /// </summary>
        float angle2;

        /// <summary>
        /// Takes x and y as the object's own coordinates. Read swaps the file's values before
        /// calling here.
        /// </summary>
        public Arc(double x, double y,double z,float radius,float angle1,float angle2, int color, Layer layer)
            :base(x,y,z,radius,color,layer)
		{
			// The base constructor already set radius; it is narrowed to float here.
			this.radius = radius;
			this.angle1 = angle1;
			this.angle2 = angle2;
		}

        public new static Arc Read(System.IO.StreamReader sr)
        {
            string text;
            //颜色
            int color = 0;
            // MaxValue marks a required value that has not been seen yet. When their groups are
            // absent, z defaults to 0 and color to 0.
            float radius = float.MaxValue;
            float angle1 = float.MaxValue;
            float angle2 = float.MaxValue;
            double x1 = double.MaxValue;
            double y = double.MaxValue;
            double z = 0;
            Layer ly=null;
            //循环判断是否存在点集
            while ((text = sr.ReadLine().Trim()) != "0")
            {
                // Each group is two lines, a code and then its value, so the code is kept here and
                // the value is read next. The loop ends on a code line of 0, which is consumed. A
                // ReadLine returning null at the end of the stream throws on Trim.
                string lastText = text;
                text = sr.ReadLine().Trim();
                // Codes not listed are read and skipped with their values.
                switch (lastText.ToUpper())
                {
                    case "8":
                        ly = Tables.GetLayerbyName(text);
                        break;
                    case "10":
                        // Parsing uses the invariant culture, so a decimal point is accepted
                        // whatever the machine's locale. A malformed number throws
                        // FormatException.
                        x1 = double.Parse(text, CultureInfo.InvariantCulture);
                        break;
                    case "20":
                        y = double.Parse(text, CultureInfo.InvariantCulture);
                        break;
                    case "30":
                        z =  double.Parse(text, CultureInfo.InvariantCulture);
                        break;
                    case "40":
                        radius =  float.Parse(text, CultureInfo.InvariantCulture);
                        break;
                    case "50":
                        angle1 =  float.Parse(text, CultureInfo.InvariantCulture);
                        break;
                    case "51":
                        angle2 = float.Parse(text, CultureInfo.InvariantCulture);
                        break;
                    case "62":
                        color = int.Parse(text);
                        break;
                }
            }
            // All five values are required; an arc missing either angle is dropped and null is
            // returned.
            if (x1 == double.MaxValue || y == double.MaxValue || radius == float.MaxValue || angle1 == float.MaxValue || angle2 == float.MaxValue)
                return null;
            // The value from group 20 becomes the object's x, and the value from group 10 becomes
            // its y.
            return new Arc(y, x1, z, radius, angle1, angle2, color, ly);
        }
        public override void Draw(Graphics g, Pen pen, Brush brush, Font font, Convertor convertor)
		{
			float startAngle=this.angle1;
			float endAngle=this.angle2;
			// When the end angle is below the start, the arc crosses 0 degrees. With start 300 and
			// end 30, the sweep is -360+300-30=-90, a quarter turn.
			float sweepAngle=0; //围绕的角度

            // GDI+ angles run clockwise, so the start is negated and the sweep made negative; with
            // start 30 and end 90, sweep is 30-90=-60.
            if (endAngle < startAngle)
                sweepAngle = -360 + (float)startAngle - (float)endAngle;
            else
                sweepAngle = (float)startAngle - (float)endAngle;

            int X = 0;
            int Y = 0;
            // The centre is converted to screen pixels X and Y, and the arc's bounding square is
            // centred there with side 2*radius1.
            convertor.Grid2Screen(x, y, ref X, ref Y);
			// Converts the radius to screen pixels with the convertor scale k.
			float radius1=(float)(this.radius*convertor.k);
            g.DrawArc(pen, X - radius1,Y - radius1, radius1 * 2,radius1 * 2,-(float)startAngle,sweepAngle);
		}
        public override void Save(System.IO.StreamWriter sw)
        {
            // Writes the entity as code/value line pairs, code first. The layer group is left out
            // when the arc has none.
            sw.WriteLine("0");
            sw.WriteLine("ARC");
            if (layer != null)
            {
                sw.WriteLine("8");
                sw.WriteLine(this.layer.name);
            }
            sw.WriteLine("10");
            sw.WriteLine(this.y.ToString(CultureInfo.InvariantCulture));
            sw.WriteLine("20");
            sw.WriteLine(this.x.ToString(CultureInfo.InvariantCulture));
            sw.WriteLine("40");
            // Radius and angles use the invariant culture, so the written file reads back through
            // Read on any locale.
            sw.WriteLine(this.radius.ToString(CultureInfo.InvariantCulture));
            sw.WriteLine("50");
            sw.WriteLine(this.angle1.ToString(CultureInfo.InvariantCulture));
            sw.WriteLine("51");
            sw.WriteLine(this.angle2.ToString(CultureInfo.InvariantCulture));
            sw.WriteLine("62");
            sw.WriteLine(this.color.ToString());
        }    
    }
}
