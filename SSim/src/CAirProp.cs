using System;

namespace SSim
{
    /// <summary>
    /// Moist air properties.
    /// </summary>
    public static class CAirProp
    {
        /// <summary>
        /// Moist air from dry bulb db and wet bulb wb in °C at pressure p in Pa: h is the enthalpy
        /// in kJ/kg of dry air, rh the relative humidity in percent. db and wb stay as given.
        /// </summary>
        public static void humid(ref double db, ref double wb, double p, ref double h, ref double rh)
        {
            double pwsWet = SaturationPressure(wb);
            double wsWet = 0.621945 * pwsWet / (p - pwsWet);

            // Psychrometric wet-bulb equation: the humidity ratio in kg per kg of dry air.
            double w = ((2501 - 2.326 * wb) * wsWet - 1.006 * (db - wb)) / (2501 + 1.86 * db - 4.186 * wb);
            double pw = w * p / (0.621945 + w);

            h = 1.006 * db + w * (2501 + 1.86 * db);
            rh = 100 * pw / SaturationPressure(db);
        }

        /// <summary>
        /// Saturation vapour pressure over water in Pa at t in °C (the Magnus form).
        /// </summary>
        private static double SaturationPressure(double t)
        {
            return 610.94 * Math.Exp(17.625 * t / (t + 243.04));
        }
    }
}
