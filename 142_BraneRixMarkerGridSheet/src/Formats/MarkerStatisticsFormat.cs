/*
 * Settings for a statistics column: a list of marker types, a Relation (default Overlaps), a
 * processing mode (default Count) and a Trim flag. An Expression is derived from the marker list,
 * and the setter, Apply and both Initialize methods rebuild it whenever they replace the list.
 * State can be copied from another instance, written to and read from XML, or moved through a
 * PropertyBag, and the copy and load paths end by raising a change notification.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Lorvitor;
using Lorvitor.ComponentModel;
using static Lorvitor.ComponentModel.Period;
using Lorvitor.ComponentModel.Extensions;

using MarkerProcessingMode = BraneRix.DataSpreadSheet.MarkerProcessingMode;
namespace BraneRix.MarkerGridSheet.Formats
{
    public class MarkerStatisticsFormat : MarkerFormat
    {
        private Relation _relation;
        private MarkerProcessingMode _processingMode;
        private Expression _expression;
        /// <summary>
        /// Holds the marker types; _expression is derived from this list and must be rebuilt after
        /// any change to it.
        /// </summary>
        private List<MarkerType> _markerTypes;
        private bool _trim;

        public MarkerStatisticsFormat()
        {
            _trim = false;
            // Stays null until the marker list is first set or loaded, so Expression can return
            // null.
            _expression = null;
            _markerTypes = new List<MarkerType>();
            _relation = Relation.Overlaps;
            _processingMode = MarkerProcessingMode.Count;
        }

        public Relation Relation
        {
            get { return _relation; }
            set { _relation = value; }
        }

        public MarkerProcessingMode Processing
        {
            get { return _processingMode; }
            set { _processingMode = value; }
        }

        public MarkerType[] MarkerTypes
        {
            // Returns a copy, so changing the returned array does not change this format.
            get { return _markerTypes.ToArray(); }
            set
            {
                _markerTypes.Clear();
                _markerTypes.AddRange(value);
                CreateExpression();
            }
        }

        public bool Trim
        {
            get { return _trim; }
            set { _trim = value; }
        }

        private void CreateExpression()
        {
            _expression = _markerTypes.ToArray().ToExpression();
        }

        public Expression Expression { get { return _expression; } }

        public override void Apply(MarkerFormat format)
        {
            // Formats of any other type are ignored, and no notification is raised.
            if (format is MarkerStatisticsFormat)
            {
                MarkerStatisticsFormat overlaps = format as MarkerStatisticsFormat;
                _markerTypes.Clear();
                _markerTypes.AddRange(overlaps.MarkerTypes);
                _processingMode = overlaps.Processing;
                _relation = overlaps.Relation;
                _trim = overlaps.Trim;
                CreateExpression();
                RaisePropertyChanged();
            }
        }

        internal override void GenerateDescription(XmlWriter writer)
        {
            // Writes one element named after the runtime type, with Relation, ProcessingMode and
            // Trim as text children followed by one MarkerType child per marker; for example, two
            // markers give three setting children and then two MarkerType children, which
            // InitializeFromDescription reads back.
            writer.WriteStartElement(GetType().Name);
            writer.WriteElementString("Relation", _relation.ToString());
            writer.WriteElementString("ProcessingMode", _processingMode.ToString());
            writer.WriteElementString("Trim", _trim.ToString());
            foreach (MarkerType markerType in _markerTypes)
            {
                writer.WriteElementString("MarkerType", markerType.ToString());
            }
            writer.WriteEndElement();
        }

        internal override void InitializeFromDescription(XmlNode node, MarkerGridSheet sheet)
        {
            // A missing element keeps the current value, but a present value that does not parse
            // makes Enum.Parse or bool.Parse throw.
            if (node["Relation"] != null)
            {
                _relation = (Relation) Enum.Parse(typeof (Relation), node["Relation"].InnerText);
            }
            if (node["ProcessingMode"] != null)
            {
                _processingMode = (MarkerProcessingMode)Enum.Parse(typeof(MarkerProcessingMode), node["ProcessingMode"].InnerText);
            }
            if (node["Trim"] != null)
            {
                _trim = bool.Parse(node["Trim"].InnerText);
            }
            
            XmlNodeList markerTypes = node.SelectNodes("./MarkerType");
            // Unlike the other settings, the marker types are always replaced, so a description
            // with no MarkerType children leaves an empty list.
            _markerTypes.Clear();
            foreach (XmlNode markerType in markerTypes)
            {
                _markerTypes.Add(MarkerType.Parse(markerType.InnerText));
            }
            CreateExpression();
            RaisePropertyChanged();
        }

        internal override void PopulateProperties(PropertyBag properties)
        {
            if (properties != null)
            {
                // These keys must match the ones read by InitializeFromProperties; the marker
                // types go in as a copied array.
                properties["MarkerRelation"] = _relation;
                properties["MarkerProcessingMode"] = _processingMode;
                properties["MarkerTypes"] = _markerTypes.ToArray();
                properties["Trim"] = _trim;
            }
        }

        internal override void InitializeFromProperties(PropertyBag properties)
        {
            if (properties != null)
            {
                // Each entry is applied only when it is present and of the expected type;
                // otherwise the current value is kept.
                if (properties.ValueExists("MarkerRelation") &&
                    properties["MarkerRelation"] is Relation)
                {
                    _relation = (Relation) properties["MarkerRelation"];
                }

                if (properties.ValueExists("MarkerProcessingMode") &&
                    properties["MarkerProcessingMode"] is MarkerProcessingMode)
                {
                    _processingMode = (MarkerProcessingMode)properties["MarkerProcessingMode"];
                }

                if (properties.ValueExists("MarkerTypes") &&
                    properties["MarkerTypes"] is MarkerType[])
                {
                    // Builds a new list from the array, so later changes to the bag's array do not
                    // reach this format.
                    _markerTypes = new List<MarkerType>((MarkerType[]) properties["MarkerTypes"]);
                    CreateExpression();
                }

                if (properties.ValueExists("Trim", typeof(bool)))
                {
                    _trim = (bool)properties["Trim"];
                }

                // Raised whenever a bag is given, even if none of its entries matched.
                RaisePropertyChanged();
            }
        }
    }
}
