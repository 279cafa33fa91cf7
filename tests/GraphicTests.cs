/*
 * Checks that Convertor maps grid points to screen points at a set zoom, and that after r and both
 * scales change a point survives a round trip through integer screen coordinates.
 */
using Graphic;
using Xunit;

namespace Tests
{
    public class GraphicTests
    {
        [Fact]
        public void GridToScreenAndBack()
        {
            Convertor c = new Convertor(800, 600, 100, 100) { k = 2 };
            double sx = 0, sy = 0;
            c.Grid2Screen(110, 105, ref sx, ref sy, true);
            Assert.Equal(410, sx);
            Assert.Equal(280, sy);

            c.r = 0.5;
            c.xScale = 1.5;
            c.yScale = 0.5;
            int ix = 0, iy = 0;
            c.Grid2Screen(130.0, 70.0, ref ix, ref iy);
            double x = 0, y = 0;
            c.Screen2Grid(ix, iy, ref x, ref y);
            // Precision 0 rounds both sides to whole units, so the loss from the integer screen
            // step is tolerated.
            Assert.Equal(130.0, x, 0);
            Assert.Equal(70.0, y, 0);
        }
    }
}
