/*
 * Wraps a task from an intercepted call so that, if it fails, it fails with whatever exception the
 * translate function returns. A successful task passes its result through unchanged. Apply chooses
 * by declared return type: Task<T> keeps a typed result through ApplyToResult<T>, and anything
 * else goes to ApplyTo.
 */
using System;
using System.Reflection;
using System.Threading.Tasks;

namespace Lanvolia.WcfClient.DataAccess.Aspects
{
    /// <summary>
    /// Hands a policy of the interceptors on to the calls that answer a Task: the task they get fails with the translated exception.
    /// </summary>
    internal static class TaskPolicy
    {
        /// <summary>
        /// Looked up once, by name. If ApplyToResult is renamed, this stays null and every
        /// Task&lt;T&gt; call fails in Apply with a NullReferenceException.
        /// </summary>
        private static readonly MethodInfo ApplyToResultTask = typeof(TaskPolicy).GetMethod("ApplyToResult", BindingFlags.NonPublic | BindingFlags.Static);

        public static Task Apply(Task task, Type returnType, Func<Exception, Exception> translate)
        {
            if (returnType.IsGenericType && returnType.GetGenericTypeDefinition() == typeof(Task<>))
            {
                // For a declared Task<int>, this builds ApplyToResult<int>. The task must really
                // be a Task<int>, or Invoke rejects the argument.
                return (Task)ApplyToResultTask.MakeGenericMethod(returnType.GetGenericArguments()[0]).Invoke(null, new object[] { task, translate });
            }

            return ApplyTo(task, translate);
        }

        private static async Task ApplyTo(Task task, Func<Exception, Exception> translate)
        {
            try
            {
                await task.ConfigureAwait(false);
            }
            catch (Exception exception)
            {
                Exception translated = translate(exception);
                if (translated == exception)
                {
                    // The same instance back means no translation, and a bare throw keeps the
                    // original stack trace.
                    throw;
                }

                throw translated;
            }
        }

        private static async Task<T> ApplyToResult<T>(Task<T> task, Func<Exception, Exception> translate)
        {
            try
            {
                return await task.ConfigureAwait(false);
            }
            catch (Exception exception)
            {
                Exception translated = translate(exception);
                if (translated == exception)
                {
                    throw;
                }

                throw translated;
            }
        }
    }
}
