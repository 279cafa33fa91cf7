using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;

namespace AutoDXF {
	public class Blocks {
        /// <summary>
        /// Static and shared by every Blocks instance. The list constructor replaces it globally,
        /// and Insert looks blocks up here through GetByName.
        /// </summary>
        public static List<Bloc> blocs = new List<Bloc>();
        public Blocks (List<Bloc> blocs){
            Blocks.blocs = blocs;
		}
		
		public Blocks () {}
		
		public int geometrycount {
			get {
				int count = 0;
				foreach (Bloc bloc in blocs) {
					count += bloc.geometrys.Count;
				}
				return count;
			}
		}

        //_________________________________________________________________________________________________________Action



        /// <summary>
        /// Fonction pour ajouter des blocks (de type Bloc) dans la liste
        /// </summary>
        /// <param name="bloc"> Le nouveau block</param>
        public void Add(Bloc bloc)
        {
            blocs.Add(bloc);
		}
		
		public static Bloc GetByName (string name){
			foreach (Bloc bloc in blocs){
				if (bloc.getNom() == name) return bloc;
			}
			return null;
		}



        //_________________________________________________________________________________________________________Read_&_Write

		/// <summary>
		/// Read the fonction for the Blocks section
		/// </summary>
		/// <param name="sr"></param>
		/// <returns></returns>
		public static Blocks Read (StreamReader sr){
			string tagEnd;
			blocs = new List<Bloc>();
			// If the first line read is "ENDSEC", an empty Blocks is returned at once.
			tagEnd = sr.ReadLine ();
			if (tagEnd == "ENDSEC"){
				//ici on n'a pas de section BLOCKS
				return new Blocks();
			}
			while (true){ //read each block
				//on cherche les donnees du block

				Bloc block = Bloc.Read (sr, tagEnd,0,0);
				if (block == null) break; //no more block.
				// Blocks are added to the static list, which is emptied at the start of each read.
				blocs.Add (block);
				tagEnd = sr.ReadLine ();
			}
			// This passes only when the line handed to the last Bloc.Read call was itself
			// "ENDSEC".
			if (tagEnd != "ENDSEC") throw new Exception ("File is posed to be mal fait.");
			return new Blocks (blocs);
		}


        /// <summary>
        ///Fait le graphique
        /// </summary>
        /// <param name="g"></param>
        /// <param name="pen"></param>
        /// <param name="brush"></param>
        /// <param name="font"></param>
        /// <param name="convertor"></param>
        public void Draw(Graphics g, Pen pen, Brush brush, Font font, Graphic.Convertor convertor)
        {
            foreach (Bloc bloc in blocs)
            {
                bloc.Draw(g, pen, brush, font, convertor);
            }
        }

        /// <summary>
        /// Sauvegarder les blocks dans un fichier.
		/// Le format est : 
		/// -section -type -nom -geometrys
        /// </summary>
        /// <param name="sw"></param>
        public void Save(StreamWriter sw)
        {
            sw.WriteLine("SECTION");
            sw.WriteLine("BLOCKS");
            foreach (Bloc bloc in blocs)
            {
                bloc.Save(sw);
            }
            sw.WriteLine("ENDSEC");
        }
    }
}
