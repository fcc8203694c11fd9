namespace Lorvitor.ComponentModel
{
	using System;
	using System.Collections.Generic;
	using System.Text.RegularExpressions;
	using System.Xml;

	using Lorvitor.CommonStrings;

	public class SignalType : Expression, IComparable<SignalType>, IPersistsXML, IDbSerializable, IFilterDef
	{
		private string _reference;
		private string _mainType;
		private string _subType;
		private string _fullType;

		public SignalType() : this(string.Empty, string.Empty, string.Empty)
		{
		}

		public SignalType(string mainType, string subType, string reference)
		{
			// Interning makes equal part strings share one instance; a null part throws here.
			this._mainType = string.Intern(mainType);
			this._subType = string.Intern(subType);
			this._reference = string.Intern(reference);
		}

		public SignalType(string mainType) : this(mainType, string.Empty, string.Empty)
		{
		}

		///<summary>
		/// Determines the signal type from the system description
		///</summary>
		public static SignalType FromXmlDescription(string description)
		{
			// Stays null when the text is not valid XML or holds neither element, since every
			// failure is swallowed below.
			SignalType signalType = null;
			try
			{
				var document = new XmlDocument();
				document.LoadXml(description);

				// is this a list of inputs?
				var inputSignalsItem = document.DocumentElement["InputSignals"];
				// A list of inputs takes precedence, and only its first Signal element's Type is
				// read.
				if (inputSignalsItem != null)
				{
					var signalItem = inputSignalsItem["Signal"];
					if (signalItem?["Type"] != null)
					{
						var typeItem = signalItem["Type"];
						if (typeItem != null)
							signalType = Parse(typeItem.InnerText);
					}
				}
				// it's a single Type element
				else if (document.DocumentElement["Type"] != null)
					signalType = Parse(document.DocumentElement["Type"].InnerText);
			}
			catch
			{
			}
			return signalType;
		}

		/// A tag which marks a signal type as impedance.
		public const string ImpedancePrefix = "Imp.";
		public const string BatteryVoltage = "BatteryVoltage";

		public static string GetImpedanceType(string fullType)
		{
			// The result is the form LookupLabel strips, e.g. "A-B" gives "Imp.A-B".
			return ImpedancePrefix + fullType;
		}

		public static string GetImpedanceSignalLabel(string signalLabel)
		{
			return signalLabel + " " + Strings.Impedance;
		}

		// static dictionary to store data object lables
		private static readonly Dictionary<string, string> _knownLabels = new Dictionary<string, string>();

		///<summary>
		/// Returns a data object label for the specified signal type
		///</summary>
		public static string LookupLabel(string fullType)
		{
			try
			{
				if (_knownLabels == null)
					return string.Empty;

				// Keys are matched case-sensitively, unlike Equals, which ignores case.
				if (_knownLabels.ContainsKey(fullType))
					return _knownLabels[fullType];

				// An impedance type with no label of its own borrows its base type's label with
				// the impedance word added.
				if (fullType.StartsWith(ImpedancePrefix))
				{
					var signalType = fullType.Remove(0, ImpedancePrefix.Length);
					if (_knownLabels.ContainsKey(signalType))
						return GetImpedanceSignalLabel(_knownLabels[signalType]);
				}

				return string.Empty;
			}
			catch (Exception)
			{
				// A null type makes the lookup throw, so it also ends here with an empty label.
				return string.Empty;
			}
		}

		///<summary>
		/// Registers the labels of all of the channel template objects supplied, keyed by their signal type.
		///</summary>
		public static void PopulateKnownSignalLabels(List<ChannelTemplate> knownChannels)
		{
			foreach (var cgt in knownChannels)
				AddSignalLabel(cgt.Type.FullType, cgt.Label);
		}

		public static void AddSignalLabels(IDictionary<string, string> labels)
		{
			foreach (var keyValue in labels)
				AddSignalLabel(keyValue.Key, keyValue.Value);
		}

		public static void AddSignalLabel(string signalType, string label)
		{
			// The table is shared by all instances, and a later label replaces an earlier one for
			// the same type.
			if (!_knownLabels.ContainsKey(signalType))
				_knownLabels.Add(signalType, label);
			else
				_knownLabels[signalType] = label;
		}

		public static void RemoveSignalLabel(string signalType)
		{
			if (!_knownLabels.ContainsKey(signalType))
				return;

			_knownLabels.Remove(signalType);
		}

		/// <summary>
		/// The following properties are informational only. 
		/// The way to change the type is to use constructors or parse functions
		/// </summary>
		public string MainType
		{
			get => this._mainType;
			set
			{
				// Each setter clears the cached FullType so it is rebuilt from the new parts.
				this._fullType = null;
				this._mainType = string.Intern(value);
			}
		}

		public string SubType
		{
			get => this._subType;
			set
			{
				this._fullType = null;
				this._subType = string.Intern(value);
			}
		}

		public string Reference
		{
			get => this._reference;
			set
			{
				this._fullType = null;
				this._reference = string.Intern(value);
			}
		}

		/// <summary>
		/// The main, sub and reference types joined by '-', leaving out empty parts
		/// </summary>
		public string FullType
		{
			get
			{
				// An empty result is never treated as cached, so an empty type rebuilds its text
				// on every read.
				if (!string.IsNullOrEmpty(this._fullType))
					return this._fullType;
				// For example "A", "", "C" gives "A-C", and "A", "B", "" gives "A-B".
				var type = this._mainType;
				if (!string.IsNullOrEmpty(this._subType))
					type += $"-{this._subType}";
				if (!string.IsNullOrEmpty(this._reference))
					type += $"-{this._reference}";
				this._fullType = type;
				return type;
			}
		}

		/// <summary>
		/// Indicates whether this signal does not have any main, sub, or reference type
		/// </summary>

		public bool IsEmpty => this._mainType.Length == 0 && this._subType.Length == 0 && this._reference.Length == 0;

		public bool IsSame(SignalType type)
		{
			// The reference part is ignored, so "A-B-C" and "A-B-D" are the same here.
			return this.BaseEquals(type);
		}

		/// <summary>
		/// Determines whether the specified main type is used by this type
		/// </summary>
		public bool HasMainType(string mainType)
		{
			return string.Equals(mainType, this.MainType, StringComparison.CurrentCultureIgnoreCase);
		}

		/// <summary>
		/// converts a 3 part string with a delimiter of "-" into a SignalType object
		/// </summary>
		internal static SignalType FromString(string fullType)
		{
			var mainType = string.Empty;
			var subType = string.Empty;
			var reference = string.Empty;

			// Empty pieces are kept, so "A--C" gives an empty sub type and reference "C".
			var parts = Regex.Split(fullType, "-");

			if (parts.Length > 0)
			{
				mainType = parts[0];
				if (parts.Length > 1)
				{
					subType = parts[1];
					if (parts.Length > 2)
						reference = parts[2];
				}
			}

			return new SignalType(mainType, subType, reference);
		}

		/// <summary>
		/// Converts a string of up to 3 parts with a delimiter of "-", ":" or "," into a SignalType object
		/// </summary>
		public static SignalType Parse(string signalType)
		{
			var delim = new[] { '-', ':', ',' };
			// Empty pieces are dropped, so "A--C" gives sub type "C", and pieces past the third
			// are ignored.
			var parts = signalType.Split(delim, StringSplitOptions.RemoveEmptyEntries);

			if (parts.Length == 0)
				return Empty;

			var mainType = parts[0];
			var subType = parts.Length > 1 ? parts[1] : string.Empty;
			var reference = parts.Length > 2 ? parts[2] : string.Empty;


			return new SignalType(mainType, subType, reference);
		}

		/// <summary>
		/// Synonym for the constructor - included to make library more consistent.
		/// </summary>
		public static SignalType Parse(string mainType, string subType, string reference)
		{
			return new SignalType(mainType, subType, reference);
		}

		public static SignalType Parse(SignalType signalType, System.Version version) => signalType;

		/// <summary>
		/// Synonym for the constructor - included to make library more consistent.
		/// </summary>
		public static SignalType Parse(string mainType, string subType)
		{
			return new SignalType(mainType, subType, string.Empty);
		}

		public override bool Equals(object obj)
		{
			var signalType = obj as SignalType;
			if (signalType == null)
				return false;
			// The hash code below uses only FullType, which keeps it consistent with this
			// equality.
			return string.Compare(this.FullType, signalType.FullType, StringComparison.CurrentCultureIgnoreCase) == 0 &&
				this.IsInverted == signalType.IsInverted;

		}

		public override string ToString()
		{
			return AsExpressionString(FullType);
		}

		public override int GetHashCode()
		{
			return StringComparer.CurrentCultureIgnoreCase.GetHashCode(this.FullType ?? string.Empty);
		}

		public int CompareBaseTo(SignalType type)
		{
			var comp = string.Compare(this.MainType, type.MainType, StringComparison.CurrentCultureIgnoreCase);
			if (comp == 0)
				comp = string.Compare(this.SubType, type.SubType, StringComparison.CurrentCultureIgnoreCase);
			return comp;
		}

		/// <summary>
		/// Determines whether this signal type is the same as the specified one 
		/// in the main and sub types.
		/// </summary>
		public bool BaseEquals(SignalType type)
		{
			return type != null && this.CompareBaseTo(type) == 0;
		}

		/// <summary>
		/// Returns a signal type representing an empty signal
		/// </summary>
		public static SignalType Empty => new SignalType(string.Empty, string.Empty, string.Empty);

		/// <summary>
		/// Determines whether the specified signal type is empty or null
		/// </summary>
		public static bool IsNullOrEmpty(SignalType type)
		{
			// An inverted empty type is not counted as empty, because Equals also compares
			// IsInverted.
			return type == null || type.Equals(Empty);
		}

		#region IComparable<SignalType> Members

		public int CompareTo(SignalType other)
		{
			if (other == null)
				return -1;
			return string.Compare(this.FullType, other.FullType, StringComparison.CurrentCultureIgnoreCase);
		}

		#endregion

		#region IPersistsXML Members

		void IPersistsXML.Save(XmlWriter writer)
		{
			if (writer == null)
				return;
			writer.WriteElementString("Main", this._mainType);
			writer.WriteElementString("Sub", this._subType);
			writer.WriteElementString("Reference", this._reference);
		}

		void IPersistsXML.Load(XmlNode node)
		{
			// A missing element leaves that part null, not empty, and the setters' interning and
			// cache clearing are bypassed.
			this._mainType = node["Main"]?.InnerText;
			this._subType = node["Sub"]?.InnerText;
			this._reference = node["Reference"]?.InnerText;
		}

		/// <summary>
		/// True until FullType has been read once after the last setter call.
		/// </summary>
		bool IPersistsXML.IsDirty => this._fullType == null;

		#endregion

		public bool IsMatch(SignalType type)
		{
			return this.CompareTo(type) == 0;
		}

		#region Expression Members

		public override bool Matches(Marker marker)
		{
			return this.Matches(marker.Key);
		}

		public override bool Matches(MarkerKey key)
		{
			return this.Matches(key.Location);
		}

		public override bool Matches(SignalType signalType)
		{
			// always show signal types
			if (this.MatchesAlways)
				return true;
			var match = this.CompareTo(signalType) == 0;
			return this.IsInverted ? !match : match;
		}

		public override bool Matches(TypeName typeName)
		{
			return true;
		}

		public override bool Matches(MarkerType type)
		{
			return true;
		}

		public override Expression Clone()
		{
			// The cached FullType is not copied; the clone builds its own on first read.
			return new SignalType(this._mainType, this._subType, this._reference)
			{
				IsInverted = this.IsInverted
			};
		}

		public override bool MatchesAlways => this.IsEmpty;

		#endregion

		#region IDbSerialized Members

		DbSchema IDbSerializable.GetSchema()
		{
			// Detail schema
			var schema = new DbSchema("configuration", "signal_type");
			schema.AddField("main_type", FieldType.Text, true);
			schema.AddField("sub_type", FieldType.Text, true);
			schema.AddField("reference", FieldType.Text, true);

			return schema;
		}

		void IDbSerializable.WriteTo(Record record)
		{
			record["main_type"] = this._mainType;
			record["sub_type"] = this._subType;
			record["reference"] = this._reference;
		}

		void IDbSerializable.ReadFrom(Record record)
		{
			// A value that is not a string, such as a database null, leaves the part empty.
			this._fullType = null;
			this._mainType = record["main_type"] as string ?? string.Empty;
			this._subType = record["sub_type"] as string ?? string.Empty;
			this._reference = record["reference"] as string ?? string.Empty;
		}

		#endregion

		#region IFilterDef Members

		string IFilterDef.AsFilterDefinition()
		{
			// For example main "A" and sub "B" give "SignalType:A-B".
			return $"SignalType:{this.FullType}";
		}

		#endregion
	}
}
