/*
 * Supplies cryptographic random bytes, such as the 16-byte IVs, from one RandomNumberGenerator
 * that the static constructor creates and every call shares.
 */
using System;
using System.Security.Cryptography;

namespace Rijndael256
{
    public static class Rng
    {
        private static readonly RandomNumberGenerator Random;

        static Rng() { Random = RandomNumberGenerator.Create(); }

        public static byte[] GenerateRandomBytes(int size)
        {
            var bytes = new byte[size];
            Random.GetBytes(bytes);
            return bytes;
        }
    }
}
