/*
 * Converts angle text in several formats to radians and back, and holds private numeric helpers
 * for linear systems, latitude iteration, root finding, interpolation and least squares. DMSParser
 * and Radian2DMS share the same format codes: 1 decimal degrees, 3 D:M:S, 4 D:M, 5 packed D.MMSS,
 * 7 D°M′S″ and 8 radians. GetRadian and RadianStrOut are thin wrappers over these two. The helpers
 * share no mutable state and pass all data through arrays and ref parameters. The spline routines
 * index from 1, and Spline2DInterpolate relies on second derivatives that
 * Spline2DSecondDerivatives has already written into y2a. LeastSquaresSolve calls HouseholderQR,
 * which overwrites a with R and fills q.
 */
using System;
using System.Text;

namespace QUADATIA.CoordLib
{
		/// <summary>
		/// 角度格式转换与数值计算
		/// </summary>
		
		public partial class Coord
		{
            private const double JZERO = (0.000000000001);
            private const double e1 = 2.71828182845904;

        /// <summary>
        /// Returns 0.0 for an empty string and for any text Double.Parse rejects, so a result of
        /// 0.0 does not show whether the input was "0" or bad. A null string is not equal to "", so
        /// it reaches Double.Parse, which throws, and the catch then returns 0.0.
        /// </summary>
        public static double MyDoubleParser(string str)
        {
            //======================================================================
            //函数名: 	double MyDoubleParser(string str)
            //作 用: 	将字符串转化成双精值
            //参 数:	string str：转换的字符串
            //返回值:   double 值
            //======================================================================
            double value;
            try
            {
                if (str == "")
                {
                    value = 0.0;
                }
                else
                {
                    value = Double.Parse(str);
                }
            }
            catch
            {
                value = 0.0;
            }
            return value;
        }

        /// <summary>
        /// Returns radians. The sign comes from a leading '-' and from a trailing S or W, each of
        /// which flips it. The text is then split or sliced according to DMStype, and degrees,
        /// minutes and seconds are combined as d + m/60 + s/3600 before being multiplied by π/180.
        /// </summary>
        public static double DMSParser(
                //======================================================================
            int DMStype, string strDMS
            )
        {
            //函数名: 	double DMSParser(int DMStype, string strDMS)
            //作 用: 	把strDMS转换成弧度值
			
            //参 数:	int DMStype	DMS格式		string strDMS			DMS地理单位
            //返回值:   double DMS对应的弧度
            //算法说明: 用字符串分割函数将字符串按分隔符分割，然后再计算
            //======================================================================
            //
            //	十进制度                     210.2493716        1
            //
            //	度:分:秒                     210:14:57.38       3
            //
            //	度:分                        210:14.957         4
            //
            //	度.分秒                      210.145738         5
            //
            //	度°分′秒″                    210°14′57.38″      7
            //
            //	原样输入弧度值               3.6662613          8

			
            double	value, value_feng, value_miao;	//度 分 秒
            string[] strDegree = new string[3];		//度分秒
			
            // The sign and direction handling runs before the try block. An empty strDMS therefore
            // throws ArgumentOutOfRangeException from Substring, and a null one throws
            // NullReferenceException, instead of returning 0.0.
            int zf = 1;	//正负值
			
            //判断是否有S N W E
            string strDx = strDMS.Substring(strDMS.Length-1);

            //判断是否有+ -
            if(strDMS.Substring(0,1) == "-")
            {
                zf = -zf;
            }
            // The two flips combine. "-30S" first becomes negative because of the minus sign, then
            // positive again because of the S, so it parses as +30°.
            if(strDx == "S" || strDx =="s" ||strDx == "W" ||strDx == "w")
            {
                zf = -zf;
            }
            // The direction letter is removed in either case, so the numeric parsing below never
            // sees it.
            if(strDx == "S" || strDx == "N" ||strDx == "W" || strDx == "E"||
                strDx == "s" || strDx == "n" ||strDx == "w" || strDx == "e")
            {
                strDMS = strDMS.Substring(0,strDMS.Length - 1);
            }
			
            // A leading sign is removed because it was already folded into zf; for Split formats
            // this keeps it off the degree field.
            if(strDMS.Substring(0,1) == "-" || strDMS.Substring(0,1) == "+")
            {
                strDMS = strDMS.Substring(1,strDMS.Length - 1);
            }
			
			
            //输入转换
            try
            {
                // Only the slots set in each case carry a real separator; the slots left unset
                // stay '\0', so Split also breaks on that character.
                char[] separator = new char[3];
                switch(DMStype)
                {

                // Example: "210.2493716" becomes 210.2493716 × π / 180 ≈ 3.66953 rad.
                case 1://十进制度
						
                    value = double.Parse(strDMS);
                    value =  zf * (double)value / 180 * Math.PI;
                    break;

                // Both the full-width and the ASCII colon are accepted. "210:14:57.38" gives 210 +
                // 14/60 + 57.38/3600 ≈ 210.2492722°. If a field is missing, the index error is
                // caught and the result is 0.0.
                case 3://度:分:秒
                    separator[0]='：';
                    separator[1]=':';
                    strDegree = strDMS.Split(separator);
                    value = double.Parse(strDegree[0]);
                    value_feng = double.Parse(strDegree[1]);
                    value_miao = double.Parse(strDegree[2]);
                    value = value + (double)value_feng/60 + (double)value_miao/3600;
                    value = zf * (double)value / 180 * Math.PI;
                    break;
						
                // Example: "210:14.957" gives 210 + 14.957/60 ≈ 210.2492833°.
                case 4: //度:分
						
                    separator[0]='：';
                    separator[1]=':';
                    strDegree = strDMS.Split(separator);
                    value = double.Parse(strDegree[0]);
                    value_feng = double.Parse(strDegree[1]);
                    value = value + (double)value_feng/60;
                    value = zf * (double)value / 180 * Math.PI;
                    break;
						
                // Digits after the point are read as MMSS plus a seconds fraction. For
                // "210.145738": degrees = 210; minutes = (int)21014.5738 − 21000 = 14; seconds =
                // (21014.5738 − 21014) × 100 ≈ 57.38. Binary rounding can leave the seconds
                // slightly off, for example 57.37999.
                case 5: //度.分秒
                    value = (int)double.Parse(strDMS);
                    value_feng = (int)(double.Parse(strDMS)*100) - value*100;
                    value_miao = double.Parse(strDMS)*100 - (int)(double.Parse(strDMS)*100);
                    value_miao = value_miao*100;
                    value = value + (double)value_feng/60 + (double)value_miao/3600;
                    value = zf * (double)value / 180 * Math.PI;
                    break;

                // The degree sign splits off the degrees. The minute field is then cut at an
                // apostrophe or a prime, and the seconds at a double quote or a double prime. For
                // "210°14′57.38″" this yields 210, 14 and 57.38.
                case 7://角度制度分秒		默认格式
                    separator[0]='°';
                    separator[1]='°';
                    strDegree = strDMS.Split(separator);
                    value = double.Parse(strDegree[0]);
                    separator[0]='\'';
                    separator[1]='′';
                    separator[2]='′';
                    strDegree = strDegree[1].Split(separator);
                    value_feng = double.Parse(strDegree[0]);
                    separator[0]='"';
                    separator[1]='″';
                    separator[2]='″';
                    strDegree = strDegree[1].Split(separator);
                    value_miao = double.Parse(strDegree[0]);
                    value = value + (double)value_feng/60 + (double)value_miao/3600;
                    value = zf * (double)value / 180 * Math.PI;
                    break;
						
                // Radian text gets only the sign from zf and no scaling.
                case 8: //弧度值
                    value = zf * (double)double.Parse(strDMS);
                    break; 
						
                // An unknown format code yields 0.0, the same value the catch below returns.
                default:
                    value = 0.0;
                    break;
                }
            }
            catch
            {
                // Any parse or index failure inside the switch also collapses to 0.0.
                value = 0.0;
            }
            return value;
        }

