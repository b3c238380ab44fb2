using System.Globalization;

namespace DrabeZo
{
    /// <summary>
    /// Unsigned big integer for the RSA block code in Cryptography; numbers are read and written
    /// big-endian, as hex text or as bytes.
    /// </summary>
    public class BigInteger
    {
        private readonly System.Numerics.BigInteger _value;

        private BigInteger(System.Numerics.BigInteger value)
        {
            _value = value;
        }

        /// <summary>
        /// Callers pass radix 16 only; the text is read as hex.
        /// </summary>
        public BigInteger(string value, int radix)
        {
            // The leading 0 keeps the number unsigned whatever its first digit is.
            _value = System.Numerics.BigInteger.Parse("0" + value, NumberStyles.AllowHexSpecifier);
        }

        public BigInteger(byte[] bigEndian)
        {
            // System.Numerics reads little-endian two's complement: reverse, and add a zero byte
            // on top so the number stays unsigned.
            var little = new byte[bigEndian.Length + 1];
            for (int i = 0; i < bigEndian.Length; i++)
                little[i] = bigEndian[bigEndian.Length - 1 - i];
            _value = new System.Numerics.BigInteger(little);
        }

        public BigInteger modPow(BigInteger exp, BigInteger mod)
        {
            return new BigInteger(System.Numerics.BigInteger.ModPow(_value, exp._value, mod._value));
        }

        /// <summary>
        /// Upper-case hex digits without leading zeros ("0" for zero).
        /// </summary>
        public string ToHexString()
        {
            var hex = _value.ToString("X").TrimStart('0');
            return hex.Length == 0 ? "0" : hex;
        }

        /// <summary>
        /// Big-endian bytes without leading zero bytes.
        /// </summary>
        public byte[] getBytes()
        {
            var little = _value.ToByteArray();
            int length = little.Length;
            while (length > 0 && little[length - 1] == 0)
                length--;
            var big = new byte[length];
            for (int i = 0; i < length; i++)
                big[i] = little[length - 1 - i];
            return big;
        }
    }
}
