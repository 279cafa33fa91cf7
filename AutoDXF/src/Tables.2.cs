/*
 * Holds the DXF tables section as a static list of Table objects shared by all instances, so
 * entity readers can resolve layer names through GetLayerbyName. Tables.Read collects each TABLE
 * until ENDSEC, and the constructor then replaces the shared list. This must happen before
 * entities are read, or their layer names will not resolve.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace AutoDXF
{
public class Tables
{
    public Tables(List<Table> Ltables)
    {
        tables = Ltables;
    }
    public Tables()
    {
       
    }
    public List<Table> getTables()
    {
        return tables;
    }
    public void Add(Table table)
    {
        if (table != null)
            tables.Add(table);
    }
    public static Layer GetLayerbyName(string name)
    {
        Layer the_layer = null;
        // Searches the tables in list order and returns the first layer found; the result is null
        // when no table has the name or the list is empty.
        for(int i = 0; i< tables.Count; i++)
        {
            the_layer = tables[i].getLayerByName(name);
            if (the_layer != null)
            {
                return the_layer;
            }
        }

        return the_layer;
    }
    static List<Table> tables = new List<Table>();


    public static Tables Read(StreamReader sr)
    {       
        string line;
        List<Table> tables = new List<Table>();
        // ENDSEC must match exactly after trimming; only lines reading TABLE start a table.
        while ((line = sr.ReadLine().Trim()) != "ENDSEC")
        {
            if(line.ToUpper() == "TABLE")
            {
                Table table = Table.Read(sr);                
                if (table != null)
                    tables.Add(table);
            }
        }
        return new Tables(tables);
    }
    public void Save(StreamWriter sw)
    {
        
        sw.WriteLine("0");
        sw.WriteLine("SECTION");

        sw.WriteLine("2");
        sw.WriteLine("TABLES");
        
        // Writes every table in the shared list between 0 SECTION/2 TABLES and 0 ENDSEC.
        for (int i=0;i<tables.Count;i++)
        {
            tables[i].Save(sw);

        }

        sw.WriteLine("0");
        sw.WriteLine("ENDSEC");



    }

}

}
