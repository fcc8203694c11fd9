/*
 * Tracks which event classes and marker types are selected, starting from a list of filter
 * definitions. The constructor parses the filters into two source sets and copies them into two
 * working sets. UpdateSelection edits only the working sets, IsModified compares them with the
 * sources, and AsFilterDefs turns the working sets back into filter definitions. HasClass and
 * HasType answer from the source sets, so they report the starting selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.ParameterLibrary.Models;

namespace BraneRix.ComponentModel.ViewModels {
	class ClassesAndTypes {
		readonly HashSet<string> _classDefs;
		readonly HashSet<string> _typeDefs;

		readonly HashSet<string> _sourceClassDefs;
		readonly HashSet<string> _sourceTypeDefs;
		
		public ClassesAndTypes(IEnumerable<string> filters) {
			_sourceClassDefs = new HashSet<string>();
			_sourceTypeDefs = new HashSet<string>();
			if (filters != null) {
				foreach (string filter in filters) {
					// A filter is tried as a class name first and as a marker type second, and one
					// that matches neither is dropped. Class names are stored lower-cased, which
					// is why HasClass lower-cases its argument.
					if (TypeName.MatchesFilterDef(filter)) {
						TypeName name = TypeName.FromFilterDef(filter);
						_sourceClassDefs.Add(name.ToString().ToLower());
						continue;
					}

					if (MarkerType.MatchesFilterDef(filter)) {
						MarkerType markerType = MarkerType.FromFilterDef(filter);
						_sourceTypeDefs.Add(markerType.ToString());
						continue;
					}
				}
			}
			_classDefs = new HashSet<string>(_sourceClassDefs);
			_typeDefs = new HashSet<string>(_sourceTypeDefs);
		}

		public bool IsModified() {
			// Equal counts can still hide a swap, so each source entry is also looked up. Source
			// {a, b} against working {a, c} has equal counts, but b is missing, so the result is
			// true.
			bool isModified = _classDefs.Count != _sourceClassDefs.Count || _typeDefs.Count != _sourceTypeDefs.Count;
			if (!isModified) {
				if (_sourceClassDefs.Any(cls => !_classDefs.Contains(cls))) {
					return true;
				}
				if (_sourceTypeDefs.Any(tp => !_typeDefs.Contains(tp))) {
					return true;
				}
			}
			return isModified;
		}

		public string[] AsFilterDefs() {
			var filters = new List<string>();
			filters.AddRange(_classDefs.Select(selectedClass => ((IFilterDef)new TypeName(selectedClass)).AsFilterDefinition()));
			filters.AddRange(_typeDefs.Select(selectedType => ((IFilterDef)MarkerType.Parse(selectedType)).AsFilterDefinition()));
			return filters.ToArray();
		}

		internal void UpdateSelection(TypeItem item) {
			// An item with children goes to the class set and any other item to the type set. A
			// null check state removes the item just as false does.
			HashSet<string> container = item.Children.Any() ? _classDefs : _typeDefs;
			if (item.IsChecked != null) {
				if (item.IsChecked.Value) {
					container.Add(item.ToString());
				} else {
					container.Remove(item.ToString());
				}
			}
			else {
				container.Remove(item.ToString());
			}
		}

		internal bool HasClass(string name) {
			return _sourceClassDefs.Contains(name.ToLower());
		}

		internal bool HasType(string name) {
			return _sourceTypeDefs.Contains(name);
		}
	}
}
