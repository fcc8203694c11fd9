/*
 * Editor for derived signals whose inputs and epoch settings are set through write-only
 * properties.
 */
using System;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
	public interface IDerivedSignalEditor
	{
		ISignal[] DerivedSignals { set; }
		ISignal[] InputSignals { set; }

		TimeSpan EpochDuration { set; }
		bool SynchronizeEpochs { set; }
		bool IsFixedEpochDuration { set; }

		void Initialize();
		void Apply();
	}
}
