/*
 * Formats raw values for display: byte counts with a unit chosen automatically or forced by name,
 * clock times as hours and minutes, dates as today/yesterday labels or a day-month-year pattern,
 * and second counts as a clock-style duration. The forced-unit paths divide by 1024 through the
 * private helpers and round at each step, while the automatic path divides the unrounded value and
 * rounds once at the end. Every number is printed with the current culture. The date and duration
 * methods return an empty string for a missing date, a missing CParam, unparsable text or an
 * out-of-range duration.
 */
using System;
using System.Globalization;
using System.Windows.Forms;


namespace MyFinder
{
    public class CConversion{
        #region Gestion des convertions
        /// <summary>
        /// Math.Round here uses the default banker's rounding to a whole number, so 1536 bytes
        /// (1.5) becomes 2 and 2560 bytes (2.5) also becomes 2.
        /// </summary>
        private static double OctToKo(double octet){ double ko=0;
            //1 kio = 1024 Octets, 1 Mio = 1024Kio, 1 Gio = 1024 Mio
            ko = (Math.Round(octet / 1024));
            return ko;
        }

        private static double KoToMo(double ko){double mo=0;
            mo = (Math.Round(ko / 1024));
            return mo;
        }

        private static double MoToGo(double mo){double go=0;
            go = (Math.Round(mo / 1024));
            return go;
        }
        #endregion

        #region Gestion du format des tailles en octets
        /// <summary>
        /// A null or empty format, or "taille dynamique", picks the largest unit that keeps the
        /// value under 1024; "Octets", "Ko", "Mo" and "Go" force a unit; any other text falls back
        /// to the automatic result.
        /// </summary>
        public static string TailleFormat(double octet, string format)
        {
            double _number = 0;
            string _type = "";
            if (format == null) { format = ""; };
            //S'il n'y a pas de format ('dynamique')
            if (format.Equals("taille dynamique") || format.Length == 0)
            {
                // Each branch divides by 1024 once more before testing, so the value shrinks step
                // by step; past Mo there is no further test, so anything from 1024 Mo up is shown
                // in Go. Example: 5242880 bytes gives 5120 Ko, then 5 Mo, which is under 1024 and
                // stops there.
                if (octet < 1024)
                {
                    _number = octet;
                    _type = "o.";
                }
                else
                {
                    octet = octet / 1024; //Convertit en Ko
                    if (octet < 1024)
                    {
                        _number = Math.Round(octet, 0);
                        _type = "Ko";
                    }
                    else
                    {
                        octet = octet / 1024; //Convertit en Mo
                        if (octet < 1024)
                        {
                            _number = Math.Round(octet, 2);
                            _type = "Mo";
                        }
                        else
                        {
                            octet = octet / 1024; //Convertit en Go
                            _number = Math.Round(octet, 3);
                            _type = "Go";
                        }
                    }
                }
                // Spaces in the pattern are literal group separators, and the pattern always shows
                // two decimals, so 1536 bytes (rounded to 2 Ko) prints as 2.00 Ko with the
                // culture's decimal mark; when the number has few digits the unused literal spaces
                // stay at the start, which Trim removes.
                string _temp = _number.ToString("### ### ##0.00", CultureInfo.CurrentCulture);
                return _temp.Trim() + " " + _type;
            }

            //Sinon, on utilise le format choisi
            switch (format)
            {
                case "Octets":
                    return octet.ToString(CultureInfo.CurrentCulture) + " o.";
                case "Ko":
                    // The forced units chain the helpers and each one rounds to a whole number, so
                    // a Mo result is rounded twice and a Go result three times: 1572864 bytes
                    // gives 1536 Ko, then 1.5 rounded to 2 Mo.
                    double _ko = OctToKo(octet);
                    return _ko.ToString(CultureInfo.CurrentCulture) + " Ko";
                case "Mo":
                    double _ko2 = OctToKo(octet);
                    double _mo = KoToMo(_ko2);
                    return _mo.ToString(CultureInfo.CurrentCulture) + " Mo";
                case "Go":
                    double _ko3 = OctToKo(octet);
                    double _mo3 = KoToMo(_ko3);
                    double _go = MoToGo(_mo3);
                    return _go.ToString(CultureInfo.CurrentCulture) + " Go";
            }

            // octet is not changed on this path, so the recursive call formats the original byte
            // count automatically.
            return TailleFormat(octet, "");
        }

