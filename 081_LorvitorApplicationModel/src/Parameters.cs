/*
 * Keeps the application's parameter collection: stored custom parameters, loaded by Initialize and
 * saved or deleted through a settings provider, followed in every enumeration by adapters over the
 * recording indexer's custom field templates. Add, SaveParameter and Remove update the list and
 * raise Modified. After an Add the list is re-sorted by category and then label on the next
 * enumeration, and the category list is cached until the list changes. Get searches the whole
 * enumeration and falls back to reading the text as JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using Lorvitor.ApplicationModel.ParameterLibrary;
using Lorvitor.ApplicationModel.ParameterLibrary.Parsers;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.SettingsProviders;
using Lorvitor.ParameterLibrary;
using Lorvitor.ParameterLibrary.Models;

namespace Lorvitor.ApplicationModel
{
    public class Parameters : IParameters
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof (Parameters));
        private readonly IApplication _application;
        private readonly List<IParameter> _parameterList = new List<IParameter>();
        private readonly List<IParameterDefinitionParser> _parsers;
        private readonly IParameterSettingsProvider _settingsProvider;
        /// <summary>
        /// Guards _parameterList and _sorted in Add, RemoveFromList, Enumerate and Count.
        /// </summary>
        private readonly object _syncObject = new object();
        private List<string> _categories;
        /// <summary>
        /// Only Add clears this flag. Removals keep the sorted order, so RemoveFromList leaves it
        /// set.
        /// </summary>
        private bool _sorted;

        public Parameters(IApplication application, IParameterSettingsProvider settingsProvider)
        {
            _application = application;
            _parsers = new List<IParameterDefinitionParser>
            {
                new SomnoDefinitionParser(application.Events, application.SignalTypes)
            };
            _settingsProvider = settingsProvider;
        }

        public event EventHandler Modified;

        /// <summary>
        /// When toUpdate is given, its list entry is dropped first and the provider saves against
        /// its DTO. The record the provider returns is then added, which raises Modified. If the
        /// provider throws, the error is logged and rethrown, and the old entry is already out of
        /// the list.
        /// </summary>
        public void SaveParameter(CustomParameter parameter, CustomParameter toUpdate)
        {
            try
            {
                if (toUpdate != null)
                {
                    RemoveFromList(new CustomWorkspaceParameter(toUpdate,false));
                }

                parameter.Active.Value.Arguments.Trim();

                var created = _settingsProvider.Save(parameter.ToDto(), toUpdate?.ToDto());
                // false here is the same flag that Initialize fills from a stored item's
                // IsReadOnly.
                Add(new CustomWorkspaceParameter(new CustomParameter(created), false));
            }
            catch (Exception ex)
            {
                Logger.Error("Failed to save report parameter: " + parameter?.Name?.Value, ex);
                throw;
            }
        }

        /// <summary>
        /// Clears both caches under the lock, then raises Modified outside it.
        /// </summary>
        public void Add(IParameter parameter)
        {
            lock (_syncObject)
            {
                _parameterList.Add(parameter);
                _sorted = false;
                _categories = null;
            }
            RaiseModifiedChanged();
        }

        /// <summary>
        /// Null or unmatched input is ignored. The listed instance is found through Get, so it is
        /// removed even when a different object is passed. A custom workspace parameter is deleted
        /// from the provider first, and if that throws, the list is left unchanged.
        /// </summary>
        public void Remove(IParameter parameter)
        {
            if (parameter == null)
            {
                return;
            }

            var existing = Get(parameter.Definition);
            if (existing == null)
            {
                return;
            }

            try
            {
                if (existing is CustomWorkspaceParameter c)
                {
                    _settingsProvider.Delete(c.Parameter.ToDto());
                }

                RemoveFromList(existing);
                RaiseModifiedChanged();
            }
            catch (Exception ex)
            {
                Logger.Error("Failed to remove report parameter: " + parameter?.Label, ex);
                throw;
            }
        }

        /// <summary>
        /// Matches the label case-sensitively over the full enumeration and returns null if nothing
        /// matches, with no JSON fallback.
        /// </summary>
        public IParameter GetByName(string name)
        {
            return this.FirstOrDefault(para => string.Compare(para.Label, name, StringComparison.Ordinal) == 0);
        }

        /// <summary>
        /// Label and definition match case-insensitively, and a custom workspace parameter's alias
        /// matches case-sensitively; the first hit in category-then-label order wins. Otherwise the
        /// text is tried as JSON, so the result may be a new parameter that is not in the
        /// collection.
        /// </summary>
        public IParameter Get(string definition)
        {
            var found = this.FirstOrDefault(para =>
            {
                if (string.Compare(para.Label, definition, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return true;
                }

                if (string.Compare(para.Definition, definition, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return true;
                }

                if (!(para is CustomWorkspaceParameter cwp))
                {
                    return false;
                }

                return string.Compare(cwp.Parameter.Alias, definition, StringComparison.Ordinal) == 0;
            });
			
            return found ?? SerializeJsonToWorkspaceParameter(definition);
        }

        /// <summary>
        /// A parse error and a null result both give null. A parsed parameter is wrapped with the
        /// flag set to true.
        /// </summary>
        private IParameter SerializeJsonToWorkspaceParameter(string jsonString)
        {
            try
            {
                var created = CustomParameter.FromJson(jsonString);
                if (created != null) return new CustomWorkspaceParameter(created, true);
            }
            catch
            {
            }
            return null;
        }

        public IEnumerable<string> Categories
        {
            get
            {
                if (_categories == null)
                {
                    var categories = new HashSet<string>();
                    foreach (var parameter in _parameterList)
                    {
                        categories.Add(parameter.Category);
                    }

                    _categories = new List<string>(categories);
                    _categories.Sort();
                }

                return _categories;
            }
        }

        /// <summary>
        /// Returns the stored custom parameters whose CanWrite is true, unwrapped; custom field
        /// adapters are left out.
        /// </summary>
        public IList<CustomParameter> GetExportableItems()
        {
            return _parameterList
                .OfType<CustomWorkspaceParameter>()
                .Where(p => p.CanWrite)
                .Select(p => p.Parameter).ToList();
        }

        /// <summary>
        /// The lock is held from the first MoveNext until the list part has been yielded or the
        /// enumerator is disposed, so Add, Remove and Count on other threads wait for the consumer.
        /// Custom field adapters are created anew on each pass, outside the lock, and are never
        /// stored.
        /// </summary>
        private IEnumerator<IParameter> Enumerate()
        {
            lock (_syncObject)
            {
                if (!_sorted)
                {
                    _parameterList.Sort((p1, p2) =>
                    {
                        var compare = p1.Category.CompareTo(p2.Category);
                        if (compare == 0)
                        {
                            compare = p1.Label.CompareTo(p2.Label);
                        }
                        return compare;
                    });
                    _sorted = true;
                }

                foreach (var parameter in _parameterList)
                {
                    yield return parameter;
                }
            }


            foreach (var field in _application.RecordingIndexer.CustomFields.AllFieldTemplates())
            {
                yield return new CustomFieldParameterAdapter(field);
            }
        }

        public IEnumerator<IParameter> GetEnumerator()
        {
            return Enumerate();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return Enumerate();
        }

        public int Count
        {
            get
            {
                int count;
                lock (_syncObject)
                {
                    count = _parameterList.Count;
                }

                count += _application.RecordingIndexer.CustomFields.AllFieldTemplatesCount;

                return count;
            }
        }

        public void RaiseModifiedChanged()
        {
            if (Modified != null)
            {
                Modified(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Select is lazy, so parsers after the first non-null result are not called. Returns null
        /// if every parser declines.
        /// </summary>
        public IParameter Parse(string code)
        {
            return _parsers.Select(parser => parser.Parse(this, code)).FirstOrDefault(parameter => parameter != null);
        }

        /// <summary>
        /// Each item goes through Add, so Modified is raised once per item, and items added before
        /// a failure stay in the list.
        /// </summary>
        public void Initialize()
        {
            try
            {
                var result = _settingsProvider.GetParameters();
                foreach (var item in result)
                {
                    Add(new CustomWorkspaceParameter(new CustomParameter(item), item.IsReadOnly));
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Failed initializing report parameters", ex);
                throw;
            }
        }

        /// <summary>
        /// Removes the listed instance that Get resolves. If Get instead returns a newly parsed
        /// parameter, List.Remove finds nothing. Raises no event; the callers do.
        /// </summary>
        private void RemoveFromList(IParameter parameter)
        {
            if (parameter == null)
            {
                return;
            }

            var existing = Get(parameter.Definition);
            if (existing == null)
            {
                return;
            }

            lock (_syncObject)
            {
                _parameterList.Remove(existing);
                _categories = null;
            }
        }
    }
}
