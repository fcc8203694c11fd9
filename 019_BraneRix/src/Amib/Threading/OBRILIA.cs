#region

using System;
using System.Threading;

#endregion

namespace Amib.Threading
{
	#region nested support types

	#region Nested type: IWorkItemResult

	/// <summary>
	/// Represents the result of a work item
	/// </summary>
	public interface IWorkItemResult<TResult> : IWaitableResult
	{
		#region Public Properties

		/// <summary>
		/// Gets an indication if the work item has completed.
		/// </summary>
		bool IsCompleted { get; }

		/// <summary>
		/// Gets an indication if the work item has canceled.
		/// </summary>
		bool IsCanceled { get; }

		/// <summary>
		/// Returns the result of the work item.
		/// If the work item didn't run yet then the caller waits.
		/// If the work item cancelled then it throws the WorkItemCancelException exception.
		/// If the work item failed then the method re throws the exception.
		/// </summary>
		TResult Result { get; }

		/// <summary>
		/// Returns the exception if occured otherwise returns null.
		/// </summary>
		object Exception { get; }

		/// <summary>
		/// Get the user state object where the user can load the work item's
		/// result.
		/// </summary>
		object State { get; }

		#endregion

		#region Methods

		/// <summary>
		/// Returns the result of the work item.
		/// If the work item didn't run yet then the caller waits.
		/// If the work item cancelled then it throws the WorkItemCancelException exception.
		/// If the work item failed then the method re throws the exception.
		/// </summary>
		/// <returns></returns>
		TResult GetResult();

		/// <summary>
		/// Returns the result of the work item.
		/// If the work item didn't run yet then the caller waits until timeout.
		/// </summary>
		/// <param name="timeout">
		/// The amount of time to wait for the result.
		/// </param>
		/// <param name="exitContext">
		/// The exitContext parameter indicates whether to exit the synchronization
		/// domain for the context before the wait (if in a synchronized context), and reacquire it.
		/// </param>
		/// <returns>
		/// If the work item completed then the result of the work item.
		/// If the work item cancelled then it throws the Exceptions.WorkItemCancelException
		/// exception.
		/// If the work item timeout expired then it throws the WorkItemTimeoutException.
		/// If the work item failed then it throws the WorkItemResultException.For inspecting the
		/// inner exception Exceptions.WorkItemResultException.InnerException property. 
		/// </returns>
		TResult GetResult(TimeSpan timeout, bool exitContext);

		/// <summary>
		/// Returns the result of the work item.
		/// If the work item didn't run yet then the caller waits until timeout.
		/// </summary>
		/// <param name="millisecondsTimeout">
		/// The number of milliseconds to wait, or -1 to wait indefinitely.
		/// </param>
		/// <param name="exitContext">
		/// The exitContext parameter indicates whether to exit the synchronization
		/// domain for the context before the wait (if in a synchronized context), and reacquire it.
		/// </param>
		/// <returns>
		/// If the work item completed then the result of the work item.
		/// If the work item cancelled then it throws the Exceptions.WorkItemCancelException
		/// exception.
		/// If the work item timeout expired then it throws the WorkItemTimeoutException.
		/// If the work item failed then it throws the WorkItemResultException.For inspecting the
		/// inner exception Exceptions.WorkItemResultException.InnerException property. 
		/// </returns>
		TResult GetResult(Int32 millisecondsTimeout, Boolean exitContext);

		/// <summary>
		/// Returns the result of the work item.
		/// If the work item didn't run yet then the caller waits until timeout or
		/// the cancelWaitHandle is signaled.
		/// </summary>
		/// <param name="timeout">
		/// The amount of time to wait for the result.
		/// </param>
		/// <param name="exitContext">
		/// The exitContext parameter indicates whether to exit the synchronization
		/// domain for the context before the wait (if in a synchronized context), and reacquire it.
		/// </param>
		/// <param name="cancelWaitHandle">
		/// A WaitHandle that can be signaled if the caller want to cancel the GetResult.
		/// </param>
		/// <returns>
		/// If the work item completed then the result of the work item.
		/// If the work item cancelled then it throws the Exceptions.WorkItemCancelException
		/// exception.
		/// If the work item timeout expired then it throws the WorkItemTimeoutException.
		/// If the work item failed then it throws the WorkItemResultException.For inspecting the
		/// inner exception Exceptions.WorkItemResultException.InnerException property. 
		/// </returns>
		TResult GetResult(TimeSpan timeout, Boolean exitContext, WaitHandle cancelWaitHandle);

