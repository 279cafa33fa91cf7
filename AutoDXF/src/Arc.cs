/*
 * Arc builds on Circle: it parses with Circle.Read and rebuilds itself from the circle's values.
 * It draws a pie in the entity's color and saves the same lines as a circle under an "ARC" tag, so
 * Read and Save share one layout.
 */
using System.Drawing;
using System.IO;

namespace AutoDXF
{
    public partial class Arc : Circle
    {
        float minValue, maxValue;
        public static Arc Read(StreamReader sr)
        {
            Circle cercle = Circle.Read(sr);
            // Center, radius, color and layer are copied from the parsed circle, and nothing
            // arc-specific is read.
            return new Arc(cercle.x, cercle.y, cercle.z, cercle.radius, cercle.getColor(), cercle.getLayer());
        }

        public override void Draw(Graphics g, Pen pen, Brush brush, Font font, Graphic.Convertor convertor)
        {
            if (IsLayerVisible)
            {
                pen = new Pen(ColorAcad.GetColor(color));
                g.DrawPie(pen, (float)x, (float)(-y), (float)radius - 3, (float)radius - 3, minValue, maxValue);
            }
        }

        public override void Save(StreamWriter sw)
        {
            sw.WriteLine("ARC");
            sw.WriteLine("layer " + (this.layer == null ? "" : this.layer.getNom()));
            sw.WriteLine("center");
            sw.WriteLine("x " + this.x);
            sw.WriteLine("y " + this.y);
            sw.WriteLine("z " + this.z);
            sw.WriteLine("radius " + this.radius);
            sw.WriteLine("color " + this.color);
        }
    }
}
