using System;
using System.Threading;
using System.Threading.Tasks;

namespace Lorvitor.SystemUtilities.Extensions {
    /// <summary>
    /// Class for extension helpers on TaskFactory.
    /// </summary>
    public static class TaskFactoryExtensions {

        /// <summary>
        /// Starts a new task on the default scheduler that keeps the calling thread's culture and UI culture.
        /// </summary>
        /// <param name="taskFactory">The factory to use to start the new task.  Extension method so this is ignored.</param>
        /// <param name="function">The action to perform.</param>
        /// <param name="cancellationToken">An optional cancellation token.</param>
        /// <param name="creationOptions">Optional creation options for the task.</param>
        /// <typeparam name="TResult">The type of result from the task.</typeparam>
        /// <returns>A new task, started as soon as it is created.</returns>
        public static Task<TResult> StartNewWithPersistedCulture<TResult>(this TaskFactory taskFactory, Func<TResult> function,
            CancellationToken cancellationToken = default(CancellationToken), TaskCreationOptions creationOptions = TaskCreationOptions.None) {
            // Validation happens before anything is scheduled, so bad arguments throw
            // synchronously and not from inside the task.
            if (taskFactory == null) {
                throw new ArgumentNullException(nameof(taskFactory));
            }

            if (function == null) {
                throw new ArgumentNullException(nameof(function));
            }


            //Need to persist the current thread's culture and UI culture explicitly since the thread being run on for this task could be cultureless
            var currentCulture = Thread.CurrentThread.CurrentCulture;
            var currentUiCulture = Thread.CurrentThread.CurrentUICulture;

            // TaskScheduler.Default is given explicitly so an ambient scheduler, such as a UI one,
            // is not used. The pool thread keeps the assigned culture after the task finishes.
            return taskFactory.StartNew(() => {
                //Persist the current culture
                Thread.CurrentThread.CurrentCulture = currentCulture;
                Thread.CurrentThread.CurrentUICulture = currentUiCulture;

                //Call the initial method that was to be invoked
                return function();
            }, cancellationToken, creationOptions, TaskScheduler.Default);
        }

        /// <summary>
        /// Starts a new task on the default scheduler that keeps the calling thread's culture and UI culture.
        /// </summary>
        /// <param name="taskFactory">The factory to use to start the new task.  Extension method so this is ignored.</param>
        /// <param name="action">The action to perform.</param>
        /// <param name="cancellationToken">An optional cancellation token.</param>
        /// <param name="creationOptions">Optional creation options for the task.</param>
        /// <returns>A new task, started as soon as it is created.</returns>
        public static Task StartNewWithPersistedCulture(this TaskFactory taskFactory, Action action, CancellationToken cancellationToken = default(CancellationToken), TaskCreationOptions creationOptions = TaskCreationOptions.None) {
            if (taskFactory == null) {
                throw new ArgumentNullException(nameof(taskFactory));
            }

            if (action == null) {
                throw new ArgumentNullException(nameof(action));
            }

            //Need to persist the current thread's culture and UI culture explicitly since the thread being run on for this task could be cultureless
            var currentCulture = Thread.CurrentThread.CurrentCulture;
            var currentUiCulture = Thread.CurrentThread.CurrentUICulture;

            return taskFactory.StartNew(() => {
                //Persist the current culture
                Thread.CurrentThread.CurrentCulture = currentCulture;
                Thread.CurrentThread.CurrentUICulture = currentUiCulture;

                //Call the initial method that was to be invoked
                action();
            }, cancellationToken, creationOptions, TaskScheduler.Default);
        }
    }
}
