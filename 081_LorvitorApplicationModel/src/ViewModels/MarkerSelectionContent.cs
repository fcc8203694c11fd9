using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using TypeItem = BraneRix.ParameterLibrary.Models.TypeItem;

namespace Lorvitor.ApplicationModel.ViewModels
{
    /// <summary>
    /// What MarkerSelection shows and edits: the tree of marker classes and their types, checked as the
    /// filters it was opened with say, and the choice as class names and type names. It keeps the
    /// filters it was built from, so a change can be told (the job ClassesAndTypes and its
    /// MarkerSelection.Types do over the old model).
    /// </summary>
    public class MarkerSelectionContent
    {
        private readonly IEventManager _eventManager;
        private readonly HashSet<string> _classDefs;
        private readonly HashSet<string> _typeDefs;
        private readonly HashSet<string> _sourceClassDefs = new HashSet<string>();
        private readonly HashSet<string> _sourceTypeDefs = new HashSet<string>();

        public MarkerSelectionContent(IEventManager eventManager, IEnumerable<string> filters)
        {
            _eventManager = eventManager;
            if (filters != null)
            {
                foreach (string filter in filters)
                {
                    // Class names are kept lower-cased, so HasClass compares without regard to case.
                    if (TypeName.MatchesFilterDef(filter))
                        _sourceClassDefs.Add(TypeName.FromFilterDef(filter).ToString().ToLower());
                    else if (MarkerType.MatchesFilterDef(filter))
                        _sourceTypeDefs.Add(MarkerType.FromFilterDef(filter).ToString());
                }
            }
            _classDefs = new HashSet<string>(_sourceClassDefs);
            _typeDefs = new HashSet<string>(_sourceTypeDefs);
        }

        /// <summary>A new tree on each read: one item per marker class, its types as children.</summary>
        public IEnumerable<TypeItem> Types
        {
            get
            {
                var content = new List<TypeItem>();
                foreach (IEventClass eventClass in _eventManager.Classes)
                {
                    var item = new TypeItem(eventClass.Name, eventClass.Label);
                    if (_sourceClassDefs.Contains(eventClass.Name.ToLower()))
                        item.IsChecked = true;
                    foreach (IEventType eventType in _eventManager.Types.Find(eventClass))
                    {
                        TypeItem child = item.AddChild((string)(StringExpression)eventType.Type.Classification, eventType.Properties.Label);
                        if (_sourceTypeDefs.Contains(eventType.Type.ToString()))
                            child.IsChecked = true;
                    }
                    content.Add(item);
                }
                return content;
            }
        }

        public bool IsModified()
        {
            return !_classDefs.SetEquals(_sourceClassDefs) || !_typeDefs.SetEquals(_sourceTypeDefs);
        }

        public string[] AsFilterDefs()
        {
            var filters = new List<string>();
            filters.AddRange(_classDefs.Select(selectedClass => ((IFilterDef)new TypeName(selectedClass)).AsFilterDefinition()));
            filters.AddRange(_typeDefs.Select(selectedType => ((IFilterDef)MarkerType.Parse(selectedType)).AsFilterDefinition()));
            return filters.ToArray();
        }

        /// <summary>An item with children is a class, else a type; checked adds it, unchecked or undecided removes it.</summary>
        public void UpdateSelection(TypeItem item)
        {
            HashSet<string> container = item.Children.Any() ? _classDefs : _typeDefs;
            if (item.IsChecked == true)
                container.Add(item.ToString());
            else
                container.Remove(item.ToString());
        }
    }
}
