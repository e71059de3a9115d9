/*
 * Pairs string Encrypt and Decrypt operations for a single encryption scheme.
 */
namespace LANNEZO.Core
{
    public interface IVFEncryptType
    {
        string Encrypt(string target);
        string Decrypt(string target);
    }
}
