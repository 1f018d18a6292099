using System;
using System.Threading.Tasks;

namespace Root.Tools.Standard
{
    /// <summary>
    /// Waits for an asynchronous call from synchronous code. The call runs on the thread pool, so a
    /// UI thread's synchronisation context is not captured and cannot deadlock.
    /// </summary>
    public static class TaskExtension
    {
        public static T RunTaskSynchronously<T>(Func<Task<T>> func)
            => Task.Run(func).GetAwaiter().GetResult();

        public static void RunTaskSynchronously(Func<Task> func)
            => Task.Run(func).GetAwaiter().GetResult();
    }
}
