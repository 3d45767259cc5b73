/*
 * Wraps SHA-512 and PBKDF2 in helpers that take strings. The string overloads of Pbkdf2 encode
 * their inputs as UTF-8 and pass them on to the byte-array overload.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Rijndael256
{
    public static class Hash
    {
        public static string Sha512(string data)
        {
            // The hash is returned as uppercase hex with the dashes removed, so its 64 bytes
            // become a 128-character string, the length AeKeyRing splits in half.
            return BitConverter.ToString(SHA512.Create().ComputeHash(Encoding.UTF8.GetBytes(data))).Replace("-", "");
        }

        public static byte[] Pbkdf2(string data, string salt, int iterations, int size = 64)
        {
            return Pbkdf2(data, Encoding.UTF8.GetBytes(salt), iterations, size);
        }

        public static byte[] Pbkdf2(string data, byte[] salt, int iterations, int size = 64)
        {
            return Pbkdf2(Encoding.UTF8.GetBytes(data), salt, iterations, size);
        }

        internal static byte[] Pbkdf2(byte[] data, byte[] salt, int iterations, int size = 64)
        {
            // Returns size bytes, 64 by default, from Rfc2898DeriveBytes with its default
            // HMAC-SHA1.
            return new Rfc2898DeriveBytes(data, salt, iterations).GetBytes(size);
        }
    }
}
