/*
 * An insert places a named block at x, y. Its bounding box is the union of the boxes of the
 * geometries in the Bloc of that name, looked up in Blocks' static list. Read and Save handle its
 * keyed lines.
 */
using System;
using System.IO;
using System.Linq;
using Graphic;

namespace AutoDXF
{
    public class Insert : Geometry
    {
        double x, y;

        string name;


        /// <summary>
        /// Inserts always pass color 0 to the base.
        /// </summary>
        public Insert(double x, double y, string name, Layer layer) : base(0, layer)
        {
            this.x = x;
            this.y = y;
            this.name = name;
            UpdateBoundingBox();
        }

        /// <summary>
        /// Minimum et maximum des x et y des geometry du block
        /// </summary>
        /// <returns></returns>
        public override Envelope GetBoundingBox()
        {
            if (IsLayerVisible)
            {
                // GetByName returns the first Bloc with this name, or null, so the block must
                // already be in the static list.
                Bloc block = Blocks.GetByName(name);
                Envelope env = new Envelope();
                foreach (Geometry geometry in block.geometrys)
                {
                    // A union with an empty Envelope leaves env unchanged, and the first real box
                    // replaces the empty start. The insert's own x, y are not added.
                    env = env.Union(geometry.GetBoundingBox());
                }
                return env;
            }
            return new Envelope();
        }




        //_________________________________________________________________________________________________________Read_&_Write



        public static Insert Read(StreamReader sr)
        {
            double x1, y1;
            string name, layerName;

            string[] parts = sr.ReadLine().Split(' ');

            layerName = parts[1];
            // x and y come from a single line as its second and third words. The name is only the
            // first word after its key.
            parts = sr.ReadLine().Split(' ');
            x1 = double.Parse(parts[1]);
            y1 = double.Parse(parts[2]);
            parts = sr.ReadLine().Split(' ');
            name = parts[1];
            return new Insert(x1, y1, name, Tables.GetLayerbyName(layerName));
        }

        public override void Save(StreamWriter sw)
        {
            sw.WriteLine("INSERT");
            sw.WriteLine("layer " + (layer == null ? "" : layer.getNom()));
            sw.WriteLine("x " + x);
            sw.WriteLine("y " + y);
            sw.WriteLine("name " + name);
        }
    }
}
