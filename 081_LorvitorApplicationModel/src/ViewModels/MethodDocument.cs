using System;
using System.Windows.Forms;
using BraneRix.ComponentModel.ViewModels;
using Lorvitor.ComponentModel;
using Lorvitor.ParameterLibrary.Models;
using Lorvitor.SystemUtilities;
using MethodDescription = BraneRix.ParameterLibrary.Models.MethodDescription;
using MethodDescriptionPart = BraneRix.ParameterLibrary.Models.MethodDescriptionPart;

namespace Lorvitor.ApplicationModel.ViewModels
{
    /// <summary>
    /// Presents a method's description as text with links; clicking a link raises the selection
    /// request for that part's kind, passing the part's id.
    /// The description is read by MethodDescription, the one reader of the "$[kind:id:name]"
    /// links in the program; marker filters and signal groups are labelled through the managers.
    /// </summary>
    public class MethodDocument
    {
        public event EventHandler<EventArgs<string>> RequestSignalSelection;
        public event EventHandler<EventArgs<string>> RequestMarkerSelection;
        public event EventHandler<EventArgs<string>> RequestSecondsSelection;
        public event EventHandler<EventArgs<string>> RequestPositiveValueSelection;
        public event EventHandler<EventArgs<string>> RequestValueSelection;
        public event EventHandler<EventArgs<string>> RequestPeriodSelection;

        private readonly IEventManager _eventManager;
        private readonly ISignalTypeManager _signalTypeManager;
        private MethodDescription _description;

        public MethodDocument(MethodModel method, IEventManager eventManager, ISignalTypeManager signalTypeManager)
        {
            Method = method;
            _eventManager = eventManager;
            _signalTypeManager = signalTypeManager;
        }

        public MethodModel Method { get; }

        /// <summary>Built on first use and kept.</summary>
        public MethodDescription Description => _description ?? (_description = new MethodDescription(Method.Description, ArgumentFor,
            defs => _eventManager.GetFilterLabel(defs), group => _signalTypeManager.GetSignalGroupLabel(group)));

        /// <summary>The description reader needs only an argument's values.</summary>
        private BraneRix.ParameterLibrary.Models.MethodArgument ArgumentFor(string fullUid)
        {
            MethodArgument argument = Method.Arguments[fullUid];
            return argument == null ? null : new BraneRix.ParameterLibrary.Models.MethodArgument(argument.FullUid, BraneRix.ParameterLibrary.Models.MethodArgument.ArgType.Any, argument.Values);
        }

        /// <summary>Fills the label with a new set of text and links on each call.</summary>
        public void Populate(LinkLabel label)
        {
            var links = new TextLinks();
            foreach (MethodDescriptionPart part in Description)
            {
                switch (part.Type)
                {
                    case MethodDescriptionPart.PartType.Text: links.AppendText(part.Content); break;
                    case MethodDescriptionPart.PartType.Period: links.AppendLinkText(part.Content, part.Id, id => Raise(RequestPeriodSelection, id)); break;
                    case MethodDescriptionPart.PartType.Marker: links.AppendLinkText(part.Content, part.Id, id => Raise(RequestMarkerSelection, id)); break;
                    case MethodDescriptionPart.PartType.Signal: links.AppendLinkText(part.Content, part.Id, id => Raise(RequestSignalSelection, id)); break;
                    case MethodDescriptionPart.PartType.Seconds: links.AppendLinkText(part.Content, part.Id, id => Raise(RequestSecondsSelection, id)); break;
                    case MethodDescriptionPart.PartType.PositiveValue: links.AppendLinkText(part.Content, part.Id, id => Raise(RequestPositiveValueSelection, id)); break;
                    case MethodDescriptionPart.PartType.Value: links.AppendLinkText(part.Content, part.Id, id => Raise(RequestValueSelection, id)); break;
                    default: throw new ArgumentOutOfRangeException(nameof(part.Type), part.Type, null);
                }
            }
            links.Populate(label);
        }

        private void Raise(EventHandler<EventArgs<string>> request, string id)
        {
            request?.Invoke(this, new EventArgs<string>(id));
        }
    }
}
