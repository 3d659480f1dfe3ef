/*
 * Checks a signed byte envelope and returns the payload it carries, typed as T.
 */
using System.Security.Cryptography;

namespace GarneNo.Rett
{
    public interface IVerifier
    {
        T Verify<T>(byte[] signed);
    }
}
