/*
 * Derives two keys from one password with SHA-512, which gives 128 hex characters. The first 64
 * characters become the cipher key string, and the next 64 become the MAC key as 64 UTF-8 bytes.
 */
using System.Text;

namespace Rijndael256
{
    public class AeKeyRing
    {
        private const int KeyLength = 64;

        public string CipherKey { get; set; }

        // ReSharper disable once InconsistentNaming
        public byte[] MacKey { get; set; }

        public static AeKeyRing Generate(string password)
        {
            var hash = Hash.Sha512(password);
            return new AeKeyRing
            {
                CipherKey = hash.Substring(0, KeyLength),
                MacKey = System.Text.Encoding.UTF8.GetBytes(hash.Substring(KeyLength, KeyLength))
            };
        }
    }
}
