namespace AutoDXF
{
    /// <summary>
    /// A plane point in the drawing's own coordinates, as Envelope takes and gives it.
    /// </summary>
    public class XYZ
    {
        public double x;
        public double y;

        public XYZ(double x, double y)
        {
            this.x = x;
            this.y = y;
        }
    }
}
