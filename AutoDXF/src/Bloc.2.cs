/*
 * Holds one named block as a list of geometries, reads it from a DXF text stream and writes it
 * back. Read walks lines until a caller-given end tag, keeps the block name and a base point, and
 * hands each entity type name to that entity's own Read, which consumes the entity's lines from
 * the same reader. Non-null results are collected in read order. Save writes the name and each
 * geometry between BLOCK and ENDBLK markers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Globalization;
namespace AutoDXF
{
    public  class Bloc:Entities
    {
        /// <summary>
        /// Block name from group 2; it stays null when the list-only constructor is used.
        /// </summary>
        protected string name;
        public Bloc(List<Geometry> geometrys):base(geometrys){
        }
        public Bloc(string name,List<Geometry> geometrys):base(geometrys){
            this.name=name;
        }
        /**
         * 获取名称
         * **/
        public string getNom()
        {
            return this.name;
        }
        public static Bloc Read(StreamReader sr, string tagEnd,double BlocksX,double BlokcsY)
        {
            string text;
            string name="";
            Geometry item = null;
            List<Geometry> geometrys = new List<Geometry>();
            // The base point starts at the caller's values and is replaced by any 10 or 20 group
            // read earlier in the block; it is passed only to Polyline.Read.
            double x=BlocksX;
            double y=BlokcsY;
            // Only the codes matched below read their value line; any other line, code or value,
            // is skipped one at a time until a line equals tagEnd.
            while ((text = sr.ReadLine().Trim()) != tagEnd)
            {
                switch (text.ToUpper())
                {
                    // Group 10 goes into y and group 20 into x, the same swap the Circle and
                    // Insert readers make.
                    case "10":
                        text = sr.ReadLine().Trim();
                        y = double.Parse(text, CultureInfo.InvariantCulture);
                        break;
                    case "20":
                        text = sr.ReadLine().Trim();
                        x = double.Parse(text, CultureInfo.InvariantCulture);
                        break;
                    case "2":
                        name = sr.ReadLine().Trim();
                        break;
                    case "POLYLINE":
                        item = Polyline.Read(sr,x,y);
                        if (item != null)
                            geometrys.Add(item);
                        break;
                    case "LWPOLYLINE":
                        item = LwPolyline.Read(sr);
                        if (item != null)
                            geometrys.Add(item);
                        break;
                    case "POINT":
                        item = Point.Read(sr);
                        if (item != null)
                            geometrys.Add(item);
                        break;
                    case "LINE":
                        item = Line.Read(sr);
                        if (item != null)
                            geometrys.Add(item);
                        break;
                    // Circle.Read stops after consuming the 0 line that opens the next entity, so
                    // this loop's next line is that entity's type name; Insert.Read ends the same
                    // way.
                    case "CIRCLE":
                        item = Circle.Read(sr);
                        if (item != null)
                            geometrys.Add(item);
                        break;
                    case "ARC":
                        item = Arc.Read(sr);
                        if (item != null)
                            geometrys.Add(item);
                        break;
                    case "INSERT":
                        item = Insert.Read(sr);
                        if (item != null)
                            geometrys.Add(item);
                        break;
                    // SOLID and TRACE share one reader.
                    case "SOLID"://片
                    case "TRACE"://实线
                        item = Solid.Read(sr);
                        if (item != null)
                            geometrys.Add(item);
                        break;
                    default:
                        break;
                }
            }
            // The name stays empty when no group 2 was seen, and the list stays empty when no
            // entity was read.
            return new Bloc(name, geometrys);
        }

        /// <summary>
        /// Writes the BLOCK marker and name, then the geometries and ENDBLK; the base point
        /// is not written.
        /// </summary>
        public void Save(StreamWriter sw)
        {
            sw.WriteLine("0");
            sw.WriteLine("BLOCK");
            sw.WriteLine("2");
            sw.WriteLine(name);
            // Each geometry writes itself with its own Save, in read order.
            for (int i = 0; i < geometrys.Count; i++)
            {
                geometrys[i].Save(sw);
            }
            sw.WriteLine("0");
            sw.WriteLine("ENDBLK");
        }
    }
}