        /// <summary>
        /// When IsbuildExtention is true, the sign is expressed only by the letter: N or S for
        /// latitude, E or W for longitude. Otherwise a leading minus is used and no letter is
        /// written. Each case then formats the absolute value.
        /// </summary>
        public static string Radian2DMS(
			
            //======================================================================
            int DMStype, double Radian, bool IsbuildExtention, bool IsLat)
        {
            //函数名: 	string Radian2DMS(int DMStype, double Radian,bool IsbuildExtention,bool IsLat)
            //作 用: 	把弧度Radian转换成strDMS
            //参 数:	int DMStype	DMS格式		double Radian 弧度			bool IsbuildExtentionTRUE添加"SNEW"尾缀	IsLat	TRUE纬度FALSE经度
			
            //返回值:   string strDMS 弧度对应的DMS字符串
            //算法说明: 弧度值说明：在大地坐标中，地理坐标还要标明SNWE等方向，以区别度分秒是正负。在笛卡尔坐标中，弧度值可取正负
            //======================================================================
            string dx="";       //地理方向
            string z_f="";      //正负
            int value_degree, value_feng, value_miao,value_xiao;	//度分秒
            double temp_feng,temp_miao;
            StringBuilder strDMS = new StringBuilder();
            //首先检查是否要加方位字母
            if(IsbuildExtention == true)
            {
                // A value of exactly zero gets N or E, because only values below zero count as
                // south or west.
                if(IsLat == true) //纬度
                {
                    if(Radian<0) dx = "S"; else dx = "N";
                }
                else
                {
                    if(Radian <0) dx = "W"; else dx = "E";
                }
            }
            else
            {
                if(Radian <0) z_f = "-";
            }
			
            //检查结束
			
            switch(DMStype)
            {
            // Decimal degrees use the default double ToString, so the digit count and the decimal
            // separator follow the current culture.
            case 1://十进制度
                Radian = Math.Abs(Radian);
                temp_feng	= (double)(Radian*180/Math.PI);
                return z_f+temp_feng.ToString()+dx;
				

						
            // The angle is split into whole degrees, whole minutes and whole seconds by
            // truncation. Only the five-digit seconds fraction is rounded, by adding 0.5 before
            // truncating. Example: 1.5° gives "001:30:00.00000", because the degrees are padded to
            // three digits.
            case 3: //度:分:秒		格式形如102:57:12.34321
				
                if(Radian <0) Radian = -Radian;
                temp_miao =  Radian*180/Math.PI;
                value_degree = (int)temp_miao;
                value_feng	= (int)((temp_miao-value_degree)*60);
                value_miao  = (int)(((temp_miao-value_degree)*60 - value_feng)*60);
                value_xiao  = (int)((((temp_miao-value_degree)*60 - value_feng)*60 - value_miao)*Math.Pow(10,5)+0.5);
                // If rounding pushes the fraction to 100000, it becomes a whole second. Carries
                // then move on to minutes and degrees, so 59.999999″ prints as the next minute
                // with :00.00000 rather than :60.
                if(value_xiao > Math.Pow(10,5)-1)
                {
                    value_xiao = 0;
                    value_miao = value_miao + 1;
                    if(value_miao >= 60)
                    {
                        value_miao = value_miao - 60;
                        value_feng = value_feng + 1;
                    }
                    if(value_feng >= 60)
                    {
                        value_feng = value_feng - 60;
                        value_degree = value_degree + 1;
                    }
                }
                strDMS.Append(string.Format("{0}{1:d3}:{2:d2}:{3:d2}.{4:d5}{5}"
                    ,z_f,value_degree,value_feng,value_miao,value_xiao,dx
                    ));
				
				
                return strDMS.ToString();
						
            // Unlike cases 3, 5 and 7, the eight-digit minute fraction here is truncated, not
            // rounded, so no carry step is needed.
            case 4: //度:分		格式形如102:57.12343250
				
                if(Radian <0) Radian = -Radian;
                temp_miao = (double)(Radian*180/Math.PI);
                value_degree = (int)temp_miao;
                double temp = (temp_miao-value_degree)*60;
                value_feng	= (int)temp;
                value_miao	= (int)((temp-value_feng)*100000000);
                strDMS.Append(string.Format("{0}{1:d3}:{2:d2}.{3:d8}{4}"
                    ,z_f,value_degree,value_feng,value_miao,dx)
                    );
				
                return strDMS.ToString(); 
						
            // Output is the packed form that DMSParser case 5 reads back. Example: 30.5° prints as
            // "30.3000000000", which parses as 30 + 30/60 = 30.5°. Degrees of 100 or more simply
            // print with three digits.
            case 5: //度.分秒		格式形如102.5712432100
                if(Radian <0) Radian = -Radian;
                temp_miao = (double)(Radian*180/Math.PI);
                value_degree = (int)temp_miao;
                value_feng	= (int)((temp_miao-value_degree)*60);
                value_miao  = (int)(((temp_miao-value_degree)*60 - value_feng)*60);
                value_xiao  = (int)((((temp_miao-value_degree)*60 - value_feng)*60 - value_miao)*Math.Pow(10,6)+0.5);//四舍五入
                // Carry from a rounded six-digit fraction into seconds, minutes and degrees, as in
                // case 3.
                if(value_xiao >= Math.Pow(10,6)-1)
                {
                    value_xiao = 0;
                    value_miao = value_miao + 1;
                    if(value_miao >= 60)
                    {
                        value_miao = value_miao - 60;
                        value_feng = value_feng + 1;
                    }
                    if(value_feng >= 60)
                    {
                        value_feng = value_feng - 60;
                        value_degree = value_degree + 1;
                    }
                }
                strDMS.Append(string.Format("{0}{1:d2}.{2:d2}{3:d2}{4:d6}{5}"
                    ,z_f,value_degree,value_feng,value_miao,value_xiao,dx)
                    );
				
                return strDMS.ToString();
			
						
            // This format writes a six-digit seconds fraction and the same carry steps as case 5,
            // with degrees padded to three digits.
            case 7: //角度制度分秒		默认格式
				
                if(Radian <0) Radian = -Radian;
                temp_miao = (double)(Radian*180/Math.PI);
                value_degree = (int)temp_miao;
                value_feng	= (int)((temp_miao-value_degree)*60);
                value_miao  = (int)(((temp_miao-value_degree)*60 - value_feng)*60);
                value_xiao  = (int)((((temp_miao-value_degree)*60 - value_feng)*60 - value_miao)*Math.Pow(10,6)+0.5);
                if(value_xiao >= Math.Pow(10,6)-1)
                {
                    value_xiao = 0;
                    value_miao = value_miao + 1;
                    if(value_miao >= 60)
                    {
                        value_miao = value_miao - 60;
                        value_feng = value_feng + 1;
                    }
                    if(value_feng >= 60)
                    {
                        value_feng = value_feng - 60;
                        value_degree = value_degree + 1;
                    }
                }
                // Example: 1.5° with the letter on for latitude prints "001°30′00.000000″N".
                strDMS.Append(string.Format("{0}{1:d3}°{2:d2}′{3:d2}.{4:d6}″{5}"
                    ,z_f,value_degree,value_feng,value_miao,value_xiao,dx
                    ));
				
                return strDMS.ToString();
						
            // The raw radian value is returned with its own sign; neither the minus prefix nor the
            // direction letter prepared above is used here.
            case 8: //弧度值
                return Radian.ToString();
			
            // An unknown format code yields an empty string.
            default:
                return "";
            }
        }

