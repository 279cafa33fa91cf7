/*
 * A circle entity holds a center x, y, z and a radius, with color and layer kept by the Geometry
 * base. Read parses the keyed lines that Save writes, taking the second space-separated word of
 * each, and looks the layer up by name in Tables. GetBoundingBox gives the square around the
 * circle, and GetDistance gives the signed gap to its outline.
 */
using System;
using System.IO;
using System.Linq;

namespace AutoDXF
{
    public class Circle : Geometry
    {
        public double x, y, z, radius;

        /// <summary>
        /// This always returns true, so GetBoundingBox below never returns the empty Envelope.
        /// </summary>
        public bool IsLayerVisible { get { return true; } }





        public Circle(double x, double y, double z, double radius, int color, Layer layer) : base(color, layer)
        {
            this.x = x; this.y = y; this.z = z; this.radius = radius;
            // This runs after the four fields are set, so it sees the final center and radius.
            UpdateBoundingBox();
        }

        /// <summary>
        /// returns the distance between the circle and the specified coordinates
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public double GetDistance(double x, double y)
        {
            // The result is the distance to the center minus the radius, so it is negative inside.
            // With center (0, 0) and radius 5, point (3, 4) gives 5 - 5 = 0, and point (0, 0)
            // gives -5.
            return Math.Sqrt(Math.Pow(x - this.x, 2) + Math.Pow(y - this.y, 2)) - radius;
        }


        public override Envelope GetBoundingBox()
        {
            if (IsLayerVisible)
            {
                double x_min = x - radius;
                double x_max = x + radius;
                double y_min = y - radius;
                double y_max = y + radius;
                // Center (2, 3) with radius 1 gives x from 1 to 3 and y from 2 to 4.
                return new Envelope(new XYZ(x_min, y_min), new XYZ(x_max, y_max));
            }
            return new Envelope();
        }



        //_________________________________________________________________________________________________________Read_&_Write



        /// <summary>
        /// reads a circle from a StreamReader
        /// </summary>
        /// <param name="sr"></param>
        /// <returns></returns>
        public static Circle Read(StreamReader sr)
        {
            double x, y, z, radius;
            string layerName;
            int color;
            string[] parts;
            // Expected layout, as Save writes it: "key layer", one ignored line, "x value",
            // "y value", "z value", "key radius", then "key color".
            parts = sr.ReadLine().Split(' ');
            layerName = parts[1];
            sr.ReadLine();
            x = double.Parse(sr.ReadLine().Split(' ')[1]);
            y = double.Parse(sr.ReadLine().Split(' ')[1]);
            z = double.Parse(sr.ReadLine().Split(' ')[1]);
            parts = sr.ReadLine().Split(' ');
            radius = double.Parse(parts[1]);
            parts = sr.ReadLine().Split(' ');
            color = int.Parse(parts[1]);
            // A layer name that matches no layer gives a null layer, which Save writes back as an
            // empty name.
            return new Circle(x, y, z, radius, color, Tables.GetLayerbyName(layerName));
        }







        public override void Save(StreamWriter sw)
        {
            sw.WriteLine("CIRCLE");
            sw.WriteLine("layer " + (layer == null ? "" : layer.getNom()));
            sw.WriteLine("center");
            sw.WriteLine("x " + x);
            sw.WriteLine("y " + y);
            sw.WriteLine("z " + z);
            sw.WriteLine("radius " + radius);
            sw.WriteLine("color " + color);
        }
    }
}