		/// <summary>
		/// Returns the result of the work item.
		/// If the work item didn't run yet then the caller waits until timeout or
		/// the cancelWaitHandle is signaled.
		/// </summary>
		/// <param name="millisecondsTimeout">
		/// The number of milliseconds to wait, or -1 to wait indefinitely.
		/// </param>
		/// <param name="exitContext">
		/// The exitContext parameter indicates whether to exit the synchronization
		/// domain for the context before the wait (if in a synchronized context), and reacquire it.
		/// </param>
		/// <param name="cancelWaitHandle">
		/// A WaitHandle that can be signaled if the caller want to cancel the GetResult.
		/// </param>
		/// <returns>
		/// If the work item completed then the result of the work item.
		/// If the work item cancelled then it throws the Amib.Threading.Exceptions.WorkItemCancelException
		/// exception.
		/// If the work item timeout expired then it throws the Amib.Threading.WorkItemTimeoutException.
		/// If the work item failed then it throws the Amib.Threading.Exceptions.WorkItemResultException.For inspecting the
		/// inner exception Exceptions.WorkItemResultException.InnerException property. 
		/// </returns>
		TResult GetResult(Int32 millisecondsTimeout, Boolean exitContext, WaitHandle cancelWaitHandle);

		/// <summary>
		/// Returns the result of the work item.
		/// If the work item didn't run yet then the caller waits until the work item completes.
		/// If the work item completed then the return value is True.
		/// If the work item cancelled then it throws the Exceptions.WorkItemCancelException
		/// exception and e is null.
		/// If the work item failed then the return value is False and the e holds the exception.
		/// </summary>
		/// <param name="e">
		/// The exception that was raised inside the GetResult.
		/// e holds the exception only if the GetResult failed. Otherwise e is null.
		/// </param>
		/// <returns>
		/// The result of the work item.
		/// </returns>
		TResult GetResult(out Exception e);

		/// <summary>
		/// Returns the result of the work item.
		/// If the work item didn't run yet then the caller waits until timeout.
		/// If the work item completed then the return value is True.
		/// If the timeout expired the method returns False and e is null.
		/// If the work item cancelled then it throws the Exceptions.WorkItemCancelException
		/// exception and e is null.
		/// If the work item failed then the return value is False and the e holds the exception.
		/// </summary>
		/// <param name="millisecondsTimeout">
		/// The number of milliseconds to wait, or -1 to wait indefinitely.
		/// </param>
		/// <param name="exitContext">
		/// The exitContext parameter indicates whether to exit the synchronization
		/// domain for the context before the wait (if in a synchronized context), and reacquire it.
		/// </param>
		/// <param name="e">
		/// The exception that was raised inside the GetResult.
		/// e holds the exception only if the GetResult failed. Otherwise e is null.
		/// </param>
		/// <returns>
		/// If the work item completed then the return true. Otherwise false.
		/// </returns>
		TResult GetResult(Int32 millisecondsTimeout, Boolean exitContext, out Exception e);

		/// <summary>
		/// Returns the result of the work item.
		/// If the work item didn't run yet then the caller waits until timeout.
		/// If the work item completed then the return value is True.
		/// If the timeout expired then the method returns False and e is null.
		/// If the work item cancelled then it throws the Exceptions.WorkItemCancelException
		/// exception and e is null.
		/// If the work item failed then the return value is False and the e holds the exception.
		/// </summary>
		/// <param name="timeout">
		/// The amount of time to wait for the result.
		/// </param>
		/// <param name="exitContext">
		/// The exitContext parameter indicates whether to exit the synchronization
		/// domain for the context before the wait (if in a synchronized context), and reacquire it.
		/// </param>
		/// <param name="e">
		/// The exception that was raised inside the GetResult.
		/// e holds the exception only if the GetResult failed. Otherwise e is null.
		/// </param>
		/// <returns>
		/// If the work item completed then the return true. Otherwise false.
		/// </returns>
		TResult GetResult(TimeSpan timeout, Boolean exitContext, out Exception e);

		/// <summary>
		/// Returns the result of the work item.
		/// If the work item didn't run yet then the caller waits until timeout or
		/// the cancelWaitHandle is signaled.
		/// </summary>
		/// <param name="millisecondsTimeout">
		/// The number of milliseconds to wait, or -1 to wait indefinitely.
		/// </param>
		/// <param name="exitContext">
		/// The exitContext parameter indicates whether to exit the synchronization
		/// domain for the context before the wait (if in a synchronized context), and reacquire it.
		/// </param>
		/// <param name="cancelWaitHandle">
		/// A WaitHandle that can be signaled if the caller want to cancel the GetResult.
		/// </param>
		/// <param name="e">
		/// The exception that was raised inside the GetResult.
		/// e holds the exception only if the GetResult failed. Otherwise e is null.
		/// </param>
		/// <returns>
		/// If the work item completed then the return true. Otherwise false.
		/// </returns>
		TResult GetResult(Int32 millisecondsTimeout, Boolean exitContext, WaitHandle cancelWaitHandle, out Exception e);

		/// <summary>
		/// Returns the result of the work item.
		/// If the work item didn't run yet then the caller waits until timeout or
		/// the cancelWaitHandle is signaled.
		/// </summary>
		/// <param name="timeout">
		/// The amount of time to wait for the result.
		/// </param>
		/// <param name="exitContext">
		/// The exitContext parameter indicates whether to exit the synchronization
		/// domain for the context before the wait (if in a synchronized context), and reacquire it.
		/// </param>
		/// <param name="cancelWaitHandle">
		/// A WaitHandle that can be signaled if the caller want to cancel the GetResult.
		/// </param>
		/// <param name="e">
		/// The exception that was raised inside the GetResult.
		/// e holds the exception only if the GetResult failed. Otherwise e is null.
		/// </param>
		/// <returns>
		/// If the work item completed then the return true. Otherwise false.
		/// </returns>
		TResult GetResult(TimeSpan timeout, Boolean exitContext, WaitHandle cancelWaitHandle, out Exception e);

