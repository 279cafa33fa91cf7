using System;
using System.Text.RegularExpressions;

namespace Graphic
{
    /// <summary>
    /// 长度显示单位。Lengths are kept in metric units; they are shown in the user's units.
    /// Index 0 is the normal unit (m), 1 the small unit (mm) and 2 the large unit (km).
    /// UnitRatio holds metres per display unit, e.g. 0.3048 for the international foot.
    /// UnitType records the choice in the settings: 0 metre, 1 international foot,
    /// 2 US survey foot, 3 user-defined.
    /// </summary>
    public static class Unit
    {
        public static int UnitType = 0;
        public static double[] UnitRatio = { 1.0, 0.001, 1000.0 };
        public static string[] Unitlable = { "m", "mm", "km" };
        /// <summary>
        /// The labels before the last change of units, which Replacelabel looks for.
        /// </summary>
        public static string[] PreUnitlable = { "m", "mm", "km" };

        private static int Index(string unit)
        {
            if (unit == "mm")
                return 1;
            if (unit == "km")
                return 2;
            return 0;
        }

        /// <summary>
        /// A length in metres shown in the display unit of its kind ("m", "mm" or "km"):
        /// Convert("mm", 0.002) is 2; with feet, Convert("m", 0.3048) is 1 and Convert("mm", 0.0254) is 1 (inch).
        /// </summary>
        public static double Convert(string unit, double value)
        {
            int i = Index(unit);
            return value / UnitRatio[i];
        }

        /// <summary>
        /// The inverse of Convert: a value in the display unit back into metres.
        /// </summary>
        public static double Con2Meter(string unit, double value)
        {
            int i = Index(unit);
            return value * UnitRatio[i];
        }

        /// <summary>
        /// The metric unit in a label ("m", "(mm)", "[m]:" ...) replaced by the display label:
        /// with feet, "(m):" gives "(ft):".
        /// </summary>
        public static string GetLabel(string label)
        {
            return Regex.Replace(label, @"\b(km|mm|m)\b", m => Unitlable[Index(m.Value)]);
        }

        /// <summary>
        /// Rewrites the units in brackets of a caption, "(ft)" or "[ft]", from the previous labels
        /// to the current ones, so that "N(m)" becomes "N(ft)" after a change to feet.
        /// </summary>
        public static string Replacelabel(string text)
        {
            return Regex.Replace(text, @"([\(\[])([^\(\)\[\]]+)([\)\]])", m =>
            {
                for (int i = 0; i < 3; i++)
                {
                    if (m.Groups[2].Value == PreUnitlable[i])
                        return m.Groups[1].Value + Unitlable[i] + m.Groups[3].Value;
                }
                return m.Value;
            });
        }
    }
}
