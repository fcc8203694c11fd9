/*
 * A list-view column header that supplies cell values for RecordingEntry rows and stores
 * visibility and width settings. Values come from the OnGetData handler when one is attached, and
 * GetValue falls back to the entry field keyed by the column Name.
 */
using System.Windows.Forms;
using Lorvitor.ComponentModel.RecordingLibrary;

namespace Lorvitor.ApplicationModel
{
    public sealed class XColumnHeader : ColumnHeader
    {

        public event GetDataHandler OnGetData;

        /// <summary>
        /// -1 means no default has been set, so DefaultWidth reports the current Width.
        /// </summary>
        private int _defaultWidth = -1;


        public XColumnHeader()
        {
            CanSaveWidth = true;
            DefaultVisible = true;
            Visible = DefaultVisible;
        }

        /// <summary>
        /// Returns null when no handler is attached, with no fallback to the entry's fields.
        /// </summary>
        public object GetData(RecordingEntry entry)
        {
          
            if (OnGetData != null)
            {
                return OnGetData(this, entry);
            }

            return null;

        }

        public bool Visible { get; set; }

        public bool? VisibleHint { get; set; }

        public int DefaultWidth
        {
            get
            {
                return _defaultWidth == -1 ? Width : _defaultWidth;
            }
            set
            {
                // Setting 120 makes both Width and the stored default 120, and later Width changes
                // leave DefaultWidth at 120.
                Width = _defaultWidth = value;
            }
        }

        public string QueryColumnName { get; set; }

     

        public bool DefaultVisible { get; set; }



        public bool CanSaveWidth { get; set; }

        public bool IsCustomField { get; set; }

        /// <summary>
        /// A null from the handler falls through to entry[Name], and the method returns an empty
        /// string when neither source gives a value.
        /// </summary>
        public string GetValue(RecordingEntry entry)
        {
            {
                if (OnGetData != null)
                {
                    var value = OnGetData(this, entry);
                    if (value != null)
                    {
                        return value.ToString();
                    }
                }

                if (entry.ContainsKey(Name))
                {
                    return entry[Name].ToString();
                }
            }

            return string.Empty;
        }
    }

}
