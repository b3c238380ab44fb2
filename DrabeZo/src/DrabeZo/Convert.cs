/*
 * Converts between hexadecimal text and byte arrays, two characters per byte, so ToHexString
 * output reads back through ToBytes.
 */
using System;

namespace DrabeZo
{
    public static class Convert
    {
        /// <summary>
        /// 返回byte数组
        /// </summary>
        /// <param name="Hexstring">十六进制字符串，每个字节以十六进制表示</param>
        /// <returns>byte数组</returns>
        public static byte[] ToBytes(string Hexstring)
        {
            // An odd length can't split into byte pairs; an empty string passes and yields an
            // empty array.
            if (Hexstring.Length % 2 != 0)
            {
                throw new Exception("十六进制字符串长度不符合要求。");
            }

            byte[] bytes = new byte[Hexstring.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                // Byte i comes from characters 2i and 2i+1, so "0AFF" gives 0x0A, 0xFF; a non-hex
                // pair makes ToByte throw.
                string bytesString = Hexstring.Substring(i * 2, 2);
                bytes[i] = System.Convert.ToByte(bytesString, 16);
            }
            return bytes;
        }

        /// <summary>
        /// 返回十六进制字符串
        /// </summary>
        /// <param name="bytes">byte数组</param>
        /// <returns>十六进制字符串，每个字节以十六进制表示，字母采用大写</returns>
        public static string ToHexString(byte[] bytes)
        {
            string returnStr = "";
            for (int i = 0; i < bytes.Length; i++)
            {
                // X2 pads to two uppercase digits, so 10 becomes "0A".
                returnStr += bytes[i].ToString("X2");
            }
            return returnStr;
        }
    }
}
