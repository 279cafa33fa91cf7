/*
 * Converts between grid (map) coordinates and screen pixel coordinates, in both directions, for a
 * view centred on a chosen grid point. Grid2Screen subtracts the centre, scales by k, optionally
 * rotates by r, then moves the centre to the middle of the map area and may multiply by xScale and
 * yScale. The other forward methods call it and truncate the result to whole numbers. The
 * Screen2Grid overloads undo these steps in reverse order, so a point makes a round trip intact
 * apart from that truncation. All methods read the shared public fields, so callers set them
 * before converting.
 */
using System;
using System.Drawing;

namespace Graphic
{
    public class Convertor : ICloneable
    {
        /// <summary>
        /// Pixel size of the drawing area; half of each is the screen position of the grid centre.
        /// </summary>
        private double _MapWidth;
        private double _MapHeight;

        public double centerX = 100.0;
        public double centerY = 100.0;
        /// <summary>
        /// Pixels per grid unit; a k of 0 makes Screen2Grid divide by zero and return infinite or
        /// NaN coordinates.
        /// </summary>
        public double k = 1.0;
        /// <summary>
        /// Rotation angle in radians, as passed to Math.Sin and Math.Cos.
        /// </summary>
        public double r = 0.0;
        /// <summary>
        /// Extra screen factors applied after the centre offset, so they also stretch the map's
        /// half-size offset.
        /// </summary>
        public double yScale = 1;
        public double xScale = 1;



        public Convertor(double w,double h,double cenx,double ceny)
        {
            _MapWidth=w;
            _MapHeight=h;

            centerX=cenx;
            centerY=ceny;
        }
        /// <summary>
        /// Leaves the map size at 0, which puts the grid centre at screen (0,0).
        /// </summary>
        public Convertor()
        {
        }


        #region 属性

        public double Rotation
        {
            get { return r; }
            set { r = value; }
        }
        public double Scale
        {
            get { return k; }
            set { k = value; }
        }

        public double CenterX
        {
            get { return centerX; }
            set { centerX = value; }
        }

        public double CenterY
        {
            get { return centerY; }
            set { centerY = value; }
        }

        public double MapWidth
        {
            get { return _MapWidth; }
            set { _MapWidth = value; }
        }

        public double MapHeight
        {
            get { return _MapHeight; }
            set { _MapHeight = value; }
        }
        #endregion


        /// <summary>
        /// 用grid系和屏幕系各自的坐标来进行转换
        /// </summary>
        /// 大地系转换为屏幕系需要知道地图坐标系下的(cenx,ceny),将这些值
        /// 赋给对应的关联变量，然后
        /// 1、传入相应的坐标，调用Grid2Screen(X,Y,ref outx,ref outy,true)计算屏幕坐标;
        /// 2、或者传入相应的坐标，调用Grid2Screen(X,Y,ref outx,ref outy,false)计算出的屏幕坐标的在这个
        /// 基础上要乘以屏幕系统的比例。屏幕的真正坐标是outx*xScale,outy*yScale
        public void Grid2Screen(double X, double Y, ref double outx, ref double outy, bool IsWithScale)
        {
            // Grid Y becomes screen horizontal and grid X becomes screen vertical, flipped so
            // larger X moves up; e.g. centre (100,100), k=2, W=400, H=300, point (110,120) gives
            // y=40, x=-20, so outx=240, outy=130.
            double y = (Y - centerY) * k;
            double x = (centerX - X) * k;


            // At r=0 the rotated formulas reduce to this, since sin is 0 and cos is 1.
            if (r == 0.0)
            {
                outx = y + _MapWidth / 2.0;
                outy = x + _MapHeight / 2.0;

            }
            else
            {
                double sinval;
                double cosval;

                sinval = Math.Sin(-r);
                cosval = Math.Cos(-r);

                outx = x * sinval + y * cosval + _MapWidth / 2.0;
                outy = x * cosval - y * sinval + _MapHeight / 2.0;

            }

            if (IsWithScale)
            {
                outx = outx * xScale;
                outy = outy * yScale;

            }

        }

        /// <summary>
        /// Always applies xScale/yScale; the int cast truncates toward zero rather than rounding.
        /// </summary>
        public void Grid2Screen(double X, double Y, ref int outx, ref int outy)
        {
            double x0 = 0;
            double y0 = 0;
            Grid2Screen(X, Y, ref x0, ref y0, true);
            outx = (int)x0;
            outy = (int)y0;
        }


