/*
 * ListView column header that adds visibility and width defaults and a pluggable data source.
 * GetData and GetValue call the OnGetData handler for a RecordingEntry, and GetValue falls back to
 * the entry's value stored under the column's Name.
 */
using System.Windows.Forms;

namespace BraneRix.ComponentModel
{
    public delegate object GetDataHandler(object sender, RecordingEntry entry);

	public sealed class XColumnHeader : ColumnHeader
	{
        /// <summary>
        /// -1 means no default width has been set, so DefaultWidth reads back the current Width.
        /// </summary>
        private int _defaultWidth = -1;
        private bool _visible;
        private bool? _visibleHint;

		public event GetDataHandler OnGetData;

		public XColumnHeader()
		{
			// A new header starts visible and allows its width to be saved.
			CanSaveWidth = true;
			DefaultVisible = true;
			Visible = DefaultVisible;
		}

		public object GetData(RecordingEntry entry)
		{
			// If several handlers are attached, only the last one's result is returned.
			if (OnGetData != null)
				return OnGetData(this, entry);
			return null;
		}

		public bool Visible
		{
			get
			{
			    return _visible;
			}
			set
			{
			    _visible = value;
			}
		}

        /// <summary>
        /// A nullable three-state value kept apart from Visible; nothing here links the two.
        /// </summary>
        public bool? VisibleHint
        {
            get
            {
                return _visibleHint;
            }
            set
            {
                _visibleHint = value;
            }
        }

		public int DefaultWidth
		{
			get
			{
				if (_defaultWidth == -1)
					return Width;
                return _defaultWidth;
			}
			set
			{
				// Setting a default also resizes the column at once; for example, assigning 120
				// makes both DefaultWidth and Width 120.
				_defaultWidth = value;
				Width = value;
			}
		}

		public string QueryColumnName { get; set; }

		public bool DefaultVisible { get; set; }

		public bool CanSaveWidth { get; set; }

		public string GetValue(RecordingEntry entry)
		{
			if (OnGetData != null)
			{
				// A null handler result falls through to the lookup by Name, and if no key
				// matches, an empty string is returned.
				object val = OnGetData(this, entry);
				if (val != null)
					return val.ToString();
			}
		    if (entry.ContainsKey(Name))
		        return entry[Name].ToString();
		    return string.Empty;
		}
	}
}
