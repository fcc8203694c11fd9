/*
 * Turns a method's description into clickable text for a WinForms LinkLabel and reports clicks as
 * requests. Description parses Method.Description once into parts, resolving argument ids against
 * Method.Arguments and labelling filters and signal groups through the two supplied functions.
 * Populate converts those parts into text and links. Each link carries its part id, and a click
 * raises the Request event that matches the part type, leaving the selection itself to the
 * subscriber.
 */
using System;
using System.Windows.Forms;
using BraneRix.ParameterLibrary.Models;

namespace BraneRix.ComponentModel.ViewModels {
	public class MethodDocument {
		public event EventHandler<EventArgs<string>> RequestSignalSelection;
		public event EventHandler<EventArgs<string>> RequestMarkerSelection;
		public event EventHandler<EventArgs<string>> RequestSecondsSelection;
		public event EventHandler<EventArgs<string>> RequestPositiveValueSelection;
		public event EventHandler<EventArgs<string>> RequestValueSelection;
		public event EventHandler<EventArgs<string>> RequestPositiveIntegerSelection;
		public event EventHandler<EventArgs<string>> RequestPeriodSelection;

		MethodDescription _description;
		/// <summary>
		/// Neither label function is called here; both are only handed to MethodDescription when
		/// Description is built.
		/// </summary>
		readonly Func<System.Collections.Generic.IEnumerable<string>, string> _getFilterLabel;
		readonly Func<string, string> _getSignalGroupLabel;

		public MethodDocument(MethodModel method, Func<System.Collections.Generic.IEnumerable<string>, string> getFilterLabel, Func<string, string> getSignalGroupLabel) {
			Method = method;
			_getFilterLabel = getFilterLabel;
			_getSignalGroupLabel = getSignalGroupLabel;
		}

		/// <summary>Labels marker filters and signal groups through the managers (ManagerExtensions).</summary>
		public MethodDocument(MethodModel method, IEventManager eventManager, ISignalTypeManager signalTypeManager)
			: this(method, defs => eventManager.GetFilterLabel(defs), group => signalTypeManager.GetSignalGroupLabel(group)) {
		}

		public MethodModel Method { get; private set; }

		public void Populate(LinkLabel label) {
			// A new TextLinks is built on every call, while the parsed Description is reused from
			// its cache.
			var links = ToTextLinks();
			links.Populate(label);
		}

		/// <summary>
		/// Built on first read and cached for later calls. The argument lookup goes through Method
		/// each time MethodDescription invokes it.
		/// </summary>
		public MethodDescription Description { get { return _description ?? (_description = new MethodDescription(Method.Description, id => Method.Arguments[id], _getFilterLabel, _getSignalGroupLabel)); } }

		TextLinks ToTextLinks() {
			var links = new TextLinks();
			foreach (MethodDescriptionPart part in Description) {
				// Only plain text is appended without a link. Every other handled part becomes a
				// link whose click handler receives part.Id. A part type not listed here throws,
				// so a new part type needs its own case.
				switch (part.Type) {
					case MethodDescriptionPart.PartType.Text:
						links.AppendText(part.Content);
						break;
					case MethodDescriptionPart.PartType.Period:
						links.AppendLinkText(part.Content, part.Id, RaisePeriodClicked);
						break;
					case MethodDescriptionPart.PartType.Marker:
						// Marker parts ask for a marker selection.
						links.AppendLinkText(part.Content, part.Id, RaiseTypeClicked);
						break;
					case MethodDescriptionPart.PartType.Signal:
						links.AppendLinkText(part.Content, part.Id, RaiseSignalClicked);
						break;
					case MethodDescriptionPart.PartType.Seconds:
						links.AppendLinkText(part.Content, part.Id, RaiseSecondsClicked);
						break;
					case MethodDescriptionPart.PartType.PositiveValue:
						links.AppendLinkText(part.Content, part.Id, RaisePositiveValueClicked);
						break;
					case MethodDescriptionPart.PartType.Value:
						links.AppendLinkText(part.Content, part.Id, RaiseValueClicked);
						break;
					default:
						throw new ArgumentOutOfRangeException();
				}
			}
			return links;
		}

		void RaisePeriodClicked(string id) {
			if (RequestPeriodSelection != null) {
				// Each Raise method passes the clicked part's id on unchanged and does nothing
				// when nobody has subscribed.
				RequestPeriodSelection(this, new EventArgs<string>(id));
			}
		}

		void RaiseSignalClicked(string id) {
			if (RequestSignalSelection != null) {
				RequestSignalSelection(this, new EventArgs<string>(id));
			}
		}

		void RaiseTypeClicked(string id) {
			if (RequestMarkerSelection != null) {
				RequestMarkerSelection(this, new EventArgs<string>(id));
			}
		}

		void RaiseSecondsClicked(string id) {
			if (RequestSecondsSelection != null) {
				RequestSecondsSelection(this, new EventArgs<string>(id));
			}
		}

		void RaisePositiveValueClicked(string id) {
			if (RequestPositiveValueSelection != null) {
				RequestPositiveValueSelection(this, new EventArgs<string>(id));
			}
		}

		void RaiseValueClicked(string id) {
			if (RequestValueSelection != null) {
				RequestValueSelection(this, new EventArgs<string>(id));
			}
		}
	}
}