        public System.Drawing.Point Grid2Screen(double X, double Y)
        {
            int nx = 0;
            int ny = 0;
            Point p = new Point();
            Grid2Screen(X, Y, ref nx, ref ny);
            p.X = nx;
            p.Y = ny;

            return p;

        }
        /// <summary>
        /// Same result as the double overload, but the fractional part is dropped while the value
        /// stays a double.
        /// </summary>
        public void Grid2ScreenInt(double X, double Y, ref double outx, ref double outy, bool IsWithScale)
        {
            double x0 = 0;
            double y0 = 0;
            if (IsWithScale)
            {
                Grid2Screen(X, Y, ref x0, ref y0, true);
            }
            else
            {
                Grid2Screen(X, Y, ref x0, ref y0, false);
            }
            outx = (int)x0;
            outy = (int)y0;
        }

        /// <summary>
        /// Always divides by xScale/yScale, matching the scaled Grid2Screen; e.g. with the values
        /// above, (240,130) gives tempX=10, tempY=20, back to (110,120).
        /// </summary>
        public void Screen2Grid(int ix0, int iy0, ref double X, ref double Y)
        {
            double ix = ix0;
            double iy = iy0;

            ix = ix / xScale;
            iy = iy / yScale;

            double tempX = (_MapHeight / 2.0 - iy) / k;
            double tempY = (ix - _MapWidth / 2.0) / k;

            //没有旋转的话，转换
            if (r == 0.0)
            {
                X = tempX + centerX;
                Y = tempY + centerY;

            }
            else
            {
                // With s=sin(-r) and c=cos(-r), the forward rotation matrix is its own inverse, so
                // the same s and c recover the unrotated offsets exactly.
                double s = Math.Sin(-r);
                double c = Math.Cos(-r);

                //遵循上面屏幕系统转换为横纵轴系统的公式，只不过r取负值
                X = (tempX * c - tempY * s) + centerX;
                Y = (tempX * s + tempY * c) + centerY;
            }
        }

        /// <summary>
        /// Works from explicit values instead of fields and never applies xScale/yScale; note the
        /// height comes before the width in the parameter list.
        /// </summary>
        public static void Screen2Grid(int ix0, int iy0, ref double X, ref double Y,
                double centerX, double centerY, double _MapHeight, double _MapWidth,
                double r, double k)
        {
            double ix = ix0;
            double iy = iy0;

            double tempX = (_MapHeight / 2.0 - iy) / k;
            double tempY = (ix - _MapWidth / 2.0) / k;

            if (r == 0.0)
            {
                X = tempX + centerX;
                Y = tempY + centerY;

            }
            else
            {
                double s = Math.Sin(-r);
                double c = Math.Cos(-r);


                X = (tempX * c - tempY * s) + centerX;
                Y = (tempX * s + tempY * c) + centerY;
            }
        }

        /// <summary>
        /// Like the first overload, but divides by xScale/yScale only when IsWithScale is set,
        /// which inverts Grid2Screen called with the same flag.
        /// </summary>
        public void Screen2Grid(int ix0, int iy0, ref double X, ref double Y, bool IsWithScale)
        {
            double ix = ix0;
            double iy = iy0;
            if (IsWithScale)
            {
                ix = ix / xScale;
                iy = iy / yScale;
            }
            double tempX = (_MapHeight / 2.0 - iy) / k;
            double tempY = (ix - _MapWidth / 2.0) / k;

            if (r == 0.0)
            {
                X = tempX + centerX;
                Y = tempY + centerY;

            }
            else
            {

                double s = Math.Sin(-r);
                double c = Math.Cos(-r);


                X = (tempX * c - tempY * s) + centerX;
                Y = (tempX * s + tempY * c) + centerY;
            }
        }

        #region ICloneable 成员

        /// <summary>
        /// Copies all eight fields, which are all doubles, so changing the clone's view leaves this
        /// converter unchanged.
        /// </summary>
        public object Clone()
        {
            Convertor objCVT = new Convertor();
            objCVT.centerX = centerX;
            objCVT.centerY = centerY;
            objCVT.k = k;
            objCVT.r = r;
            objCVT._MapWidth = _MapWidth;
            objCVT._MapHeight = _MapHeight;
            objCVT.xScale = xScale;
            objCVT.yScale = yScale;
            return objCVT;
        }

        #endregion
    }
}
