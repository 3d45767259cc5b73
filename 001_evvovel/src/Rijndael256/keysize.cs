/*
 * Enum of key sizes whose underlying values equal key lengths in bits.
 */
namespace Rijndael256;

public enum KeySize
{
    Aes128 = 128,
    Aes192 = 192,
    Aes256 = 256,
}
