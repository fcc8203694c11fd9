/*
 * Declares a write-only IParameters property, so implementers receive parameters but expose no
 * getter.
 */
using Lorvitor.ParameterLibrary;

namespace Lorvitor.ApplicationModel
{
    public interface IReceiveInputParameters
    {
        IParameters Parameters { set; }
    }
}
