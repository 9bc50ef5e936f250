// Stand-in for the BigInteger2.BigInteger class the game uses for money: a reference type whose
// arithmetic is handed to System.Numerics.BigInteger. ToString() gives plain base-10 digits that
// round-trip with the (string, radix) constructor.
using System;

namespace BigInteger2
{
    /// <summary>Immutable whole number of any size.</summary>
    public class BigInteger
    {
        const string Digits = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        readonly System.Numerics.BigInteger value;

        public BigInteger(long value) { this.value = value; }
        BigInteger(System.Numerics.BigInteger value) { this.value = value; }

        /// <summary>Digits in the given radix (2..36), optional leading '-'.</summary>
        public BigInteger(string value, int radix)
        {
            string s = value.Trim().ToUpperInvariant();
            bool negative = s.StartsWith("-");
            if (negative) s = s.Substring(1);
            if (s.Length == 0) throw new ArithmeticException("Invalid string in constructor.");
            System.Numerics.BigInteger v = 0;
            foreach (char ch in s)
            {
                int d = Digits.IndexOf(ch);
                if (d < 0 || d >= radix) throw new ArithmeticException("Invalid string in constructor.");
                v = v * radix + d;
            }
            this.value = negative ? -v : v;
        }

        public static implicit operator BigInteger(long value) { return new BigInteger(value); }
        public static implicit operator BigInteger(int value) { return new BigInteger((long)value); }

        public static BigInteger operator +(BigInteger a, BigInteger b) { return new BigInteger(a.value + b.value); }
        public static BigInteger operator -(BigInteger a, BigInteger b) { return new BigInteger(a.value - b.value); }

        public static bool operator <(BigInteger a, BigInteger b) { return a.value < b.value; }
        public static bool operator >(BigInteger a, BigInteger b) { return a.value > b.value; }
        public static bool operator <=(BigInteger a, BigInteger b) { return a.value <= b.value; }
        public static bool operator >=(BigInteger a, BigInteger b) { return a.value >= b.value; }

        /// <summary>Plain base-10 digits.</summary>
        public override string ToString() { return value.ToString(System.Globalization.CultureInfo.InvariantCulture); }
    }
}
