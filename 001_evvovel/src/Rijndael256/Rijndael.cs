using System;
using System.Security.Cryptography;
using System.Text;

namespace Rijndael256
{
    /// <summary>
    /// AES in CBC mode with PKCS7 padding. The key is derived from the password by PBKDF2 with the
    /// IV as salt, and the IV is written in front of the ciphertext so Decrypt can read it back.
    /// </summary>
    public class Rijndael
    {
        private const int IvLength = 16;

        public static byte[] Encrypt(byte[] plaintext, string password, byte[] iv, KeySize keySize)
        {
            using (var aes = CreateAes(password, iv, keySize))
            using (var encryptor = aes.CreateEncryptor())
            {
                var ciphertext = encryptor.TransformFinalBlock(plaintext, 0, plaintext.Length);
                var result = new byte[iv.Length + ciphertext.Length];
                Buffer.BlockCopy(iv, 0, result, 0, iv.Length);
                Buffer.BlockCopy(ciphertext, 0, result, iv.Length, ciphertext.Length);
                return result;
            }
        }

        public static string Decrypt(byte[] ciphertext, string password, KeySize keySize)
        {
            var iv = new byte[IvLength];
            Buffer.BlockCopy(ciphertext, 0, iv, 0, IvLength);

            using (var aes = CreateAes(password, iv, keySize))
            using (var decryptor = aes.CreateDecryptor())
            {
                var plaintext = decryptor.TransformFinalBlock(ciphertext, IvLength, ciphertext.Length - IvLength);
                return Encoding.UTF8.GetString(plaintext);
            }
        }

        private static Aes CreateAes(string password, byte[] iv, KeySize keySize)
        {
            var aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.KeySize = (int)keySize;
            aes.Key = Hash.Pbkdf2(password, iv, Settings.HashIterations, (int)keySize / 8);
            aes.IV = iv;
            return aes;
        }
    }
}
