/*
 * Declares storage for parameter descriptions; Save takes a new and a toUpdate description and
 * returns a description.
 */
using System.Collections.Generic;

namespace Lorvitor.ComponentModel.SettingsProviders
{
    public interface IParameterSettingsProvider
    {
        ParameterDescription Save(ParameterDescription parameter, ParameterDescription toUpdate);
        void Delete(ParameterDescription parameter);
        IList<ParameterDescription> GetParameters();
    }
}
