using System;
using System.IO;

namespace AutoDXF
{
    public class Line : Geometry
    {
        /// <summary>
        /// The z values are kept and saved but are not used by the bounding box.
        /// </summary>
        double x1, y1, z1;
        double x2, y2, z2;

        public Line(double x1, double y1, double z1, double x2, double y2, double z2, int color, Layer layer) : base(color, layer)
        {
            this.x1 = x1; this.y1 = y1; this.z1 = z1; this.x2 = x2; this.y2 = y2; this.z2 = z2;
            UpdateBoundingBox();
        }




        /// <summary>
        /// Fonction pour trouver les limites max de la Line
        /// </summary>
        /// <returns></returns>
        public override Envelope GetBoundingBox()
        {
            // A line on a hidden layer gets a null box.
            if (IsLayerVisible)
            {
                // When x1 == x2, minx equals x1 and maxx equals x2, which is the same value, so
                // equal coordinates are handled.
                double minx = (x1 <= x2) ? x1 : x2;
                double maxx = (minx == x1) ? x2 : x1;
                double miny = (y1 <= y2) ? y1 : y2;
                double maxy = (miny == y1) ? y2 : y1;
                Envelope env = new Envelope(new XYZ(minx, miny), new XYZ(maxx, maxy));
                return env;
            }
            return new Envelope();
        }





        //_________________________________________________________________________________________________________Read_&_Write



        /// <summary>
        /// lecture d'un Line
        /// </summary>
        /// <param name="sr"></param>
        /// <returns></returns>
        public static Line Read(StreamReader sr)
        {
            double x1, y1, z1, x2, y2, z2;
            int color;
            string layerName;
            // Expected layout: "key layer", then for each end point one ignored line followed by
            // "key x", "key y" and "key z" lines, then "key color". Split on single spaces keeps
            // only the first word of a layer name.
            string[] parts = sr.ReadLine().Split(' ');
            layerName = parts[1];
            sr.ReadLine();
            x1 = double.Parse(sr.ReadLine().Split(' ')[1]);
            y1 = double.Parse(sr.ReadLine().Split(' ')[1]);
            z1 = double.Parse(sr.ReadLine().Split(' ')[1]);
            sr.ReadLine();
            x2 = double.Parse(sr.ReadLine().Split(' ')[1]);
            y2 = double.Parse(sr.ReadLine().Split(' ')[1]);
            z2 = double.Parse(sr.ReadLine().Split(' ')[1]);
            parts = sr.ReadLine().Split(' ');
            color = int.Parse(parts[1]);
            // The layer is null when no table has that name.
            return new Line(x1, y1, z1, x2, y2, z2, color, Tables.GetLayerbyName(layerName));
        }




        public double GetDistance(double x, double y)
        {
            return 0;
        }

        public override void Save(StreamWriter sw)
        {
            // Written order: type, layer, each end point as separate x, y and z lines, then color.
            sw.WriteLine("LINE");
            sw.WriteLine("layer " + (layer == null ? "" : layer.getNom()));
            sw.WriteLine("first");
            sw.WriteLine("x " + x1);
            sw.WriteLine("y " + y1);
            sw.WriteLine("z " + z1);
            sw.WriteLine("second");
            sw.WriteLine("x " + x2);
            sw.WriteLine("y " + y2);
            sw.WriteLine("z " + z2);
            sw.WriteLine("color " + color);
        }
    }
}
