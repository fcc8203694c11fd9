/*
 * Builds a text description for a method model by wrapping it in a MethodDocument with the given
 * event and signal-type managers and returning that document's description text.
 */
using Lorvitor.ApplicationModel.ViewModels;
using Lorvitor.ComponentModel;
using Lorvitor.ParameterLibrary.Models;

namespace Lorvitor.ApplicationModel
{
    public static class ParameterHelper
    {
        public static string CreateDescriptionForParameter(MethodModel model, IEventManager eventManager, ISignalTypeManager signalTypeManager)
        {
            var document = new MethodDocument(model, eventManager, signalTypeManager);
            return document.Description.TextDescription;
        }
    }
}
