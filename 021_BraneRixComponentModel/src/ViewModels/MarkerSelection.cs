/*
 * View model for a dialog that picks event classes and marker types as filters. On first read,
 * Types builds a tree of class items with their type children from the event manager and
 * pre-checks those named in the starting filters. Check changes on those items flow through
 * RaiseItemCheckStateChanged into the ClassesAndTypes selection, and OK is enabled only once that
 * selection differs from the start. OK raises Applied with the resulting filter definitions and
 * then RequestClose. Cancel only raises RequestClose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using BraneRix.ParameterLibrary.Models;

namespace BraneRix.ComponentModel.ViewModels {
	public class MarkerSelection : INotifyPropertyChanged {
		readonly IEventManager _eventManager;
		readonly ClassesAndTypes _container;
		List<TypeItem> _content;
		RelayCommand _okCmd;
		RelayCommand _cancelCmd;

		public event EventHandler<EventArgs<string[]>> Applied;
		public event EventHandler RequestClose;

		public MarkerSelection(IEventManager eventManager, IEnumerable<string> filters) {
			_eventManager = eventManager;
			_container = new ClassesAndTypes(filters);
		}

		public string[] FilterDefinitions() {
			return _container.AsFilterDefs();
		}

		public RelayCommand OK {
			get {
				// The command is created once and cached, so the check-change handler can requery
				// this same instance.
				return _okCmd ?? (_okCmd = new RelayCommand(() => {
					RaiseApplied();
					RaiseRequestClose();
				}, () => _container.IsModified()));
			}
		}

		public RelayCommand Cancel {
			get {
				return _cancelCmd ?? (_cancelCmd = new RelayCommand(RaiseRequestClose, () => true));
			}
		}

		void RaiseApplied() {
			if (Applied != null) {
				Applied(this, new EventArgs<string[]>(FilterDefinitions()));
			}
		}

		void RaiseRequestClose() {
			if (RequestClose != null) {
				RequestClose(this, new EventArgs());
			}
		}

		public IEnumerable<TypeItem> Types {
			get {
				if (_content == null) {
					_content = new List<TypeItem>();
					// Items are checked before the handler is attached at the end of the loop.
					// Because of this, the initial checks do not pass through UpdateSelection, and
					// the working selection stays equal to the source.
					foreach (IEventClass eventClass in _eventManager.Classes) {
						TypeItem item = new TypeItem(eventClass.Name, eventClass.Label);
						if (_container.HasClass(eventClass.Name)) {
							item.IsChecked = true;
						}
						foreach (IEventType eventType in _eventManager.Types.Find(eventClass)) {
							TypeItem child = item.AddChild((string)(StringExpression)eventType.Type.Classification, eventType.Properties.Label);
							if (_container.HasType(eventType.Type.ToString())) {
								child.IsChecked = true;
							}
						}
						_content.Add(item);
						item.PropertyChanged += RaiseItemCheckStateChanged;
					}
				}
				return _content;
			}
		}

		void RaiseItemCheckStateChanged(object sender, PropertyChangedEventArgs e) {
			if (e.PropertyName == "IsChecked") {
				_container.UpdateSelection((TypeItem)sender);
				if (_okCmd != null) {
					_okCmd.RaiseRequerySuggested();
				}
			}
			// The item's event is forwarded with the item as sender, not this view model.
			if (PropertyChanged != null) {
				PropertyChanged(sender, e);
			}
		}

		public TypeItem[] Search(params string[] searchTerms) {
			// No terms, or a single empty term, returns every class item. This includes items with
			// an empty name, which the search below skips.
			if (searchTerms.Length == 0 || (searchTerms.Length == 1 && searchTerms[0] == string.Empty)) {
				return Types.ToArray();
			}

			List<TypeItem> results = new List<TypeItem>();
			// Each term is used as a regular expression, so pattern characters keep their meaning;
			// a term that is not a valid pattern is matched literally. Any one term matching is enough.
			IEnumerable<Regex> regularExpressions = searchTerms.Select(TermExpression).ToArray();
			foreach (TypeItem type in Types.Where(t => t.Name != string.Empty)) {
				if (regularExpressions.Any(r => r.IsMatch(type.ToString()) || r.IsMatch(type.Label))) {
					results.Add(type);
					continue;
				}

				// A class with no match of its own is still kept if any child matches, and break
				// adds it only once. For example, a term that matches only a child's label returns
				// the parent class item.
				foreach (TypeItem childItem in type.Children) {
					if (regularExpressions.Any(r => r.IsMatch(childItem.ToString()) || r.IsMatch(childItem.Label))) {
						results.Add(type);
						break;
					}
				}
			}

			return results.ToArray();
		}

		static Regex TermExpression(string term) {
			try {
				// Matching ignores case. A term such as a(b is not a valid pattern, so the catch
				// matches it as the literal text a(b.
				return new Regex(string.Format(".*{0}.*", term), RegexOptions.IgnoreCase);
			} catch (ArgumentException) {
				return new Regex(string.Format(".*{0}.*", Regex.Escape(term)), RegexOptions.IgnoreCase);
			}
		}

		#region INotifyPropertyChanged implementation
		public event PropertyChangedEventHandler PropertyChanged;
		#endregion
	}
}
