// Written from its caller (MarkerInfoColumn), on MarkerFormat base: whether the marker's label
// and its type are shown.
using System.Xml;
using Lorvitor.ComponentModel;

namespace BraneRix.MarkerGridSheet.Formats
{
    /// <summary>
    /// Holds what an info column shows: the label starts shown and the type hidden.
    /// </summary>
    public class MarkerInfoFormat : MarkerFormat
    {
        public bool ShowLabel { get; set; } = true;

        public bool ShowType { get; set; }

        /// <summary>
        /// Only another MarkerInfoFormat is copied. Any other format leaves both values unchanged
        /// and raises no notice.
        /// </summary>
        public override void Apply(MarkerFormat format)
        {
            if (format is MarkerInfoFormat info)
            {
                ShowLabel = info.ShowLabel;
                ShowType = info.ShowType;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// The element is named after the runtime type, so a subclass writes its own name. Each
        /// bool is written as "True" or "False".
        /// </summary>
        internal override void GenerateDescription(XmlWriter writer)
        {
            writer.WriteStartElement(GetType().Name);
            writer.WriteElementString("ShowLabel", ShowLabel.ToString());
            writer.WriteElementString("ShowType", ShowType.ToString());
            writer.WriteEndElement();
        }

        /// <summary>
        /// A missing element keeps its current value, and bool.Parse throws on text that is not
        /// true or false. The notice is raised even when neither element exists.
        /// </summary>
        internal override void InitializeFromDescription(XmlNode node, MarkerGridSheet sheet)
        {
            if (node["ShowLabel"] != null)
                ShowLabel = bool.Parse(node["ShowLabel"].InnerText);
            if (node["ShowType"] != null)
                ShowType = bool.Parse(node["ShowType"].InnerText);
            RaisePropertyChanged();
        }

        internal override void PopulateProperties(PropertyBag properties)
        {
            if (properties != null)
            {
                properties["InfoShowLabel"] = ShowLabel;
                properties["InfoShowType"] = ShowType;
            }
        }

        /// <summary>
        /// A null bag changes nothing and raises no notice. Otherwise a key is read only when
        /// ValueExists reports it as a bool.
        /// </summary>
        internal override void InitializeFromProperties(PropertyBag properties)
        {
            if (properties != null)
            {
                if (properties.ValueExists("InfoShowLabel", typeof(bool)))
                    ShowLabel = (bool)properties["InfoShowLabel"];
                if (properties.ValueExists("InfoShowType", typeof(bool)))
                    ShowType = (bool)properties["InfoShowType"];
                RaisePropertyChanged();
            }
        }
    }
}
