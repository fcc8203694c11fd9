/*
 * Holds the display settings of a scoring column: an event group and two flags, one for showing
 * scoring as numbers and one for showing the most common sleep stage. These settings are copied
 * from another format by Apply, written to XML by GenerateDescription and read back by
 * InitializeFromDescription, and exchanged with a PropertyBag by PopulateProperties and
 * InitializeFromProperties. Apply and both Initialize methods raise RaisePropertyChanged once,
 * after all fields are set; the property setters raise nothing.
 */
using System.Xml;
using Lorvitor.ComponentModel;

namespace BraneRix.DataSpreadSheet
{
    public class ScoringFormat : ColumnFormat
    {
	    private IEventGroup _group;

	    private bool _showAsNumbers;
		
	    private bool _showMostCommonSleepStage;

        /// <summary>
        /// Defaults to no group, scoring shown as text, and the most common sleep stage shown.
        /// </summary>
        public ScoringFormat() : this(null, false, true)
        {
        }

		public ScoringFormat(IEventGroup group, bool showAsNumbers, bool showMostCommonSleepStage)
        {
            _group = group;
            _showAsNumbers = showAsNumbers;
			_showMostCommonSleepStage = showMostCommonSleepStage;
        }

        public IEventGroup Group
        {
            get { return _group; }
            set { _group = value; }
        }

        public bool ShowAsNumbers
        {
            get { return _showAsNumbers; }
            set { _showAsNumbers = value; }
        }

		public bool ShowMostCommonSleepStage
		{
			get { return _showMostCommonSleepStage; }
			set { _showMostCommonSleepStage = value; }
		}

        /// <summary>
        /// A format of any other type is ignored, with no change and no notification.
        /// </summary>
        public override void Apply(ColumnFormat format)
        {
            if (format is ScoringFormat)
            {
                var sf = (ScoringFormat)format;
                this._group = sf.Group;
                this._showAsNumbers = sf.ShowAsNumbers;
				this._showMostCommonSleepStage = sf.ShowMostCommonSleepStage;
                RaisePropertyChanged();
            }
        }

        internal override void GenerateDescription(XmlWriter writer)
        {
            // The element takes the runtime type name; the group is stored only by its name, and
            // _group.Name is read with no null check, so a group must be set first.
            writer.WriteStartElement(this.GetType().Name);
            writer.WriteElementString("GroupName", _group.Name);
            writer.WriteElementString("ShowAsNumbers", _showAsNumbers.ToString());
			writer.WriteElementString("ShowMostCommonSleepStage", _showMostCommonSleepStage.ToString());
			writer.WriteEndElement();
        }

        internal override void InitializeFromDescription(XmlNode node, DataSheet sheet)
        {
            if (node != null)
            {
                // Each missing element keeps the current value. The group is looked up by name
                // among the application's event groups, and bool.Parse reads back the "True" or
                // "False" text that bool.ToString writes.
                if (node["GroupName"] != null)
                {
                    _group = sheet.Workspace.Application.Events.Groups[node["GroupName"].InnerText];
                }
                if (node["ShowAsNumbers"] != null)
                {
                    _showAsNumbers = bool.Parse(node["ShowAsNumbers"].InnerText);
                }
                if (node["ShowMostCommonSleepStage"] != null)
                {
                    _showMostCommonSleepStage = bool.Parse(node["ShowMostCommonSleepStage"].InnerText);
                }
                RaisePropertyChanged();
            }
        }

        internal override void PopulateProperties(PropertyBag properties)
        {
            if (properties != null)
            {
                // These bag keys differ from the XML element names, for example "ScoringGroup"
                // here and "GroupName" in the XML.
                properties["ScoringGroup"] = _group;
                properties["ShowScoringAsNumbers"] = _showAsNumbers;
				properties["ShowMostCommonSleepStage"] = _showMostCommonSleepStage;
			}
        }

        internal override void InitializeFromProperties(PropertyBag properties)
        {
            if (properties != null)
            {
                // A missing key, or a value of the wrong type, keeps the current field value.
                if (properties.ValueExists("ScoringGroup") && properties["ScoringGroup"] is IEventGroup)
                {
                    _group = (IEventGroup)properties["ScoringGroup"];
                }
                if (properties.ValueExists("ShowScoringAsNumbers") && properties["ShowScoringAsNumbers"] is bool)
                {
                    _showAsNumbers = (bool)properties["ShowScoringAsNumbers"];
                }
				if (properties.ValueExists("ShowMostCommonSleepStage") && properties["ShowMostCommonSleepStage"] is bool)
				{
					_showMostCommonSleepStage = (bool)properties["ShowMostCommonSleepStage"];
				}
                RaisePropertyChanged();
            }
        }
    }
}
