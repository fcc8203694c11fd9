/*
 * Base for the format objects a column holds: each can copy another format, write and read its XML
 * description, and exchange settings through a PropertyBag. RaisePropertyChanged notifies the
 * owning column, which subscribes in MarkerColumn.AddFormat.
 */
using System;
using System.Xml;
using Lorvitor.ComponentModel;

namespace BraneRix.MarkerGridSheet {
    public abstract class MarkerFormat {
        public abstract void Apply(MarkerFormat format);

        internal abstract void GenerateDescription(XmlWriter writer);
        internal abstract void InitializeFromDescription(XmlNode node, MarkerGridSheet sheet);

        internal abstract void PopulateProperties(PropertyBag properties);
        internal abstract void InitializeFromProperties(PropertyBag properties);

        #region Property changed support

        public event EventHandler PropertyChanged;

        internal void RaisePropertyChanged() {
            if (null != PropertyChanged) {
                PropertyChanged(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
