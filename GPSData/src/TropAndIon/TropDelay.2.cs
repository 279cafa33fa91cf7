/*
 * Computes tropospheric path delay in metres from a station position and a satellite elevation,
 * using surface weather values held in static fields. SetAtmosphereParameter sets these values,
 * and every later call shares them. GetTropDelay converts the station to geodetic coordinates and
 * returns 0 for heights beyond ±10 km. Otherwise it hands off to a Hopfield or a
 * Saastamoinen-style model. Both models first scale pressure, temperature and humidity from the
 * surface to the station height.
 */
using System;
using Position;

namespace TropAndIon
{
    public class TropDelay
    {
        /// <summary>
        /// Defaults of 1013.25 hPa, 25 °C and 50 % apply until SetAtmosphereParameter is called,
        /// and they persist across all calls.
        /// </summary>
        private static double m_dPS = 1013.25; 
        private static double m_dTS = 25; 
        private static double m_dHS = 50; 
        
        /// <summary>
        /// 设置气象参数
        /// </summary>
        /// <param name="t">气温(-50~100℃)</param>
        /// <param name="p">气压(500~2000hPa)</param>
        /// <param name="h">相对湿度(0~100)</param>
        public static void SetAtmosphereParameter(double t, double p, double h)
        { 
            double DEFAULT_TEMPERATURE = 25; //气温,-50~100,unit=Celsius
            double DEFAULT_PRESSURE = 1013.25; //气压pressure,500~2000hPa
            double DEFAULT_HIMIDITY = 50.0; //相对湿度by percentage 

            // Bounds are exclusive and each value is checked on its own. For example, (30, 300,
            // 60) stores 30, 1013.25 and 60; a humidity of exactly 0 falls back to 50.
            if (t > -50 && t < 100) m_dTS = t; else m_dTS = DEFAULT_TEMPERATURE;
            if (p > 500 && p < 2000) m_dPS = p; else m_dPS = DEFAULT_PRESSURE;
            if (h > 0 && h < 100) m_dHS = h; else m_dHS = DEFAULT_HIMIDITY;
        }

        /// <summary>
        /// 计算对流层延迟改正数
        /// zf = zfd+zfw
        /// </summary>
        /// <param name="troptype">对流层模型</param>
        /// <param name="StationPos">测站点位置</param>
        /// <param name="Ele">卫星高度角(rad)</param>
        /// <returns>对流层延迟改正数(m)</returns>
        public static double GetTropDelay(TropType troptype, SpatialPosition StationPos, double Ele)
        { 
            GeoPosition stationGeoPos = StationPos.ConvertToGeoPosition();
            double Height = stationGeoPos.h;
            // Stations more than 10 km above or below the reference height get no correction.
            if (Math.Abs(Height) > 10000) 
            { 
                return 0; 
            }
            double B = stationGeoPos.b; 
            double dflZtd = 0; 
 
            // Any TropType other than the two handled leaves the delay at 0.
            switch (troptype) 
            { 
            case TropType.Hopfield: 
                dflZtd = GetHopfieldTropDelay(Height, Ele); 
                break; 
            case TropType.Saatamoinen: 
                dflZtd = GetSaatamoinenTropDelay(B, Height, Ele); 
                break; 
            } 
            return dflZtd; 
        } 
 