        /// <summary>
        /// Convertit les tailles au format désiré
        /// </summary>
        public static string TailleFormat2(double octet, string format)
        {
            // Same unit choice as TailleFormat, but "DYNAMIQUE" also selects automatic mode, Mo
            // values are rounded to whole numbers, and the number is printed without a grouping
            // pattern, so 5242880 bytes gives 5 Mo and 1610612736 bytes gives 1.5 Go.
            double _number = 0;
            string _type = "";
            if (format == null) { format = ""; };
            //S'il n'y a pas de format ('dynamique')
            if (format.Equals("DYNAMIQUE") || format.Equals("taille dynamique") || format.Length == 0)
            {
                if (octet < 1024)
                {
                    _number = octet;
                    _type = "o.";
                }
                else
                {
                    octet = octet / 1024; //Convertit en Ko
                    if (octet < 1024)
                    {
                        _number = Math.Round(octet, 0);
                        _type = "Ko";
                    }
                    else
                    {
                        octet = octet / 1024; //Convertit en Mo
                        if (octet < 1024)
                        {
                            _number = Math.Round(octet, 0);
                            _type = "Mo";
                        }
                        else
                        {
                            octet = octet / 1024; //Convertit en Go
                            _number = Math.Round(octet, 3);
                            _type = "Go";
                        }
                    }
                }
                return _number.ToString(CultureInfo.CurrentCulture) + " " + _type;
            }

            //Sinon, on utilise le format choisi
            switch (format)
            {
                case "Octets":
                    return octet.ToString(CultureInfo.CurrentCulture) + " o.";
                case "Ko":
                    double _ko = OctToKo(octet);
                    return _ko.ToString(CultureInfo.CurrentCulture) + " Ko";
                case "Mo":
                    double _ko2 = OctToKo(octet);
                    double _mo = KoToMo(_ko2);
                    return _mo.ToString(CultureInfo.CurrentCulture) + " Mo";
                case "Go":
                    double _ko3 = OctToKo(octet);
                    double _mo3 = KoToMo(_ko3);
                    double _go = MoToGo(_mo3);
                    return _go.ToString(CultureInfo.CurrentCulture) + " Go";
            }

            // Unrecognised formats go to TailleFormat rather than to this method, so they come
            // back in its two-decimal style.
            return TailleFormat(octet, "");
        }
        #endregion
 
        #region Gestion du format des heures
        public static string HeureToString(DateTime heure)
        {
            // Hours use the 24-hour clock, both parts are zero-padded and seconds are dropped:
            // 21:05:40 gives 21:05.
            return heure.Hour.ToString("00", CultureInfo.CurrentCulture) + ":" + heure.Minute.ToString("00", CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// retourne une date en datetime
        /// </summary>
        public static string GetDateRelative(DateTime dt, string format, CParam param)
        {
            // si la date est null
            if (dt == DateTime.MinValue) { return ""; }
            // The relative labels are looked up through param, so without it the method returns an
            // empty string, even when a custom format was given.
            if (param == null) { return "";}

            if (format == null) { format = ""; }

            // An empty format or any of the three keywords selects the relative style; any other
            // text is used as a .NET date format string with the current culture.
            if (format.Length == 0 || format.Equals("Date relative") || format.Equals("DYNAMIQUE") || format.Equals("RELATIVE"))
            {
                //Calculs pour savoir si la date correspond au jour même ou à hier
                if (dt.Date == DateTime.Today.Date)
                {
                    // The test compares only the date part with the local DateTime.Today, so any
                    // time earlier today gets the labAujourdhui label followed by HH:mm.
                    return param._trad.Get("labAujourdhui") + ", " + HeureToString(dt);
                }
                else if (dt.Date == DateTime.Today.AddDays(-1).Date)
                {
                    return param._trad.Get("labHier") + ", " + HeureToString(dt);
                }
                else
                {
                    // All other dates, future ones included, use zero-padded day-month-year and
                    // the literal " à " before the time, so a date two days back at 08:30 prints
                    // as dd-MM-yyyy à 08:30.
                    return dt.Date.Day.ToString("00", CultureInfo.CurrentCulture) + "-" + dt.Date.Month.ToString("00", CultureInfo.CurrentCulture) + "-" + dt.Date.Year.ToString("0000", CultureInfo.CurrentCulture) + " à " + HeureToString(dt);
                }

            }
            else
            {
                //Format perso
                return dt.ToString(format, System.Globalization.CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Retourne une date en string
        /// </summary>
        public static string GetDateRelative(string dtstr, string format, CParam param)
        {
            DateTime dt = DateTime.MinValue;
            if (string.IsNullOrEmpty(dtstr)) return "";
            // Parsing follows the current culture (null provider) and treats text without an
            // offset as local time; a failed parse gives an empty string rather than an exception.
            if (DateTime.TryParse(dtstr, null, System.Globalization.DateTimeStyles.AssumeLocal, out dt))
            {
                return GetDateRelative(dt, format, param);
            }
            else
            {
                return "";
            }

        }

        /// <summary>
        /// Only the Hours, Minutes and Seconds components are printed, so whole days are left out:
        /// 90000 seconds (one day and one hour) gives 01:00:00.
        /// </summary>
        public static string GetDuree(double seconde)
        {
            TimeSpan ts;

            string _heure;
            try
            {
                // FromSeconds throws for NaN or for values beyond the TimeSpan range; the catch
                // below turns that into an empty string.
                ts = TimeSpan.FromSeconds(seconde);
                _heure = ts.Hours.ToString("00") + ":" + ts.Minutes.ToString("00") + ":" + ts.Seconds.ToString("00");
            }
            catch
            {
                _heure = "";
            }
            return _heure;
        }


        #endregion


    }
}
