/*
 * Declares loading sensors and saving them as lists to add and to remove.
 */
using System.Collections.Generic;

namespace Lorvitor.ComponentModel.SettingsProviders
{
    public interface ISensorSettingsProvider
    {
        IList<ISensor> Load();
        void Save(IList<ISensor> toAdd, IList<ISensor> toRemove);
    }
}
