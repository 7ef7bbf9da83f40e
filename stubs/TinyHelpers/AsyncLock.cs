// Stand-in for TinyHelpers.Threading.AsyncLock: one holder at a time, waited for asynchronously.
// LockAsync gives the lock itself, and disposing it lets the next waiter in.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace TinyHelpers.Threading
{
    public sealed class AsyncLock : IDisposable
    {
        private readonly SemaphoreSlim semaphore = new SemaphoreSlim(1, 1);

        public async Task<AsyncLock> LockAsync()
        {
            await semaphore.WaitAsync().ConfigureAwait(false);
            return this;
        }

        public void Dispose() => semaphore.Release();
    }
}
