using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Lorvitor.ParameterLibrary.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using ReferenceMethod = BraneRix.ParameterLibrary.Core.ReferenceMethod;

namespace Lorvitor.ParameterLibrary.Models
{
	/// <summary>
	/// Base of the parameter methods: the new-API form of BraneRix.ParameterLibrary.Models.MethodModel,
	/// over this library's MethodArguments, MethodConditions and ReferenceMethod.
	/// </summary>
	public abstract class MethodModel : IComparable<MethodModel>, IUniquelyIdentifiable
	{
		/// <summary>The methods' uids, as the derived methods name them.</summary>
		protected static class Methods
		{
			public const string MarkerDurationPercentage = MethodConstants.MethodIds.MarkerDurationPercentage;
			public const string MarkerLongestDuration = MethodConstants.MethodIds.MarkerLongestDuration;
			public const string MarkerPeriodFrom = MethodConstants.MethodIds.MarkerPeriodFrom;
			public const string MarkerPeriodTo = MethodConstants.MethodIds.MarkerPeriodTo;
			public const string MarkerShortestDuration = MethodConstants.MethodIds.MarkerShortestDuration;
			public const string MarkerTotalDuration = MethodConstants.MethodIds.MarkerTotalDuration;
			public const string PeriodDurationPercentage = MethodConstants.MethodIds.PeriodDurationPercentage;
			public const string PeriodStartTime = MethodConstants.MethodIds.PeriodStartTime;
			public const string PeriodStopTime = MethodConstants.MethodIds.PeriodStopTime;
			public const string PeriodTotalDuration = MethodConstants.MethodIds.PeriodTotalDuration;
			public const string SignalAverageValue = MethodConstants.MethodIds.SignalAverageValue;
			public const string SignalCentileValue = MethodConstants.MethodIds.SignalCentileValue;
			public const string SignalEpochAverageDrop = MethodConstants.MethodIds.SignalEpochAverageDrop;
		}

		/// <summary>The argument ids of the method descriptions' placeholders ("$[MT:m1:...]" etc.).</summary>
		protected static class Args
		{
			public const string Markers = "m1";
			public const string ReferencePeriods = "p1";
			public const string Channels = "s1";
			public const string Centile = "v1";
		}

		private MethodArguments _arguments;
		private ReferenceMethod _referenceMethod;

		private string _description;
		public event EventHandler MethodUpdated;

		/// <summary>
		/// Conditions must exist before ApplyFiltering, which reads Conditions.Active.
		/// </summary>
		protected MethodModel(MethodArguments arguments)
		{
			_arguments = arguments;
			_arguments.Modified += OnArgumentsChanged;

			Conditions = new MethodConditions(Type, arguments);

			ApplyFiltering();
		}

		public abstract MethodModel Clone();
		protected abstract ReferenceMethod CreateBaseMethod();
		protected abstract string BaseDescription { get; }
		protected abstract void ApplyMethodArguments();

		public MethodArguments Arguments
		{
			get { return _arguments; }
			set
			{
				if (_arguments != null)
					_arguments.Modified -= OnArgumentsChanged;

				_arguments = value;
				if (_arguments != null)
					_arguments.Modified += OnArgumentsChanged;
				// Keeps Conditions bound to the same arguments as the model.
				Conditions.SetArguments(_arguments);

				ApplyFiltering();
			}
		}

		public MethodConditions Conditions { get; private set; }

		public string Uid
		{
			get { return Arguments.OwnerUid; }
		}

		public string ToJson()
		{
			return JsonConvert.SerializeObject(new { Uid, Arguments = Arguments.ToJson() });
		}

		public static MethodModel FromJson(string json)
		{
			var data = JObject.Parse(json);
			return FromJson((string)data["Uid"], (string)data["Arguments"]);
		}

		/// <summary>
		/// The method of the given uid with the stored arguments; an unknown uid yields null.
		/// </summary>
		public static MethodModel FromJson(string methodUid, string argumentsJson)
		{
			var model = FromUid(methodUid);
			if (model != null && !string.IsNullOrEmpty(argumentsJson))
				model.Arguments = MethodArguments.FromJson(argumentsJson, model.Uid);
			return model;
		}

		/// <summary>
		/// Uids are compared without case, since a stored Guid's ToString is lower case.
		/// </summary>
		public static MethodModel FromUid(string methodUid)
		{
			return new MethodModels().FirstOrDefault(m => string.Equals(m.Uid, methodUid, StringComparison.OrdinalIgnoreCase));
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

		/// <summary>
		/// Complete when every placeholder of the description resolves to an argument.
		/// </summary>
		public bool AllArgumentsAreSet
		{
			get { return ParameterFormat.ArgsFrom(Description).All(arg => Arguments[arg.FullUid] != null); }
		}

		public abstract string Label { get; }
		public abstract string Example { get; }
		public abstract MethodOutputType OutputType { get; }
		public abstract MethodModelType Type { get; }

		public void Activate(MethodCondition active)
		{
			var conditions = new HashSet<string>(Conditions.Active.Select(c => c.Uid)) { active.Uid };
			Arguments.SetActiveConditionsUids(conditions);
		}

		public void UpdateFormatting(string formatUid)
		{
			Arguments.SetFormatUid(formatUid);
			RaiseMethodUpdated();
		}

		public string Description
		{
			get
			{
				// The base description is prepared once and cached; conditions and format are
				// re-appended on every read.
				if (string.IsNullOrEmpty(_description))
					_description = ParameterFormat.RegisterArgument(BaseDescription, Uid);

				var descriptionParts = new List<string> { _description };
				int textToParse = PlainText(_description).Length;

				foreach (var c in Conditions.Active.Where(c => c.IsReferenceCondition))
				{
					var condition = c.Description;
					var size = PlainText(condition).Length;

					// Reference conditions are packed onto lines of about 100 plain-text characters.
					if (textToParse + size > 100)
					{
						descriptionParts.Add(condition);
						textToParse = size;
					}
					else
					{
						descriptionParts[descriptionParts.Count - 1] = string.Format("{0} {1}", descriptionParts[descriptionParts.Count - 1], condition);
						textToParse = textToParse + size + 1;
					}
				}

				var text = string.Join("\n", descriptionParts);

				// Non-reference conditions each go on their own indented line.
				text = Conditions.Active.Where(c => !c.IsReferenceCondition).Aggregate(text, (current, condition) => string.Format("{0}\n        {1}", current, condition.Description));

				if (string.IsNullOrEmpty(Arguments.FormatUid))
					return text;

				var format = MethodFormats.Get(Arguments.FormatUid);
				if (format == null)
					return text;

				return string.Format("{0}\n        {1}", text, format.Description);
			}
		}

		/// <summary>A description as it reads: each placeholder shows its value text.</summary>
		private static string PlainText(string description)
		{
			return Regex.Replace(description, ParameterFormat.ArgumentFormat, m => m.Groups["value"].Value);
		}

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
			// Created lazily once and then reused; ApplyFiltering clears and refills it.
			get { return _referenceMethod ?? (_referenceMethod = CreateBaseMethod()); }
		}

		private void ApplyFiltering()
		{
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
			MethodUpdated?.Invoke(this, new EventArgs());
		}

		public int CompareTo(MethodModel other)
		{
			// Orders by method uid first, ordinally, then by arguments.
			int result = string.Compare(Uid, other.Uid, StringComparison.Ordinal);
			if (result != 0)
				return result;

			return Arguments.CompareTo(other.Arguments);
		}
	}
}
