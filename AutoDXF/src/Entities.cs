using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Graphic;

namespace AutoDXF
{
    public class Entities
    {
        public List<Geometry> geometrys = new List<Geometry>();

        /// <summary>
        /// The list is stored by reference, so this object and the caller share it.
        /// </summary>
        public Entities(List<Geometry> geometrys)
        {
            this.geometrys = geometrys;
        }

        public Entities() { }


        //_________________________________________________________________________________________________________Action

        /// <summary>
        /// Fonction pour ajouter des geometrys dans la liste
        /// </summary>
        /// <param name="geometry"> La geometry recu</param>
        public void Add(Geometry geometry)
        {
            geometrys.Add(geometry);
        }



        //_________________________________________________________________________________________________________Read_&_Write

        /// <summary>
        /// functde pour lire entities, renvoie le type Entities
        /// informations:
        /// -string tagEnd: checker si le s'est fini.
        /// </summary>
        public static Entities Read(StreamReader sr, string tagEnd)
        {
            string line;
            while ((line = sr.ReadLine()) != null && line != "ENTITIES" && tagEnd != "ENDSEC") ;
            // The loop above consumes lines up to "ENTITIES". When tagEnd is "ENDSEC" it consumes
            // exactly one line instead.
            Entities entities = new Entities();
            while (true)
            {
                // Each entity starts with its type name on a line of its own.
                string type = sr.ReadLine();
                switch (type)
                {
                    case "POLYLINE": entities.Add(Polyline.Read(sr)); break;
                    case "CIRCLE": entities.Add(Circle.Read(sr)); break;
                    case "LINE": entities.Add(Line.Read(sr)); break;
                    case "INSERT": entities.Add(Insert.Read(sr)); break;
                    case "ARC": entities.Add(Arc.Read(sr)); break;
                    case "SOLID": entities.Add(Solid.Read(sr)); break;
                    case "TEXT": entities.Add(Text.Read(sr)); break;
                    // Any other line, and a null line at end of stream, ends the section after one
                    // more line is consumed.
                    default: sr.ReadLine(); return entities;//en ce cas, on a probablement une section sans entities, et on reviens pour lire encore une fois
                }
            }
        }


        /// <summary>
        /// fonction pour faire les graphiques pour chaque entites
        /// </summary>
        /// <param name="g"></param>
        /// <param name="pen"></param>
        /// <param name="brush"></param>
        /// <param name="font"></param>
        /// <param name="convertor"></param>
        public void Draw(Graphics g, Pen pen, Brush brush, Font font, Convertor convertor)
        {
            // Entities are drawn in list order, so later ones paint over earlier ones.
            foreach (Geometry geometry in geometrys)
            {
                geometry.Draw(g, pen, brush, font, convertor);
            }
        }

        /// <summary>
        /// fonction pour ecrire les informations dans le fichier
        /// </summary>
        /// <param name="sw"></param>
        public void Save(StreamWriter sw)
        {
            foreach (Geometry geometry in geometrys)
            {
                geometry.Save(sw);
            }
        }


    }//END OF CLASS

}