        /// <summary>
        /// Delegates to DMSParser with the same format code, so the sign comes only from a minus
        /// sign or an S/W letter in the text itself.
        /// </summary>
        public static double GetRadian(
            //======================================================================
            //函数名: 	double GetRadian(int nMode, string str, bool bLat)
            //作 用: 	输入格式转换：把strDMS转换成弧度值
            //参 数:	int nMode	DMS格式		string str			DMS地理单位		bool bLat		TRUE纬度FALSE经度
            //返回值:   double 弧度值                       								//点坐标输入数据转换
            //算法说明:
            //	1、转换由DMSParser按格式分割字符串后计算
            //	2、弧度值说明：
            //	①在大地坐标中，地理坐标还要标明SNWE等方向，以区别度分秒是正负，在输入弧度值时根据方向自动加正负号。
            //	②在笛卡尔坐标中，弧度值可取正负
            //======================================================================
            int nMode, string str, bool bLat)
        {
            double hu = DMSParser(nMode, str);
            return hu;
        }

        /// <summary>
        /// Always passes true for the direction letter, so every format except 8 ends in N/S when
        /// bLat is true and in E/W when it is false, and carries no minus sign.
        /// </summary>
        public static string RadianStrOut(
            //======================================================================
            //函数名: 	string RadianStrOut(int nMode, double hu, bool bLat)
            //作 用: 	输出格式转换：把弧度值转换成strDMS
            //参 数:	int nMode	DMS格式		double hu			弧度值						bool bLat		TRUE纬度FALSE经度
            //返回值:   string strDMS 弧度对应的DMS字符串            									//点坐标输出数据转换
            //算法说明: 弧度值说明：在大地坐标中，地理坐标还要标明SNWE等方向，以区别度分秒是正负。在笛卡尔坐标中，弧度值可取正负
            //======================================================================
            int nMode, double hu, bool bLat)
        {
            string strOut = Radian2DMS(nMode, hu, true, bLat);
            return strOut;
        }


#region 内部实用子函数


#region 线性方程组求解

