/*
 * Kinds of field input, stored as bytes from Text = 0 through Int = 5.
 */
using System.Windows.Forms;

namespace QUADATIA.CoordSetCE
{
    public enum InputType : byte
    {
        Text = 0,
        Angle,
        Latitude,
        Longitude,
        Numeric,
        Int
    }
}
