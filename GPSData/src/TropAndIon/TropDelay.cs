/*
 * Computes a tropospheric slant delay from station height, latitude and elevation, reading
 * pressure, temperature and humidity from static fields shared by every caller.
 * SetAtmosphereParameter replaces those values for all later calls. GetTropDelay dispatches on
 * TropType to a Hopfield routine or to a routine labelled UNB3 that is built from the m_F mapping
 * terms.
 */
using System;
using Position;
using CMathAligorithm;

namespace TropAndIon
{
    /// <summary>
    /// 对流层延迟改正计算类
    /// </summary>
    public class TropDelay
    {
        //成员变量-大气参数(气压、温度、湿度)
        static private double m_dPS = 1013.25;	 //气压mbar 	
        static private double m_dTS = 25;
        static private double m_dHS = 50;		         //湿度

        /// <summary>
        /// 设置大气三参数
        /// </summary>
        /// <param name="t">温度(摄氏度)</param>
        /// <param name="p">压力(mbar)</param>
        /// <param name="h">湿度(%)</param>
        static public void SetAtmosphereParameter(double t, double p, double h)
        {
            // The values are stored process-wide and stay in force until the next call; the
            // defaults are 1013.25 mbar, 25 °C and 50 %.
            m_dTS = t;
            m_dPS = p;
            m_dHS = h;
        }

        static public double GetTropDelay(TropType troptype, SpatialPosition StationPos, double Ele)
        {
            // Hopfield uses only the height; UNB3 also passes the latitude B; any other TropType
            // yields 0 m.
            switch (troptype)
            {
                case TropType.Hopfield:
                    return GetHopfieldTropDelay(StationPos.Height, Ele);
                case TropType.UNB3:
                    return GetSaatamoinenTropDelay(StationPos.B, StationPos.Height, Ele);
                default:
                    return 0;
            }
        }

        /// <summary>
        /// The dry and wet terms fall to zero at hd = 40136 + 148.72 (T - 273.16) m and 11000 m respectively.
        /// </summary>
        static private double GetHopfieldTropDelay(double Height, double Ele)
        {
            //PS: 压力   Mbar
            //HS: 相对湿度%
            //TS: 温度   度
            //Height: 高程

            double Td = 155.2e-7 * m_dPS / (m_dTS + 273.15) * (40136 + 148.72 * (m_dTS + 273.15 - 273.16) - Height);
            double Ed = _D2R(Ele);
            // Elevation in degrees is converted to radians, and 2.5° (dry) or 1.5° (wet) is added
            // in quadrature before the sine, so Ele = 0 still gives a finite delay with a dry
            // divisor of sin 2.5° ≈ 0.0436.
            double DSinEd = Math.Sqrt(Ed * Ed + 6.25 * _D2R(1.0f) * _D2R(1.0f));
            double Tw = 155.2E-7 * 4810 * m_dHS / 100 * Math.Exp(-37.2465 + 0.213166 * (m_dTS + 273.15) - 0.000256908 * (m_dTS + 273.15) * (m_dTS + 273.15)) * (11000 - Height) / ((m_dTS + 273.15) * (m_dTS + 273.15));
            double DSinEw = Math.Sqrt(Ed * Ed + 2.25 * _D2R(1.0f) * _D2R(1.0f));
            return ((Td / (Math.Sin(DSinEd))) + (Tw / (Math.Sin(DSinEw))));
        }

        static private double GetSaatamoinenTropDelay(double B, double Height, double Ele)
        {
            //对流层延迟(m)
            double dtrop;

            double es, W, gZD, gZW;
            double B2 = _R2D(_D2R(2.0) * _D2R(B));

            es = m_dHS / 100 * Math.Exp(-37.2465 + 0.213166 * (m_dTS + 273.15) - 0.000256908 * (m_dTS + 273.15) * (m_dTS + 273.15));
            W = 0.002277 * m_dPS + (1255 / (m_dTS + 273.15) + 0.05) * es;
            gZD = 0.002277 * m_dPS * (1 + 0.0026 * Math.Cos(B2) - 0.00028 * 0.001 * Height);
            gZW = 0.002277 * (1255 / (m_dTS + 273.15) + 0.05) * es;
            // The dry and wet zenith components are each scaled by their m_F term and then summed.
            dtrop = gZD * m_F(Height, Ele, m_dTS, 'd') + gZW * m_F(Height, Ele, m_dTS, 'w');
            return dtrop;
        }

        /// <summary>
        /// π is written as 3.1415926 in both conversions.
        /// </summary>
        static private double _D2R(double dvalue) { return (dvalue / 180.0 * 3.1415926); }
        static private double _R2D(double dvalue) { return (dvalue / 3.1415926 * 180.0); }
        static private double MF_Hd(double eev)
        {
            // Returns 1.001 / (0.002001 + e²)^1.5, about 11184 at e = 0; MF_Hw returns 1.001 /
            // (0.002001 + e²), about 500.25 at e = 0.
            return ((1.001 / (0.002001 + eev * eev)) * Math.Sqrt(1.0 / (0.002001 + eev * eev)));
        }

        static private double MF_Hw(double eev)
        {
            return (1.001 / Math.Sqrt(0.002001 + eev * eev) / Math.Sqrt(0.002001 + eev * eev));
        }

        static private double m_F(double h, double Ele, double t, char Id)
        {
            // 'd' or 'D' selects the dry term and 'w' or 'W' the wet term; any other character
            // returns 0.
            if (Id == 'd' || Id == 'D')
            {
                double H, W;
                double dF1_Z;
                H = (6.613 - 0.00454 * Math.Abs(h)) * 10.0;
                dF1_Z = H / 1.001;
                W = Math.Sqrt(1.0 / (0.002001 + Ele * Ele)) - Math.Sqrt(1.0 / (0.002001 + (H * H / (6356.7523 * 6356.7523)) * (H * H / (6356.7523 * 6356.7523))));
                if (197.228 - W * (274.6 / (273.15 + t)) > dF1_Z)
                    return MF_Hd(Ele) * (197.228 - W * (274.6 / (273.15 + t))) * 0.9994082 / 1013.25;
                else
                    return 0.0;
            }
            else if (Id == 'w' || Id == 'W')
            {
                return MF_Hw(Ele) * (0.037 / (1.022 + (Ele * 10.0) * (Ele * 10.0))) * 0.9999;
            }
            else
                return 0.0;
        }
    }
}
