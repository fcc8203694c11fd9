// Stand-in for SmartThreadPool's pool, work-items group and work item (Amib.Threading), written for this
// build from BatchWorkflowRunner, their only caller: the library is not served here. The group runs
// its queued callbacks on the .NET thread pool, at most `concurrency` at a time, from Start on (items
// queued by a running item run too); when the last one has finished it raises OnIdle, then releases
// WaitForIdle. Cancel drops the items not yet started (running ones finish: no thread is aborted).
using System;
using System.Collections.Generic;
using System.Threading;
using Amib.Threading.Internal;

namespace Amib.Threading
{
	public interface IWorkItemResult : IWorkItemResult<object>
	{
	}

	public interface IWorkItemsGroup
	{
		event WorkItemsGroupIdleHandler OnIdle;
		void QueueWorkItem(WorkItemCallback callback, object state);
		void Start();
		void Cancel(bool abortExecution);
		void WaitForIdle();
	}

	public class SmartThreadPool : IDisposable
	{
		public IWorkItemsGroup CreateWorkItemsGroup(int concurrency)
		{
			return new WorkItemsGroup(concurrency);
		}

		public void Dispose()
		{
		}
	}

	internal class WorkItemsGroup : IWorkItemsGroup
	{
		private readonly int _concurrency;
		private readonly Queue<WorkItem> _waiting = new Queue<WorkItem>();
		private readonly ManualResetEvent _idle = new ManualResetEvent(true);
		private int _running;
		private bool _started;

		public event WorkItemsGroupIdleHandler OnIdle;

		public WorkItemsGroup(int concurrency)
		{
			_concurrency = Math.Max(1, concurrency);
		}

		public void QueueWorkItem(WorkItemCallback callback, object state)
		{
			lock (_waiting)
			{
				_waiting.Enqueue(new WorkItem(callback, state));
				_idle.Reset();
				Dispatch();
			}
		}

		public void Start()
		{
			lock (_waiting)
			{
				_started = true;
				Dispatch();
			}
		}

		public void Cancel(bool abortExecution)
		{
			lock (_waiting)
			{
				_waiting.Clear();
				if (_running == 0)
					_idle.Set();
			}
		}

		public void WaitForIdle()
		{
			_idle.WaitOne();
		}

		// called under the lock
		private void Dispatch()
		{
			while (_started && _running < _concurrency && _waiting.Count > 0)
			{
				WorkItem item = _waiting.Dequeue();
				_running++;
				ThreadPool.QueueUserWorkItem(_ => Run(item));
			}
		}

		private void Run(WorkItem item)
		{
			try
			{
				item.Execute();
			}
			finally
			{
				bool idle;
				lock (_waiting)
				{
					_running--;
					Dispatch();
					idle = _running == 0 && _waiting.Count == 0;
				}
				if (idle)
				{
					if (OnIdle != null)
						OnIdle(this);
					lock (_waiting)
					{
						if (_running == 0 && _waiting.Count == 0)
							_idle.Set();
					}
				}
			}
		}
	}
}

namespace Amib.Threading.Internal
{
	internal class WorkItem
	{
		private readonly WorkItemCallback _callback;
		private readonly object _state;

		public WorkItem(WorkItemCallback callback, object state)
		{
			_callback = callback;
			_state = state;
		}

		public object Result { get; private set; }
		public Exception Exception { get; private set; }

		public void Execute()
		{
			try
			{
				Result = _callback(_state);
			}
			catch (Exception e)
			{
				Exception = e;
			}
		}
	}
}
