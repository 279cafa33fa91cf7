/*
 * Represents a DXF LWPOLYLINE as an ordered vertex list plus a flag, which is parsed from code and
 * value line pairs, drawn on screen through a Convertor and written back out. Both Read overloads
 * scan header codes until the first code 10. They then switch to a vertex loop that builds one
 * Vertex per 10/20 pair until the count from code 90 is reached, and return right after it. The
 * second overload adds a block offset to every vertex. Draw relies on Grid2Screen returning screen
 * points in the same order as vertices.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections.Generic;
using System.Globalization;
using Graphic;

namespace AutoDXF
{
    public class LwPolyline:Geometry
    {
        /// <summary>
        /// Flag read from code 70; Draw closes the outline only for the values 1 and 129.
        /// </summary>
        private int flag;
        private List<Vertex> vertices = new List<Vertex>();

        /// <summary>
        /// Keeps the caller's list reference rather than a copy, so later changes to that list show
        /// in the polyline.
        /// </summary>
        public LwPolyline(int flag, int color, List<Vertex> vertices, Layer layer)
        {
            this.flag = flag;
            this.color = color;
            this.layer = layer;
            this.vertices = vertices;
        }

        public double GetDistance(double x, double y)
        {
            // Returns the smallest value ABC.Point2LineDistance gives over each pair of
            // consecutive vertices, starting with the first pair. With fewer than two vertices,
            // vertices[1] throws ArgumentOutOfRangeException.
            double d = ABC.Point2LineDistance(vertices[0].x, vertices[0].y, vertices[1].x, vertices[1].y, x, y);
            for (int i = 1; i < vertices.Count - 1; i++)
            {
                double d2 = ABC.Point2LineDistance(vertices[i].x, vertices[i].y, vertices[i + 1].x, vertices[i + 1].y, x, y);
                if (d > d2) d = d2;
            }
            return d;
        }

        public override Envelope GetBoundingBox()
        {
            // With no vertices there is nothing to bound, so the cached envelope becomes null.
            if (vertices.Count == 0) return null;
            // Starts from a zero-size box at the first vertex and widens it for each later vertex;
            // for (0,0), (2,-1) and (1,3) the result spans x from 0 to 2 and y from -1 to 3.
            Envelope envelope = new Envelope(vertices[0].x, vertices[0].x, vertices[0].y, vertices[0].y);

            for (int i=1; i< vertices.Count; i++)
            {
                envelope.MinX = vertices[i].x < envelope.MinX ? vertices[i].x : envelope.MinX;
                envelope.MinY = vertices[i].y < envelope.MinY ? vertices[i].y : envelope.MinY;
                envelope.MaxX = vertices[i].x > envelope.MaxX ? vertices[i].x : envelope.MaxX;
                envelope.MaxY = vertices[i].y > envelope.MaxY ? vertices[i].y : envelope.MaxY;
            }
            return envelope;
        }

		public static LwPolyline Read (StreamReader sr)
		{
			List<Vertex> list = new List<Vertex> ();

			int xc = int.MaxValue;
			int nbv = 0;
			double x = double.MaxValue, y = double.MaxValue, z = 0.0;
			int count = 0;

			Vertex vertex;
			string s;
            Layer layer = null;

			// Header codes come as a code line followed by a value line. Codes 90 (vertex count),
			// 70 (flag) and 62 (colour) must appear before the first 10, because the vertex loop
			// starts there and the method returns after it. Only the first code 8 sets the layer.
			while ((s = sr.ReadLine ()) != null && s.ToUpper ().Trim () != "SEQEND") {
				switch (s.ToUpper ().Trim ()) {
				case "90":
					s = sr.ReadLine ();
					count = int.Parse (s);
					continue;
				case "8":
                    s = sr.ReadLine();
					if (layer == null) layer = Tables.GetLayerbyName (s);
					continue;
				case "70":
					s = sr.ReadLine ();
					nbv = int.Parse (s);
					continue;
				case "62":
					s = sr.ReadLine ();
					xc = int.Parse (s);
					continue;
				case "10":
					s = sr.ReadLine ();
					// The first code 10 value is stored in y, and its partner after code 20 in x,
					// the same as in the vertex loop below; each Vertex is built from x and y in
					// that order.
					y = double.Parse (s, CultureInfo.InvariantCulture);
					break;
				case "0":
					s = sr.ReadLine ();
					// A code 0 before any vertex makes the next line act as the entity name. End
					// of stream or SEQEND means no vertices were found and null is returned; any
					// other name continues the scan.
					if (s == null || s.ToUpper ().Trim () == "SEQEND") return null;
					continue;
				default:
					// The value line of an unknown code is discarded so that the reader stays
					// aligned on code lines.
					sr.ReadLine ();
					continue;
				}

				int nVertices = 0;
				// Lines other than 10 and 20 are skipped one at a time, value lines included. A
				// vertex is added only on code 20, using the last code 10 value. With a count of 0
				// the loop never runs and an empty polyline is returned. Lines after the last
				// vertex stay unread in the stream.
				while (nVertices < count && (s = sr.ReadLine ()) != null) {
					switch (s.ToUpper ().Trim ()) {
						case "10":
							s = sr.ReadLine ();
							y = double.Parse (s, CultureInfo.InvariantCulture);
                            break;
                        case "20":
							s = sr.ReadLine ();
							x = double.Parse (s, CultureInfo.InvariantCulture);
							vertex = new Vertex (x, y, z, xc, layer);
							list.Add (vertex);
							nVertices++;
							break;
					}
				}
				// xc becomes both the polyline colour and the colour of each vertex.
				return new LwPolyline (nbv, xc, list, layer);
			}

			return null;
		}

        public static LwPolyline Read(StreamReader sr, double BlockX, double BlockY)
        {
            List<Vertex> list = new List<Vertex>();

            int xc = int.MaxValue;
            int nbv = 0;
            double x = double.MaxValue, y = double.MaxValue, z = 0.0;
            int count = 0;

            Vertex vertex;
            string s;
            Layer layer = null;

            // Parses as the overload above does, except for three things. The header scan ends at
            // a code 0 line, which is consumed, and there is no SEQEND handling. Each code 8
            // replaces the layer, so the last one wins.
            while ((s = sr.ReadLine()) != null && s.ToUpper().Trim() != "0")
            {
                switch (s.ToUpper().Trim())
                {
                    case "90":
                        s = sr.ReadLine();
                        count = int.Parse(s);
                        continue;
                    case "8":
                        s = sr.ReadLine();
                        layer = Tables.GetLayerbyName(s);
                        continue;
                    case "70":
                        s = sr.ReadLine();
                        nbv = int.Parse(s);
                        continue;
                    case "62":
                        s = sr.ReadLine();
                        xc = int.Parse(s);
                        continue;
                    case "10":
                        s = sr.ReadLine();
                        y = double.Parse(s, CultureInfo.InvariantCulture);
                        break;
                    default:
                        sr.ReadLine();
                        continue;
                }

                int nVertices = 0;
                while (nVertices < count && (s = sr.ReadLine()) != null)
                {
                    switch (s.ToUpper().Trim())
                    {
                        case "10":
                            s = sr.ReadLine();
                            y = double.Parse(s, CultureInfo.InvariantCulture);
                            break;
                        case "20":
                            s = sr.ReadLine();
                            x = double.Parse(s, CultureInfo.InvariantCulture);
                            vertex = new Vertex(x, y, z, xc, layer);
                            // BlockX is added to the y field and BlockY to the x field, matching
                            // the swapped reading of codes 10 and 20. With BlockX = 5 and BlockY =
                            // 2, each vertex gains 5 in y and 2 in x.
                            vertex.y += BlockX;
                            vertex.x += BlockY;
                            list.Add(vertex);
                            nVertices++;
                            break;
                    }
                }
                return new LwPolyline(nbv, xc, list, layer);
            }

            return null;
        }

        public override void Draw( Graphics g , Pen pen , Brush brush , Font font  , Convertor convertor )
        {
            // The pen comes from the entity colour through Geometry.Color; the pen, brush and font
            // arguments are not used.
            Pen p = new Pen(Color(color));

            System.Drawing.Point[] points = Grid2Screen(convertor);

            // Draws n - 1 segments for n vertices.
            for (int i = 0; i < vertices.Count - 1; i++)
            {
                g.DrawLine(p, points[i].X, points[i].Y, points[i+1].X, points[i + 1].Y);
            }
            // Only a flag of 1 or 129 adds the closing segment from the last point back to the
            // first.
            if (flag == 1 || flag == 129)
            {
                g.DrawLine(p, points[vertices.Count-1].X, points[vertices.Count-1].Y, points[0].X, points[0].Y);
            }
            // A selected polyline is drawn a second time in red, over the first pass.
            if (IsSelected)
            {
                p = new Pen(System.Drawing.Color.Red);
                for (int i = 0; i < vertices.Count - 1; i++)
                {
                    g.DrawLine(p, points[i].X, points[i].Y, points[i+1].X, points[i+1].Y);
                }
                if (flag == 1 || flag == 129)
                {
                    g.DrawLine(p, points[vertices.Count-1].X, points[vertices.Count-1].Y, points[0].X, points[0].Y);
                }
             }
        }

        public System.Drawing.Point[] Grid2Screen(Convertor convertor)
        {
            // Converts each vertex in turn through convertor.Grid2Screen, which writes the pixel
            // position into X and Y by reference; index i of the result matches vertices[i].
            System.Drawing.Point[] points = new System.Drawing.Point[vertices.Count];
            int X = 0;
            int Y = 0;
            for (int i = 0; i < vertices.Count; i++ )
            {
                convertor.Grid2Screen(vertices[i].x, vertices[i].y, ref X, ref Y);
                
                points[i].X = (X);
                points[i].Y = (Y);
            }
            return points;
        }

        /// <summary>
        /// The colour is written as read, and not at all when the file had no 62 code. Vertices are
        /// written as VERTEX entities and followed by SEQEND, which matches the SEQEND stop in
        /// Read(StreamReader).
        /// </summary>
        public override void Save(StreamWriter sw) // Sauvegarde d'une lwpolyline sous forme dxf
        {
            sw.WriteLine("0");
            sw.WriteLine("LWPOLYLINE");
            // Without a layer, the name LayerPolyLine is written, so a polyline read with no code
            // 8 comes back with that layer name.
            if (layer != null)
            {
                sw.WriteLine("8");
                sw.WriteLine(layer.name);
            }
            else
            {
                sw.WriteLine("8");
                sw.WriteLine("LayerPolyLine");
            }
            sw.WriteLine("90");
            // The count written is the current list size, not the code 90 value that was read, so
            // it agrees with the vertex entries that follow.
            sw.WriteLine(vertices.Count.ToString());
            if (color != int.MaxValue)
            {
                sw.WriteLine("62");
                sw.WriteLine(color.ToString());
            }
            sw.WriteLine("70");
            sw.WriteLine(flag.ToString());

            foreach (Vertex vertex in vertices)
            {
                vertex.Save(sw);
            }

            sw.WriteLine("0");
            sw.WriteLine("SEQEND");
        }
    }
}
