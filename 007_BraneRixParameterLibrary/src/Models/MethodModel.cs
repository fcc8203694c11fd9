/*
 * Abstract base for a method that is configured by a MethodArguments object and built into a
 * ReferenceMethod. The model subscribes to the arguments' Modified event; each change clears the
 * reference method, reapplies the subclass's arguments and then each active condition, and raises
 * MethodUpdated. Replacing Arguments rebuilds the method the same way. Description assembles
 * readable text from the base description, the active conditions and the chosen format. Models go
 * to and from JSON as their Uid plus serialized arguments, with the Uid looked up in the
 * MethodModels catalogue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BraneRix.ParameterLibrary.Core;

namespace BraneRix.ParameterLibrary.Models
{
	public abstract class MethodModel : IComparable<MethodModel>, IUniquelyIdentifiable
	{
		private MethodArguments _arguments;
		private ReferenceMethod _referenceMethod;

		private string _description;
		public event EventHandler MethodUpdated;

		protected MethodModel(MethodArguments arguments)
		{
			_arguments = arguments;
			_arguments.Modified += OnArgumentsChanged;

			// Conditions must exist before ApplyFiltering reads Conditions.Active. Type is
			// abstract and runs before the subclass constructor body, so it cannot rely on fields
			// that body sets.
			Conditions = new MethodConditions(Type, arguments);

			ApplyFiltering();
		}

		public abstract MethodModel Clone();
		protected abstract ReferenceMethod CreateBaseMethod();
		protected abstract string BaseDescription { get; }
		protected abstract void ApplyMethodArguments();

		public MethodArguments Arguments
		{
			get
			{
				return _arguments;
			}
			// Detaching from the old arguments stops their later changes from rebuilding this
			// model; the conditions are pointed at the new arguments before the method is rebuilt.
			set
			{
				if (_arguments != null)
				{
					_arguments.Modified -= OnArgumentsChanged;
				}

				_arguments = value;
				if (_arguments != null)
					_arguments.Modified += OnArgumentsChanged;
				Conditions.SetArguments(_arguments);

				ApplyFiltering();
			}
		}

		public MethodConditions Conditions { get; private set; }

		public string Uid
		{
			// The Uid comes from the arguments' OwnerUid, so it follows whatever Arguments
			// currently holds.
			get { return Arguments.OwnerUid; }
		}

		public string ToJson()
		{
			return JsonConvert.SerializeObject(new
			                                   {
				                                   Uid,
				                                   Arguments = Arguments.ToJson()
			                                   });
		}

		/// <summary>
		/// ToJson stores the arguments as a JSON string, so they are read back as a string. An
		/// unknown Uid yields null.
		/// </summary>
		public static MethodModel FromJson(string json)
		{
			var data = JObject.Parse(json);
			var model = FromUid((string)data["Uid"]);

            if (model != null)
                model.Arguments = MethodArguments.FromJson((string)data["Arguments"], model.Uid);

            return model;
		}

		public static MethodModel FromUid(string methodUid)
		{
			// Builds a new MethodModels catalogue on each call and returns the first model whose
			// Uid matches, or null.
			return new MethodModels().FirstOrDefault(m => m.Uid == methodUid);
		}

		public override string ToString()
		{
			return Label;
		}

		public string Definition
		{
			get { return Method.ToString(); }
		}

		public bool HasFilters
		{
			get { return Arguments.List(MethodArgument.ArgType.Marker).FirstOrDefault() != null; }
		}

		public bool AllArgumentsAreSet
		{
			get
			{
				// Parses the description with a real argument lookup; it is true when every link
				// part has an argument with its id, and plain text parts are ignored.
				var description = new MethodDescription(Description, id => Arguments[id], defs => "", part => "");
				return description.All(part => part.Type == MethodDescriptionPart.PartType.Text || Arguments[part.Id] != null);
			}
		}

		public abstract string Label { get; }
		public abstract string Example { get; }
		public abstract MethodOutputType OutputType { get; }
		public abstract MethodModelType Type { get; }

		public void Activate(MethodCondition active)
		{
			// The set holds the current active Uids plus the new one, so activating a Uid that is
			// already active leaves the set unchanged.
			var conditions = new HashSet<string>(Conditions.Active.Select(c => c.Uid)) {active.Uid};
			Arguments.SetActiveConditionsUids(conditions);
		}

		public void UpdateFormatting(string formatUid)
		{
			Arguments.FormatUid = formatUid;
			RaiseMethodUpdated();
		}

		public string Description
		{
			get
			{
				// The prepared base description is cached; an empty result is prepared again on
				// the next read.
				if (string.IsNullOrEmpty(_description))
				{
					var content = BaseDescription;
					var parametersAsStrings = ParameterFormat.Prepare(content, Uid);
					_description = parametersAsStrings;
				}

				var descriptionParts = new List<string> {_description};
				int textToParse = MethodDescription.ToPlainText(_description).Length;

				foreach (var c in Conditions.Active.Where(c => c.IsReferenceCondition))
				{
					var condition = c.Description;
					var size = MethodDescription.ToPlainText(condition).Length;
					
					// Reference conditions share a line while its plain-text length stays within
					// 100. For example, a base of 60 characters and a condition of 30 make 90, so
					// they join with a space (length 91); a following condition of 20 makes 111
					// and starts a new line with length 20.
					if (textToParse + size > 100)
					{
						descriptionParts.Add(condition);
						textToParse = size;
					}
					else
					{
						descriptionParts[descriptionParts.Count -1] = string.Format("{0} {1}", descriptionParts[descriptionParts.Count -1], condition);
						textToParse = textToParse + size + 1;
					}

				}

				var text = string.Join("\n", descriptionParts);

				// Each non-reference condition goes on its own line, indented by eight spaces,
				// after all reference lines.
				text = Conditions.Active.Where(c => !c.IsReferenceCondition).Aggregate(text, (current, condition) => string.Format("{0}\n        {1}", current, condition.Description));

				// The format's description is added only when FormatUid names a known format.
				if (string.IsNullOrEmpty(Arguments.FormatUid))
					return text;

				var format = MethodFormats.Get(Arguments.FormatUid);
				if (format == null)
					return text;

				return string.Format("{0}\n        {1}", text, format.Description);
			}
		}

		/// <summary>
		/// Null stays null, and without a known format the value is returned unchanged.
		/// </summary>
		public object Format(object value)
		{
			if (value == null)
				return null;

			var format = MethodFormats.Get(Arguments.FormatUid);
			if (format != null)
				return format.FormatValue(OutputType, Arguments, value);

			return value;
		}

		public string FormatAsString(object value)
		{
			if (value == null)
				return string.Empty;

			var format = MethodFormats.Get(Arguments.FormatUid);
			if (format != null)
				return format.FormatValueAsString(Arguments, value);

			return value.ToString();
		}

		protected ReferenceMethod Method
		{
			// Created once on first use and reused; ApplyFiltering clears it rather than building
			// a new one.
			get { return _referenceMethod ?? (_referenceMethod = CreateBaseMethod()); }
		}

		private void ApplyFiltering()
		{
			// Clearing first keeps settings from earlier arguments from piling up. The subclass's
			// arguments are applied before the conditions.
			Method.Clear();
			
			ApplyMethodArguments();

			foreach (var condition in Conditions.Active)
				condition.Apply(Arguments, Method);
		}

		private void OnArgumentsChanged(object sender, EventArgs args)
		{
			ApplyFiltering();
			RaiseMethodUpdated();
		}

		private void RaiseMethodUpdated()
		{
			if (MethodUpdated != null)
				MethodUpdated(this, new EventArgs());
		}

		public int CompareTo(MethodModel other)
		{
			// Models are ordered by ordinal Uid first, then by their arguments.
			int result = string.Compare(Uid, other.Uid, StringComparison.Ordinal);
			if (result != 0)
				return result;

			return Arguments.CompareTo(other.Arguments);
		}
	}
}