        //   用全选主元高斯-约当消去法求解n阶方程组 ax=b
        private static bool SolveLinearEquations(
            double[] a, //系数矩阵（n*n，按行存放）
            int n,      //矩阵维数
            double[] b, //自由项，返回方程的解
            int[] js)   //记录列交换的一维数组
        {
            // Gauss-Jordan elimination with full pivoting. The row-major n×n array a is
            // overwritten, b receives the solution, and js needs at least n slots to record the
            // column picked at each step. Returns false, leaving a and b partly reduced, if the
            // remaining submatrix has no usable pivot.
            double r;           //交换用临时变量
            int i, j, k;
            int row = 0;        //主元所在行
            for (k = 0; k < n; k++)
            {
                double max = 0.0;
                //在剩余子矩阵中选绝对值最大的元素
                for (i = k; i < n; i++)
                {
                    for (j = k; j < n; j++)
                    {
                        // The search covers rows and columns k..n−1. Full pivoting uses the
                        // largest element in that whole block, not only the largest in column k.
                        if (Math.Abs(a[i * n + j]) > max)
                        {
                            max = Math.Abs(a[i * n + j]);
                            js[k] = j;
                            row = i;
                        }
                    }
                }
                //主元为零，无法求解
                if (max + 1.0 == 1.0)
                {
                    return false;
                }

                //主元素所在列与第k列对调
                if (js[k] != k)
                {
                    for (i = 0; i < n; i++)
                    {
                        r = a[i * n + k];
                        a[i * n + k] = a[i * n + js[k]];
                        a[i * n + js[k]] = r;
                    }
                }

                //主元素所在行与第k行对调
                if (row != k)
                {
                    for (j = k; j < n; j++)
                    {
                        r = a[k * n + j];
                        a[k * n + j] = a[row * n + j];
                        a[row * n + j] = r;
                    }

                    r = b[k];
                    b[k] = b[row];
                    b[row] = r;
                }

                //第k行除以主元素
                for (j = k + 1; j < n; j++)
                {
                    a[k * n + j] = 1.0 * a[k * n + j] / a[k * n + k];
                }

                b[k] = b[k] * 1.0 / a[k * n + k];

                //其余各行进行消去计算
                for (i = 0; i < n; i++)
                {
                    if (i != k)
                    {
                        for (j = k + 1; j < n; j++)
                        {
                            a[i * n + j] = a[i * n + j] - a[i * n + k] * a[k * n + j];
                        }
                        b[i] = b[i] - a[i * n + k] * b[k];
                    }
                }
            }

            //按列交换记录恢复解的次序
            for (k = n - 1; k > -1; k--)
            {
                if (js[k] != k)
                {
                    r = b[k];
                    b[k] = b[js[k]];
                    b[js[k]] = r;
                }
            }

            return true;
        }

#endregion //线性方程组求解

#region 迭代、求根、插值与最小二乘


