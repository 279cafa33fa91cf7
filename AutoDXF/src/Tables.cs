using System;
using System.Collections.Generic;
using System.IO;

namespace AutoDXF
{
    /// <summary>
    /// Pour lire le tables
    /// </summary>
    public class Tables
    {
        /// <summary>
        /// The list is static, so every Tables instance shares it. The list constructor replaces it
        /// for all of them, and GetLayerbyName searches it.
        /// </summary>
        private static List<Table> tables = new List<Table>();


        public Tables(List<Table> Ltables)
        {
            tables = Ltables;
        }

        public Tables(){}


        /// <summary>
        /// Fonction pour recuperer les tables
        /// </summary>
        /// <returns></returns>
        public List<Table> getTables()
        {
            return tables;
        }


        /// <summary>
        /// Fonction pour ajouter des tables dans la liste
        /// </summary>
        /// <param name="table"> La table recu</param>
        public void Add(Table table)
        {
            tables.Add(table);
        }


        /// <summary>
        /// Returns the first layer with that name across all tables, or null when none matches.
        /// </summary>
        public static Layer GetLayerbyName(string name)
        {
            foreach (Table tableLayer in tables)
            {
                foreach (Layer layer in tableLayer.getLayers())
                {
                    if (name == layer.getNom())
                        return layer;
                }
            }
            return null;
        }

        //_________________________________________________________________________________________________________Read_&_Write



        /// <summary>
        /// Fonction pour lire le TABLES
        /// </summary>
        /// <param name="sr"></param>
        /// <returns></returns>
        public static Tables Read(StreamReader sr)
		{
			string tagEnd;
			Tables tabel = new Tables (new List<Table>());
			while (true) {
				// "TABLE" is followed by one ignored line before Table.Read. Any other line must be
				// "ENDSEC", as Save writes it, or Read throws.
				if ((tagEnd = sr.ReadLine()) == "TABLE") {
					sr.ReadLine();
					tabel.Add(Table.Read(sr));
				} else {
					if (tagEnd != "ENDSEC") throw new Exception("Probleme de read dans Tables");
					break;
				}
			}
			return tabel;
		}




        public void Save(StreamWriter sw)
        {
            // Written order: SECTION, TABLES, each table, then ENDSEC.
            sw.WriteLine("SECTION");
            sw.WriteLine("TABLES");
            foreach (Table t in tables)
            {
                t.Save(sw);
            }
            sw.WriteLine("ENDSEC");
        }



    }
}
