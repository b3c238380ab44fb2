/*
 * Runs a self-contained round trip with a fresh AES key and IV. It builds a post string for a
 * Token, then plays the server: it cuts out the text after "&data=", decrypts it, and wraps it,
 * encrypted again, in a success-tagged MsgPackage. It then reads that reply back into a Token with
 * the same key and IV. It ends by encrypting a string with a new RSA key's Exponent and Modulus
 * and decrypting it with D.
 */
using System;
using DrabeZo;
using DrabeZo.Common;
using MilaFen.Common.JsonModel;
using Newtonsoft.Json;

namespace DrabeZoExample
{
    // Example: one AES request and its answer through MessageBuilder, then one RSA round trip.
    internal static class Program
    {
        private static void Main()
        {
            var key = Cryptography.GenerateKey();
            var iv = Cryptography.GenerateIV();

            var request = MessageBuilder.BuildPostData(true, new Token { t1 = "user", t2 = "令牌" }, key, iv);
            Console.WriteLine("request:  " + request);

            // The server decrypts the data and answers {success} with an AES MsgPackage.
            var data = request.Substring(request.IndexOf("&data=") + 6);
            var received = Cryptography.AESDecrypt(data, key, iv);
            Console.WriteLine("server:   " + received);
            var reply = MessageTags.msg_success + JsonConvert.SerializeObject(
                new MsgPackage { Tag = true, Data = Cryptography.AESEncrypt(received, key, iv) });
            Console.WriteLine("reply:    " + reply);

            var token = MessageBuilder.GetMessage<Token>(reply, key, iv);
            Console.WriteLine("answer:   t1={0} t2={1}", token.t1, token.t2);

            var rsa = Cryptography.genRSAParameters();
            var cipher = Cryptography.RSAEncrypt("RSA 往返", rsa.Exponent, rsa.Modulus);
            Console.WriteLine("rsa:      " + cipher.Substring(0, 32) + "...");
            Console.WriteLine("rsa back: " + Cryptography.RSADecrypt(cipher, rsa.D, rsa.Modulus));
        }
    }
}
