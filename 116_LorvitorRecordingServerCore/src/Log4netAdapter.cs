// Written from its caller: a logger that writes to the program's log4net log under the type's name.
using System;
using log4net;
using Microsoft.Extensions.Logging;

namespace Lorvitor.RecordingServerCore
{
	public class Log4netAdapter : ILogger
	{
		readonly ILog _log;

		Log4netAdapter(ILog log) => _log = log;

		/// <summary>
		/// The constructor is private, so this is the only way to get an adapter; it writes to the
		/// log4net logger named after T.
		/// </summary>
		public static ILogger GetLogger<T>() => new Log4netAdapter(LogManager.GetLogger(typeof(T)));

		public IDisposable BeginScope<TState>(TState state) => null;

		/// <summary>
		/// Trace and Debug both map to log4net's debug level. Any other value, such as
		/// LogLevel.None, counts as disabled, so Log writes nothing for it.
		/// </summary>
		public bool IsEnabled(LogLevel logLevel) => logLevel switch
		{
			LogLevel.Trace or LogLevel.Debug => _log.IsDebugEnabled,
			LogLevel.Information => _log.IsInfoEnabled,
			LogLevel.Warning => _log.IsWarnEnabled,
			LogLevel.Error => _log.IsErrorEnabled,
			LogLevel.Critical => _log.IsFatalEnabled,
			_ => false
		};

		public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
		{
			// The level is checked before the formatter runs, so disabled messages are never
			// formatted. Only Critical reaches the default branch, because IsEnabled already
			// turned away every other value.
			if (!IsEnabled(logLevel)) return;
			var message = formatter(state, exception);
			switch (logLevel)
			{
				case LogLevel.Trace:
				case LogLevel.Debug: _log.Debug(message, exception); break;
				case LogLevel.Information: _log.Info(message, exception); break;
				case LogLevel.Warning: _log.Warn(message, exception); break;
				case LogLevel.Error: _log.Error(message, exception); break;
				default: _log.Fatal(message, exception); break;
			}
		}
	}
}