		/// <summary>
		/// Cancels the work item execution.
		///If the work item is in the queue then it will not execute.
		///If the work item is completed, it will remain completed.
		///If the work item is in progress then the user can check the SmartThreadPool.WIGStartInfo.CancelWorkItemsOnWorkItemsGroupCancel
		///property to check if it needs to stop.
		/// </summary>
		/// <returns>Returns true if the work item was not completed, otherwise false.</returns>
		Boolean Cancel();

		/// <summary>
		/// Cancels the work item execution with option to stop if already running
		///If the work item is in the queue then it will not execute.
		///If the work item is completed, it will remain completed.
		///If the work item is in progress and abortExecution is false
		///then the user can check the SmartThreadPool.WIGStartInfo.CancelWorkItemsOnWorkItemsGroupCancel
		///property to check if it needs to stop. if abortExecution param is true then the thread
		///executing the work item will be aborted. 
		/// </summary>
		/// <param name="abortExecution">Indicates whather to abort the currently running workItem</param>
		/// <returns>Returns true if the work item was not completed, otherwise false.</returns>
		Boolean Cancel(Boolean abortExecution);

		/// <summary>
		/// Get the work item's priority
		/// </summary>
		WorkItemPriority WorkItemPriority { get; }

		#endregion
	}

	#endregion

	#region Nested type: IWaitableResult

	/// <summary>
	/// Lets a waitable object hand out its work-item result, either untyped or typed to the result.
	/// </summary>
	public interface IWaitableResult
	{
		IWorkItemResult GetWorkItemResult();

		IWorkItemResult<TResult> GetWorkItemResultT<TResult>();
	}

	#endregion

	#region Nested type: ISTPPerformanceCountersReader

	/// <summary>
	/// With this interface you can implement a reader for STP performance counters
	/// </summary>
	public interface ISTPPerformanceCountersReader
	{
		/// <summary>
		/// These counters are read-only snapshots of pool activity.
		/// </summary>
		long WorkItemsQueued { get; }
		long WorkItemsProcessed { get; }
		long ActiveThreads { get; }
		long InUseThreads { get; }
	}

	#endregion

	#region Nested type: CallToPostExecute

	/// <summary>
	/// WorkItemInfo flags
	/// </summary>
	[Flags]
	public enum CallToPostExecute
	{
		/// <summary>
		/// Never call to the PostExecute call back
		/// </summary>
		Never = 0x00,

		/// <summary>
		/// Call to the PostExecute only when the work item is canceled.
		/// </summary>
		WhenWorkItemCanceled = 0x01,

		/// <summary>
		/// Call to the PostExecute only when the work item is not canceled.
		/// </summary>
		WhenWorkItemNotCanceled = 0x02,

		/// <summary>
		/// Always call to the PostExecute.
		/// </summary>
		Always = WhenWorkItemCanceled | WhenWorkItemNotCanceled
	}

	#endregion

	#region Nested type: WorkItemPriority

	/// <summary>
	/// The priority of a work item
	/// </summary>
	/// <remarks>
	/// The higher the priority a work items has, the
	/// sooner it will be executed.
	/// </remarks>
	public enum WorkItemPriority
	{
		/// <summary>
		/// The order of the members sets the ranking: Lowest is 0 and Highest is 4. Inserting or
		/// reordering members changes the stored numeric values.
		/// </summary>
		Lowest,
		BelowNormal,
		Normal,
		AboveNormal,
		Highest
	}

	#endregion

	#region Nested type: PostExecuteWorkItemCallback

	/// <summary>
	/// A delegate to use with Post executions.
	/// </summary>
	public delegate void PostExecuteWorkItemCallback<TResult>(IWorkItemResult<TResult> wir);

	#endregion

	#endregion
}

namespace Amib.Threading.Internal
{
	#region nested support types

	#region Nested type: IHasWorkItemPriority

	/// <summary>
	/// Exposes a priority so that queues can order the items they hold.
	/// </summary>
	public interface IHasWorkItemPriority
	{
		WorkItemPriority WorkItemPriority { get; }
	}

	#endregion

	#region Nested type: IInternalWorkItemResult

	internal interface IInternalWorkItemResult
	{
		event WorkItemStateCallback OnWorkItemStarted;

		event WorkItemStateCallback OnWorkItemCompleted;
	}

	/// <summary>
	/// Receives the work item whose state changed, either started or completed.
	/// </summary>
	internal delegate void WorkItemStateCallback(WorkItem workItem);

	#endregion

	#region Nested type: IInternalWaitableResult

	internal interface IInternalWaitableResult
	{
		IWorkItemResult GetWorkItemResult();
	}

	#endregion

	#endregion
}
