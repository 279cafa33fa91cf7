using System.Collections.Generic;
using System.IO;

namespace AutoDXF
{
    /// <summary>
    /// A named list of geometries. Insert looks it up by this name.
    /// </summary>
    public class Bloc : Entities
    {
        protected string name;

        /// <summary>
        /// The name stays null with this constructor, so GetByName cannot find the block by name.
        /// </summary>
        public Bloc(List<Geometry> geometrys) : base(geometrys)
        {

        }

        public Bloc(string name, List<Geometry> geometrys) : base(geometrys)
        {
            this.name = name;
        }

        //_______________________________________________________________________________________




        /// <summary>
        /// Fonction pour recuperer le nom du block
        /// </summary>
        /// <returns></returns>
        public string getNom()
        {
            return name;
        }



        //_________________________________________________________________________________________________________Read_&_Write

        /// <summary>
        /// Fonction pour lire un Bloc depuis le fichier
        /// </summary>
        /// <param name="sr"></param> StreamReader celui qui lit le fichier
        /// <returns></returns>
        public static Bloc Read(StreamReader sr, string tagEnd, double BlocksX, double BlokcsY)
        {
            //tant qu'on n'a pas de block ( Cad, BLOCK, ENDSEC), on ignore
            while (tagEnd != "BLOCK" && tagEnd != "ENDSEC")
            {
                // Lines are skipped until "BLOCK" or "ENDSEC".
                tagEnd = sr.ReadLine();
            }
            // A null result is how Blocks.Read learns that the section has ended.
            if (tagEnd == "ENDSEC") return null;//on a lu tout en cherchant le block. "ENDSEC is done. tagEnd = ENDSEC"

            List<Geometry> geometry = new List<Geometry>();
			// The name stays empty until a line that is not a geometry type is met.
			string nom = "";

            while (true)
            {
                string geo = sr.ReadLine();
                switch (geo)
                {
                    // Only polylines are shifted by the block offset. The other types are read
                    // where they stand.
                    case "POLYLINE": geometry.Add(Polyline.Read(sr, BlocksX, BlokcsY)); break;
                    case "CIRCLE": geometry.Add(Circle.Read(sr)); break;
                    case "LINE": geometry.Add(Line.Read(sr)); break;
                    case "INSERT": geometry.Add(Insert.Read(sr)); break;
                    case "ARC": geometry.Add(Arc.Read(sr)); break;
                    // Three more lines after ENDBLK are consumed before the block is returned.
                    case "ENDBLK": sr.ReadLine(); sr.ReadLine(); sr.ReadLine(); return new Bloc(nom, geometry);
                    // Any other line causes one line to be skipped and the next line, after its
                    // first space if it has one, to be taken as the name. Later such lines
                    // overwrite it.
                    default: sr.ReadLine(); string nameLine = sr.ReadLine(); nom = nameLine.Substring(nameLine.IndexOf(' ') + 1); break;
                }
            }
        }





        /// <summary>
        /// Blocks.Save calls this through a Bloc reference. It hides Entities.Save rather than
        /// overriding it.
        /// </summary>
        public void Save(StreamWriter sw)
        {
            sw.WriteLine("BLOCK");
            sw.WriteLine("name " + name);
            sw.WriteLine("NEXTSECTION");
            foreach (Geometry geometry in geometrys)
            {
                geometry.Save(sw);
            }
        }

    }
}