        /// <summary>
        /// Runs fixed-point steps b ← LatitudeFromIsometric(t, e, b) with Aitken acceleration,
        /// starting from the value passed in latitude. Returns maxIterations minus the iterations
        /// used, so 0 means the last allowed pass was reached, whether or not it converged.
        /// </summary>
        private static int IterateLatitude(
            //============================================================
            //已知等量纬度参数,用加速迭代反解纬度 B
            //					返  回  值：剩余迭代次数
            //============================================================
            ref double latitude, //迭代初值，返回反解后的纬度
            double tolerance,    //迭代误差限
            int maxIterations,   //最大迭代次数
            double t,            //等量纬度参数
            double e             //椭球第一偏心率
            )
        {
            int done = 0;  //收敛标志
            int count = 0;
            double b1, b2;
            double b0 = latitude;

            while (done == 0 && count != maxIterations)
            {
                count = count + 1;
                b1 = LatitudeFromIsometric(t, e, b0);
                b2 = LatitudeFromIsometric(t, e, b1);
                //精度满足则结束迭代
                if (Math.Abs(b1 - b2) < tolerance)
                {
                    b0 = b2;
                    done = 1;
                }
                else
                {
                    //加速迭代公式
                    b0 = b2 - (b2 - b1) * (b2 - b1) / (b2 - 2 * b1 + b0);
                }
            }

            latitude = b0;
            // The iteration count is turned into the number of iterations left over for the
            // caller.
            count = maxIterations - count;
            return count;
        }


        /// <summary>
        /// This is one step of the fixed-point map used by IterateLatitude: it subtracts twice the
        /// arctangent of t, scaled by ((1 − e·sinφ)/(1 + e·sinφ))^(e/2), from the leading constant.
        /// The result depends on the input latitude only through that factor.
        /// </summary>
        private static double LatitudeFromIsometric(
            //反解纬度的迭代函数
            double t,
            double e, double latitude)
        {
            double phi = 1.5707963267948966 - 2.0 * Math.Atan(t * Math.Pow((1 - e * Math.Sin(latitude)) / (1 + e * Math.Sin(latitude)), e / 2));
            return phi;
        }


        /// <summary>
        /// Returns tan(π/4 + φ/2) · ((1 − e·sinφ)/(1 + e·sinφ))^(e/2) − t, whose zero is the
        /// latitude matching t. With e = 0 and t = 1, the root is φ = 0.
        /// </summary>
        private static double IsometricFunction(
            //等量纬度函数与给定值之差
            double e, double t,
            double latitude)
        {
            double value;
            value = Math.Tan(System.Math.PI / 4.0 + latitude / 2) * Math.Pow((1 - e * Math.Sin(latitude)) / (1 + e * Math.Sin(latitude)), e / 2) - t;
            return value;
        }


        /// <summary>
        /// Walks from start in steps of step and reports a root where |f| &lt; eps at a grid point.
        /// Where f changes sign between grid points, it bisects the bracket. Returns the number of
        /// roots stored, at most maxRoots, so roots needs that many slots.
        /// </summary>
        private static int FindRoots(
            //逐步扫描加二分法求IsometricFunction在区间内的根
            double e, double t, double start,
            double end, double step, double eps,
            double[] roots, int maxRoots)
        {
            int count = 0;
            double x0 = start;
            double f0 = IsometricFunction(e, t, x0);
            double x1, f1, mid, fm;
            int found;

            // The half-step margin lets a root that lies just past end still be checked.
            while (x0 <= end + step / 2 && count != maxRoots)
            {
                // After a root is recorded, the scan resumes half a step past it, so the same root
                // is not found twice.
                if (Math.Abs(f0) < eps) {
                    count = count + 1;
                    roots[count - 1] = x0;
                    x0 = x0 + step / 2;
                    f0 = IsometricFunction(e, t, x0);
                }
                else {
                    x1 = x0 + step;
                    f1 = IsometricFunction(e, t, x1);
                    if (Math.Abs(f1) < eps) {
                        count = count + 1;
                        roots[count - 1] = x1;
                        x0 = x1 + step / 2;
                        f0 = IsometricFunction(e, t, x0);
                    }
                    else if (f0 * f1 > 0) {
                        f0 = f1; x0 = x1;
                    }
                    else {
                        // Bisection runs until the bracket is narrower than eps or a midpoint
                        // satisfies |f| < eps. The same eps serves as the tolerance for both x and
                        // f.
                        found = 0;
                        while (found == 0)
                        {
                            if (Math.Abs(x1 - x0) < eps)
                            {
                                count = count + 1;
                                roots[count - 1] = (x1 + x0) / 2;
                                x0 = x1 + step / 2;
                                f0 = IsometricFunction(e, t, x0);
                                found = 1;
                            }
                            else  // 二分法
                            {
                                mid = (x1 + x0) / 2;
                                fm = IsometricFunction(e, t, mid);
                                if (Math.Abs(fm) < eps) // 解的条件
                                {
                                    // Storing at roots[count] before incrementing fills the same
                                    // slot that the other branches fill with roots[count − 1]
                                    // after incrementing.
                                    roots[count] = mid; count = count + 1;
                                    found = 1;
                                    x0 = mid + step / 2;  f0 = IsometricFunction(e, t, x0);
                                }
                                else if (f0 * fm < 0)
                                {
                                    x1 = mid; f1 = fm;
                                }
                                else {
                                    x0 = mid; f0 = fm;
                                }
                            }
                        }
                    }
                }
            }

            return count;
        }


