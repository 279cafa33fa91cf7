/*
 * Holds a 3D point with a colour and a layer, and writes it to a DXF stream as a VERTEX entity
 * made of group-code and value line pairs.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections.Generic;
using Graphic;

namespace AutoDXF
{
    public class Vertex
    {
        public double x;
        public double y;
        public double z;
        public int color;
        public Layer layer;

        public Vertex(double x, double y, double z, int color, Layer layer)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.color = color;
            this.layer = layer;
        }
        public void Save(StreamWriter sw) // Sauvegarde d'un vertice sous forme dxf
        {
            sw.WriteLine("0");
            sw.WriteLine("VERTEX");
            sw.WriteLine("8");
            sw.WriteLine("Vertex");
            // DXF group 10 carries the X coordinate and group 20 the Y, so the field y goes out as
            // X and x goes out as Y.
            sw.WriteLine("10");
            sw.WriteLine(y.ToString());
            sw.WriteLine("20");
            sw.WriteLine(x.ToString());
        }
    }
}
