// Stand-in for TinyHelpers.Threading.AsyncLock: one holder at a time, waited for asynchronously.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace TinyHelpers.Threading
{
    public sealed class AsyncLock
    {
        private readonly SemaphoreSlim semaphore = new SemaphoreSlim(1, 1);

        public async Task<IDisposable> LockAsync()
        {
            await semaphore.WaitAsync().ConfigureAwait(false);
            return new Releaser(semaphore);
        }

        private sealed class Releaser : IDisposable
        {
            private SemaphoreSlim semaphore;

            public Releaser(SemaphoreSlim semaphore) => this.semaphore = semaphore;

            public void Dispose() => Interlocked.Exchange(ref semaphore, null)?.Release();
        }
    }
}