        /// <summary>
        /// Newton forward-difference quadratic through nodes at relative positions 0, 1 and 2, with
        /// x measured in node spacings from y0. Example: y0 = 0, y1 = 1, y2 = 4 and x = 1.5 give 0
        /// + 1.5 + 0.5·1.5·0.5·2 = 2.25.
        /// </summary>
        private static float QuadraticInterpolate(
            //三点二次插值
            //============================
            double x,  //待插入点的相对位置
            float y0,  //三个节点的值
			            float y1,float y2)
        {
            double d1, d2, d12;
            //一阶、二阶差分
            d1 = y1 - y0;
            d2 = y2 - y1;
            d12 = d2 - d1;
            //求出待插点的值
            float value;
            value = (float)(y0 + x * d1 + 0.5 * x * (x - 1) * d12);
            return value;
        }


        /// <summary>
        /// Computes cubic-spline second derivatives at nodes 1..n. Index 0 is ignored, so x, y and
        /// y2 need n + 1 slots, and x must be strictly increasing. This is a tridiagonal solve: a
        /// forward sweep stores factors in y2 and u, and a back substitution then overwrites y2.
        /// </summary>
        private static void SplineSecondDerivatives(
            //三次样条：求各节点二阶导数
            //====================================================
            float[] x, float[] y, int n, double yp1, double ypn, float[] y2)
        {
            int i;
            float sig, p, qn, un;
            float[] u = new float[n];
            //首节点：大于9.9E29取自然边界条件
            if (yp1 > 9.9E29)
            {
                y2[1] = u[1] = 0.0f;
            }
            else
            {
                //给定一阶导数
                y2[1] = -0.5f;
                u[1] = (float)(3.0 / (x[2] - x[1]) * ((y[2] - y[1]) / (x[2] - x[1]) - yp1));

            }

            // The forward sweep for interior nodes 2..n−1. sig is the share of the span
            // x[i−1]..x[i+1] that lies to the left of node i.
            for (i = 2; i <= n - 1; i++)
            {
                sig = (x[i] - x[i - 1]) / (x[i + 1] - x[i - 1]);
                p = (float)(sig * y2[i - 1] + 2.0);
                y2[i] = (float)((sig - 1.0) / p);

                u[i] = (y[i + 1] - y[i]) / (x[i + 1] - x[i]) -
						(y[i] - y[i - 1]) / (x[i] - x[i - 1]);

                u[i] = (float)((6.0 * u[i] / (x[i + 1] - x[i - 1]) - sig * u[i - 1]) / p);

            }

            //尾节点：大于9.9E29取自然边界条件
            if (ypn > 9.9E29)
            {
                qn = un = 0.0f;
            }
            else
            {
                qn = 0.5f;
                un = (float)(3.0 / (x[n] - x[n - 1]) * (ypn - (y[n] - y[n - 1]) / (x[n] - x[n - 1])));
            }
            // Solves the last equation directly, which seeds the back substitution.
            y2[n] = (float)((un - qn * u[n - 1]) / (qn * y2[n - 1] + 1.0));

            // The back substitution runs from n−1 down to 1, combining each factor with the next
            // node's second derivative.
            for (i = n - 1; i >= 1; i--)
            {
                y2[i] = y2[i] * y2[i + 1] + u[i];

            }
        }


