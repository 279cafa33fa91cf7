using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Graphic;

namespace AutoDXF
{
    public class Polyline : Geometry
    {
        /// <summary>
        /// This is the caller's list, held by reference.
        /// </summary>
        List<Vertex> points;
        /// <summary>
        /// The flag is stored and saved again; drawing closes the outline when bit 1 is set. The
        /// bounding box does not read it.
        /// </summary>
        int flag;//checke si on va ferme la polyline

        /// <summary>
        /// constructeur de la classe qui prend les arguments de suivants:
        /// -flag: pour la fin du Polyline(flag == Polyline.closed)
        /// -color: la couleur
        /// -vertices: la list des points
        /// -layer: la ou se trouve la polyline
        /// </summary>
        public Polyline(int flag, int color, List<Vertex> vertices, Layer layer) : base(color, layer)
        {
            this.flag = flag;
            points = vertices;
            UpdateBoundingBox();
        }



        /// <summary>
        /// methode pour recuperer la distance entre la polyline et la point (x,y).
        /// </summary>
        /// <param name="x">la ordonnee de point</param>
        /// <param name="y">la abscisse de point</param>
        /// <returns></returns>
        public double GetDistance(double x, double y)
        {
            // The search starts with the segment from the last vertex back to the first, whatever
            // the flag says, then checks each consecutive pair. An empty list throws. Coordinates
            // are cast to float, which selects the float overload.
            double min = GeometryMath.Point2LineDistance((float)points[0].x, (float)points[0].y, (float)points[points.Count - 1].x, (float)points[points.Count - 1].y, x, y);
            for (int i = 0; i < points.Count - 1; i++)
            {
                if (min > GeometryMath.Point2LineDistance((float)points[i].x, (float)points[i].y, (float)points[i + 1].x, (float)points[i + 1].y, x, y))
                    min = GeometryMath.Point2LineDistance((float)points[i].x, (float)points[i].y, (float)points[i + 1].x, (float)points[i + 1].y, x, y);
            }
            return min;
        }



        /// <summary>
        /// methode pour checker les x_min,x_max,y_min,y_max de la polyline.
        /// </summary>
        /// <returns>retourne Envelope</returns>
        public override Envelope GetBoundingBox()
        {
            // These values act as starting extremes.
            double x_max = -1000000000;
            double x_min = 1000000000;
            double y_max = -1000000000;
            double y_min = 1000000000;
            foreach (Vertex v in points)
            {
                if (v.x < x_min)
                    x_min = v.x;
                if (v.x > x_max)
                    x_max = v.x;
                if (v.y < y_min)
                    y_min = v.y;
                if (v.y > y_max)
                    y_max = v.y;
            }
            // With no vertices the starting values survive. Because Init sorts each axis, the
            // result is then the box from -1e9 to 1e9 on both axes, not a null box.
            return new Envelope(x_min, x_max, y_min, y_max);
        }




        //_________________________________________________________________________________________________________Read_&_Write



        /// <summary>
        /// Fonction pour lire un Polyline depuis le fichier
        /// </summary>
        /// <param name="sr"></param> StreamReader celui qui lit le fichier
        /// <returns></returns> retourne la polyline
        public static Polyline Read(StreamReader sr)
        {
            int color;
            int flag;
            Layer layer;
            string[] parts;
            // Expected layout: "key layer", "key flag", "key color", then for each vertex a line
            // "xy x y" followed by a line "key z".
            parts = sr.ReadLine().Split(' ');
            layer = Tables.GetLayerbyName(parts[1]);
            parts = sr.ReadLine().Split(' ');
            flag = int.Parse(parts[1]);
            parts = sr.ReadLine().Split(' ');
            color = int.Parse(parts[1]);
            List<Vertex> vertices = new List<Vertex>();
            while (true)
            {
                try
                {
                    // The loop ends at end of stream, when the next line does not start with an
                    // "x" in either case, or on an exception such as a parse failure.
                    if (sr.Peek() == 'x' || sr.Peek() == 'X')
                    {
                        string xyz = sr.ReadLine();
                        // The key "xy" is matched in either case; any other line ends the loop.
                        if (!xyz.StartsWith("xy", StringComparison.OrdinalIgnoreCase)) break;
                        else
                        {
                            parts = xyz.Split(' ');
                            // The z value is the second word of the line after the "xy" line.
                            vertices.Add(new Vertex(double.Parse(parts[1]), double.Parse(parts[2]), double.Parse(sr.ReadLine().Split(' ')[1])));
                        }
                    }
                    else throw new Exception();
                }
                catch (Exception)
                {
                    break;
                }
            }
            return new Polyline(flag, color, vertices, layer);
        }


        /// <summary>
        /// Fonction pour lire un Polyline d'un block, decalee de (BlockX, BlockY)
        /// </summary>
        /// <param name="sr"></param> StreamReader celui qui lit le fichier
        /// <param name="BlockX"></param>
        /// <param name="BlockY"></param>
        /// <returns></returns> retourne la polyline
        public static Polyline Read(StreamReader sr, double BlockX, double BlockY)
        {
            // x and y are shifted by the block offset and z is unchanged: vertex (2, 3) with
            // offset (10, -1) becomes (12, 2). A new Polyline is built so its bounding box covers
            // the shifted points.
            Polyline polyline = Read(sr);
            List<Vertex> vertices = new List<Vertex>();
            foreach (Vertex v in polyline.points)
            {
                vertices.Add(new Vertex(v.x + BlockX, v.y + BlockY, v.z));
            }
            return new Polyline(polyline.flag, polyline.color, vertices, polyline.layer);
        }


        public override void Draw(Graphics g, Pen pen, Brush brush, Font font, Convertor convertor)
        {
            if (IsLayerVisible)
            {
                // The pen passed in is replaced by one in the entity's color. A closed polyline
                // (flag bit 1) also joins the last vertex to the first.
                pen = new Pen(ColorAcad.GetColor(color));
                System.Drawing.Point[] tabPoints = Grid2Screen(convertor);
                g.DrawLines(pen, tabPoints);
                if ((flag & 1) == 1)
                    g.DrawLine(pen, tabPoints[tabPoints.Length - 1], tabPoints[0]);
            }
        }


        public System.Drawing.Point[] Grid2Screen(Convertor convertor)
        {
            // Screen points follow the vertex order.
            System.Drawing.Point[] tabPoints = new System.Drawing.Point[points.Count];
            int i = 0;
            foreach (Vertex v in points)
            {
                tabPoints[i++] = convertor.Grid2Screen(v.x, v.y);
            }
            return tabPoints;
        }

        /// <summary>
        /// fonction qui ecrit les informations dans le fichier
        /// </summary>
        /// <param name="sw"></param>
        public override void Save(StreamWriter sw)
        {
            // Each vertex is written as an "XY x y" line followed by a "Z z" line.
            sw.WriteLine("POLYLINE");
            sw.WriteLine("Layer " + (layer == null ? "" : layer.getNom()));
            sw.WriteLine("Flag " + flag);
            sw.WriteLine("Color " + color);
            foreach (Vertex v in points)
            {
                sw.WriteLine("XY " + v.x + " " + v.y);
                sw.WriteLine("Z " + v.z); ;
            }
        }
    }
}
