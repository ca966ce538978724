/*
 * Lets callers stop awaiting a task once a token is cancelled, without cancelling the task itself,
 * and runs a task unobserved while ignoring cancellation.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Lanvolia.WcfClient.Common.Extensions
{
    public static class TaskExtensions
    {
        public static async Task WithCancellation(this Task task, CancellationToken cancellationToken)
        {
            var tcs = new TaskCompletionSource<bool>();
            // The registration completes tcs when the token is cancelled, and disposing it unhooks
            // the callback; if the token is already cancelled, Register runs the callback at once.
            using (cancellationToken.Register(s => ((TaskCompletionSource<bool>)s).TrySetResult(true), tcs))
            {
                // Whichever finishes first wins: if tcs wins, OperationCanceledException is thrown
                // while the original task keeps running.
                if (task != await Task.WhenAny(task, tcs.Task))
                {
                    throw new OperationCanceledException(cancellationToken);
                }
            }
            // Awaiting again rethrows the task's own exception or cancellation.
            await task;
        }

        public static async Task<T> WithCancellation<T>(this Task<T> task, CancellationToken cancellationToken)
        {
            var tcs = new TaskCompletionSource<bool>();
            using (cancellationToken.Register(s => ((TaskCompletionSource<bool>)s).TrySetResult(true), tcs))
            {
                if (task != await Task.WhenAny(task, tcs.Task))
                {
                    throw new OperationCanceledException(cancellationToken);
                }
            }
            return await task;
        }

        /// <summary>
        /// As async void, only OperationCanceledException is swallowed; any other exception escapes
        /// to the synchronization context.
        /// </summary>
        public static async void FireAndForget(this Task task)
        {
            try
            {
                await task;
            }
            catch (OperationCanceledException)
            {
            }
        }
    }
}