        /// <summary>
        /// Evaluates the spline at x, using the second derivatives from SplineSecondDerivatives and
        /// 1-based nodes xa[1..n]. Bisection finds the interval [xa[klo], xa[khi]]. An x outside
        /// the node range falls into the first or last interval and is extrapolated from that
        /// cubic.
        /// </summary>
        private static void SplineInterpolate(
            //三次样条插值
            //=================================
            float[] xa, float[] ya, float[] y2a,
            int n, float x, ref float y)
        {
            int klo, khi;
            klo = 1;
            khi = n;
            //二分查找插值区间
            while (khi - klo > 1)
            {
                int k = (khi + klo) / 2;
                if (xa[k] > x)
                {
                    khi = k;
                }
                else
                {
                    klo = k;
                }
            }

            float h, a, b;
            h = (xa[khi] - xa[klo]);

            // a and b are the weights for the two ends of the interval, and they sum to 1. At x =
            // xa[klo], a = 1 and b = 0, so the cubic terms vanish and y = ya[klo].
            a = (xa[khi] - x) / h;
            b = (x - xa[klo]) / h;
            y = (float)(a * ya[klo] + b * ya[khi] +
					(((a * a * a) - a) * y2a[klo] +
					((b * b * b) - b) * y2a[khi]) * (h * h) / 6);
        }


        /// <summary>
        /// For each row j from 1 to m, fits a natural spline along the second coordinate x2a and
        /// stores its second derivatives in y2a[j, ·]. ya and y2a need at least (m + 1) × (n + 1)
        /// elements. Each row is copied into 1-D buffers because the 1-D routine takes plain
        /// arrays.
        /// </summary>
        private static void Spline2DSecondDerivatives(
            //二维三次样条：逐行求二阶导数
            //================================
            float[] x1a, float[] x2a, float[,] ya, int m, int n,
            float[,] y2a)
        {
            int j, k;
            float[] yRow = new float[n + 1];
            float[] y2Row = new float[n + 1];
            for (j = 1; j <= m; j++)
            {
                for (k = 0; k < n + 1; k++)
                {
                    yRow[k] = ya[j, k];
                    y2Row[k] = y2a[j, k];
                }
                // 1E30 is above the 9.9E29 threshold, so both ends of every row use natural
                // boundary conditions.
                SplineSecondDerivatives(x2a, yRow, n, 1E30, 1E30, y2Row);

                for (k = 0; k < n + 1; k++)
                {
                    y2a[j, k] = y2Row[k];
                }
            }
        }


        /// <summary>
        /// Needs y2a as filled by Spline2DSecondDerivatives. Each row is interpolated at x2, a
        /// natural spline is built through those m results along x1a, and that spline is evaluated
        /// at x1. The second fit is rebuilt on every call, so the cost grows with m·n per point.
        /// </summary>
        private static void Spline2DInterpolate(
            //二维三次样条插值
            //====================================
            float[] x1a, float[] x2a, float[,] ya, float[,] y2a,
            int m, int n, float x1, float x2, ref float y)
        {
            int j, k;
            //各行插值结果的二阶导数
            float[] y2tmp = new float[m + 1];
            //各行插值结果
            float[] yytmp = new float[m + 1];
            //行数组元素值：节点值
            float[] yRow = new float[n + 1];
            //行数组元素值：二阶导数值
            float[] y2Row = new float[n + 1];
            for (j = 1; j <= m; j++)
            {
                for (k = 0; k < n + 1; k++)
                {
                    yRow[k] = ya[j, k];
                    y2Row[k] = y2a[j, k];
                }
                // Each row result is written straight into yytmp[j] through ref; index 0 of yytmp
                // is left at 0 and never read.
                SplineInterpolate(x2a, yRow, y2Row, n, x2, ref yytmp[j]);

                // The row buffers are copied back unchanged, so ya and y2a keep the same values
                // after the call.
                for (k = 0; k < n + 1; k++)
                {
                    ya[j, k] = yRow[k];
                    y2a[j, k] = y2Row[k];
                }
            }
            // The column spline also uses natural boundaries at both ends.
            SplineSecondDerivatives(x1a, yytmp, m, 1E30, 1E30, y2tmp);
            SplineInterpolate(x1a, yytmp, y2tmp, m, x1, ref y);
        }


        /// <summary>
        /// Solves min‖Ax − b‖ for the row-major m×n matrix a, with m ≥ n. q must hold m×m values.
        /// Returns 0 if the QR step fails. Otherwise the solution is in b[0..n−1], and a and q hold
        /// R and Q.
        /// </summary>
        private static int LeastSquaresSolve(
            //用豪斯荷尔德变换求线性最小二乘解
            //===========================
            double[] a, int m, int n, double[] b,
            double[] q)
        {
            int i, j;
            double sum;
            double[] c = new double[n];
            // After HouseholderQR, a holds R in its upper triangle and q holds Q.
            i = HouseholderQR(a, m, n, q);
            int result;
            if (i == 0)
                result = 0;
            else {

                // c = Qᵀb: column i of Q is read from q[j*m + i].
                for (i = 0; i <= n - 1; i++) {
                    sum = 0;
                    for (j = 0; j <= m - 1; j++)
                        sum = sum + q[j * m + i] * b[j];
                    c[i] = sum;
                }
                // The last diagonal entry of R sits at a[(n−1)·n + n−1], which is a[n·n − 1].
                // Example: with m = n = 1, a = [2] and b = [6], no reflection runs, Q = I, and
                // b[0] = 3.
                b[n - 1] = c[n - 1] / a[n * n - 1];
                for (i = n - 2; i >= 0; i--) {
                    sum = 0;
                    for (j = i + 1; j <= n - 1; j++)
                        sum = sum + a[i * n + j] * b[j];
                    b[i] = (c[i] - sum) / a[i * n + i];
                }
                result = 1;
            }
            return result;
        }


