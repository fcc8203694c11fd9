/*
 * A dialog that hosts settings pages behind a row of tool strip buttons, with one page brought to
 * the front at a time. AddPage adds each page to the container panel with a button, grows the form
 * to fit the page, and subscribes to the page's validation events. Selecting a button calls
 * OnKillActive on the page that was showing, then OnSetActive on the new one. Closing with OK
 * calls OnApply on each initialized page in button order, then PersistData, and may offer a
 * restart. In close-only mode the OK button is hidden and Cancel becomes a Close button.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.SystemUI;

namespace BraneRix.UI.Forms.Settings
{
    /// <summary>
    /// A dialog hosting a set of settings pages
    /// </summary>
    public partial class SettingsDialog : Form
    {
        /// <summary>
        /// Set by the OK click and checked in FormClosing, which resets it once closing has been
        /// handled.
        /// </summary>
        bool _returnStateOK;
        bool _closeOnly;

        /// <summary>
        /// Pages that implement IValidatingControl; CanApply enables OK only when every one of them
        /// reports valid.
        /// </summary>
        List<IValidatingControl> _validatingControls;

        /// <summary>
        /// Create a new instance of the SettingsDialog
        /// </summary>
        public SettingsDialog()
        {
            InitializeComponent();
            _aliasingToolStrip.Renderer= new ToolstripCoolColorRenderer();
            _validatingControls = new List<IValidatingControl>();
        }

        /// <summary>
        /// Gets or sets a value indicating whether the 'Close' button can be clicked
        /// </summary>
        public bool CloseEnabled
        {
            get
            {
                return _closeEnabled;
            }
            set
            {
                // The value is ignored unless the dialog is in close-only mode, because only then
                // does it control the Close button.
                if ( _closeOnly )
                {
                    _closeEnabled= value;
                    UpdateButtons();
                }
            }
        }

        /// <summary>
        /// Defaults to true, so the Close button starts enabled until a caller turns it off.
        /// </summary>
        bool _closeEnabled = true;

        /// <summary>
        /// Gets or sets a value indicating whether the dialog is in CloseOnly mode (i.e. will close and not save).
        /// </summary>
        public bool CloseOnly
        {
            get
            {
                return _closeOnly;
            }
            set
            {
                _closeOnly= value;
                UpdateButtons();
            }
        }

        void UpdateButtons()
        {
            // In close-only mode OK is hidden and Cancel shows Close, enabled per CloseEnabled;
            // otherwise OK depends on CanApply and Cancel is always enabled.
            if ( _closeOnly )
            {
                _okButton.Visible = false;
                _cancelButton.Text = Lorvitor.CommonStrings.Strings.Close;
                _cancelButton.Enabled = CloseEnabled;
            }
            else
            {
                _okButton.Visible= true;
                _okButton.Enabled = CanApply;
                _cancelButton.Text = Lorvitor.CommonStrings.Strings.Cancel;
                _cancelButton.Enabled = true;
            }
        }

        private void AliasingEditDialog_Load( object sender, EventArgs e )
        {
            // The first button is marked checked directly rather than through SelectItem, so
            // OnSetActive is not called for that page here.
            if ( _aliasingToolStrip.Items.Count > 0 )
            {
                ((ToolStripButton)_aliasingToolStrip.Items[0]).Checked= true;
            }

            UpdateButtons();
        }

        /// <summary>
        /// Add a SettingsPage to the tabs of the dialog
        /// </summary>
        /// <param name="control"></param>
        public void AddPage( SettingsPage control )
        {
            // Only pages that implement IValidatingControl are tracked; other pages never affect
            // whether OK can be used.
            IValidatingControl validator = control as IValidatingControl;
            if (validator != null)
            {
                validator.ValidateStatusChanged += new EventHandler( OnValidateStatusChanged );
                _validatingControls.Add( validator );
            }

            // The form widens to the widest page added so far and never narrows; each page is then
            // stretched to the panel's width.
            this.Width = Math.Max( this.Width, control.Width );

            control.Width = _controlContainerPanel.Width;
            control.Location = new System.Drawing.Point( 0, 0 );
            _controlContainerPanel.Controls.Add( control );
            _aliasingToolStrip.Items.Add( CreateButton( control ) );

            control.SizeChanged += new EventHandler( control_SizeChanged );

            // The height is the tool strip's height, plus the strip below the divider (the current
            // Height minus the divider's Top), plus the page's height. For example, a 70-pixel
            // tool strip, a form 400 high with the divider at 340, and a page 250 high give 70 +
            // 60 + 250 = 380.
            this.Height= _aliasingToolStrip.Height + (this.Height-dividerLine1.Top) + control.Height;

            UpdateButtons();
        }

        private void control_SizeChanged( object sender, EventArgs e )
        {
            Control control = sender as Control;
            if (control != null)
            {
                SetHeight( control );
            }
        }

        /// <summary>
        /// Any page's validity change re-runs UpdateButtons, so the OK button tracks CanApply.
        /// </summary>
        private void OnValidateStatusChanged( object sender, EventArgs e )
        {
            UpdateButtons();
        }

        /// <summary>
        /// Gets a value indicating whether all tabs consider themselves 'valid'
        /// </summary>
        bool CanApply
        {
            get
            {
                // With no validating pages the result is true; the loop stops at the first page
                // that is not valid.
                bool ok= true;
                foreach ( IValidatingControl checkObj in _validatingControls )
                {
                    if (!checkObj.IsValid)
                    {
                        ok= false;
                        break;
                    }
                }

                return ok;
            }
        }

        /// <summary>
        /// Set the active tab
        /// </summary>
        /// <param name="index"></param>
        public void SetActiveTab( int index )
        {
            // The index is passed straight to the Items indexer, so it must be in range.
            SelectItem( _aliasingToolStrip.Items[index] );
        }

        /// <summary>
        /// Set the active tab
        /// </summary>
        /// <param name="tabName">The name of the page to activate</param>
        public void SetActiveTab( string tabName )
        {
            // The name is matched against item names without searching sub-items, and only the
            // first match is selected; if nothing matches, nothing changes.
            ToolStripItem[] foundItems = _aliasingToolStrip.Items.Find( tabName, false );
            if ( foundItems.Length > 0 )
            {
                SelectItem( foundItems[0] );
            }
        }

        ToolStripItem CreateButton( SettingsPage control )
        {
            string title = control.Text;

            // A title over 20 characters is split at its last space into two lines. For example,
            // "Signal Reference Properties" (27 characters) has its last space at 16 and becomes
            // "Signal Reference" and "Properties". A title with no space, or whose only space is
            // at position 0, stays as it is.
            if ( title.Length > 20 )
            {
                int splitPosition = title.LastIndexOf( ' ' );
                if ( splitPosition > 0 )
                {
                    title = title.Substring( 0, splitPosition ) + "\r\n" + title.Substring( splitPosition + 1, title.Length - splitPosition - 1 );
                }
            }

            // Tag holds the page, and SelectItem and FormClosing read it back from the button.
            ToolStripButton button = new ToolStripButton(
                                    title,
                                    control.Image )
                                     {
                                         TextAlign = System.Drawing.ContentAlignment.BottomCenter,
                                         TextImageRelation = TextImageRelation.ImageAboveText,
                                         ImageScaling = ToolStripItemImageScaling.SizeToFit,
                                         Padding= new Padding( 5, 0, 5, 0 ),
                                         Text = control.Heading,
                                         Tag = control
                                     };
            return button;
        }

        private void _alaisingToolStrip_ItemClicked( object sender, ToolStripItemClickedEventArgs e )
        {
            SelectItem( e.ClickedItem );
        }

        void SelectItem( ToolStripItem toolStripItem )
        {
            // Every tool strip item is expected to be a ToolStripButton tagged with a
            // SettingsPage, as CreateButton makes them.
            SettingsPage control = (SettingsPage)toolStripItem.Tag;

            // The form is resized and the new page brought to the front before the old page is
            // deactivated.
            SetHeight( control );
            control.BringToFront();

            // Ensure only the selected button is checked

            foreach ( ToolStripItem button in _aliasingToolStrip.Items )
            {
                ToolStripButton tsButton = (ToolStripButton)button;
                if ( button != toolStripItem )
                {
                    // OnKillActive is called only on the page that was checked, so the page being
                    // left writes back its edits before the new page reads its own values.
                    // Re-selecting the checked button skips this step but still calls OnSetActive
                    // again.
                    if ( tsButton.Checked )
                    {
                        ((SettingsPage)tsButton.Tag).OnKillActive();
                    }
                    tsButton.Checked = false;
                }
            }

            ((ToolStripButton)toolStripItem).Checked = true;
            control.OnSetActive();
            control.Focus();
        }

        /// <summary>
        /// Uses the same height formula as AddPage, applied to the page that is now selected or has
        /// just been resized.
        /// </summary>
        private void SetHeight( Control control )
        {
            this.Height = _aliasingToolStrip.Height + (this.Height - dividerLine1.Top) + control.Height;
        }

        private void _cancelButton_Click( object sender, EventArgs e )
        {
            // Every control in the panel is cast to SettingsPage inside the try, so a failing cast
            // or a throwing OnCancel is swallowed and the remaining pages are still cancelled.
            _returnStateOK = false;

            foreach ( Control c in _controlContainerPanel.Controls )
            {
                try
                {
                    ((SettingsPage)c).OnCancel();
                }
                catch
                {
                }
            }
        }

        private void SettingsDialog_FormClosing( object sender, FormClosingEventArgs e )
        {
            // The wait cursor is cleared in the finally block, including on the early return after
            // a page fails to apply.
            WaitCursor.Set();

            try
            {
                // Mono: a modal form closes as the OK button sets its DialogResult, before the button's Click handler runs
                _returnStateOK |= DialogResult == DialogResult.OK;
                // Only an OK close applies the pages; a Cancel or Close leaves the page values
                // unapplied.
                if ( _returnStateOK )
                {
                    bool pageCausedReset = false;

                    foreach ( ToolStripItem button in _aliasingToolStrip.Items )
                    {
                        try
                        {
                            SettingsPage page = button.Tag as SettingsPage;
                            // Pages that are not initialized are skipped and never receive
                            // OnApply.
                            if ( page != null && page.IsInitialized )
                            {
                                page.OnApply();
                                pageCausedReset |= page.NeedsRestart;
                            }
                        }
                        catch ( Exception ex )
                        {
                            // A page that throws keeps the dialog open, a tab switch is attempted
                            // with the button's text, and the error is shown. The method then
                            // returns, so later pages are not applied and PersistData is not
                            // called.
                            e.Cancel = true;
                            SetActiveTab( button.Text );
                            MessageBoxEx.Show( this,
                                               Lorvitor.CommonStrings.Strings.CloseSettingsError + ": " + ex.Message,
                                               Lorvitor.CommonStrings.Strings.CloseSettingsErrorCaption,
                                               MessageBoxButtons.OK,
                                               MessageBoxIcon.Exclamation );
                            _returnStateOK = false;
                            return;
                        }

                    }

                    // Runs only after every initialized page has applied without throwing.
                    PersistData();

                    // The restart prompt appears only if at least one applied page reports
                    // NeedsRestart, and the application restarts only on Yes.
                    if ( pageCausedReset && MessageBoxEx.Show( this,
                                                             Lorvitor.CommonStrings.Strings.The_new_settings_will_take_effect_next_time_Dalbevik_is_started_ +
                                                             Environment.NewLine +
                                                             Lorvitor.CommonStrings.Strings.Do_you_want_to_restart_now_,
                                                             Lorvitor.CommonStrings.Strings.Restart_Required,
                                                             MessageBoxButtons.YesNo,
                                                             MessageBoxIcon.Question ) == DialogResult.Yes )
                    {
                        Application.Restart();
                    }
                }
            }
            finally
            {
                WaitCursor.Unset();
            }

            // The flag is reset after each closing attempt, so a cancelled close does not carry
            // the OK state into the next one.
            _returnStateOK = false;
        }

        /// <summary>
        /// Override this method to save data to persistent storage
        /// </summary>
        protected virtual void PersistData()
        {

        }

        private void _okButton_Click( object sender, EventArgs e )
        {
            _returnStateOK = true;
        }

        private void SettingsDialog_KeyUp( object sender, KeyEventArgs e )
        {
            // KeyPreview lets the form see F1 even while a child control has focus.
            if ( e.KeyCode == Keys.F1 ) AppUtilities.ShowHelp( this );
        }
    }
}
