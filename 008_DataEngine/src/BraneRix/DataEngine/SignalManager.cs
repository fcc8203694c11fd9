/*
 * Collects derived-signal plugins and builds derived signals from them. SetDerivedSignalPlugins
 * keeps the plugins that implement IDerivedSignalPlugin, ListAutomaticallyDerivedSignals creates
 * and caches one signal per automatic plugin, and GetDerivedSignal creates one by ID on demand.
 * Cached signals that raise ProcessingDone are saved through the format and path given to
 * SetWritableFileFormat, so that call must come before processing finishes for anything to be
 * written. Dispose detaches those handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.ComponentModel;
using BraneRix.DataEngine.DerivedSignals;
using BraneRix.SignalProcessing.Filter;


namespace BraneRix.DataEngine
{
	public class SignalManager : IDerivedSignalsFactory, IDisposable
	{
		private List<IDerivedSignalPlugin> m_derivedSignalPlugins;
		/// <summary>
		/// Null until the first listing; if it is still empty after a listing, the next call
		/// rebuilds it.
		/// </summary>
		private List<IDerivedSignal> m_cachedSignals;
		private IWriteableFileFormat m_fileFormat;
		private string m_fileFormatPath;

		public event EventHandler FactoryUpdated;

		public SignalManager()
		{
			m_derivedSignalPlugins = new List<IDerivedSignalPlugin>();
		}

		#region IDerivedSignalsFactory Members

		public IDerivedSignal[] ListAutomaticallyDerivedSignals()
		{
			// create all signals we will expose to the libs
			if (m_cachedSignals != null && m_cachedSignals.Count > 0)
				return m_cachedSignals.ToArray();

			m_cachedSignals = new List<IDerivedSignal>();

			foreach (IDerivedSignalPlugin plugin in m_derivedSignalPlugins)
			{
				if (plugin.IsAutomatic)
				{
					// A plugin that throws while creating its signal is skipped, and the remaining
					// plugins are still listed.
					try
					{
						var d = plugin.CreateSignal() as IDerivedSignal;
						if (d != null)
						{
							// Only cached derived signals get the save handler; others are listed
							// without it.
							if (d is ICachedDerivedSignal)
							{
								(d as ICachedDerivedSignal).ProcessingDone += m_signalManager_SignalProcessed;
							}

							m_cachedSignals.Add(d);
						}
					}
					catch (Exception)
					{
					}
				}
			}

			return m_cachedSignals.ToArray();
		}

		void m_signalManager_SignalProcessed(object sender, SignalEventArgs e)
		{
			// Without both a path and a format, finished signals are not saved.
			if (string.IsNullOrEmpty(m_fileFormatPath))
				return;

			if (m_fileFormat == null)
				return;

			// Save the signal
			if (e.Signal is ICachedDerivedSignal)
				(e.Signal as ICachedDerivedSignal).SaveSignal(m_fileFormat, m_fileFormatPath);
		}

		public void SetDerivedSignalPlugins(IPlugin[] plugins)
		{
			if (plugins != null)
			{
				foreach(IPlugin plugin in plugins)
				{
					// Plugins accumulate across calls; nothing is removed or deduplicated.
					if(plugin is IDerivedSignalPlugin)
						m_derivedSignalPlugins.Add(plugin as IDerivedSignalPlugin);
				}

				if(FactoryUpdated != null)
					FactoryUpdated(this, new EventArgs());
			}
		}

		public void SetWritableFileFormat(IWriteableFileFormat format, string path)
		{
			m_fileFormat = format;
			m_fileFormatPath = path;
		}

		public IDerivedSignal GetDerivedSignal(string id)
		{
			// The two built-in IDs are compared case-sensitively and get new instances without
			// consulting any plugin.
			IDerivedSignal d = null;

			// rerefence
			if (id == "Rereference")
				return new RereferenceSignal(string.Empty);
			else if (id == "Baseline")
				return new BaselineSignal();

			// Plugin IDs are matched ignoring case and the first match wins; no match, or a result
			// that is not a DerivedSignal, returns null.
			foreach (IDerivedSignalPlugin p in m_derivedSignalPlugins)
			{
				if (string.Compare(p.ID, id, StringComparison.CurrentCultureIgnoreCase) == 0)
				{
					d = p.CreateSignal() as DerivedSignal;
					break;
				}

			}
			return d;
		}

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			if (m_cachedSignals == null || m_cachedSignals.Count == 0)
				return;

			foreach (IDerivedSignal d in m_cachedSignals)
			{
				if (d is ICachedDerivedSignal)
					(d as ICachedDerivedSignal).ProcessingDone -= m_signalManager_SignalProcessed;
			}
		}

		#endregion
	}
}
