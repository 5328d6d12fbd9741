// Stand-in for the Windows Runtime's Windows.Foundation: an operation wraps a .NET Task.
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Windows.Foundation
{
    /// <summary>
    /// An asynchronous operation that a caller awaits, as on Windows.
    /// </summary>
    public interface IAsyncOperationWithProgress<TResult, TProgress>
    {
        TaskAwaiter<TResult> GetAwaiter();
    }

    internal sealed class TaskOperation<TResult, TProgress> : IAsyncOperationWithProgress<TResult, TProgress>
    {
        private readonly Task<TResult> task;

        internal TaskOperation(Task<TResult> task)
        {
            this.task = task;
        }

        public TaskAwaiter<TResult> GetAwaiter()
        {
            return task.GetAwaiter();
        }
    }
}
