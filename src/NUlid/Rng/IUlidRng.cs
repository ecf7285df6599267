/*
 * Supplies the random bytes of a ULID for a given timestamp.
 */
using System;

namespace NUlid.Rng
{
    public interface IUlidRng
    {
        byte[] GetRandomBytes(DateTimeOffset dateTime);
    }
}