        /// <summary>
        /// Householder QR of the row-major m×n matrix a. Returns 0 when m &lt; n or when a column's
        /// remaining part is negligible, in which case a and q are partly transformed. On success
        /// it returns 1, leaves R in a and Q in q, with A = Q·R.
        /// </summary>
        private static int HouseholderQR(
            //豪斯荷尔德变换QR分解
            //====================================
            double[] a, int m, int n, double[] q)
        {
            int i, j, k, l, nn, ll, idx;
            double alpha, sum, d;
            if (m < n)
                return 0;

            // q starts as the m×m identity and collects every reflection applied to a.
            for (i = 0; i <= m - 1; i++)
                for (j = 0; j <= m - 1; j++) {
                    idx = i * m + j;
                    q[idx] = 0.0;
                    if (i == j) q[idx] = 1.0;
                }

            nn = n;
            // A square matrix needs only m − 1 reflections, because the last column has nothing
            // below its diagonal.
            if (m == n) nn = m - 1;
            for (k = 0; k <= nn - 1; k++) {
                //单位化要变换的向量而保证精度
                alpha = 0.0;
                // The column is divided by its largest absolute entry before squaring, so the sum
                // of squares cannot overflow or underflow. Multiplying back by alpha below
                // restores the true norm.
                ll = k * n + k;
                for (i = k; i <= m - 1; i++) {
                    d = Math.Abs(a[i * n + k]);
                    if (d > alpha) alpha = d;
                }
                sum = 0.0;
                for (i = k; i <= m - 1; i++) {
                    d = a[i * n + k] / alpha;
                    sum = sum + d * d;
                }

                // The sign of the norm is chosen opposite to the diagonal entry, so a[ll] − sum
                // adds magnitudes instead of cancelling.
                if (a[ll] > 0.0) alpha = -alpha;
                //计算豪斯荷尔德变换的标量
                sum = alpha * Math.Sqrt(sum);
                // A zero column norm means no reflection can be built, and the matrix is treated
                // as rank-deficient.
                if (Math.Abs(sum) + 1.0 == 1.0)
                    return 0;

                // alpha is the length of x − s·e_k, because ‖x − s·e_k‖² = 2s(s − x_k). Dividing
                // by it stores a unit Householder vector u in column k of a.
                alpha = Math.Sqrt(2 * sum * (sum - a[ll]));
                if (alpha + 1.0 != 1.0) {
                    a[ll] = (a[ll] - sum) / alpha;

                    for (i = k + 1; i <= m - 1; i++) {
                        idx = i * n + k;
                        a[idx] = a[idx] / alpha;
                    }

                    // Applies I − 2uuᵀ to the rows of q from k onward. q therefore accumulates Qᵀ,
                    // and it is transposed at the end.
                    for (j = 0; j <= m - 1; j++) {
                        d = 0.0;
                        for (l = k; l <= m - 1; l++)
                            d = d + a[l * n + k] * q[l * m + j];

                        for (i = k; i <= m - 1; i++) {
                            idx = i * m + j;
                            q[idx] = q[idx] - 2.0 * d * a[i * n + k];
                        }
                    }

                    // The same reflection is applied to the remaining columns of a; column k
                    // itself is set directly afterwards.
                    for (j = k + 1; j <= n - 1; j++) {
                        d = 0.0;
                        for (l = k; l <= m - 1; l++)
                            d = d + a[l * n + k] * a[l * n + j];

                        for (i = k; i <= m - 1; i++) {
                            idx = i * n + j;
                            a[idx] = a[idx] - 2.0 * d * a[i * n + k];
                        }
                    }

                    // After reflection, column k becomes (…, s, 0, …, 0), so its values are
                    // written directly, which also overwrites the stored vector u.
                    a[ll] = sum;
                    for (i = k + 1; i <= m - 1; i++)
                        a[i * n + k] = 0.0;
                }
            }

            //Q矩阵转置
            for (i = 0; i <= m - 2; i++)
                for (j = i + 1; j <= m - 1; j++) {
                    // Swapping q[i, j] with q[j, i] turns the accumulated Qᵀ into Q, which is the
                    // form LeastSquaresSolve reads.
                    idx = i * m + j;
                    ll = j * m + i;
                    d = q[idx];
                    q[idx] = q[ll];
                    q[ll] = d;
                }

            return 1;
        }

        #endregion //迭代、求根、插值与最小二乘


#endregion //内部实用子函数

    }
}
