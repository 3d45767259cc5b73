/*
 * Holds the PBKDF2 iteration count used for MACs. The count can be changed, and Reset sets it back
 * to 10000.
 */
namespace Rijndael256
{
    public static class Settings
    {
        private const int _hashIterations = 10000;
        public static int HashIterations;
        static Settings() { Reset(); }

        public static void Reset()
        {
            HashIterations = _hashIterations;
        }
    }
}
