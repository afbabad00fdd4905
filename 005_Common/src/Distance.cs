/*
 * Length value that stores a single millimetre figure and derives every other unit from it by
 * fixed factors. Factory methods convert inbound values to millimetres through a chain of units,
 * and the Total properties chain back the other way. FromString picks the unit by searching the
 * text for unit letters, ToString formats in a chosen or automatically picked unit, and the
 * operators work on the millimetre figures.
 */
using System;

namespace Common {
    [Serializable]
    public struct Distance : INumeric {
        private Number millimetres;

        public Number Numeric {
            get => TotalMillimetres;
            set =>  millimetres = value;
        }

        /// <summary>
        /// Picks km from 1 km up, m from 1 m up or for exactly zero, and cm otherwise, all with the
        /// 0.## format: 1500 mm prints 1.5 m and 5 mm prints 0.5 cm.
        /// </summary>
        public override string ToString() {
            if (TotalKilometres >= 1)
                return ToString("km");

            if (TotalMetres >= 1 || TotalKilometres == 0)
                return ToString("m");

            return ToString("cm");
        }

        /// <summary>
        /// Every unit containing the letter m, such as mm, cm, km and mi, is tested before the bare
        /// m check, so 5 km goes to FromKilometres and not FromMetres. Matching is by substring on
        /// the lowered text, and a number that fails to parse becomes 0.
        /// </summary>
        public static Distance FromString(string input) {
            var numeric = input.ToNumeric() ?? 0;
            input = input.ToLower();

            if (input.Contains("mm"))
                return FromMillimetres(numeric);

            else if (input.Contains("cm"))
                return FromCentimetres(numeric);

            else if (input.Contains("km"))
                return FromKilometres(numeric);

            else if (input.Contains("mi"))
                return FromMiles(numeric);

            else if (input.Contains("yd"))
                return FromYards(numeric);

            else if (input.Contains("m"))
                return FromMetres(numeric);

            // Reached when no unit letters appear at all, for example plain 12.
            throw new InvalidCastException("Input string cannot convert to 'Distance'");
        }

        /// <summary>
        /// 1 m = 1.09361 yd.
        /// </summary>
        public Number TotalYards => TotalMetres * 1.09361;
        public Number TotalMiles => TotalKilometres * 0.62137;
        /// <summary>
        /// Each unit derives from the next smaller one: 2500 mm gives 250 cm, 2.5 m and 0.0025 km.
        /// </summary>
        public Number TotalKilometres => TotalMetres / 1000.0;
        public Number TotalMetres => TotalCentimetres / 100.0;
        public Number TotalCentimetres => millimetres / 10.0;
        public Number TotalMillimetres => millimetres;

        /// <summary>
        /// Mutates this struct in place, so calling it on a copy, such as a value read from a
        /// property, changes only the copy.
        /// </summary>
        public void Add(Distance input) {
            millimetres = millimetres + input.TotalMillimetres;
        }
        public void AddMillimetres(Number mm) {
            Add(FromMillimetres(mm));
        }
        public void AddCentimetres(Number cm) {
            Add(FromCentimetres(cm));
        }
        public void AddMetres(Number m) {
            Add(FromMetres(m));
        }
        public void AddKilometres(Number km) {
            Add(FromKilometres(km));
        }

        public void AddMiles(Number Mi) {
            Add(FromMiles(Mi));
        }

        public void AddYards(Number yd) {
            Add(FromYards(yd));
        }

        /// <summary>
        /// Unit matching ignores case, and an unknown unit falls back to kilometres.
        /// </summary>
        public string ToString(string unit, string format, IFormatProvider provider) {
            switch (unit.ToLower()) {
                case "mi": return TotalMiles.ToString(format, provider) + " mi";
                case "yd": return TotalYards.ToString(format, provider) + " yd";
                case "km": return TotalKilometres.ToString(format, provider) + " km";
                case "m": return TotalMetres.ToString(format, provider) + " m";
                case "cm": return TotalCentimetres.ToString(format, provider) + " cm";
                case "mm": return TotalMillimetres.ToString(format, provider) + " mm";
                default: return TotalKilometres.ToString(format, provider) + " km";
            }
        }
        public string ToString(string unit, string format) {
            return ToString(unit, format, System.Globalization.CultureInfo.CurrentCulture);
        }
        public string ToString(string unit) {
            return ToString(unit, "0.##");
        }

        private Distance (Number millimetres) {
            this.millimetres = millimetres;
        }

        public static Distance FromMillimetres(Number mm) => new Distance (mm);
        public static Distance FromCentimetres(Number cm) => new Distance (cm * 10.0);
        public static Distance FromMetres(Number m) => FromCentimetres(m * 100.0);
        /// <summary>
        /// Conversions cascade down to millimetres: FromKilometres(2) passes 2000 to FromMetres,
        /// 200000 to FromCentimetres, and stores 2000000 mm.
        /// </summary>
        public static Distance FromKilometres(Number km) => FromMetres(km * 1000.0);
        public static Distance FromMiles(Number Mi) => FromKilometres(Mi / 0.621371);
        public static Distance FromYards(Number yd) => FromMetres(yd / 1.09361);

        /// <summary>
        /// An empty argument list yields a zero distance.
        /// </summary>
        public static Distance Combine(params Distance[] toCombine) {
            var result = new Distance (millimetres: 0);
            foreach (var l in toCombine) {
                result = new Distance (millimetres: l.TotalMillimetres + result.TotalMillimetres);
            }
            return result;
        }

        // Overload Add
        public static Distance operator +(Distance c1, Distance c2) =>
            FromMillimetres(c1.TotalMillimetres + c2.TotalMillimetres) ;

        // Overload Subtract
        public static Distance operator -(Distance c1, Distance c2) =>
            FromMillimetres(c1.TotalMillimetres - c2.TotalMillimetres);

        // Overload Divide
        public static Distance operator /(Distance c1, Distance c2) =>
            FromMillimetres(c1.TotalMillimetres / c2.TotalMillimetres) ;


        // Overload Multiply
        public static Distance operator *(Distance c1, Distance c2) =>
            FromMillimetres(c1.TotalMillimetres * c2.TotalMillimetres) ;


        // Overload <
        public static bool operator <(Distance c1, Distance c2) =>
            c1.TotalMillimetres < c2.TotalMillimetres;

        // Overload >
        public static bool operator >(Distance c1, Distance c2) =>
            c1.TotalMillimetres > c2.TotalMillimetres;

        // Overload ==
        public static bool operator ==(Distance c1, Distance c2) =>
            c1.TotalMillimetres == c2.TotalMillimetres;

        // Overload !=
        public static bool operator !=(Distance c1, Distance c2) =>
            c1.TotalMillimetres != c2.TotalMillimetres;
    }
}
