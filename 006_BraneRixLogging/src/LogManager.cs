// Written from its callers: ILogManager came with no class implementing it; its one caller is the log viewer (the
// workspace's log manager). Loggers registered under an id write through Logger (an open CompositeLogger over them); Logs
// reads back the entries a DbLogger wrote into a database, in the order they were written.
using System.Collections.Generic;
using System.Linq;
using BraneRix.ComponentModel;
using IData = Lorvitor.ComponentModel.IData;

namespace BraneRix.Logging
{
    public class LogManager : ILogManager
    {
        private readonly Dictionary<string, ILogger> _loggers = new Dictionary<string, ILogger>();
        private readonly Loggers.CompositeLogger _logger = new Loggers.CompositeLogger(new Logger[0]);

        public LogManager()
        {
            _logger.Open();
        }

        public ILogger Logger { get { return _logger; } }

        public bool RegisterLogger(string id, ILogger logger)
        {
            if (logger == null || _loggers.ContainsKey(id))
                return false;
            _loggers.Add(id, logger);
            _logger.AddChild(logger);
            return true;
        }

        public bool UnregisterLogger(string id)
        {
            return UnregisterLogger(id, true);
        }

        public bool UnregisterLogger(string id, bool close)
        {
            if (!_loggers.TryGetValue(id, out var logger))
                return false;
            _loggers.Remove(id);
            _logger.RemoveChild(logger);
            if (close && logger is Logger closable)
                closable.Close();
            return true;
        }

        public bool ContainsLogger(string id)
        {
            return _loggers.ContainsKey(id);
        }

        public void Close()
        {
            foreach (var id in _loggers.Keys.ToArray())
                UnregisterLogger(id, true);
        }

        public ILogEntry[] Logs(IData data)
        {
            if (data == null)
                return new ILogEntry[0];
            return Lorvitor.ComponentModel.Extensions.DataExtensions.ConvertTo<LogEntry>(data.All<LogEntry>()).Cast<ILogEntry>().ToArray();
        }
    }
}
