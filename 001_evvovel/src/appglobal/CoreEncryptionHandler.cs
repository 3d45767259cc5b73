using Rijndael256;

namespace appglobal
{
    /// <summary>
    /// Password-based encryption of local text (the saved session): AES-256 with a MAC, as Base64.
    /// Decrypt throws when the text was changed or the password differs.
    /// </summary>
    static class CoreEncryptionHandler
    {
        public static string Encrypt(string plainText, string password)
        {
            return RijndaelEtM.Encrypt(plainText, password, KeySize.Aes256);
        }

        public static string Decrypt(string cipherText, string password)
        {
            return RijndaelEtM.Decrypt(cipherText, password, KeySize.Aes256);
        }
    }
}
