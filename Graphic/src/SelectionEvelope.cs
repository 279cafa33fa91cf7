using System;

namespace Graphic
{
    /// <summary>
    /// MapViewer raises this at the end of a box drag in selection mode.
    /// </summary>
    public delegate void SelectionHandler(SelectionEvelope box);

    /// <summary>
    /// The dragged box in grid coordinates: (x1, y1) where the drag started, (x2, y2) where it
    /// ended, x north and y east as in Convertor. The corners are not sorted.
    /// </summary>
    public class SelectionEvelope
    {
        public double x1;
        public double y1;
        public double x2;
        public double y2;
    }
}
