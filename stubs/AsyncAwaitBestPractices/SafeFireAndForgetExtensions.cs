// Stand-in for the AsyncAwaitBestPractices package (not served): lets a task run without being
// awaited, writing a failure to the console instead of leaving it unobserved.
using System;
using System.Threading.Tasks;

namespace AsyncAwaitBestPractices
{
    public static class SafeFireAndForgetExtensions
    {
        public static async void SafeFireAndForget(this Task task)
        {
            try
            {
                await task.ConfigureAwait(false);
            }
            catch (Exception e)
            {
                Console.WriteLine($"SafeFireAndForget: {e}");
            }
        }
    }
}
