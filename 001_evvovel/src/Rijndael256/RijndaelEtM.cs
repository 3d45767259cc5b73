/*
 * Adds encrypt-then-MAC authentication on top of Rijndael. Both directions derive the cipher key
 * and the MAC key from the password through AeKeyRing. The MAC is a PBKDF2 output over the
 * ciphertext, with the MAC key as the salt. Encrypt appends the 64-byte MAC after the ciphertext,
 * and Decrypt splits it off, recomputes it and compares the two before decrypting anything.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace Rijndael256
{
    public class RijndaelEtM : Rijndael
    {
        public static string Encrypt(string plaintext, string password, KeySize keySize)
        {
            return Encrypt(System.Text.Encoding.UTF8.GetBytes(plaintext), password, keySize);
        }

        public static string Encrypt(byte[] plaintext, string password, KeySize keySize)
        {
            var iv = Rng.GenerateRandomBytes(16);

            return Convert.ToBase64String(Encrypt(plaintext, password, iv, keySize));
        }

        public static byte[] Encrypt(byte[] plaintext, string password, byte[] iv, KeySize keySize)
        {
            var key = AeKeyRing.Generate(password);


            var ciphertext = Rijndael.Encrypt(plaintext, key.CipherKey, iv, keySize);

            var mac = CalculateMac(ciphertext, key.MacKey);

            // The output is the ciphertext followed by the MAC, so 32 ciphertext bytes plus 64 MAC
            // bytes give 96 bytes.
            var combinedBytes = new byte[ciphertext.Length + mac.Length];

            Buffer.BlockCopy(ciphertext, 0, combinedBytes, 0, ciphertext.Length);
            Buffer.BlockCopy(mac, 0, combinedBytes, ciphertext.Length, mac.Length);

            return combinedBytes;
        }

        public static string Decrypt(string etmCiphertext, string password, KeySize keySize)
        {
            return Decrypt(Convert.FromBase64String(etmCiphertext), password, keySize);
        }

        public static string Decrypt(byte[] etmCiphertext, string password, KeySize keySize)
        {
            var key = AeKeyRing.Generate(password);

            // The split assumes the MAC is as long as MacKey, and both are 64 bytes. Input shorter
            // than 64 bytes makes the ciphertext array length negative, which throws.
            var mac = new byte[key.MacKey.Length];
            var ciphertext = new byte[etmCiphertext.Length - mac.Length];

            using (var ms = new MemoryStream(etmCiphertext))
            {
                ms.Read(ciphertext, 0, ciphertext.Length);
                ms.Read(mac, 0, mac.Length);
            }

            var calculatedMac = CalculateMac(ciphertext, key.MacKey);

            if (!mac.SequenceEqual(calculatedMac))
            {
                throw new Exception("Authentication failed!");
            }

            return Rijndael.Decrypt(ciphertext, key.CipherKey, keySize);
        }

        public static byte[] CalculateMac(byte[] ciphertext, byte[] key)
        {
            // Settings.HashIterations must have the same value at decryption as at encryption, or
            // every MAC comparison fails.
            return Hash.Pbkdf2(ciphertext, key, Settings.HashIterations);
        }
    }
}
