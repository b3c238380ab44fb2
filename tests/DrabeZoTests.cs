/*
 * Checks the DrabeZo helpers against fixed values and round trips: hex conversion, AES, MD5, RSA,
 * the two ways of building a POST body, and reading replies with GetMessage. A request is built
 * with BuildPostData (AES, HTML-encoded when plain) or BuildRPostData (RSA). A reply is a tag
 * prefix with a MsgPackage JSON body, which GetMessage unpacks with the same key and IV.
 */
using System;
using System.Web;
using DrabeZo;
using DrabeZo.Common;
using MilaFen.Common.JsonModel;
using Newtonsoft.Json;
using Xunit;

namespace DraraLin.Tests
{
    public class DrabeZoTests
    {
        /// <summary>
        /// UTF-8 length is 158 bytes, more than 120 and less than 240, so the RSA tests expect
        /// exactly two blocks.
        /// </summary>
        private const string LongText = "汉字与ASCII混排的一段较长文本，用来跨过RSA的120字节分块边界。" +
            "The quick brown fox jumps over the lazy dog, 0123456789 — ünïcødé.";

        [Fact]
        public void HexRoundTripAndOddLengthRejected()
        {
            var bytes = new byte[] { 0, 10, 255, 16 };
            Assert.Equal("000AFF10", DrabeZo.Convert.ToHexString(bytes));
            // Mixed-case hex must decode too.
            Assert.Equal(bytes, DrabeZo.Convert.ToBytes("000aFF10"));
            // xUnit's Throws matches the exact type, so an odd length must raise a plain
            // Exception, not a subclass.
            Assert.Throws<Exception>(() => DrabeZo.Convert.ToBytes("ABC"));
        }

        [Fact]
        public void AesRoundTrip()
        {
            var key = Cryptography.GenerateKey();
            var iv = Cryptography.GenerateIV();
            var cipher = Cryptography.AESEncrypt(LongText, key, iv);
            Assert.NotEqual(LongText, cipher);
            Assert.Equal(LongText, Cryptography.AESDecrypt(cipher, key, iv));
        }

        [Fact]
        public void Md5AndUserPwdMatchIndependentValues()
        {
            // Computed with another MD5 implementation.
            Assert.Equal("F47BF2FB76CF064228AF8AE8B5568EAE", Cryptography.MD5Crypt("密码abc"));
            // The UserPwd value differs from the plain MD5, so it is not just MD5Crypt of the
            // input.
            Assert.Equal("CC6C7EEF75A4781F976C4163D5219CDE", Cryptography.UserPwd("密码abc"));
        }

        [Fact]
        public void RsaRoundTripWithBytesAndHexKeys()
        {
            Assert.True(System.Text.Encoding.UTF8.GetByteCount(LongText) > 120);
            var p = Cryptography.genRSAParameters();

            var cipher = Cryptography.RSAEncrypt(LongText, p.Exponent, p.Modulus);
            // Two blocks of 128 bytes each, written as two hex characters per byte, give 512
            // characters.
            Assert.Equal(2 * 2 * 128, cipher.Length);
            Assert.Equal(LongText, Cryptography.RSADecrypt(cipher, p.D, p.Modulus));

            string hex(byte[] b) => DrabeZo.Convert.ToHexString(b);
            var cipher2 = Cryptography.RSAEncrypt(LongText, hex(p.Exponent), hex(p.Modulus));
            // Encrypting with byte keys or hex keys must give the same ciphertext, so the output
            // is fixed for a given key and text.
            Assert.Equal(cipher, cipher2);
            Assert.Equal(LongText, Cryptography.RSADecrypt(cipher2, hex(p.D), hex(p.Modulus)));
        }

        [Fact]
        public void BuildPostDataPlainIsHtmlEncodedAndAesDecrypts()
        {
            var key = Cryptography.GenerateKey();
            var iv = Cryptography.GenerateIV();
            var json = "{\"a\":\"<b>&\"}";

            var plain = MessageBuilder.BuildPostData(false, json, key, iv);
            Assert.StartsWith("m=0&t=", plain);
            // When sent unencrypted, data is the HTML-encoded JSON, read back after URL decoding.
            Assert.Equal(HttpUtility.HtmlEncode(json), HttpUtility.ParseQueryString(plain)["data"]);

            // An object is serialized first, and it must produce exactly the JSON string above,
            // without HTML escaping.
            var aes = MessageBuilder.BuildPostData(true, new { a = "<b>&" }, key, iv);
            Assert.StartsWith("m=1&t=", aes);
            // The raw tail is taken rather than ParseQueryString, which would URL-decode the
            // ciphertext.
            var data = aes.Substring(aes.IndexOf("&data=") + 6);
            Assert.Equal(json, Cryptography.AESDecrypt(data, key, iv));
        }

        [Fact]
        public void BuildRPostDataEncryptsWithRsaOrSendsPlain()
        {
            var p = Cryptography.genRSAParameters();
            var rsa = MessageBuilder.BuildRPostData(true, LongText, p.Exponent, p.Modulus);
            Assert.StartsWith("m=1&t=", rsa);
            var data = rsa.Substring(rsa.IndexOf("&data=") + 6);
            Assert.Equal(LongText, Cryptography.RSADecrypt(data, p.D, p.Modulus));

            var plain = MessageBuilder.BuildRPostData(false, "a=1&b=<x> +", p.Exponent, p.Modulus);
            // Unlike BuildPostData, the plain RSA variant applies no HTML encoding, and the &, +
            // and space in the text survive the query round trip.
            Assert.Equal("a=1&b=<x> +", HttpUtility.ParseQueryString(plain)["data"]);
        }

        [Fact]
        public void GetMessageReadsSuccessFailedEmptyAndMalformedReplies()
        {
            var key = Cryptography.GenerateKey();
            var iv = Cryptography.GenerateIV();
            var payload = JsonConvert.SerializeObject(new Token { t1 = "一", t2 = "two" });

            // A reply is a success tag followed by MsgPackage JSON; Tag true marks Data as
            // AES-encrypted with the same key and IV.
            var aes = MessageTags.msg_success + JsonConvert.SerializeObject(
                new MsgPackage { Tag = true, Data = Cryptography.AESEncrypt(payload, key, iv) });
            var token = MessageBuilder.GetMessage<Token>(aes, key, iv);
            Assert.Equal("一", token.t1);
            Assert.Equal("two", token.t2);

            var plain = MessageTags.msg_success + JsonConvert.SerializeObject(new MsgPackage { Tag = false, Data = payload });
            Assert.Equal("two", MessageBuilder.GetMessage<Token>(plain, key, iv).t2);

            // A failure tag makes the text after it the exception message.
            var failed = Assert.Throws<Exception>(() => MessageBuilder.GetMessage<Token>(MessageTags.msg_failed + "用户不存在", key, iv));
            Assert.Equal("用户不存在", failed.Message);
            // An empty reply and one with no known tag each raise their own fixed message.
            Assert.Equal("消息响应失败", Assert.Throws<Exception>(() => MessageBuilder.GetMessage<Token>("", key, iv)).Message);
            Assert.Equal("消息格式错误！", Assert.Throws<Exception>(() => MessageBuilder.GetMessage<Token>("<html>", key, iv)).Message);
        }
    }
}
