/*
 * Turns a delegate into an IDisposable so cleanup runs at the end of a using block; each Dispose
 * call runs the delegate again.
 */
using System;

namespace ZenriDex.Core
{
    internal class Disposable : IDisposable
    {
        private readonly Action _disposer;

        public Disposable(Action disposer)
        {
            _disposer = disposer;
        }

        public void Dispose()
        {
            _disposer();
            GC.SuppressFinalize(this);
        }
    }
}
