/*
 * Extension methods that turn loosely typed values, such as database fields, into bool, DateTime,
 * decimal, double, float, int or string without throwing. Each _To…R method tries the conversion,
 * retries it in its catch block, and falls back to a default (false, DateTime.MinValue, 0 or an
 * empty string) when the input is null, DBNull or rejected. _ToDoubleR and _ToFloatR replace
 * clsTools.YanChar with clsTools.AnaChar in the text before parsing. The _String… helpers return
 * zero for null or empty text, do the same swap, and then delegate to the object converters.
 */
namespace EVSAZO
{
    using System;
    using System.Runtime.CompilerServices;

    public static class clsExtension
    {
        /// <summary>
        /// Null throws straight into the catch, where DBNull also throws. Any other failing value
        /// is converted again and fails the same way, so null, DBNull and text such as "abc" all
        /// end at false.
        /// </summary>
        public static bool _ToBooleanR(this object gelen)
        {
            try
            {
                if (gelen == null) throw new Exception();
                return Convert.ToBoolean(gelen);

            }
            catch (Exception)
            {
                try
                {
                    if (gelen == DBNull.Value) throw new Exception();
                    return Convert.ToBoolean(gelen);
                }
                catch (Exception)
                {
                    return false;
                }

            }
        }

        /// <summary>
        /// Same two-step pattern: unparsable text or DBNull gives DateTime.MinValue.
        /// </summary>
        public static DateTime _ToDateTimeR(this object gelen)
        {
            try
            {
                if (gelen == null) throw new Exception();
                return Convert.ToDateTime(gelen);

            }
            catch (Exception)
            {
                try
                {
                    if (gelen == DBNull.Value) throw new Exception();
                    return Convert.ToDateTime(gelen);
                }
                catch (Exception)
                {
                    return DateTime.MinValue;
                }

            }
        }

        /// <summary>
        /// Drops the time of day by rebuilding the value from year, month and day, so the result
        /// falls at midnight with Kind Unspecified.
        /// </summary>
        public static DateTime _ToDateTimeOnly(this DateTime gelen)
        {
            try
            {
                return new DateTime(gelen.Year, gelen.Month, gelen.Day);
            }
            catch (Exception)
            {
                try
                {
                    return new DateTime(gelen.Year, gelen.Month, gelen.Day);
                }
                catch (Exception)
                {
                    return DateTime.MinValue;
                }
            }
        }

        /// <summary>
        /// Returns 0 for null, DBNull or text that Convert.ToDecimal cannot parse under the current
        /// culture.
        /// </summary>
        public static decimal _ToDecimalR(this object gelen)
        {
            try
            {
                if (gelen == null) throw new Exception();
                return Convert.ToDecimal(gelen);

            }
            catch (Exception)
            {
                try
                {
                    if (gelen == DBNull.Value) throw new Exception();
                    return Convert.ToDecimal(gelen);
                }
                catch (Exception)
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Converts through the value's text, so even a numeric value is formatted and reparsed.
        /// Null fails on ToString in the catch and returns 0.
        /// </summary>
        public static double _ToDoubleR(this object gelen)
        {
            try
            {
                if (gelen == null) throw new Exception();
                return Convert.ToDouble(gelen.ToString().Replace(clsTools.YanChar, clsTools.AnaChar));

            }
            catch (Exception)
            {
                try
                {
                    if (gelen == DBNull.Value) throw new Exception();
                    return Convert.ToDouble(gelen.ToString().Replace(clsTools.YanChar, clsTools.AnaChar));
                }
                catch (Exception)
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// If the swapped text fails to parse, the catch retries with the original text, so text
        /// that parses only without the swap still converts. Empty text or null (whose ToString
        /// throws) returns 0.
        /// </summary>
        public static float _ToFloatR(this object gelen)
        {
            try
            {
                if (gelen == null) throw new Exception();
                return float.Parse(gelen.ToString().Replace(clsTools.YanChar, clsTools.AnaChar));

            }
            catch (Exception)
            {
                try
                {
                    if (string.IsNullOrEmpty(gelen.ToString())) throw new Exception();
                    return float.Parse(gelen.ToString());
                }
                catch (Exception)
                {
                    return 0;
                }

            }
        }

        /// <summary>
        /// Convert.ToInt32 rounds fractional numbers to the nearest even integer, so 2.5 gives 2
        /// and 3.5 gives 4. The text "2.5" is rejected and gives 0.
        /// </summary>
        public static int _ToIntegerR(this object gelen)
        {
            try
            {
                if (gelen == null) throw new Exception();
                return Convert.ToInt32(gelen);

            }
            catch (Exception)
            {
                try
                {
                    if (gelen == DBNull.Value) throw new Exception();
                    return Convert.ToInt32(gelen);
                }
                catch (Exception)
                {
                    return 0;
                }

            }
        }

        /// <summary>
        /// Null returns an empty string through the inner catch. Every other value, DBNull
        /// included, returns its own ToString on the first attempt.
        /// </summary>
        public static string _ToString(this object gelen)
        {
            try
            {
                if (gelen == null) throw new Exception();
                return gelen.ToString();

            }
            catch (Exception)
            {
                try
                {
                    if (gelen == DBNull.Value) throw new Exception();
                    return gelen.ToString();
                }
                catch (Exception)
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Null or empty text returns 0.0 before any conversion is tried.
        /// </summary>
        public static double _StringToDouble(this string gelen)
        {
            if (string.IsNullOrEmpty(gelen))
            {
                return 0.0;
            }
            return gelen.Replace(clsTools.YanChar, clsTools.AnaChar)._ToDoubleR();
        }

        public static decimal _StringToDecimal(this string gelen)
        {
            if (string.IsNullOrEmpty(gelen))
            {
                return new decimal(0);
            }
            return gelen.Replace(clsTools.YanChar, clsTools.AnaChar)._ToDecimalR();
        }

        public static bool _StringIsEmpty(this string gelen)
        {
            return string.IsNullOrEmpty(gelen);
        }
    }
}
