/*
 * Holds named ellipsoid definitions. QUADATIAEllipser keeps a name and values A and F as plain
 * properties and shows its name through ToString. QUADATIATempPar carries an array of them.
 */
using System;

namespace QUADATIA.CoordLib
{

    public class QUADATIATempPar
    {
        public QUADATIAEllipser[] pEllipser;
        public QUADATIATempPar()
        {
            // The array starts as null, so a caller must assign it before reading or indexing it.
            pEllipser = null;
        }
    }
    public class QUADATIAEllipser
    {
        string name;
        double a;
        double f;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public double A
        {
            get { return a; }
            set { a = value; }
        }
        public double F
        {
            get { return f; }
            set { f = value; }
        }

        public override string ToString()
        {
            return name;
        }

    }
}
