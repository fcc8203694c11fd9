/*
 * Holds the workspace's parameters: custom parameters loaded from a global store as read-only and
 * from a local store as editable, plus adapters for the recording indexer's custom field
 * templates. Add and Remove change the list under SyncObject and clear the cached sort state and
 * category list. They then raise Modified outside the lock. Enumeration sorts the stored list
 * lazily by category and then label, yields it under the lock, and then yields the field adapters.
 * Get and GetByName search that combined sequence, and Get falls back to reading the text as a
 * JSON custom parameter.
 */
using BraneRix.ComponentModel.ParameterLibrary;
using BraneRix.ComponentModel.ParameterLibrary.Parsers;
using BraneRix.ComponentModel.ViewModels;
using BraneRix.ParameterLibrary;
using BraneRix.ParameterLibrary.Models;
using System;
using System.Collections.Generic;
using System.Linq;
namespace BraneRix.ComponentModel
{
	public class Parameters : IParameters
	{
		public event EventHandler Modified;
		private readonly List<IWorkspaceParameter> _parameterList = new List<IWorkspaceParameter>();
		private bool _sorted;
		private List<IParameterDefinitionParser> _parsers;
		private readonly IApplication _application;
		/// <summary>
		/// Guards _parameterList and _sorted while they are changed or enumerated.
		/// </summary>
		private readonly object SyncObject = new object();
		/// <summary>
		/// Cached category list; null means it is rebuilt on the next read, and it covers only
		/// stored parameters, not field templates.
		/// </summary>
		private List<string> _categories;
		public Parameters(IApplication application)
		{
			this._application = application;
			// Parse tries the parsers in this list's order, and only one parser is registered
			// here.
			this._parsers = new List<IParameterDefinitionParser>
			{
				new SomnoDefinitionParser(application.Events, application.SignalTypes)
			};
		}
		/// <summary>
		/// There is no duplicate check, so adding an equal definition twice keeps both, and Get
		/// returns whichever comes first after sorting.
		/// </summary>
		public void Add(IWorkspaceParameter parameter)
		{
			lock (this.SyncObject)
			{
				this._parameterList.Add(parameter);
				this._sorted = false;
				this._categories = null;
			}
			// Modified is raised after the lock is released, so handlers do not run while
			// SyncObject is held.
			this.RaiseModifiedChanged();
		}
		public void Remove(IWorkspaceParameter parameter)
		{
			if (parameter == null)
			{
				return;
			}
			// Removes the stored entry found by Get, which matches on label, definition or alias.
			// When Get returns a field adapter or a new JSON-built wrapper instead, List.Remove
			// finds nothing, yet Modified is still raised.
			IWorkspaceParameter workspaceParameter = this.Get(parameter.Definition);
			if (workspaceParameter == null)
			{
				return;
			}
			lock (this.SyncObject)
			{
				this._parameterList.Remove(workspaceParameter);
				this._categories = null;
			}
			this.RaiseModifiedChanged();
		}
		public IWorkspaceParameter GetByName(string name)
		{
			// Exact, case-sensitive Label match over stored parameters, then field adapters;
			// returns null when none matches.
			return (from para in this
			where string.Compare(para.Label, name, StringComparison.Ordinal) == 0
			select para).FirstOrDefault<IWorkspaceParameter>();
		}
		public IWorkspaceParameter Get(string definition)
		{
			// Label and definition are compared case-insensitively and a custom alias
			// case-sensitively; the first match in sorted enumeration order wins.
			IWorkspaceParameter workspaceParameter = (from para in this
			where string.Compare(para.Label, definition, StringComparison.OrdinalIgnoreCase) == 0 || string.Compare(para.Definition, definition, StringComparison.OrdinalIgnoreCase) == 0 || (para is CustomWorkspaceParameter && string.Compare(((CustomWorkspaceParameter)para).Parameter.Alias, definition, StringComparison.Ordinal) == 0)
			select para).FirstOrDefault<IWorkspaceParameter>();
			if (workspaceParameter != null)
			{
				return workspaceParameter;
			}
			// When nothing matches, text that parses as a CustomParameter gives a new read-only
			// wrapper that is not added to the list; parse errors are swallowed and null is
			// returned.
			try
			{
				CustomParameter customParameter = CustomParameter.FromJson(definition);
				if (customParameter != null)
				{
					return new CustomWorkspaceParameter(customParameter, true);
				}
			}
			catch
			{
			}
			return workspaceParameter;
		}
		public IEnumerable<string> Categories
		{
			get
			{
				if (this._categories == null)
				{
					// The HashSet drops repeated categories before the list is sorted.
					HashSet<string> hashSet = new HashSet<string>();
					foreach (IWorkspaceParameter current in this._parameterList)
					{
						hashSet.Add(current.Category);
					}
					this._categories = new List<string>(hashSet);
					this._categories.Sort();
				}
				return this._categories;
			}
		}
		/// <summary>
		/// Because this is an iterator, the lock is taken on the first MoveNext and held until the
		/// stored part is finished or the enumerator is disposed; changing the list from inside a
		/// foreach over this object throws, because List&lt;T&gt; rejects changes during
		/// enumeration.
		/// </summary>
		private IEnumerator<IWorkspaceParameter> Enumerate()
		{
			lock (this.SyncObject)
			{
				if (!this._sorted)
				{
					this._parameterList.Sort((IWorkspaceParameter p1, IWorkspaceParameter p2) => {
						// Category, then Label, using string.CompareTo; a null Category or Label
						// on p1 throws.
						int comparison = p1.Category.CompareTo(p2.Category);
						if (comparison == 0)
						{
							comparison = p1.Label.CompareTo(p2.Label);
						}
						return comparison;
					});
					this._sorted = true;
				}
				foreach (IWorkspaceParameter current in this._parameterList)
				{
					yield return current;
				}
			}
			// Field templates come after the lock is released, unsorted, and wrapped in new
			// adapters on each enumeration.
			foreach (IPatientFieldTemplate template in this._application.RecordingIndexer.CustomFields.AllFieldTemplates)
			{
				yield return new PFieldAdapter(template);
			}
			yield break;
		}
		public IEnumerator<IWorkspaceParameter> GetEnumerator()
		{
			return this.Enumerate();
		}
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return this.Enumerate();
		}
		public int Count
		{
			get
			{
				int count = 0;
				lock (this.SyncObject)
				{
					count = this._parameterList.Count;
				}
				// Stored count plus template count, e.g. 3 stored parameters and 2 templates give
				// 5.
				count += this._application.RecordingIndexer.CustomFields.AllFieldTemplatesCount;
				return count;
			}
		}
		public void RaiseModifiedChanged()
		{
			if (this.Modified != null)
			{
				this.Modified(this, EventArgs.Empty);
			}
		}
		public IWorkspaceParameter Parse(string code)
		{
			// The query is lazy, so parsing stops at the first parser that returns non-null.
			return (from parameter in 
				from parser in this._parsers
				select parser.Parse(this, code)
				where parameter != null
				select parameter).FirstOrDefault<IWorkspaceParameter>();
		}
		/// <summary>
		/// Global parameters are added first as read-only, then local ones as editable; each Add
		/// raises Modified, so N loaded parameters raise N events.
		/// </summary>
		public void Initialize(IData globalData, IData localData)
		{
			this.AddParameters(globalData, true);
			this.AddParameters(localData, false);
		}
		private void AddParameters(IData data, bool isReadOnly)
		{
			if (data == null)
			{
				return;
			}
			CustomParameter[] storedParameters = data.All<CustomParameter>().ConvertTo<CustomParameter>();
			foreach (CustomParameter customParameter in storedParameters)
			{
				this.Add(new CustomWorkspaceParameter(customParameter, isReadOnly));
			}
		}
		/// <summary>
		/// When the global store has any parameter with an empty description, replaces the local
		/// store's custom parameters with copies of every global one. Each copy gets a description
		/// generated from its active definition.
		/// </summary>
		private void IfEmptyThenCopyParametersWithDescriptionToLocal(IData globalData, IData localData)
		{
			if (globalData == null)
			{
				return;
			}
			// The filter text becomes "description = ''".
			long undescribedCount = globalData.CountFiltered<CustomParameter>(string.Format("{0} = ''", "description"));
			if (undescribedCount == 0L)
			{
				return;
			}
			CustomParameter[] globalParameters = globalData.All<CustomParameter>().ConvertTo<CustomParameter>();
			// The local store is cleared before writing and must be non-null; all global
			// parameters are rewritten, not only the undescribed ones.
			localData.DeleteAll<CustomParameter>();
			for (int i = 0; i < globalParameters.Length; i++)
			{
				CustomParameter customParameter = globalParameters[i];
				MethodDocument methodDocument = new MethodDocument(customParameter.Active.Value, this._application.Events, this._application.SignalTypes);
				customParameter.Description = methodDocument.Description.TextDescription;
				localData.Write(customParameter);
			}
		}
	}
}
