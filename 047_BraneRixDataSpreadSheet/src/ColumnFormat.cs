/*
 * Base for column formats. Each format copies settings from another format, writes and reads
 * itself as XML and as property-bag entries, and raises PropertyChanged, which Column.AddFormat
 * subscribes to.
 */
using System;
using System.Xml;
using Lorvitor.ComponentModel;

namespace BraneRix.DataSpreadSheet
{
    public abstract class ColumnFormat
    {
        #region Construction
        protected ColumnFormat()
        {
        }
        #endregion Construction

        #region Events
        public event EventHandler PropertyChanged;        
        #endregion Events

        #region Updates
        public abstract void Apply(ColumnFormat format);
        /// <summary>
        /// A single flag backs both method pairs, with no counting: one Enable call undoes any
        /// number of Disable calls, whichever pair was used.
        /// </summary>
        private bool _updateEnabled = true;
        public void EnablePropertyChanged()
        {
            _updateEnabled = true;
        }

        public void DisablePropertyChanged()
        {
            _updateEnabled = false;
        }

        public void DisableUpdate() 
        {
            _updateEnabled = false;
        }

        public void EnableUpdate()
        {
            _updateEnabled = true;
        }

        internal void RaisePropertyChanged()
        {
            // Derived formats call this after changing a setting; while disabled, the change goes
            // unreported.
            if (_updateEnabled && (PropertyChanged != null))
            {
                PropertyChanged(this, EventArgs.Empty);
            }
        }
        #endregion Updates
        #region Serialize
        internal abstract void GenerateDescription(XmlWriter writer);
        internal abstract void InitializeFromDescription(XmlNode node, DataSheet sheet);
        #endregion
        #region Properties
        internal abstract void PopulateProperties(PropertyBag properties);
        internal abstract void InitializeFromProperties(PropertyBag properties);
        #endregion Properties
    }

}
