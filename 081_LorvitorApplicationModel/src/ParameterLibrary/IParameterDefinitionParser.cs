/*
 * Turns a definition string into an IParameter within a given parameter collection.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ParameterLibrary;

namespace Lorvitor.ApplicationModel.ParameterLibrary
{
    public interface IParameterDefinitionParser
    {
        IParameter Parse(IParameters parameters, string definition);
    }
}
