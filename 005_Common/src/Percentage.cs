/*
 * Holds a percent figure as a Number, where 12.5 means 12.5%. Helpers compute percentages, and the
 * operators work on the underlying double. The conversions from double, decimal, float and int
 * build it through Number, so arithmetic results such as those of Of and Difference come back as a
 * Percentage by implicit conversion.
 */
namespace Common
{
    using System;

    public struct Percentage
    {
        /// <summary>
        /// Private, so callers reach the figure only through the conversion operators, the
        /// operators and ToString.
        /// </summary>
        Number Value { get; set; }

        /// <summary>
        /// Math.Round rounds ties to even by default, so 12.5 to 0 places gives 12 and 13.5 gives
        /// 14.
        /// </summary>
        public Percentage Round(int decimalPlaces)
        {
            return new Percentage(Math.Round(this.Value.Value, decimalPlaces));
        }

        /// <summary>
        /// Returns the value unchanged.
        /// </summary>
        public Percentage Safe()
        {
            return this;
        }

        public override string ToString()
        {
            // Prints the Number's text with a percent sign, such as "12.5%", in the current
            // culture. A default Percentage prints "0%".
            return string.Format("{0}%", this.Value);
        }

        public Percentage(Number value)
            : this()
        {
            this.Value = value;
        }

        /// <summary>
        /// Change relative to the smaller value, whatever the argument order: 50 and 75 give (75 -
        /// 50) / 50 * 100 = 50. A smaller value of 0 gives infinity, or NaN when both are 0.
        /// </summary>
        public static Percentage Difference(Number first, Number second)
        {
            var smaller = Math.Min(first.Value, second.Value);
            var larger = Math.Max(first.Value, second.Value);

            return ((larger - smaller) / smaller) * 100d;
        }

        /// <summary>
        /// Share of main in second: 25 of 200 gives 12.5. A zero second gives infinity or NaN.
        /// </summary>
        public static Percentage Of(Number main, Number second)
        {
            return (main.Value / second.Value) * 100d;
        }

        /// <summary>
        /// The amount a percentage stands for, returned as float: 200 and 15 give 200 * 15 / 100 =
        /// 30.
        /// </summary>
        public static float Find(Number number, Percentage percentage)
        {
            return number.Value * percentage / 100;
        }

        #region Implicit conversions

        public static implicit operator Percentage(double value)
        {
            return new Percentage(value);
        }

        public static implicit operator Percentage(decimal value)
        {
            return new Percentage(value);
        }

        public static implicit operator Percentage(float value)
        {
            return new Percentage(value);
        }

        public static implicit operator Percentage(int value)
        {
            return new Percentage(value);
        }

        public static implicit operator double(Percentage value)
        {
            return value.Value;
        }

        public static implicit operator float(Percentage value)
        {
            return (float)value.Value;
        }

        /// <summary>
        /// Number's decimal conversion throws OverflowException for NaN or infinite values, such as
        /// a Difference taken from zero.
        /// </summary>
        public static implicit operator decimal(Percentage value)
        {
            return (Decimal)value.Value;
        }

        #endregion

        public static Percentage operator +(Percentage c1, Percentage c2)
        {
            return c1.Value.Value + c2.Value.Value;
        }

        public static Percentage operator -(Percentage c1, Percentage c2)
        {
            return c1.Value.Value - c2.Value.Value;
        }

        public static Percentage operator *(Percentage c1, Percentage c2)
        {
            return c1.Value.Value * c2.Value.Value;
        }

        public static Percentage operator /(Percentage c1, Percentage c2)
        {
            return c1.Value.Value / c2.Value.Value;
        }

        public static bool operator <(Percentage c1, Percentage c2)
        {
            return c1.Value.Value < c2.Value.Value;
        }

        public static bool operator >(Percentage c1, Percentage c2)
        {
            return c1.Value.Value > c2.Value.Value;
        }

        public static bool operator ==(Percentage c1, Percentage c2)
        {
            return c1.Value.Value == c2.Value.Value;
        }

        public static bool operator !=(Percentage c1, Percentage c2)
        {
            return c1.Value.Value != c2.Value.Value;
        }

        /// <summary>
        /// The mixed operators take the plain number on the left only. They compare it with the
        /// wrapped Number, which converts it to double.
        /// </summary>
        public static bool operator <(double c1, Percentage c2)
        {
            return c1 < c2.Value;
        }

        public static bool operator >(double c1, Percentage c2)
        {
            return c1 > c2.Value;
        }

        public static bool operator ==(double c1, Percentage c2)
        {
            return c1 == c2.Value;
        }

        public static bool operator !=(double c1, Percentage c2)
        {
            return c1 != c2.Value;
        }

        public static bool operator <(decimal c1, Percentage c2)
        {
            return c1 < c2.Value;
        }

        public static bool operator >(decimal c1, Percentage c2)
        {
            return c1 > c2.Value;
        }

        public static bool operator ==(decimal c1, Percentage c2)
        {
            return c1 == c2.Value;
        }

        public static bool operator !=(decimal c1, Percentage c2)
        {
            return c1 != c2.Value;
        }

        public static bool operator <(float c1, Percentage c2)
        {
            return c1 < c2.Value;
        }

        public static bool operator >(float c1, Percentage c2)
        {
            return c1 > c2.Value;
        }

        public static bool operator ==(float c1, Percentage c2)
        {
            return c1 == c2.Value;
        }

        public static bool operator !=(float c1, Percentage c2)
        {
            return c1 != c2.Value;
        }

        public static bool operator <(int c1, Percentage c2)
        {
            return c1 < c2.Value;
        }

        public static bool operator >(int c1, Percentage c2)
        {
            return c1 > c2.Value;
        }

        public static bool operator ==(int c1, Percentage c2)
        {
            return c1 == c2.Value;
        }

        public static bool operator !=(int c1, Percentage c2)
        {
            return c1 != c2.Value;
        }

        #region Equality Members

        public bool Equals(Percentage other)
        {
            return other.Value.Equals(Value);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            // Only an exact Percentage matches, so a raw number equal in value is not equal here.
            if (obj.GetType() != typeof(Percentage))
            {
                return false;
            }

            return Equals((Percentage)obj);
        }

        /// <summary>
        /// Hashes the underlying double, which matches Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        #endregion
    }
}
