/*
 * Base control for one wizard step. Subclasses override the virtual properties and hooks, whose
 * defaults allow cancel and back, report the page as valid and do nothing else. State changes are
 * reported through events. Done raises StatusChanged on every set, Active only when its value
 * changes, and Title and Description raise their own change events. FocusFirstTabIndex moves focus
 * to the tab-stop control with the lowest TabIndex found by a recursive search, or to the page
 * itself if none is found.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace BraneRix.UI.Forms
{
	[DesignTimeVisible(false)]
	public class WizardPage : UserControl
	{
 
		protected string _title;
		public event System.EventHandler TitleChanged;
		int _index;

		[Category("Wizard")]
		[System.ComponentModel.Localizable(true)]
		public string Title
		{
			get { return this._title; }
			set 
			{ 
				this._title = value;
				if (this.TitleChanged != null)
				{
					this.TitleChanged(this, System.EventArgs.Empty);
				}

			}
		}

		public virtual System.Drawing.Image Picture
		{
			get { return null; }
		}

		public virtual bool CanRestoreDefaults
		{
			get
			{
				return false;
			}
		}

		public virtual bool CanCancel
		{
			get { return true; }
		}

		public virtual bool CanBack
		{
			get { return true; }
		}

		public virtual void RestoreDefaults( bool restoreAll )
		{

		}

		protected string _description;
		bool _done;

		public bool Done
		{
			get { return this._done; }
			set 
			{ 
				// There is no equality guard here: setting the same value still raises
				// StatusChanged.
				this._done = value; 
				this.RaiseStatusChanged();
			}
		}

		bool _active;

		public bool Active
		{
			get { return this._active; }
			set 
			{ 
				if( value != this._active )
				{
					this._active = value;
					this.RaiseStatusChanged();
				}
			}
		}

		public Wizard WizardDialog { get; set; }

		public virtual void OnSetActive()
		{

		}

		public virtual void OnKillActive()
		{

		}

		public virtual void OnApply()
		{

		}

		public virtual void OnCancel()
		{

		}

		public virtual bool OnPageBecomingInactive()
		{
			return true;
		}

		public virtual bool IsValid
		{
			get { return true; }
		}


		public event System.EventHandler DescriptionChanged;
		public event System.EventHandler ShowDescription;
		public event System.EventHandler HideDescription;
		public event System.EventHandler StatusChanged;
		[Category("Wizard"), Localizable(true), Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
		public string Description
		{
			get { return this._description; }
			set 
			{
				this._description = value;
				if (this.DescriptionChanged != null)
				{
					this.DescriptionChanged(this, System.EventArgs.Empty);
				}

			}
		}

		protected void RaiseStatusChanged()
		{
			if (this.StatusChanged != null)
			{
				this.StatusChanged(this, System.EventArgs.Empty);
			}
		}

		public void FocusFirstTabIndex()
		{

			Control c = GetFocusableControl(this);
			if (c != null)
			{
				c.Focus();
			}
			else
			{
				this.Focus();
			}

		}

		protected void ShowDescriptionTitle()
		{
			if (this.ShowDescription != null)
			{
				this.ShowDescription(this, System.EventArgs.Empty);
			}
		}

		protected void HideDescriptionTitle()
		{
			if (this.HideDescription != null)
			{
				this.HideDescription(this, System.EventArgs.Empty);
			}
		}

		private static Control GetFocusableControl(Control inControl)
		{
			Control scanCtrl = null;
			foreach (Control ctrl in inControl.Controls)
			{
				// The search is depth-first: each child first yields its own best candidate, a
				// descendant or itself, and these are compared by TabIndex. A panel holding a
				// button with TabIndex 1 and a text box with TabIndex 2 yields the button. On a
				// tie, the control earlier in Controls is kept.
				Control inFocus = GetFocusableControl(ctrl);
				if (inFocus != null)
				{
					if (inFocus.TabStop)
					{
						if (scanCtrl == null || (inFocus.TabStop && inFocus.TabIndex < scanCtrl.TabIndex))
						{
							scanCtrl = inFocus;
						}
					}
				}
			}
			if (scanCtrl != null)
			{
				return scanCtrl;
			}
			else if (inControl.TabStop)
			{
				return inControl;
			}
			return null;

		}


	}
}
