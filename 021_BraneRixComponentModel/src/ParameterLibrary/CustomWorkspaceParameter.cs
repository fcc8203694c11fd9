/*
 * Wraps a custom parameter so it can be listed and evaluated like other workspace parameters. The
 * constructor copies the label, category and description from the custom parameter and stores its
 * JSON as the definition. Value requests go to the workspace's interpreter, which runs the active
 * value's definition, and the result is then formatted. From builds a read-only instance from a
 * method model, with a description generated from that model.
 */
using BraneRix.ComponentModel.ViewModels;
using BraneRix.ParameterLibrary.Models;

namespace BraneRix.ComponentModel.ParameterLibrary
{
    public class CustomWorkspaceParameter : WorkspaceParameter
    {
        private readonly bool _isReadOnly;

        public CustomWorkspaceParameter(CustomParameter parameter, bool isReadOnly)
        {
            this.Parameter = parameter;
            this._isReadOnly = isReadOnly;
            this.Definition = parameter.ToJson();
            this.Label = parameter.Name.Value;
            this.Unit = "";
            this.Category = parameter.Category.Value;
            this.Description = parameter.Description;
        }

        public static CustomWorkspaceParameter From(MethodModel model, IEventManager eventManager, ISignalTypeManager signalTypeManager)
        {
            var custom = new CustomParameter(model)
            {
                Description = CreateDescriptionFor(model, eventManager, signalTypeManager)
            };
            // Parameters built from a model are always read-only, so CanWrite reports false.
            return new CustomWorkspaceParameter(custom,true);
        }

        public static string CreateDescriptionFor(MethodModel model, IEventManager eventManager, ISignalTypeManager signalTypeManager)
        {
            var document = new MethodDocument(model, eventManager, signalTypeManager);
            return document.Description.TextDescription;
        }

        public CustomParameter Parameter { get; private set; }

        public override bool CanWrite
        {
            get
            {
                return !this._isReadOnly;
            }
        }

        /// <summary>
        /// Interprets the active value's definition and formats the raw result; the value stored by
        /// the base class is not used.
        /// </summary>
        public object GetValue(IInterpreter interpreter)
        {
            var value = interpreter.Interpret(Parameter.Active.Value.Definition);

            return Parameter.Active.Value.Format(value);
        }

        /// <summary>
        /// Evaluates once through GetValue and then applies the active value's string formatting to
        /// that already formatted result.
        /// </summary>
        public string GetValueAsString(IInterpreter interpreter)
        {
            var value = GetValue(interpreter);
            return Parameter.Active.Value.FormatAsString(value);
        }

        public override object GetValue(IWorkspace workspace)
        {
            return GetValue(workspace.Interpreter);
        }

        public override string GetValueAsString(IWorkspace workspace)
        {
            return GetValueAsString(workspace.Interpreter);
        }
    }
}
