/*
 * Holds a column's marker settings: a Relation, a MarkerProcessingMode, a trim flag and an ordered
 * list of marker types, from which an Expression is derived. Every path that replaces the list
 * (the Types setter, Apply and both Initialize methods) rebuilds the expression right after, so
 * Expression follows the list; until one of them runs it stays null. The settings round-trip
 * through an XML description and through a PropertyBag, and each reader keeps the current value
 * for any entry it does not find.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using static Lorvitor.ComponentModel.Period;
using System;
using System.Collections.Generic;
using System.Xml;

namespace BraneRix.DataSpreadSheet
{
    public class BoutFormat : ColumnFormat
    {
        private Relation _relation;
        private MarkerProcessingMode _processing;
        private List<MarkerType> _types;
        private Expression _expression;
        private bool _trim;

        public BoutFormat()
        {
            _types = new List<MarkerType>();
        }

        public bool Trim
        {
            get { return _trim; }
            set { _trim = value; }
        }

        public Relation Relation
        {
            get { return _relation; }
            set { _relation = value; }
        }

        public MarkerProcessingMode Processing
        {
            get { return _processing; }
            set { _processing = value; }
        }

        /// <summary>
        /// Reading returns a new array, so editing it does not touch the format. Assigning clears
        /// the list, copies the given types in order and rebuilds Expression, but raises no change
        /// notification.
        /// </summary>
        public MarkerType[] Types
        {
            get { return _types.ToArray(); }
            set
            {
                _types.Clear();
                _types.AddRange(value);
                CreateExpression();
            }
        }

        public Expression Expression
        {
            get { return _expression; }
        }

        private void CreateExpression()
        {
            _expression = _types.ToArray().ToExpression();
        }

        /// <summary>
        /// Copies every setting from another BoutFormat and notifies once; any other format type is
        /// ignored.
        /// </summary>
        public override void Apply(ColumnFormat format)
        {
            if (format is BoutFormat)
            {
                BoutFormat bf = format as BoutFormat;
                _processing = bf.Processing;
                _relation = bf.Relation;
                _trim = bf.Trim;
                _types.Clear();
                _types.AddRange(bf.Types);
                CreateExpression();
                RaisePropertyChanged();
            }
        }

        internal override void GenerateDescription(XmlWriter writer)
        {
            writer.WriteStartElement(this.GetType().Name);
            writer.WriteElementString("Relation", _relation.ToString());
            writer.WriteElementString("Processing", _processing.ToString());
            writer.WriteElementString("Trim", _trim.ToString());

            // One MarkerType element is written per entry in list order, so two types give two
            // sibling MarkerType elements after Trim.
            foreach (MarkerType type in _types)
            {
                writer.WriteElementString("MarkerType", type.ToString());
            }
            writer.WriteEndElement();
        }

        internal override void InitializeFromDescription(XmlNode node, DataSheet sheet)
        {
            if (node["Relation"] != null) _relation = (Relation)Enum.Parse(typeof(Relation), node["Relation"].InnerText);
            if (node["Processing"] != null) _processing = (MarkerProcessingMode)Enum.Parse(typeof(MarkerProcessingMode), node["Processing"].InnerText);
            // TryParse accepts True or False in any case; on unreadable text it sets _trim to
            // false rather than keeping the old value.
            if (node["Trim"] != null) bool.TryParse(node["Trim"].InnerText, out _trim);
            // Only direct MarkerType children are read, and they replace the list rather than
            // extend it, so a node with none leaves the list empty.
            XmlNodeList types = node.SelectNodes("./MarkerType");
            _types.Clear();
            foreach (XmlNode typeNode in types)
            {
                _types.Add(MarkerType.Parse(typeNode.InnerText));
            }
            CreateExpression();
            RaisePropertyChanged();
        }


        internal override void PopulateProperties(PropertyBag properties)
        {
            if (properties != null)
            {
                properties["BoutRelation"] = _relation;
                properties["BoutProcessingMode"] = _processing;
                properties["Trim"] = _trim;
                properties["BoutTypes"] = _types.ToArray();
            }
        }

        internal override void InitializeFromProperties(PropertyBag properties)
        {
            if (properties!= null)
            {
                // Most keys differ from the XML element names, and each value is taken only if it
                // is present with the expected type.
                if (properties.ValueExists("BoutRelation", typeof(Relation))) _relation = (Relation)properties["BoutRelation"];
                if (properties.ValueExists("BoutProcessingMode", typeof(MarkerProcessingMode))) _processing = (MarkerProcessingMode) properties["BoutProcessingMode"];
                if (properties.ValueExists("BoutTypes", typeof(MarkerType[]))) 
                {
                    _types = new List<MarkerType>((MarkerType[]) properties["BoutTypes"]);
                    CreateExpression();
                }
                if (properties.ValueExists("Trim", typeof(bool))) _trim = (bool) properties["Trim"];
                // Raised whenever the bag is non-null, even if no key matched.
                RaisePropertyChanged();
            }
        }
    }
}
