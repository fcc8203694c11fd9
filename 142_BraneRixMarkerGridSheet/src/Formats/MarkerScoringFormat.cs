/*
 * Holds a marker column's scoring display settings: an event group, whether scores show as
 * numbers, and whether the most common sleep stage is shown. Values move between instances through
 * Apply, to and from XML through GenerateDescription and InitializeFromDescription, and to and
 * from a property bag through PopulateProperties and InitializeFromProperties; Apply and the two
 * loaders raise a change notice, while the plain setters do not.
 */
using System;
using System.Xml;
using Lorvitor.ComponentModel;

namespace BraneRix.MarkerGridSheet.Formats
{
    public class MarkerScoringFormat : MarkerFormat
    {
        private IEventGroup _group;
        private bool _showAsNumbers;
        private bool _showMostCommonSleepStage;

        public MarkerScoringFormat()
        {
            // Defaults are no group, scores as text rather than numbers, and the most common sleep
            // stage shown.
            _group = null;
            _showAsNumbers = false;
            _showMostCommonSleepStage = true;
        }

        public IEventGroup Group
        {
            get => _group;
            set
            {
                _group = value;
            }
        }

        public bool ShowAsNumbers
        {
            get => _showAsNumbers;
            set
            {
                _showAsNumbers = value;
            }
        }

        public bool ShowMostCommonSleepStage
        {
            get => _showMostCommonSleepStage;
            set
            {
                _showMostCommonSleepStage = value;
            }
        }

        public override void Apply(MarkerFormat format)
        {
            // A null or different format fails this test and leaves every setting untouched.
            if (format is MarkerScoringFormat)
            {
                var scoringFormat = format as MarkerScoringFormat;

                _group = scoringFormat.Group;
                _showAsNumbers = scoringFormat.ShowAsNumbers;
                _showMostCommonSleepStage = scoringFormat.ShowMostCommonSleepStage;

                RaisePropertyChanged();
            }
        }

        internal override void GenerateDescription(XmlWriter writer)
        {
            writer.WriteStartElement(GetType().Name);
            // With no group the GroupName element is left out, so reading it back keeps whatever
            // group is already set.
            if (_group != null)
            {
                writer.WriteElementString("GroupName", _group.Name);
            }
            // bool.ToString writes True or False, which Boolean.Parse accepts when the description
            // is read back.
            writer.WriteElementString("ShowAsNumbers", _showAsNumbers.ToString());
            writer.WriteElementString("ShowMostCommonSleepStage", _showMostCommonSleepStage.ToString());
            writer.WriteEndElement();
        }

        internal override void InitializeFromDescription(XmlNode node, MarkerGridSheet sheet)
        {
            if (node != null)
            {
                if (node["GroupName"] != null)
                {
                    // The group is looked up by name in the application's event groups reached
                    // through the sheet being loaded, not stored in the XML itself.
                    var @group = sheet.Workspace.Application.Events.Groups[node["GroupName"].InnerText];
                    _group = @group;
                }

                if (node["ShowAsNumbers"] != null)
                {
                    // Missing elements keep the current values; text that is not a boolean makes
                    // Boolean.Parse throw a FormatException.
                    _showAsNumbers = Boolean.Parse(node["ShowAsNumbers"].InnerText);
                }

                if (node["ShowMostCommonSleepStage"] != null)
                {
                    _showMostCommonSleepStage = Boolean.Parse(node["ShowMostCommonSleepStage"].InnerText);
                }

                RaisePropertyChanged();
            }
        }

        internal override void PopulateProperties(PropertyBag properties)
        {
            if (properties == null)
            {
                return;
            }

            // The bag keys ScoringGroup and ShowScoringAsNumbers differ from the XML element
            // names, so the two stores are not interchangeable.
            properties["ScoringGroup"] = _group;
            properties["ShowScoringAsNumbers"] = _showAsNumbers;
            properties["ShowMostCommonSleepStage"] = _showMostCommonSleepStage;
        }

        internal override void InitializeFromProperties(PropertyBag properties)
        {
            if (properties == null)
            {
                return;
            }

            if (properties.ValueExists("ScoringGroup") && properties["ScoringGroup"] is IEventGroup)
            {
                // A null group in the bag fails the is test, so it leaves _group unchanged rather
                // than clearing it.
                _group = (IEventGroup) properties["ScoringGroup"];
            }

            if (properties.ValueExists("ShowScoringAsNumbers") && properties["ShowScoringAsNumbers"] is bool)
            {
                _showAsNumbers = (bool) properties["ShowScoringAsNumbers"];
            }

            if (properties.ValueExists("ShowMostCommonSleepStage") && properties["ShowMostCommonSleepStage"] is bool)
            {
                _showMostCommonSleepStage = (bool)properties["ShowMostCommonSleepStage"];
            }

            RaisePropertyChanged();
        }
    }
}
