/*
 * Wraps a numeric value in a struct that keeps the boxed original in one field but reads it back
 * everywhere as a double through Value. Comparison, equality, hashing, arithmetic and formatting
 * all go through that double, so a Number built from 3 and one built from 3.0 compare and hash
 * alike. The As methods and implicit conversions turn the double back into other types with
 * Convert. The XML methods write and read it as a single invariant-culture Value element.
 */
namespace Common
{
    using System;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.Xml;
    using System.Globalization;

    [Serializable]
    public struct Number : INumeric, IXmlSerializable, IFormattable, IComparable, IComparable<Number>, IEquatable<Number>
    {
        private object _Value;

        #region IComparable<Number> Members

        public int CompareTo(Number other)
        {
            return this.Value.CompareTo(other.Value);
        }

        #endregion

        #region IEquatable<Number> Members

        public bool Equals(Number other)
        {
            // Compares the doubles with ==, so two NaN values are unequal here. Equals(object)
            // uses object.Equals on the boxed doubles, which treats two NaN values as equal.
            return this.Value == other.Value;
        }

        #endregion

        public override string ToString()
        {
            // A default Number holds nothing and formats as 0, as Value reads it.
            return this._Value?.ToString() ?? this.Value.ToString();
        }

        /// <summary>
        /// Anything that is null or not a Number compares as 0, the same as an equal value, rather
        /// than throwing.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj.IsCastableTo<Number>())
            {
                return this.Value.CompareTo(obj.CastTo<Number>().Value);
            }

            return 0;
        }

        public override bool Equals(object obj)
        {
            if (obj.IsCastableTo<Number>())
            {
                return object.Equals(this.Value, obj.CastTo<Number>().Value);
            }

            return false;
        }

        public override int GetHashCode()
        {
            return this.Value.GetHashCode();
        }

        public string ToString(IFormatProvider provider)
        {
            return this.Value.ToString(provider);
        }

        public string ToString(string format)
        {
            return this.Value.ToString(format);
        }

        public string ToString(string format, IFormatProvider provider)
        {
            return this.Value.ToString(format, provider);
        }

        public double Value
        {
            get { return Convert.ToDouble(this._Value); }
            private set { this._Value = value; }
        }

        public Int16 AsInt16()
        {
            return Convert.ToInt16(this.Value);
        }

        public Int32 AsInt32()
        {
            // Convert rounds ties to even, so 2.5 gives 2 and 3.5 gives 4. It throws
            // OverflowException outside the Int32 range.
            return Convert.ToInt32(this.Value);
        }

        public Int64 AsInt64()
        {
            return Convert.ToInt64(this.Value);
        }

        public double AsDouble()
        {
            return Convert.ToDouble(this.Value);
        }

        public float AsSingle()
        {
            return Convert.ToSingle(this.Value);
        }

        public decimal AsDecimal()
        {
            // Convert.ToDecimal throws OverflowException for NaN, for infinities and for doubles
            // beyond the decimal range.
            return Convert.ToDecimal(this.Value);
        }

        public Number(Int16 value)
            : this()
        {
            this._Value = value;
        }

        public Number(Int64 value)
            : this()
        {
            this._Value = value;
        }

        public Number(Single value)
            : this()
        {
            this._Value = value;
        }

        public Number(double value)
            : this()
        {
            this._Value = value;
        }

        public Number(int value)
            : this()
        {
            this._Value = value;
        }

        public Number(decimal value)
            : this()
        {
            this._Value = value;
        }

        #region Implicit conversions

        public static implicit operator Number(Int16 value)
        {
            return new Number(value);
        }

        public static implicit operator Number(double value)
        {
            return new Number(value);
        }

        public static implicit operator Number(decimal value)
        {
            return new Number(value);
        }

        public static implicit operator Number(Int64 value)
        {
            return new Number(value);
        }

        public static implicit operator Number(Single value)
        {
            return new Number(value);
        }

        public static implicit operator Number(int value)
        {
            return new Number(value);
        }

        public static implicit operator double(Number value)
        {
            return value.AsDouble();
        }

        public static implicit operator Single(Number value)
        {
            return value.AsSingle();
        }

        public static implicit operator decimal(Number value)
        {
            return value.AsDecimal();
        }

        /// <summary>
        /// The implicit integer conversions use the same Convert rounding and overflow rules as the
        /// As methods.
        /// </summary>
        public static implicit operator Int64(Number value)
        {
            return Convert.ToInt64(value.Value);
        }

        public static implicit operator Int16(Number value)
        {
            return Convert.ToInt16(value.Value);
        }

        public static implicit operator int(Number value)
        {
            return Convert.ToInt32(value.Value);
        }

        #endregion;

        #region Arithmetic and comparison, on the double value

        /// <summary>
        /// Each operator works on the doubles, and the result comes back through the implicit
        /// double conversion, so it holds a double whatever the operands held. Dividing by a zero
        /// Number gives infinity or NaN, not an exception.
        /// </summary>
        public static Number operator +(Number a, Number b) => a.Value + b.Value;
        public static Number operator -(Number a, Number b) => a.Value - b.Value;
        public static Number operator *(Number a, Number b) => a.Value * b.Value;
        public static Number operator /(Number a, Number b) => a.Value / b.Value;
        public static bool operator <(Number a, Number b) => a.Value < b.Value;
        public static bool operator >(Number a, Number b) => a.Value > b.Value;
        public static bool operator <=(Number a, Number b) => a.Value <= b.Value;
        public static bool operator >=(Number a, Number b) => a.Value >= b.Value;
        public static bool operator ==(Number a, Number b) => a.Value == b.Value;
        public static bool operator !=(Number a, Number b) => a.Value != b.Value;

        #endregion

        #region INumeric Members

        public Number Numeric
        {
            // Reading rebuilds a Number from the double. Setting stores the other Number's double,
            // which drops its original type.
            get { return ((Number)Value); }
            set { Value = (double)value; }
        }

        #endregion

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Moves to the wrapper element, notes whether it is self-closing and steps inside it.
            // An empty wrapper leaves the current value unchanged.
            reader.MoveToContent();
            bool wasEmpty = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (!wasEmpty)
            {
                // Expects a child element named Value and parses it with the invariant culture to
                // match WriteXml, so "1.5" reads as 1.5 in any culture. The stored value becomes a
                // double.
                Value = double.Parse(reader.ReadElementContentAsString("Value", reader.NamespaceURI), CultureInfo.InvariantCulture);
                reader.ReadEndElement();
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // Writes only the child element, because XmlSerializer writes the wrapper element
            // around IXmlSerializable content.
            writer.WriteElementString("Value", this.Value.ToString(CultureInfo.InvariantCulture));
        }

        #endregion
    }
}
