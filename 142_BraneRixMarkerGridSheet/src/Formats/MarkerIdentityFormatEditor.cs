// Written from its callers: SignalGridIdentityEditor (the identity format's editor page), for MarkerIdentityFormat.
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using BraneRix.MarkerGridSheet.Resources;

namespace BraneRix.MarkerGridSheet.Formats
{
    /// <summary>
    /// Data Grid Identity Editor
    /// </summary>
    public class MarkerIdentityFormatEditor : MarkerGridEditor
    {
        /// <summary>
        /// the identity ui control
        /// </summary>
        private MarkerIdentityFormatUI _control;

        /// <summary>
        /// Initializes a new instance of the <see cref="MarkerIdentityFormatEditor" /> class.
        /// </summary>
        public MarkerIdentityFormatEditor()
        {
        }

        #region Override

        /// <summary>
        /// Gets the IDentity format.
        /// </summary>
        /// <value>The IDentity format.</value>
        public MarkerIdentityFormat MarkerIdentityFormat
        {
            // Null when there is no active column or the column carries no MarkerIdentityFormat.
            get
            {
                MarkerFormat format = null;

                if (ActiveColumn != null)
                {
                    format = ActiveColumn.GetFormat(typeof(MarkerIdentityFormat));
                }
                return format as MarkerIdentityFormat;
            }
        }


        /// <summary>
        /// Determines whether the specified column is visible.
        /// </summary>
        /// <param name="column">The column.</param>
        /// <returns>
        ///     <c>true</c> if the specified column is visible; otherwise, <c>false</c>.
        /// </returns>
        protected override bool IsVisible(MarkerColumn column)
        {
            // The editor is offered only for columns that carry an MarkerIdentityFormat.
            return column.HasFormat(typeof(MarkerIdentityFormat));
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public override string Name
        {
            get 
            {
                return Strings.Identity;
            }
        }

        /// <summary>
        /// Creates the UI.
        /// </summary>
        /// <param name="workspace">The workspace.</param>
        /// <returns>The User Interface</returns>
        public override UserControl CreateUI(IWorkspace workspace)
        {
            // Each call replaces the kept control. UpdateUI and ApplyChanges act on the most
            // recent one.
            _control = new MarkerIdentityFormatUI(this);
            return _control;
        }

        /// <summary>
        /// Applies the temporary changes.
        /// </summary>
        public override void ApplyChanges()
        {
            // Requires CreateUI to have run first. Unlike UpdateUI, this does not check for a
            // missing control.
            _control.ApplyChanges();
        }

        /// <summary>
        /// Updates the UI.
        /// </summary>
        public override void UpdateUI()
        {
            // May be called before any UI exists. In that case there is nothing to refresh and the
            // call is ignored.
            if (_control != null)
            {
                _control.UpdateUI();
            }
        }
        #endregion
    }
}
