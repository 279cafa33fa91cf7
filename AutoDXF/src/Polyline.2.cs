/*
 * Holds a DXF POLYLINE: a list of vertices, a flag whose bit 1 closes the outline, a color and a
 * layer. Read consumes lines up to SEQEND. It passes each VERTEX to Vertex.Read and takes the
 * layer, flag and color from codes 8, 70 and 62. The overload with a block base point also shifts
 * every vertex by that point. Draw projects the vertices through Grid2Screen and joins consecutive
 * screen points, while Save writes the header, each vertex and a closing SEQEND record.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;

using Graphic;

namespace AutoDXF
{


/// <summary>
/// Poly line
/// </summary>
public class Polyline: AutoDXF.Geometry
{
    /// <summary>
    /// Kept in file order, which is also drawing order; GetDistance needs at least two vertices,
    /// and GetBoundingBox returns null when there are none.
    /// </summary>
    List<AutoDXF.Vertex> vertices = new List<AutoDXF.Vertex>();
    int flag;
	
    public Polyline(int flag, int color, List<AutoDXF.Vertex> vertices, Layer layer)
    {
        this.flag = flag;
        this.color = color;
        this.layer = layer;
        this.vertices = vertices;
    }

    public double GetDistance(double x, double y)
    {
        // Takes the smallest distance over the segments between consecutive vertices; with three
        // vertices it compares segment 0-1 with segment 1-2. Index 1 is read directly, so at least
        // two vertices are required.
        double dist = ABC.Point2LineDistance(vertices[0].x, vertices[0].y, vertices[1].x, vertices[1].y, x, y);
        for (int i = 1; i < vertices.Count - 1; i++)
        {
            double dist2 = ABC.Point2LineDistance(vertices[i].x, vertices[i].y, vertices[i + 1].x, vertices[i + 1].y, x, y);
            if (dist > dist2)
                dist = dist2;
        }
        return dist;
    }
    public override  Envelope GetBoundingBox()
    {
        if (vertices.Count == 0)
            return null;

        // Starts with a zero-size box at the first vertex and widens it. For example, vertices
        // (1,5) and (4,2) give MinX 1, MaxX 4, MinY 2 and MaxY 5.
        Envelope env = new Envelope(vertices[0].x, vertices[0].x, vertices[0].y, vertices[0].y);

        for (int i = 1; i < vertices.Count; i++)
        {

            env.MinX = vertices[i].x < env.MinX ? vertices[i].x : env.MinX;
            env.MinY = vertices[i].y < env.MinY ? vertices[i].y : env.MinY;
            env.MaxX = vertices[i].x > env.MaxX ? vertices[i].x : env.MaxX;
            env.MaxY = vertices[i].y > env.MaxY ? vertices[i].y : env.MaxY;


        }

        return env;
    }
    public new static Polyline Read(StreamReader sr)
    {

        List<AutoDXF.Vertex> vertices = new List<AutoDXF.Vertex>();
        string line;
        // int.MaxValue marks that no 62 code was read, so Save can leave the color out.
        int color = int.MaxValue;
        int flag = 0;
        AutoDXF.Vertex vertex;
        Layer layer = null;

        line = sr.ReadLine();
        // Lines are trimmed and upper-cased only for the comparison; value lines are handed on as
        // read.
        while (line != null && line.ToUpper().Trim() != "SEQEND")
        {
            switch (line.ToUpper().Trim())
            {
                case "VERTEX":

                    vertex = AutoDXF.Vertex.Read(sr);
                    if (vertex != null)
                        vertices.Add(vertex);

                    break;
                case "8":
                    // The value line is read here, and the ReadLine at the end of the loop then
                    // fetches the next code.
                    line = sr.ReadLine();
                    layer = Tables.GetLayerbyName(line);
                    break;
                case "70":
                    line = sr.ReadLine();
                    // int.Parse accepts surrounding white space, so the untrimmed value line
                    // parses.
                    flag = int.Parse(line);
                    break;
                case "62":
                    line = sr.ReadLine();
                    color = int.Parse(line);

                    break;
            }
            // Advances to the next line after every case, VERTEX included.
            line = sr.ReadLine();
        }
        return new AutoDXF.Polyline(flag, color, vertices, layer);

    }


    /// <summary>
    /// Same as Read, with BlockX and BlockY added to each vertex.
    /// </summary>
    public static Polyline Read(StreamReader sr, double BlockX, double BlockY)
    {

        List<AutoDXF.Vertex> vertices = new List<AutoDXF.Vertex>();
        string line;
        int color = int.MaxValue;

        int flag = 0;

        AutoDXF.Vertex vertex;
        Layer layer = null;

        line = sr.ReadLine();
        while (line != null && line.ToUpper().Trim() != "SEQEND")
        {
            switch (line.ToUpper().Trim())
            {
                case "VERTEX":

                    vertex = AutoDXF.Vertex.Read(sr);
                    if (vertex != null)
                    {
                        // Offsets are added to the vertex that Vertex.Read returned, so the stored
                        // coordinates include the base point: a vertex at (2,3) in a block based
                        // at (10,20) is kept as (12,23).
                        vertex.x += BlockX;
                        vertex.y += BlockY;
                        vertices.Add(vertex);
                    }
                    break;
                case "8":
                    line = sr.ReadLine();
                    layer = Tables.GetLayerbyName(line);
                    break;
                case "70":
                    line = sr.ReadLine();
                    flag = int.Parse(line);
                    break;
                case "62":
                    line = sr.ReadLine();
                    color = int.Parse(line);


                    break;
            }
            line = sr.ReadLine();
        }
        return new AutoDXF.Polyline(flag, color, vertices, layer);

    }


    public override void Draw(Graphics g, Pen pen, Brush brush, Font font, Convertor convertor)
    {
        // The pen comes from the entity's own color through Color; the pen passed in is not used.
        Pen ppen = new Pen(Color(this.color)); 
        System.Drawing.Point[] points = Grid2Screen(convertor);


        // Draws N−1 segments for N vertices; the closing segment is handled below.
        for (int i = 0; i < vertices.Count - 1; i++)
        {            
           g.DrawLine(ppen, points[i], points[i + 1]);
        }
        // Any flag with bit 1 set closes the outline back to the first vertex.
        if ((flag & 1) == 1)
        {   
            g.DrawLine(ppen, points[vertices.Count - 1], points[0]);           
        }

       
        // A selected polyline is drawn a second time in red over the colored outline, including
        // the closing segment when bit 1 is set.
        if (IsSelected)
        {
            ppen = new Pen(System.Drawing.Color.Red);
            for (int i = 0; i < vertices.Count - 1; i++)
            {
                g.DrawLine(ppen, points[i], points[i + 1]);
            }
            if ((flag & 1) == 1)
            {
                g.DrawLine(ppen, points[vertices.Count - 1], points[0]);

            }
        }
    }

    public System.Drawing.Point[] Grid2Screen(Convertor convertor)
    {
        // One screen point per vertex at the same index; sx and sy are reused as the ref outputs
        // of each conversion.
        System.Drawing.Point[] screen = new System.Drawing.Point[vertices.Count];
        int sx = 0, sy = 0;

        for (int i = 0; i < vertices.Count; i++)
        {
            convertor.Grid2Screen(vertices[i].x, vertices[i].y, ref sx, ref sy);
            screen[i].X = sx;
            screen[i].Y = sy;
        }
        return screen;
    }

    public override void Save(StreamWriter sw)
    {
        sw.WriteLine("0");
        sw.WriteLine("POLYLINE");

        if (layer != null)
        {
            sw.WriteLine("8");
            sw.WriteLine(layer.name);
        }
        else
        {            
            // Without a layer, the polyline is written to a layer named LayerPolyLine.
            sw.WriteLine("8");
            sw.WriteLine("LayerPolyLine");
        }
        // Color is written as read, and not at all when the file had no 62 code.
        if (color != int.MaxValue)
        {
            sw.WriteLine("62");
            sw.WriteLine(color.ToString()); // Color
        }

        // Linetype code 6 is CONTINUOUS, and code 66 with value 1 marks that vertex records
        // follow.
        sw.WriteLine("6");
        sw.WriteLine("CONTINUOUS");
        sw.WriteLine("66");
        sw.WriteLine("1");


        sw.WriteLine("70");
        sw.WriteLine(flag.ToString());

        // Each vertex writes its own record between the header and SEQEND.
        foreach (Vertex vertex in vertices)
        {
            vertex.Save(sw);
        }

        sw.WriteLine("0");
        sw.WriteLine("SEQEND");
        // WriteLine(0) writes the integer as "0", which puts SEQEND on layer 0.
        sw.WriteLine("8");
        sw.WriteLine(0);
        sw.WriteLine("6");
        sw.WriteLine("CONTINUOUS");
    }

}

}
