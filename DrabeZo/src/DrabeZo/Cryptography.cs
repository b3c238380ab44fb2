/*
 * Provides string-level symmetric and asymmetric encryption helpers, plus a salted double MD5
 * hash. The AES helpers turn UTF-8 text into hex ciphertext and back; they need the same Key and
 * IV, such as the ones from GenerateKey and GenerateIV. The RSA helpers feed UTF-8 bytes through
 * EncryptString and DecryptBytes. These split the data into blocks and run each block through
 * BigInteger.modPow with the given exponent and modulus. The key material can come from
 * genRSAParameters, either as hex strings or as byte arrays.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace DrabeZo
{
    public class Cryptography
    {
        /// <summary>
        /// Sixteen bytes matches the AES block size that CreateEncryptor and CreateDecryptor expect
        /// for an IV.
        /// </summary>
        public static byte[] GenerateIV()
        {
            return RandomBytes(16);
        }
        private static byte[] RandomBytes(int len)
        {
            using (RandomNumberGenerator rd = RandomNumberGenerator.Create())
            {
                byte[] result = new byte[len];
                rd.GetBytes(result);
                return result;
            }
        }
        /// <summary>
        /// Thirty-two bytes selects AES-256 when passed as Key to AESEncrypt or AESDecrypt.
        /// </summary>
        public static byte[] GenerateKey()
        {
            return RandomBytes(32);
        }
        /// <summary>
        /// With the provider's default CBC mode and PKCS7 padding, a 5-byte string pads to one
        /// 16-byte block, which is then hex-encoded.
        /// </summary>
        public static string AESEncrypt(string src, byte[] Key, byte[] IV)
        {
            byte[] buffer = System.Text.Encoding.UTF8.GetBytes(src);
            using (var ms = new System.IO.MemoryStream())
            {
                using (AesCryptoServiceProvider aes = new AesCryptoServiceProvider())
                {
                    using (System.Security.Cryptography.CryptoStream stream = new System.Security.Cryptography.CryptoStream(ms, aes.CreateEncryptor(Key, IV), System.Security.Cryptography.CryptoStreamMode.Write))
                    {

                        stream.Write(buffer, 0, buffer.Length);
                        // Writes the padded final block; without it ms.ToArray would miss the last
                        // ciphertext block.
                        stream.FlushFinalBlock();
                        return Convert.ToHexString(ms.ToArray());
                    }
                }

            }
        }
        /// <summary>
        /// Reverses AESEncrypt: src must be the hex text it produced, and Key and IV must be the
        /// same values, or decryption or padding removal fails.
        /// </summary>
        public static string AESDecrypt(string src, byte[] Key, byte[] IV)
        {
            byte[] buffer = Convert.ToBytes(src);
            using (var ms = new System.IO.MemoryStream(buffer))
            {
                using (AesCryptoServiceProvider aes = new AesCryptoServiceProvider())
                {
                    using (System.IO.Stream stream = new System.Security.Cryptography.CryptoStream(ms, aes.CreateDecryptor(Key, IV), System.Security.Cryptography.CryptoStreamMode.Read))
                    {
                        using (System.IO.StreamReader sr = new System.IO.StreamReader(stream, System.Text.Encoding.UTF8))
                        {
                            return sr.ReadToEnd();
                        }

                    }
                }

            }
        }
        /// <summary>
        /// Returns the 16-byte digest as 32 uppercase hex characters, because
        /// BitConverter.ToString's dashes are removed.
        /// </summary>
        public static string MD5Crypt(string text)
        {
            byte[] buffer = System.Text.Encoding.UTF8.GetBytes(text);
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] tinypass = md5.ComputeHash(buffer);
            return BitConverter.ToString(tinypass).Replace("-", "");
        }
        /// <summary>
        /// Hashes the first character, the MD5 hex of the text and the last character together. For
        /// "abc" the second hash input is "a" + MD5Crypt("abc") + "c". Text must have at least one
        /// character, or Substring throws.
        /// </summary>
        public static string UserPwd(string text)
        {
            string tinypass = MD5Crypt(text);
            string newpwd = text.Substring(0, 1) + tinypass + text.Substring(text.Length - 1, 1);
            return MD5Crypt(newpwd);
        }
        /// <summary>
        /// Creates a 1024-bit key and exports it with its private parts, so the result includes D
        /// as well as Exponent and Modulus.
        /// </summary>
        public static System.Security.Cryptography.RSAParameters genRSAParameters()
        {
            try
            {

                using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(1024))
                {
                    return rsa.ExportParameters(true);
                }
            }
            catch (System.Security.Cryptography.CryptographicException e)
            {
                throw e;

            }
        }
        /// <summary>
        /// The key and modulus arrive as hex strings and are parsed in base 16.
        /// </summary>
        public static string RSAEncrypt(string data, string publickey, string modulus)
        {

            byte[] Result = EncryptString(data, new BigInteger(publickey, 16), new BigInteger(modulus, 16));
            return Convert.ToHexString(Result);
        }

        public static string RSADecrypt(string encryptdata, string privatekey, string modulus)
        {

            byte[] dataByte = Convert.ToBytes(encryptdata);
            return DecryptBytes(dataByte, new BigInteger(privatekey, 16), new BigInteger(modulus, 16));
        }
        public static string RSAEncrypt(string data, byte[] publickey, byte[] modulus)
        {

            byte[] Result = EncryptString(data, new BigInteger(publickey), new BigInteger(modulus));
            return Convert.ToHexString(Result);

        }

        public static string RSADecrypt(string encryptdata, byte[] privatekey, byte[] modulus)
        {

            byte[] dataByte = Convert.ToBytes(encryptdata);
            return DecryptBytes(dataByte, new BigInteger(privatekey), new BigInteger(modulus));

        }

        #region 加密
        /// <summary>
        /// A 250-byte input gives multi = 3 and chunks of 120, 120 and 10 bytes. Each chunk becomes
        /// one fixed 128-byte output block, for 384 bytes in all. Empty input gives no blocks and
        /// an empty array.
        /// </summary>
        private static byte[] EncryptString(String dataStr, BigInteger keyNum, BigInteger nNum)
        {
            byte[] dataBytes = System.Text.Encoding.UTF8.GetBytes(dataStr);
            int dataLength = dataBytes.Length;
            int multi = 0;
            int mod;
            if (dataLength % 120 == 0)
            {
                multi = dataLength / 120;
            }
            else
            {
                multi = dataLength / 120 + 1;
            }
            List<byte> resultByte = new List<byte>();
            for (int i = 0; i < multi; i++)
            {
                if (dataLength >= 120)
                {
                    mod = 120;
                }
                else
                {
                    mod = dataLength;
                }
                byte[] temByte = new byte[mod];
                // The offset i * 120 walks the source, while mod shrinks only for the last partial
                // chunk.
                System.Array.Copy(dataBytes, i * 120, temByte, 0, mod);
                BigInteger tem16 = new BigInteger(temByte);
                BigInteger encryStrNum = tem16.modPow(keyNum, nNum);
                String encryStr = encryStrNum.ToHexString();
                // A result below a 1024-bit modulus fits in 256 hex digits; left-padding with
                // zeros keeps every block exactly 128 bytes so DecryptBytes can split on that
                // size.
                if (encryStr.Length < 256)
                {
                    while (encryStr.Length != 256)
                    {
                        encryStr = "0" + encryStr;
                    }
                }
                byte[] encryByte = new byte[128];
                for (int j = 0; j < encryByte.Length; j++)
                {
                    encryByte[j] = System.Convert.ToByte(encryStr.Substring(j * 2, 2), 16);
                }
                resultByte.AddRange(encryByte);
                dataLength -= mod;
            }
            return resultByte.ToArray();
        }
        #endregion

        #region 解密
        /// <summary>
        /// Splits the data into 128-byte blocks, the size EncryptString emits, so 384 bytes give
        /// three modPow operations. The recovered bytes are joined and decoded as UTF-8 only at the
        /// end, so a multi-byte character split across blocks still decodes.
        /// </summary>
        private static string DecryptBytes(byte[] dataBytes, BigInteger KeyNum, BigInteger nNum)
        {
            int dataLength = dataBytes.Length;
            int multi = 0;
            int mod;
            if (dataLength % 128 == 0)
            {
                multi = dataLength / 128;
            }
            else
            {
                multi = dataLength / 128 + 1;
            }
            List<byte> resultByte = new List<byte>();
            for (int i = 0; i < multi; i++)
            {
                if (dataLength >= 128)
                {
                    mod = 128;
                }
                else
                {
                    mod = dataLength;
                }
                byte[] temByte = new byte[mod];
                System.Array.Copy(dataBytes, i * 128, temByte, 0, mod);
                BigInteger temBig = new BigInteger(temByte);
                BigInteger DecryBig = temBig.modPow(KeyNum, nNum);
                byte[] DecryBytes = DecryBig.getBytes();
                resultByte.AddRange(DecryBytes);
                dataLength -= mod;
            }
            return System.Text.Encoding.UTF8.GetString(resultByte.ToArray());
        }

        #endregion

    }
}
