/*
 * Wraps calls made over gRPC and turns their outcome into connection-state changes. A call that
 * throws RpcException marks the connection inactive and rethrows, and a call that completes marks
 * it active. The active and inactive callbacks fire only on a transition, so repeated failures or
 * repeated successes raise nothing more. Deputies handed out by GetDeputy let other code report
 * the same transitions through events into this shared state, and Dispose detaches them.
 */
using Grpc.Core;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Lorvitor.RecordingServerCore
{
	public class ConnectionMonitor : IDisposable
	{
		private readonly Action _onConnectionBecomesActiveDelegate;
		private readonly Action _onConnectionBecomesInactiveDelegate;
		private readonly Action _onSavingDelegate;
		private readonly Action _onSavedDeleted;
		/// <summary>
		/// Starts true, so the first successful call raises no active callback, while the first
		/// RpcException raises the inactive one.
		/// </summary>
		private bool _connectionActive = true;
		private readonly List<ConnectionMonitorDeputy> _deputies = new List<ConnectionMonitorDeputy>();

		public ConnectionMonitor(Action onConnectionBecomesActiveDelegate, Action onConnectionBecomesInactiveDelegate)
		{
			_onConnectionBecomesActiveDelegate = onConnectionBecomesActiveDelegate;
			_onConnectionBecomesInactiveDelegate = onConnectionBecomesInactiveDelegate;
		}

		public ConnectionMonitor(Action onConnectionBecomesActiveDelegate, Action onConnectionBecomesInactiveDelegate, Action onSaving, Action onSaved)
		{
			_onConnectionBecomesActiveDelegate = onConnectionBecomesActiveDelegate;
			_onConnectionBecomesInactiveDelegate = onConnectionBecomesInactiveDelegate;
			_onSavingDelegate = onSaving;
			_onSavedDeleted = onSaved;
		}

		/// <summary>
		/// Only RpcException counts as a lost connection; any other exception passes through with
		/// the state unchanged and no callback.
		/// </summary>
		public T ExecuteGet<T>(Func<T> function)
		{
			T result;
			try
			{
				result = function.Invoke();
			}
			catch (RpcException)
			{
				OnConnectionInactive();
				throw;
			}
			OnConnectionActive();

			return result;
		}

		public void ExecuteSave(Action function)
		{
			try
			{
				function.Invoke();
			}
			catch (RpcException)
			{
				OnConnectionInactive();
				throw;
			}
			OnConnectionActive();
		}

		/// <summary>
		/// The saving callback runs before the action, and the saved callback runs only once the
		/// action completes. When the action throws RpcException, the saved callback is skipped.
		/// </summary>
		public async Task ExecuteSaveAsync(Func<Task> action)
		{
			try
			{
				_onSavingDelegate.Invoke();
				await action.Invoke();
				_onSavedDeleted.Invoke();
			}
			catch (RpcException)
			{
				OnConnectionInactive();
				throw;
			}
			OnConnectionActive();
		}

		public async Task<TResult> ExecuteSaveAsync<TResult>(Func<Task<TResult>> action)
		{
			TResult result;
			try
			{
				_onSavingDelegate.Invoke();
				result = await action.Invoke();
				_onSavedDeleted.Invoke();
			}
			catch (RpcException)
			{
				OnConnectionInactive();
				throw;
			}
			OnConnectionActive();
			return result;
		}

		public async Task<TResult> ExecuteGetAsync<TResult>(Func<Task<TResult>> action)
		{
			TResult result;
			try
			{
				result = await action.Invoke();
			}
			catch (RpcException)
			{
				OnConnectionInactive();
				throw;
			}
			OnConnectionActive();
			return result;
		}



		/// <summary>
		/// Example: after one RpcException the flag is false. The next success sets it true and
		/// invokes the active callback once, and later successes return here early.
		/// </summary>
		private void OnConnectionActive()
		{
			if (_connectionActive)
			{
				// we are already active
				return;
			}
			_connectionActive = true;
			_onConnectionBecomesActiveDelegate.Invoke();
		}

		private void OnConnectionInactive()
		{
			if (!_connectionActive)
			{
				// we are already inactive
				return;
			}
			_connectionActive = false;
			_onConnectionBecomesInactiveDelegate.Invoke();
		}

		public ConnectionMonitorDeputy GetDeputy()
		{
			var deputy = new ConnectionMonitorDeputy();
			deputy.ConnectionInactive += OnDeputyConnectionInactive;
			deputy.ConnectionActive += OnDeputyConnectionActive;
			_deputies.Add(deputy);
			return deputy;
		}

		private void OnDeputyConnectionActive(object sender, EventArgs e)
		{
			OnConnectionActive();
		}

		private void OnDeputyConnectionInactive(object sender, EventArgs e)
		{
			OnConnectionInactive();
		}

		/// <summary>
		/// Only unsubscribes and forgets the deputies. A deputy still held elsewhere can raise its
		/// events, but they no longer reach this monitor.
		/// </summary>
		public void Dispose()
		{
			foreach (var deputy in _deputies)
			{
				deputy.ConnectionInactive -= OnDeputyConnectionInactive;
				deputy.ConnectionActive -= OnDeputyConnectionActive;
			}
			_deputies.Clear();
		}
	}

	/// <summary>
	/// Holds no state of its own; each Inform call raises its event, and nothing happens if no
	/// monitor is subscribed.
	/// </summary>
	public class ConnectionMonitorDeputy
	{
		public event EventHandler ConnectionInactive;
		public event EventHandler ConnectionActive;

		public void InformConnectionActive()
		{
			ConnectionActive?.Invoke(this, EventArgs.Empty);
		}

		public void InformConnectionInactive()
		{
			ConnectionInactive?.Invoke(this, EventArgs.Empty);
		}
	}
}
