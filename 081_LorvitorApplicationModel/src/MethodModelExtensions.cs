/*
 * Builds a MethodDocument view model from a method model and both managers, and returns its text
 * description trimmed of surrounding whitespace.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ParameterLibrary.Models;

namespace Lorvitor.ApplicationModel
{
    public static class MethodModelExtensions
    {
        public static string ToTextDescription(this MethodModel model, IEventManager eventManager, ISignalTypeManager signalTypeManager)
        {
            var doc = new ViewModels.MethodDocument(model,
                eventManager,
                signalTypeManager);

            return doc.Description.TextDescription.Trim();
        }
    }
}
