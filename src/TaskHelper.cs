using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace Cognex.AlignmentSDK
{
    /// <summary>
    /// Helpers that let UI-thread code wait on a task while still pumping window messages, so forms
    /// keep repainting during the wait.
    /// </summary>
    internal static class TaskHelper
    {
          [MethodImpl(MethodImplOptions.NoInlining)]
        internal static T WaitOnTaskWithoutBlockingUI<T>(Func<AutoResetEvent, object[], Task<T>> action, params object[] parameters)
        {
            // The action sets this event when its work is done. The loop below also exits once the
            // task has ended, so an action that faults its task without setting the event ends the
            // wait and its error surfaces from t.Result.
            AutoResetEvent waitEvent = new AutoResetEvent(false);
            Task<T> t = action(waitEvent, parameters);

            // We need to allow the function to return for some period of time to allow the 
            // UI to continue to update.
            while (!waitEvent.WaitOne(TimeSpan.FromMilliseconds(10)) && !t.IsCompleted)
            {
                // Pending window messages are processed here, so UI event handlers can run again
                // while this call is still waiting.
                Application.DoEvents();
            }

            return t.Result;
        }

          [MethodImpl(MethodImplOptions.NoInlining)]
        internal static T WaitOnTaskWithoutBlockingUI<T>(Func<TaskCompletionSource<T>, CancellationTokenSource, object[], Task<T>> action, CancellationTokenSource cancelTokenSource, params object[] parameters)
        {
            TaskCompletionSource<T> tcs = new TaskCompletionSource<T>();
            Task<T> t = action(tcs, cancelTokenSource, parameters);

            // We need to allow the function to return for some period of time to allow the 
            // UI to continue to update.
            while (!tcs.Task.Wait(TimeSpan.FromMilliseconds(10)))
            {
                Application.DoEvents();

                if ((cancelTokenSource != null) && (cancelTokenSource.IsCancellationRequested))
                {
                    // Cancellation ends the wait by moving the shared source into the canceled
                    // state, unless the action has just completed it.
                    tcs.TrySetCanceled();
                }
            }

            // When the action returns the source's own task, a canceled wait surfaces here as an
            // AggregateException.
            return t.Result;
        }


          [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Task<T> EventToAsync<T>(Func<TaskCompletionSource<T>, CancellationTokenSource, object[], Task<T>> func, CancellationTokenSource cancelTokenSource, params object[] parameters)
        {
            var tcs = new TaskCompletionSource<T>();
            // If the function hands back this source's task, canceling the token cancels it.
            // TrySetCanceled ignores a source that has already completed. The registration is
            // released once the source completes, so it does not stay on a long-lived token.
            var registration = cancelTokenSource.Token.Register(() => tcs.TrySetCanceled());
            tcs.Task.ContinueWith(t => registration.Dispose());

            return func.Invoke(tcs, cancelTokenSource, parameters);
        }

          [MethodImpl(MethodImplOptions.NoInlining)]
        internal static async Task<T> AwaitTaskAsync<T>(Func<AutoResetEvent, object[], Task<T>> action, params object[] parameters)
        {
            // A null event is passed, so the action must not rely on signaling it.
            return await action(null, parameters);
        }
    }
}
