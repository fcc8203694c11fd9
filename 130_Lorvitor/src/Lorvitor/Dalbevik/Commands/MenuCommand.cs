/*
 * Binds a command to a WinForms menu item. Clicking the item runs the inherited Invoke, and each
 * time the item's parent drop-down opens, UpdateUI is called with Manager.Workspace. Because
 * Enabled, Visible, Checked and Text all read and write the item itself, that refresh sets them
 * just before the entries are shown. An item not yet placed in a menu has no parent, so that hook
 * is deferred to OwnerChanged. Subclasses pass their item to the constructor and call base.Close
 * after removing their own handlers.
 */
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using BraneRix.UI.Core;

namespace Lorvitor.Dalbevik.Commands
{
    public abstract class MenuCommand : Command
    {
        /// <summary>
        /// Stays null when the constructor got no item, and then no handlers are attached; Close
        /// and the Enabled setter do nothing in that case.
        /// </summary>
        protected readonly ToolStripMenuItem _menuItem;

        protected MenuCommand(ToolStripMenuItem menuItem)
        {
            if (menuItem == null)
            {
                return;
            }

            _menuItem = menuItem;
            _menuItem.Click += _menuItem_Activate;
            // An item not yet added to a menu has no OwnerItem, so hooking DropDownOpening waits
            // for OwnerChanged. An existing owner must be a ToolStripDropDownItem or the cast
            // throws.
            if (_menuItem.OwnerItem == null)
            {
                _menuItem.OwnerChanged += OnMenuItemOwnerChanged;
            }
            else
            {
                ((ToolStripDropDownItem) _menuItem.OwnerItem).DropDownOpening += DropDownOpening;
            }
        }

        private void OnMenuItemOwnerChanged(object sender, System.EventArgs e)
        {
            _menuItem.OwnerChanged += OnMenuItemOwnerChanged;
            if (_menuItem.OwnerItem != null)
            {
                ((ToolStripDropDownItem) _menuItem.OwnerItem).DropDownOpening += DropDownOpening;
            }
        }

        private void DropDownOpening(object sender, System.EventArgs e)
        {
            UpdateUI(Manager.Workspace);
        }

        public virtual bool CanExecute
        {
            get { return true; }
        }

        public override void Close()
        {
            if (_menuItem == null)
            {
                return;
            }

            _menuItem.Click -= _menuItem_Activate;
            // Picks the event to unhook by whether the item has an owner at close time.
            if (_menuItem.OwnerItem != null)
            {
                ((ToolStripDropDownItem) _menuItem.OwnerItem).DropDownOpening -= DropDownOpening;
            }
            else
            {
                _menuItem.OwnerChanged -= OnMenuItemOwnerChanged;
            }
        }

        private async void _menuItem_Activate(object sender, System.EventArgs e)
        {
            await Invoke();
        }

        public override bool Checked
        {
            get { return _menuItem.Checked; }
            set { _menuItem.Checked = value; }
        }

        public override bool Enabled
        {
            get { return _menuItem.Enabled; }
            set
            {
                if (_menuItem != null)
                {
                    _menuItem.Enabled = value;
                }
            }
        }

        public override bool Visible
        {
            get { return _menuItem.Visible; }
            set { _menuItem.Visible = value; }
        }

        public override string Text
        {
            get { return _menuItem.Text; }
            set { _menuItem.Text = value; }
        }
    }
}
