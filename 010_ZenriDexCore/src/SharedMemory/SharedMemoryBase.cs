/*
 * Shares one value of type T between processes through a named memory-mapped file guarded by a
 * named mutex. Get and Set each take the mutex, open a view over the whole mapped region and hand
 * the stream to the subclass to decode or encode. Instances built with the same name, in any
 * process, open the same memory and the same mutex.
 */
using System;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Threading;

namespace ZenriDex.Core.SharedMemory
{
    public abstract class SharedMemoryBase<T> : ISharedMemory<T>, IDisposable
    {
        private readonly string _name;
        private readonly int _size;
        private readonly MemoryMappedFile _file;
        private readonly Mutex _mutex;
        

        protected SharedMemoryBase(string name, int size)
        {
            _name = name;
            _size = size;
            // Created unowned. The "MUTEX" and "MMF" suffixes keep the mutex and map names apart.
            _mutex = new Mutex(false, _name + "MUTEX");

            // Opens the existing map if one already has this name, otherwise creates it with the
            // given size.
            _file = MemoryMappedFile.CreateOrOpen(
                _name + "MMF", 
                _size, 
                MemoryMappedFileAccess.ReadWrite);
        }

        public void Dispose()
        {
            _file.Dispose();
            _mutex.Dispose();
        }

        public T Get()
        {
            try
            {
                _mutex.WaitOne();
                // The view starts at offset 0 and covers the full size, so subclasses read from
                // the start of the shared region.
                using (var stream = _file.CreateViewStream(0, _size, MemoryMappedFileAccess.Read))
                {
                    return GetInternal(stream);
                }
            }
            finally
            {
                _mutex.ReleaseMutex();
            }
        }

        public void Set(T data)
        {
            try
            {
                _mutex.WaitOne();
                // Opened for writing from offset 0, so subclasses can seek back to the start to
                // patch a header.
                using (var stream = _file.CreateViewStream(0, _size, MemoryMappedFileAccess.Write))
                {
                    SetInternal(stream, data);
                }
            }
            finally
            {
                _mutex.ReleaseMutex();
            }
        }

        protected abstract T GetInternal(Stream stream);

        protected abstract void SetInternal(Stream stream, T data);
    }
}
