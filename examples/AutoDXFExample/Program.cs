using System;
using System.Drawing;
using System.Drawing.Imaging;
using AutoDXF;
using Graphic;

namespace AutoDXFExample
{
    /// <summary>
    /// Example of the AutoDXF library: reads a DXF file, draws its entities to a PNG picture through
    /// a Graphic.Convertor fitted to the drawing's extent, and saves the drawing again as DXF.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.WriteLine("usage: AutoDXFExample input.dxf picture.png output.dxf");
                return 1;
            }
            DXF dxf = new DXF();
            dxf.Read(args[0]);
            Console.WriteLine("{0} entities, north {1} to {2}, east {3} to {4}", dxf.entities.geometrys.Count,
                dxf.envelope.MinX, dxf.envelope.MaxX, dxf.envelope.MinY, dxf.envelope.MaxY);
            using (Bitmap bmp = Draw(dxf, 800, 600))
                bmp.Save(args[1], ImageFormat.Png);
            dxf.Save(args[2]);
            return 0;
        }

        /// <summary>
        /// Grid x (north) runs up the picture and grid y (east) to the right, as Convertor maps them.
        /// </summary>
        public static Bitmap Draw(DXF dxf, int width, int height)
        {
            Envelope env = dxf.envelope;
            Convertor convertor = new Convertor(width, height, env.Centre.x, env.Centre.y);
            convertor.k = 0.9 * Math.Min(width / Math.Max(env.Height, 1e-9), height / Math.Max(env.Width, 1e-9));
            Bitmap bmp = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bmp))
            using (Font font = new Font(FontFamily.GenericSansSerif, 10))
            {
                g.Clear(Color.White);
                dxf.entities.Draw(g, Pens.Black, Brushes.Black, font, convertor);
            }
            return bmp;
        }
    }
}
