/*
 * A solid entity is four corners, each with x, y, z, plus a color and a layer. GetBoundingBox
 * reduces the corners to their extreme x and y values, and Draw fills the quadrilateral they form
 * on screen in the entity's color. Read and Save use the same line layout: a layer line, then for
 * each corner a label line and three value lines, then a color line. Read only uses the second
 * word of each line, so the key text and its case do not matter.
 */
using System;
using System.Drawing;
using System.IO;
using Graphic;

namespace AutoDXF
{
    public class Solid : Geometry
    {
        /// <summary>
        /// The corners are kept in the order they were read. Draw joins them in that order, and
        /// Save writes them back in that order.
        /// </summary>
        double x1, y1, z1, x2, y2, z2, x3, y3, z3, x4, y4, z4;

        public Solid(double x1, double y1, double z1, double x2, double y2, double z2, double x3, double y3, double z3, double x4, double y4, double z4, int color, Layer layer) : base(color, layer)
        {
            this.x1 = x1; this.y1 = y1; this.z1 = z1; this.x2 = x2; this.y2 = y2; this.z2 = z2; this.x3 = x3; this.y3 = y3; this.z3 = z3; this.x4 = x4; this.y4 = y4; this.z4 = z4;
            // This is called after all twelve coordinates are set, so anything it derives from
            // them sees the final corners.
            UpdateBoundingBox();
        }

        /// <summary>
        /// Fonction qui retourne un envelope delimitant les points du SOLID
        /// </summary>
        /// <returns>L'enveloppe recherchee </returns>
        public override Envelope GetBoundingBox()
        {
            if (IsLayerVisible)
            {
                double[] X = { x1, x2, x3, x4 };
                double[] Y = { y1, y2, y3, y4 };
                // Sorting local copies leaves the corner fields untouched, and the x and y arrays
                // are sorted independently. Index 0 holds the minimum and index 3 the maximum. For
                // example, x values 3, 1, 4, 2 sort to 1, 2, 3, 4 and give x from 1 to 4.
                Array.Sort(X);
                Array.Sort(Y);
                // z is ignored, so the box is flat in x and y.
                return new Envelope(new XYZ(X[0], Y[0]), new XYZ(X[3], Y[3]));
            }
            return new Envelope();
        }




        //_________________________________________________________________________________________________________Read_&_Write



        /// <summary>
        /// Fonction pour lire un SOLID depuis le fichier
        /// </summary>
        /// <param name="sr"></param>
        /// <returns></returns>
        public static Solid Read(StreamReader sr)
        {
            double x1, y1, z1, x2, y2, z2, x3, y3, z3, x4, y4, z4;
            int color;
            string layerName;
            // Expected layout, as Save writes it: "key layer", then for each corner in order one
            // ignored line and "x value", "y value", "z value" lines, then "key color".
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
            sr.ReadLine();
            x3 = double.Parse(sr.ReadLine().Split(' ')[1]);
            y3 = double.Parse(sr.ReadLine().Split(' ')[1]);
            z3 = double.Parse(sr.ReadLine().Split(' ')[1]);
            sr.ReadLine();
            x4 = double.Parse(sr.ReadLine().Split(' ')[1]);
            y4 = double.Parse(sr.ReadLine().Split(' ')[1]);
            z4 = double.Parse(sr.ReadLine().Split(' ')[1]);
            parts = sr.ReadLine().Split(' ');
            color = int.Parse(parts[1]);
            // A layer name with no matching layer in Tables gives a null layer.
            return new Solid(x1, y1, z1, x2, y2, z2, x3, y3, z3, x4, y4, z4, color, Tables.GetLayerbyName(layerName));
        }


        /// <summary>
        /// Fonction pour faire le graphique du SOLID
        /// </summary>
        /// <param name="g"></param>
        /// <param name="pen"></param>
        /// <param name="brush"></param>
        /// <param name="font"></param>
        /// <param name="convertor"></param>
        public override void Draw(Graphics g, Pen pen, Brush brush, Font font, Convertor convertor)
        {
            if (IsLayerVisible)
            {
                System.Drawing.Point[] tabPoints = new System.Drawing.Point[4];
                // Only x and y go through the convertor, and z plays no part in the drawing.
                tabPoints[0] = convertor.Grid2Screen(x1, y1);
                tabPoints[1] = convertor.Grid2Screen(x2, y2);
                tabPoints[2] = convertor.Grid2Screen(x3, y3);
                tabPoints[3] = convertor.Grid2Screen(x4, y4);
                // The brush passed in is replaced by one in the entity's own color.
                brush = new SolidBrush(ColorAcad.GetColor(color));
                // The polygon joins corners 1, 2, 3, 4 and closes back to 1. If the corners are
                // stored out of order around the outline, the fill crosses itself.
                g.FillPolygon(brush, tabPoints);
            }
        }

        /// <summary>
        /// fonction pour sauvegarder le SOLID dans le fichier
        /// </summary>
        /// <param name="sw"></param>
        public override void Save(StreamWriter sw)
        {
            sw.WriteLine("SOLID");
            // "Layer" is capitalized here, but Read does not check the key, so the file still
            // reads back.
            sw.WriteLine("Layer " + (layer == null ? "" : layer.getNom()));
            sw.WriteLine("first");
            sw.WriteLine("x " + x1);
            sw.WriteLine("y " + y1);
            sw.WriteLine("z " + z1);
            sw.WriteLine("second");
            sw.WriteLine("x " + x2);
            sw.WriteLine("y " + y2);
            sw.WriteLine("z " + z2);
            sw.WriteLine("third");
            sw.WriteLine("x " + x3);
            sw.WriteLine("y " + y3);
            sw.WriteLine("z " + z3);
            sw.WriteLine("fourth");
            sw.WriteLine("x " + x4);
            sw.WriteLine("y " + y4);
            sw.WriteLine("z " + z4);
            sw.WriteLine("color " + color);
        }
    }
}
