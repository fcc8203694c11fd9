/*
 * Holds a column's marker settings: the marker types, the period relation, the processing mode and
 * a trim flag. A cached Expression is built from the type list by the ToExpression extension. Each
 * path that replaces the list rebuilds it: the MarkerTypes setter, Apply,
 * InitializeFromDescription, and InitializeFromProperties when it finds a type array. State
 * round-trips through Apply, an XML element and a property bag, and Apply and each Initialize path
 * then raise property-changed.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using Lorvitor.ComponentModel;
using static Lorvitor.ComponentModel.Period;
using Lorvitor.ComponentModel.Extensions;

namespace BraneRix.DataSpreadSheet
{
    public class MarkerFormat : ColumnFormat
    {
        private Relation _relation;
        private MarkerProcessingMode _processingMode;
        /// <summary>
        /// Stays null until the type list is first assigned, so a new instance reports no
        /// expression even though its type list is empty.
        /// </summary>
        private Expression _expression;
        private List<MarkerType> _markerTypes;
        private bool _trim;

        /// <summary>
        /// Defaults are Overlaps, Count, no trimming and an empty type list.
        /// </summary>
        public MarkerFormat()
        {
            _trim = false;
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

        /// <summary>
        /// Turns the processing mode into a display string. Count, and any mode without a case,
        /// falls back to CountText. Coverage has its own text here, although the bout editor's
        /// combo box offers no entry for it.
        /// </summary>
        public string ProcessingText
        {
            get
            {
                string returning = Resources.Strings.CountText;
                switch (_processingMode)
                {
                    case MarkerProcessingMode.Index:
                        returning = Resources.Strings.Index;
                        break;

                    case MarkerProcessingMode.Duration:
                        returning = Resources.Strings.Duration;
                        break;

                    case MarkerProcessingMode.Coverage:
                        returning = Resources.Strings.Coverage;
                        break;

                    case MarkerProcessingMode.AverageDuration:
                        returning = Resources.Strings.AverageDuration;
                        break;

                    case MarkerProcessingMode.MinimumDuration:
                        returning = Resources.Strings.MinimumDuration;
                        break;

                    case MarkerProcessingMode.MaximumDuration:
                        returning = Resources.Strings.MaximumDuration;
                        break;

                    case MarkerProcessingMode.SDDuration:
                        returning = Resources.Strings.SDDuration;
                        break;
                }

                return returning; 
                
            }
        }

        /// <summary>
        /// The getter returns a new array on every call, so changing that array leaves the format
        /// untouched. The setter copies the given items into the existing list and then rebuilds
        /// the expression.
        /// </summary>
        public MarkerType[] MarkerTypes
        {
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

        /// <summary>
        /// Converts a snapshot array of the current list with the ToExpression extension and
        /// replaces the cached expression with the result.
        /// </summary>
        private void CreateExpression()
        {
            _expression = _markerTypes.ToArray().ToExpression();
        }

        public Expression Expression
        {
            get { return _expression; }
        }

        /// <summary>
        /// A format of another type is ignored. Types arrive through the source's array copy, so
        /// the two lists stay independent, and the expression is rebuilt before the notification so
        /// listeners see it up to date.
        /// </summary>
        public override void Apply(ColumnFormat format)
        {
            if (format is MarkerFormat)
            {
                MarkerFormat formatter = (format as MarkerFormat);
                _markerTypes.Clear(); 
                _markerTypes.AddRange(formatter.MarkerTypes);
                _processingMode = formatter.Processing; 
                _relation = formatter.Relation;
                _trim = formatter.Trim;
                CreateExpression();

                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Enums and the bool are written with ToString, for example Relation.Overlaps as
        /// "Overlaps" and a false trim as "False". Each marker type gets its own repeated
        /// MarkerType element, in list order.
        /// </summary>
        internal override void GenerateDescription(XmlWriter writer)
        {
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

        /// <summary>
        /// Enum.Parse and bool.Parse throw on text that does not match, such as a renamed enum
        /// member. Unlike the scalar fields, the type list is always cleared here. A description
        /// with no MarkerType children therefore yields an empty list, not the previous one.
        /// </summary>
        internal override void InitializeFromDescription(XmlNode node, DataSheet sheet)
        {
            if (node["Relation"] != null)
            {
                _relation = (Relation)Enum.Parse(typeof(Relation), node["Relation"].InnerText);
            }

            if (node["ProcessingMode"] != null)
            {
                _processingMode = (MarkerProcessingMode)Enum.Parse(typeof(MarkerProcessingMode), node["ProcessingMode"].InnerText);
            }

            if (node["Trim"] != null)
            {
                _trim = bool.Parse(node["Trim"].InnerText);
            }

            // The XPath "./MarkerType" selects direct children only.
            XmlNodeList markerTypeNodes = node.SelectNodes("./MarkerType");
            _markerTypes.Clear();
            foreach (XmlNode markerTypeNode in markerTypeNodes)
            {
                _markerTypes.Add(MarkerType.Parse(markerTypeNode.InnerText));
            }

            CreateExpression();

            RaisePropertyChanged();
        }

        /// <summary>
        /// Marker types are stored as a fresh array copy. The bag keys use Marker prefixes that the
        /// XML element names do not have.
        /// </summary>
        internal override void PopulateProperties(PropertyBag properties)
        {
            if (properties != null)
            {
                properties["MarkerRelation"] = _relation;
                properties["MarkerProcessingMode"] = _processingMode;
                properties["MarkerTypes"] = _markerTypes.ToArray();
                properties["Trim"] = _trim;
            }

        }

        /// <summary>
        /// A present MarkerTypes array replaces the list object instead of clearing it, and only
        /// then is the expression rebuilt. Without that entry, the list and the expression both
        /// stay as they were.
        /// </summary>
        internal override void InitializeFromProperties(PropertyBag properties)
        {
            if (properties != null)
            {
                if (properties.ValueExists("MarkerRelation") && properties["MarkerRelation"] is Relation)
                {
                    _relation = (Relation)properties["MarkerRelation"];
                }

                if (properties.ValueExists("MarkerProcessingMode") && properties["MarkerProcessingMode"] is MarkerProcessingMode)
                {
                    _processingMode = (MarkerProcessingMode)properties["MarkerProcessingMode"];
                }

                if (properties.ValueExists("MarkerTypes") && properties["MarkerTypes"] is MarkerType[])
                {
                    _markerTypes = new List<MarkerType>((MarkerType[])properties["MarkerTypes"]);
                    CreateExpression();
                }

                if (properties.ValueExists("Trim", typeof(bool)))
                {
                    _trim = (bool)properties["Trim"];
                }

                RaisePropertyChanged();
            }
        }
    }
}
