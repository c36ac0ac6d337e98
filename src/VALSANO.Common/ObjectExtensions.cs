using System;
using System.Globalization;

namespace VALSANO.Common
{
    /// <summary>
    /// Conversions of values from settings, data rows and grid cells that never throw: null,
    /// DBNull and unreadable values give the default.
    /// </summary>
    public static class ObjectExtensions
    {
        public static bool SafeBool(this object O)
        {
            return O is bool b ? b : O is string s ? Strings.ParseBool(s) : O.SafeDouble() != 0;
        }

        /// <summary>Fractions are cut off, e.g. "2.5" gives 2.</summary>
        public static int SafeInt(this object O, int Default = 0)
        {
            double d = O.SafeDouble(double.NaN);
            return d >= int.MinValue && d <= int.MaxValue ? (int)d : Default;
        }

        /// <summary>Text is read with a "." decimal point first (see Strings.SQLDouble), then in the current culture.</summary>
        public static double SafeDouble(this object O, double Default = 0)
        {
            if (O is string s)
                return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double d)
                    || double.TryParse(s, NumberStyles.Float, CultureInfo.CurrentCulture, out d) ? d : Default;
            try
            {
                return O is IConvertible && !(O is DBNull) ? Convert.ToDouble(O, CultureInfo.InvariantCulture) : Default;
            }
            catch (Exception)
            {
                return Default;
            }
        }

        public static string SafeString(this object O)
        {
            return O == null ? "" : O.ToString();
        }

        public static bool IsDate(this object O)
        {
            return O is DateTime || (O != null && !(O is DBNull) && DateTime.TryParse(O.ToString(), out _));
        }
    }
}
