/*
 * Declares typed read and write of a single value of type T, with disposal required through
 * IDisposable.
 */
using System;

namespace ZenriDex.Core.SharedMemory
{
    internal interface ISharedMemory<T> : IDisposable
    {
        T Get();
        void Set(T data);
    }
}