        private static double GetHopfieldTropDelay(double Height, double Ele) 
        {
            double zd = 0;
            // Satellites below the horizon get zero delay.
            if (Ele < 0) return 0;

            double H = Height;//高度,m
            // Pressure falls by a power law with height, and temperature falls by 6.5 per km. For
            // example, at H = 1000 m with defaults, T = 25 - 6.5 = 18.5.
            double P = m_dPS * Math.Pow((1 - 0.0000226 * H), 5.225);//气压,mbar
            double T = m_dTS - H * 0.0065; //摄氏温度，*C
            double HU = m_dHS * Math.Exp(-0.0006396 * H);//相对湿度百分比by percentage

            double HT = T + 273.15;//Tabsolute=Tcelsius + 273.15,*K
            double E = HU / 100 * Math.Exp(-37.2465 + 0.213166 * HT - 0.000256908 * HT * HT);//ePa,水汽压

            double CK1 = 7.76E-5 * P / HT;//大气折射指数
            double CK2 = 0.373 * E / HT / HT;//大气折射指数

            // Two layer tops in km: the dry one depends on temperature and the wet one is fixed at
            // 11. At HT = 298.15 the dry top is 40.136 + 0.14872·24.99 ≈ 43.85.
            double[] ZH = new double[] { 40.136 + 0.14872 * (HT - 273.16), 11 };//km

            double[] CK = new double[2];
            CK[0] = CK1;
            CK[1] = CK2;

            double[] Coef = new double[9];
            double Ae, S, A1, AA, BB;
            Ae = 6378 + H / 1000;// 6378Km
            zd = 0;
            double SinEle = Math.Sin(Ele);//卫星高度角
            double CosEle = Math.Cos(Ele);//卫星余高度角
            for (int i = 0; i < 2; i++)
            {
                // A1 is the slant distance along the ray from the station to the top of the layer,
                // on a sphere of radius 6378 km plus the station height.
                A1 = Math.Sqrt((Ae + ZH[i]) * (Ae + ZH[i]) - Ae * CosEle * (Ae * CosEle)) - Ae * SinEle;
                S = -SinEle / ZH[i];
                BB = -CosEle * CosEle / 2 / ZH[i] / Ae;
                Coef[0] = 1;
                Coef[1] = 4 * S;
                Coef[2] = 6 * S * S + 4 * BB;
                Coef[3] = 4 * S * (S * S + 3 * BB);
                Coef[4] = S * S * S * S + 12 * S * S * BB + 6 * BB * BB;
                Coef[5] = 4 * S * BB * (S * S + 3 * BB);
                Coef[6] = BB * BB * (6 * S * S + 4 * BB);
                Coef[7] = 4 * S * BB * BB * BB;
                Coef[8] = BB * BB * BB * BB;
                AA = 0;
                double T1 = 1;
                // Sums Coef[j]/(j+1)·A1^(j+1) for j = 0 to 8, integrating the polynomial
                // refractivity profile along the ray.
                for (int j = 0; j < 9; j++) 
                { 
                    T1 = T1 * A1; 
                    AA += Coef[j] / (j + 1) * T1; 
                } 
                // Converts km to m and scales by the layer's refractivity term; the dry and wet
                // layers are added together.
                zd += 1000 * AA * CK[i];
            }
            return zd;
        }

        private static double GetSaatamoinenTropDelay(double B, double Height,
            double Ele)
        {
            double zd = 0;
            // Negative elevation returns 0.
            if (Ele < 0) return 0;

            double H = Height;//高度,m
            double P = m_dPS * Math.Pow((1 - 0.0000226 * H), 5.225); //气压,mbar
            double T = m_dTS - H * 0.0065;//摄氏温度，℃
            double HU = m_dHS * Math.Exp(-0.0006396 * H);//相对湿度百分比by percentage
            double HT = T + 273.15;//Tabsolute=Tcelsius + 273.15,*K
            double E = HU / 100 * Math.Exp(-37.2465 + 0.213166 * HT - 0.000256908 * HT * HT);//ePa,水汽压

            double hkm = Height / 1000;
            // Water vapour pressure from relative humidity and temperature in °C; this value, not
            // E, feeds the wet delay.
            double Ew = HU / 100 * 6.11 * Math.Pow(10, 7.5 * T / (T + 273.3));

            // Gravity factor from latitude B (in radians, through cos 2B) and height in km.
            double TempterH = 1.0 - 0.00266 * Math.Cos(2 * B) - 0.00028 * hkm;//f

            double quadatia = 0.002277 * P / TempterH;
            double zwd = 0.002277 * (1255.0 / HT + 0.05) * Ew / TempterH;

            // Separate dry and wet mapping functions. At zenith, tan(Ele) is very large, so both
            // reduce to about 1/sin(Ele) = 1. The added terms keep them finite at low elevations.
            double fM1 = 1.0 / (Math.Sin(Ele) + 0.00143 / (Math.Tan(Ele) + 0.0455));
            double fM2 = 1.0 / (Math.Sin(Ele) + 0.00035 / (Math.Tan(Ele) + 0.017));

            // The total is the dry zenith delay times its mapping plus the wet zenith delay times
            // its mapping.
            zd = quadatia * fM1 + zwd * fM2;

            return zd;
        }
    }
}
