/*
 * Represents a DXF POINT. Static fields shared by all points keep the smallest and largest x and y
 * passed to the five-argument constructor; getLIMMIN and getLIMMAX turn these into corner points,
 * and init resets them. Read swaps the coordinates from codes 10 and 20, and Save swaps them back,
 * so a point that is read and saved keeps its file values: 10 = 3, 20 = 7 gives x = 7 and y = 3,
 * which is written again as 10 = 3, 20 = 7.
 */
using System;
using System.IO;
using System.Globalization;
using Graphic;
using System.Drawing;

namespace AutoDXF {
    public class Point : Geometry {
        /// <summary>
        /// The running extents start inverted so that the first point constructed sets all four.
        /// They keep growing until init is called.
        /// </summary>
        public static double x_min = double.MaxValue;
        public static double x_max = double.MinValue;
        public static double y_min = double.MaxValue;
        public static double y_max = double.MinValue;

        public double x, y, z;
        public int getColor () {
            return color;
        }

        /// <summary>
        /// Leaves x, y and z at 0 and does not touch the extents.
        /// </summary>
        public Point () {
        }

        public Point (double x, double y, double z, int color, Layer layer) {
            if (x < x_min) x_min = x; if (x > x_max) x_max = x;
            if (y < y_min) y_min = y; if (y > y_max) y_max = y;
            this.x = x;
            this.y = y;
            this.z = z;
            this.color = color;
            this.layer = layer;
        }

        public override Envelope GetBoundingBox () {
            Envelope envelope = new Envelope (x, x, y, y);
            return envelope;
        }

        public static void init () {
            x_min = double.MaxValue;
            x_max = double.MinValue;
            y_min = double.MaxValue;
            y_max = double.MinValue;
        }

        /// <summary>
        /// Returns the squared distance, with no square root: from (0,0) to (3,4) it gives 25, so
        /// compare it against squared thresholds.
        /// </summary>
        public double GetDistance (double x, double y) {
            return (this.x - x) * (this.x - x) +
                   (this.y - y) * (this.y - y);
        }

        public static Point getLIMMIN () {
            // Goes through the five-argument constructor, which compares its own values with the
            // extents, so this call can widen them; called before any point exists, it sets x_max
            // and y_max to double.MaxValue.
            return new Point (x_min, y_min, 1.0, 0, null);
        }

        public static Point getLIMMAX () {
            return new Point (x_max, y_max, 1.0, 0, null);
        }

        public bool isInit () {
            // True for any x other than the two sentinel values, including the 0 that the
            // parameterless constructor leaves.
            return x != double.MaxValue && x != double.MinValue;
        }

        public static Point Read (StreamReader sr) {
            int color = 0;
            double x = double.MaxValue;
            double y = double.MaxValue;
            double z = 0.0;
            string result = sr.ReadLine ().Trim ();
            string i = "";
            Layer layer = null;

            // Reads code and value pairs until a code of 0 or 9, which is consumed. Codes 8, 10,
            // 20, 30 and 62 are kept, and any other pair is skipped.
            while (result != "0" && result != "9") {
                i = result;
                result = sr.ReadLine ().Trim ();
                switch (i.ToUpper ()) {
                    case "8":
                        layer = Tables.GetLayerbyName (result);
                        break;
                    case "10":
                        x = double.Parse (result, CultureInfo.InvariantCulture);
                        break;
                    case "20":
                        y = double.Parse (result, CultureInfo.InvariantCulture);
                        break;
                    case "30":
                        z = double.Parse (result, CultureInfo.InvariantCulture);
                        break;
                    case "62":
                        color = int.Parse (result);
                        break;
                }
                result = sr.ReadLine ().Trim ();
            }

            // A missing 10 or 20 yields null, while a missing 62 leaves the colour at 0.
            if (x == double.MaxValue || y == double.MaxValue) return null;

            // Because y is passed first, the static extents also track the swapped values.
            return new Point (y, x, z, color, layer);
        }

        public override void Save (StreamWriter sw) // Sauvegarde d'un point sous forme dxf
        {
            sw.WriteLine ("0");
            sw.WriteLine ("POINT");
            sw.WriteLine ("6");
            sw.WriteLine ("CONTINUOUS");
            sw.WriteLine ("100");
            sw.WriteLine ("AcDbEntity");
            // Without a layer, the name layer1 is written in its place.
            if (layer != null) {
                sw.WriteLine ("8");
                sw.WriteLine (layer.name);
            } else {
                sw.WriteLine ("8");
                sw.WriteLine ("layer1");
            }
            sw.WriteLine ("100");
            sw.WriteLine ("AcDbPoint");
            sw.WriteLine ("10");
            sw.WriteLine (y.ToString (CultureInfo.InvariantCulture));
            sw.WriteLine ("20");
            sw.WriteLine (x.ToString (CultureInfo.InvariantCulture));
            sw.WriteLine ("62");
            sw.WriteLine (1);
        }
    }
}
