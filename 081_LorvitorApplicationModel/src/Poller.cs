namespace Lorvitor.ApplicationModel
{
	using System;
	using System.Threading;
	using System.Threading.Tasks;

	/// <summary>
	/// Allows polling the indexer for changes.
	/// </summary>
	public class Poller<T> : IDisposable
	{
		/// <summary>
		/// The delegate used to fetch the remote state
		/// </summary>
		private readonly Func<Task<T>> _pollingDelegate;

		/// <summary>
		/// The delegate used to update the current state
		/// </summary>
		private readonly Func<T, Task> _updateDelegate;

		/// <summary>
		/// The delegate used to report exceptions
		/// </summary>
		private readonly Func<Exception, Task> _exceptionHandlingDelegate;

		/// <summary>
		/// The timer used for polling the indexer
		/// </summary>
		private readonly Timer _timer;

		/// <summary>
		/// The polling interval (in ms)
		/// </summary>
		private readonly int _defaultIntervalInMilliseconds;

		/// <summary>
		/// Whether polling and updating should take place
		/// </summary>
		private Boolean _active;

		/// <summary>
		/// The previous remote state value
		/// </summary>
		private T _previousState;

		/// <summary>
		/// Whether we've been disposed
		/// </summary>
		private Boolean _isDisposed;

		/// <summary>
		/// Lock object
		/// </summary>
		private readonly SemaphoreSlim _lock = new SemaphoreSlim(1, 1);

		/// <summary>
		/// Initializes a new instance of a Poller
		/// </summary>
		/// <param name="intervalInMilliseconds">The polling interval</param>
		/// <param name="pollingDelegate">The delegate used to obtain the state</param>
		/// <param name="updateDelegate">The delegate the poller will use to update state</param>
		/// <param name="exceptionHandlingDelegate">The delegate the poller will use to report exceptions</param>
		public Poller(int intervalInMilliseconds, Func<Task<T>> pollingDelegate, Func<T, Task> updateDelegate, Func<Exception, Task> exceptionHandlingDelegate)
		{
			_pollingDelegate = pollingDelegate;
			_updateDelegate = updateDelegate;
			_exceptionHandlingDelegate = exceptionHandlingDelegate;

			_defaultIntervalInMilliseconds = intervalInMilliseconds;
			_timer = new Timer(HandleTimerCallback, null, -1, -1);
		}

		/// <summary>
		/// Toggle update polling
		/// </summary>
		private Boolean Active
		{
			get { return _active; }
			set
			{
				if (_active == value)
				{
					return;
				}

				_active = value;
				_previousState = default(T);

				if (_active)
				{
					_timer.Change(0, _defaultIntervalInMilliseconds);
				}
				else
				{
					_timer.Change(-1, -1);
				}
			}
		}

		/// <summary>
		/// Executed when timer fires
		/// </summary>
		private async void HandleTimerCallback(object state)
		{
			try
			{
				await CheckForUpdates();
			}
			catch (Exception)
			{
				// Nothing can observe exceptions raised from a timer callback
			}
		}

		/// <summary>
		/// Checks for current state changes based on the polling delegate
		/// </summary>
		private async Task CheckForUpdates()
		{
			await _lock.WaitAsync();

			try
			{
				if (!Active)
					return;

				var result = await _pollingDelegate();
				if ((result != null && !result.Equals(_previousState)) || (result == null && _previousState != null))
				{
					_previousState = result;
					await _updateDelegate(result);
				}
			}
			catch (Exception e)
			{
				await _exceptionHandlingDelegate(e);
				_previousState = default(T);
			}
			finally
			{
				if (!_isDisposed)
					_lock.Release();
			}
		}

		/// <summary>
		/// Explicitly trigger polling outside of the normal window
		/// </summary>
		public async Task<T> Trigger()
		{
			await _lock.WaitAsync();

			try
			{
				_previousState = await _pollingDelegate();
			}
			catch (Exception e)
			{
				await _exceptionHandlingDelegate(e);
				_previousState = default(T);
				throw;
			}
			finally
			{
				if (!_isDisposed)
					_lock.Release();
			}

			return _previousState;
		}

		/// <summary>
		/// Toggles update checking on
		/// </summary>
		public void Start()
		{
			Active = true;
		}

		/// <summary>
		/// Toggles update checking off
		/// </summary>
		public void Stop()
		{
			Active = false;
		}

		public void Dispose()
		{
			_isDisposed = true;
			_timer?.Dispose();
			_lock?.Dispose();
		}
	}
}
