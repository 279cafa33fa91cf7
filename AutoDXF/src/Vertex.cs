/*
 * Reads and writes one polyline vertex as group-code and value line pairs. Read collects the
 * layer, coordinates, bulge and colour until a 0 or 9 code line, and Save writes a VERTEX record.
 * The parsed x and y reach the constructor swapped, and Save writes y under code 10 and x under
 * 20, so reading and then saving keeps the file's order. A bulge of double.MaxValue means none was
 * given, so Save leaves out code 42.
 */
using System;
using System.IO;
using System.Globalization;

namespace AutoDXF
{
    /// <summary>
    /// A polyline vertex whose bulge is MaxValue when none was read.
    /// </summary>
    public class Vertex : Point
    {
        private double bul;

        public Vertex(double x, double y, double z,int color,Layer layer):base(x,y,z,color,layer)
        {
            this.bul = double.MaxValue;
        }
        public Vertex(double x, double y, double z, int color,double bulge, Layer layer)
            : base(x, y, z, color, layer)
        {
            this.bul = bulge;
        }
        public double getBulge()
        {
            return this.bul;
        }
        public static Vertex Read(StreamReader sr)
        {
            string text;
            //颜色
            int color = 0;
            // MaxValue marks a coordinate that was never read; z is optional and defaults to 0.
            double x=double.MaxValue;
            double y=double.MaxValue;
            double z=0;
            double bulge = double.MaxValue;
            Layer ly = null;
            //循环判断是否存在点集
            while ((text = sr.ReadLine()) != null && text.Trim()!="0" && text.Trim()!="9")
            {
                // The loop condition has already consumed the closing 0 or 9 line, so the next
                // read from sr starts after it.
                switch (text.ToUpper().Trim())
                {
                   case "8":
                        // The layer name line is passed untrimmed, so any trailing spaces become
                        // part of the lookup.
                        text=sr.ReadLine();
                        ly = Tables.GetLayerbyName(text);
                        break;
                    case "10":
                        text=sr.ReadLine();
                        x=double.Parse(text, CultureInfo.InvariantCulture);
                        break;
                    case "20":
                        text=sr.ReadLine();
                        y=double.Parse(text, CultureInfo.InvariantCulture);
                        break;
                    case "30":
                        text=sr.ReadLine();
                        z=double.Parse(text, CultureInfo.InvariantCulture);
                        break;
                    case "42":
                        text = sr.ReadLine();
                        bulge=double.Parse(text, CultureInfo.InvariantCulture);
                        break;
                    case "62":
                        text=sr.ReadLine();
                        // Colour uses int.Parse in the current culture, unlike the coordinates,
                        // and a non-integer value throws.
                        color = int.Parse(text);
                        break;
                    default:
                        // Unknown codes still consume their value line to keep pairs aligned.
                        text = sr.ReadLine();
                        break;
                }
            }
            // A vertex without coordinates is dropped; the constructor swaps parsed x and y as in
            // the other readers.
            if (x == double.MaxValue ||y == double.MaxValue)
                return null;
            else if (bulge == double.MaxValue)
                return new Vertex(y, x, z, color, ly);
            else
                return new  Vertex(y, x, z, color,bulge, ly);
        }
        public override void Save(StreamWriter sw)
        {
            sw.WriteLine("0");
            sw.WriteLine("VERTEX");
            if (layer != null)
            {
                sw.WriteLine("8");
                sw.WriteLine(this.layer.name);
            }
            else
            {
                sw.WriteLine("8");
                sw.WriteLine("LayerPolyLine");
            }

            sw.WriteLine("6");
            sw.WriteLine("CONTINUOUS");
            sw.WriteLine("10");
            // Stored y goes under code 10 and x under 20, which reverses the swap made in Read; z
            // is not written.
            sw.WriteLine(this.y.ToString(CultureInfo.InvariantCulture));
            sw.WriteLine("20");
            sw.WriteLine(this.x.ToString(CultureInfo.InvariantCulture));
            // The bulge is written only when one was read, so straight segments omit code 42.
            if (this.bul != double.MaxValue)
            {
                sw.WriteLine("42");
                sw.WriteLine(this.bul.ToString(CultureInfo.InvariantCulture));
            }
        }
    }
}
