using BraneRix.ComponentModel.ViewModels;
using BraneRix.ParameterLibrary.Models;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Extensions for method models
    /// </summary>
    public static class MethodModelExtensions
    {
        /// <summary>
        /// Get the plain text variant of the method description
        /// </summary>
        /// <param name="model"></param>
        /// <param name="eventManager"></param>
        /// <param name="signalTypeManager"></param>
        /// <returns></returns>
        public static string ToTextDescription(this MethodModel model, IEventManager eventManager, ISignalTypeManager signalTypeManager)
        {
            MethodDocument doc = new MethodDocument(model, eventManager, signalTypeManager);
            // Trimmed so that leading or trailing whitespace from the generated document does not
            // reach the caller.
            return doc.Description.TextDescription.Trim();
        }
    }
}
