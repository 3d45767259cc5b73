/*
 * Static extension helpers for app version checks, numeric tests, rounding, number formatting and
 * URL encoding. The id-ID formatters group digits with dots, for example 1234567 becomes
 * "1.234.567". cleanUpFormatInt and cleanUpFormatLong strip those dots, so they turn that integer
 * output back into a number. Rounding uses Math.Round's default to-even rule.
 */
using System;
using System.Globalization;
using System.Xml.XPath;
using System.Web;

namespace appglobal
{
    public static class DataHandling
    {
        public static bool AppNeedUpdate(string apk_version, string server_apk_version)
        {
            bool boolResult = false;
            // The Version constructor throws on malformed text. Parts compare as numbers, so "1.2"
            // is older than "1.10". A missing part counts as -1, so "1.2" is older than "1.2.0".
            Version objAPKVersion = new Version(apk_version);
            Version objServerAPKVersion = new Version(server_apk_version);
            if (objAPKVersion.CompareTo(objServerAPKVersion) < 0)
            {
                boolResult = true; //APK version is older than server
            }

            return boolResult;
        }

        //cek apakah input string adalah angka
        public static bool IsNumeric(this string text)
        {
            double test;
            // Parses with the current culture, so "1e3" and " 12 " pass. Null returns false.
            return double.TryParse(text, out test);
        }


        //pembulatan digit belakang koma
        public static double pembulatanDigit(this double angka)
        {

            // Rounds to even at midpoints, so 2.5 gives 2 and 3.5 gives 4.
            angka = Math.Round(angka);

            return angka;
        }

        public static double pembulatan2Digit(this double angka)
        {

            // Shifts two places, rounds and shifts back: 12.3456 gives 1234.56, then 1235, then
            // 12.35.
            angka = Math.Round(angka * 100) / 100;

            return angka;
        }

        public static double pembulatan3Digit(this double angka)
        {

            angka = Math.Round(angka * 1000) / 1000;

            return angka;
        }

        public static string formatID(this long angka)
        {
            string str = angka.ToString("n0", CultureInfo.GetCultureInfo("id-ID"));
            return str;
        }

        public static string formatID(this int angka)
        {
            string str = angka.ToString("n0", CultureInfo.GetCultureInfo("id-ID"));
            return str;
        }

        public static string formatID(this double angka)
        {
            // Two decimals with a comma, for example 1234.5 gives "1.234,50".
            string str = angka.ToString("n2", CultureInfo.GetCultureInfo("id-ID"));
            return str;
        }


        public static string formatID(this string angka)
        {
            // Text that is not an integer throws FormatException.
            string str = Convert.ToInt32(angka).ToString("n0", CultureInfo.GetCultureInfo("id-ID"));
            return str;
        }

        public static string formatUS(this double angka)
        {
            string str = angka.ToString("n2", CultureInfo.GetCultureInfo("en-US"));
            return str;
        }

        public static string formatUSLong(this double angka)
        {
            string str = angka.ToString("n5", CultureInfo.GetCultureInfo("en-US"));
            return str;
        }

        public static string formatUSCoordinate(this double angka)
        {
            // No format string, so the shortest round-trip form with a '.' decimal and no
            // grouping, for example -6.2 gives "-6.2".
            string str = angka.ToString(new CultureInfo("en-US"));
            return str;
        }

        public static int cleanUpFormatInt(this string angka)
        {
            // Only dots are removed and parsing uses the current culture, so "1.234.567" gives
            // 1234567 but text with commas throws.
            return Convert.ToInt32(angka.Replace(".", ""));
        }

        public static long cleanUpFormatLong(this string angka)
        {
            return Convert.ToInt64(angka.Replace(".", ""));
        }


        public static String urlEncode(this String text)
        {
            // Spaces become '+'.
            return HttpUtility.UrlEncode(text);
        }

        public static String urlDecode(this String text)
        {
            return HttpUtility.UrlDecode(text);
        }

    }


}
