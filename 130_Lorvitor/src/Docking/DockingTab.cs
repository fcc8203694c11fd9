/*
 * Represents one tab in a docking layout. It holds the tab's title, content control, bounds,
 * category, colors and an optional partner tab, and reports each property change through
 * TabChanged with the property's name. Closing goes through TryToClose, which lets UserClosingTab
 * cancel, and then Close, which unlinks, raises TabClosed, detaches from the sheet and drops the
 * manager and content. While a sheet is attached, its tab-property changes copy the sheet's tab
 * color into Colors. Visible is pushed to the linked tab.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Transitions;
using BraneRix.ComponentModel;
using BraneRix.Viewer.Properties;

namespace Docking
{
	public class DockingTab
	{
		/// <summary>
		/// A new tab can be closed, moved and split, and shows an EmptyContentControl until content
		/// is assigned. The colors are stored directly rather than through Colors, so no
		/// ColorsChanged handler is attached until Colors is set.
		/// </summary>
		public DockingTab()
		{
			_colors = new DockingTabColors();
			_canClose = true;
			_canMove = true;
			_canSplit = true;
			_tabImage = Resources.plainDocument;
			_contentControl = new EmptyContentControl(this);
		}

		/// <summary>
		/// The clone shares the same content control and transition objects. It gets its own copy
		/// of the colors, set through Colors so the clone listens to that copy. Event handlers,
		/// sheet, manager and link are not carried over, and the close, move and split flags take
		/// the constructor defaults.
		/// </summary>
		public DockingTab Clone()
		{
			return new DockingTab
			{
				_tabImage = _tabImage,
				_title = _title,
				_contentControl = _contentControl,
				_id = _id,
				_visible = _visible,
				_bounds = _bounds,
				_category = _category,
				_runningTransition = _runningTransition,
				Colors = new DockingTabColors(_colors)
			};
		}

		public event TabChangedHandler TabChanged;
		public event EventHandler TabClosed;
		public event DockClosingHandler UserClosingTab;
		public event EventHandler TabLinkAdded;
		public event EventHandler TabLinkRemoved;

		public void Close()
		{
			// Silently remove a link if this is a linked tab.
			if (LinkedTab != null)
			{
				LinkedTab.SetLink(null, false);
				this.SetLink(null, false);
			}

			// TabClosed is raised before the sheet and manager are cleared, so handlers can still
			// read them.
			if (TabClosed != null)
			{
				TabClosed(this, EventArgs.Empty);
			}

			if (_sheet != null)
			{
				_sheet.SheetTabPropertiesChanged -= OnSheetTabPropertiesChanged;
				_sheet = null;
			}

			_manager = null;
			_contentControl = null;
		}

		/// <summary>
		/// Returns false without raising UserClosingTab when closing is disabled. Otherwise any
		/// handler may set Cancel, and the result is true only when Close actually ran.
		/// </summary>
		public bool TryToClose()
		{
			if (!_canClose)
				return false;

			DockClosingEventArgs e = new DockClosingEventArgs();

			if (UserClosingTab != null)
				UserClosingTab(this, e);
			if (!e.Cancel)
				Close();

			return !e.Cancel;
		}

		/// <summary>
		/// The image comes from the attached sheet; without a sheet this is null.
		/// </summary>
		public Image TabImage
		{
			get
			{
				if (_sheet != null)
					return _sheet.TabImage;
				else
					return null;
			}
		}

		public string Title
		{
			get { return _title; }
			set
			{
				if (_title != value)
				{
					_title = value;
					RaiseTabChanged("Title");
				}
			}
		}

		public Control ContentControl
		{
			get { return _contentControl; }
			set
			{
				// When the old control is hosted, the new control takes over its parent and the
				// old one is detached, so the swap happens in place.
				if (_contentControl != value)
				{
					if (_contentControl != null && _contentControl.Parent != null)
					{
						value.Parent = _contentControl.Parent;
						_contentControl.Parent = null;
					}
					_contentControl = value;
					RaiseTabChanged("ContentControl");
				}
			}
		}

		public int Category
		{
			get { return _category; }
			set
			{
				if (_category != value)
				{
					_category = value;
					RaiseTabChanged("Category");
				}
			}
		}

		public Guid Id
		{
			get { return _id; }
			set
			{
				if (_id != value)
				{
					_id = value;
					RaiseTabChanged("Id");
				}
			}
		}

		public bool Visible
		{
			get { return _visible; }
			set
			{
				if (_visible != value)
				{
					_visible = value;
					// The partner's setter propagates back, and the equality check ends the loop.
					// Setting A to true sets B to true; B then sets A, which is already true, so
					// nothing more happens.
					if (_linkedTab != null)
						_linkedTab.Visible = _visible;
					RaiseTabChanged("Visible");
				}
			}
		}

		private void RaiseTabChanged(string property)
		{
			if (TabChanged != null)
				TabChanged(this, property);
		}

		/// <summary>
		/// Raises on every assignment, even an unchanged one. Left, Height and Width raise only on
		/// a real change, and all of them report the name "Bounds".
		/// </summary>
		public Rectangle Bounds
		{
			get { return _bounds; }
			set
			{
				_bounds = value;
				RaiseTabChanged("Bounds");
			}
		}

		public int Left
		{
			get { return _bounds.Left; }
			set
			{
				// Only X moves and the width is kept, so the right edge shifts with it.
				if (_bounds.X != value)
				{
					_bounds.X = value;
					RaiseTabChanged("Bounds");
				}
			}
		}

		public int Height
		{
			get { return _bounds.Height; }
			set
			{
				if (_bounds.Height != value)
				{
					_bounds.Height = value;
					RaiseTabChanged("Bounds");
				}
			}
		}

		public int Width
		{
			get { return _bounds.Width; }
			set
			{
				if (_bounds.Width != value)
				{
					_bounds.Width = value;
					RaiseTabChanged("Bounds");
				}
			}
		}

		public Transition Transition
		{
			get { return _runningTransition; }
			set { _runningTransition = value; }
		}

		public bool CanClose
		{
			get { return _canClose; }
			set { _canClose = value; }
		}

		public bool CanMove
		{
			get { return _canMove; }
			set { _canMove = value; }
		}

		public bool CanSplit
		{
			get { return _canSplit; }
			set { _canSplit = value; }
		}

		public bool DrawCornerClip
		{
			// Reads true whenever a link exists, whatever the stored flag is.
			get { return _drawCornerClip || _linkedTab != null; }
			set
			{
				if (value != _drawCornerClip)
				{
					_drawCornerClip = value;
					RaiseTabChanged("DrawCornerClip");
				}
			}
		}

		/// <summary>
		/// Both tabs must allow splitting and share a category; categories 1 and 2 give false.
		/// </summary>
		public bool CanSplitWith(DockingTab otherTab)
		{
			return _canSplit && otherTab.CanSplit && _category == otherTab.Category;
		}

		public TabManager Manager
		{
			get { return _manager; }
			set
			{
				_manager = value;
				RaiseTabChanged("Manager");
			}
		}

		public DockingTabColors Colors
		{
			get { return _colors; }
			set
			{
				if (_colors != value)
				{
					// The handler moves from the old color object to the new one, so edits to a
					// replaced object no longer raise TabChanged.
					if (_colors != null)
					{
						_colors.ColorsChanged -= OnColorsChanged;
					}

					_colors = value;

					if (_colors != null)
					{
						_colors.ColorsChanged += OnColorsChanged;
					}

					RaiseTabChanged("Color");
				}
			}
		}

		private void OnColorsChanged(object sender, EventArgs e)
		{
			RaiseTabChanged("Color");
		}

		public DockingTabColors TempColors
		{
			get { return _tmpColors; }
			set
			{
				_tmpColors = value;
			}
		}

		public DockingTab LinkedTab
		{
			get { return _linkedTab; }
		}

		public bool RightSideLink
		{
			get { return _rightSideLink; }
		}

		/// <summary>
		/// The side is recorded even when the tab is unchanged. Switching from A to B raises
		/// TabLinkRemoved and then TabLinkAdded. Only this side changes, so callers set the partner
		/// separately, as Close does.
		/// </summary>
		public void SetLink(DockingTab tab, bool rightSide)
		{
			_rightSideLink = rightSide;
			if (_linkedTab != tab)
			{
				if (_linkedTab != null)
				{
					_linkedTab = null;
					if (TabLinkRemoved != null)
						TabLinkRemoved(this, EventArgs.Empty);
				}
				_linkedTab = tab;
				if (_linkedTab != null)
				{
					if (TabLinkAdded != null)
						TabLinkAdded(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Clears the link on both tabs without raising the link events.
		/// </summary>
		internal void SilentlyResetLink()
		{
			if (_linkedTab != null)
			{
				// Writing the partner's field directly means neither tab's link events fire.
				_linkedTab._linkedTab = null;
				_linkedTab = null;
			}
		}

		private bool _isViewable;
		public bool IsViewable
		{
			get { return _isViewable; }
			set
			{
				if (_isViewable != value)
				{
					_isViewable = value;
				}
			}
		}

		private ISheet _sheet;
		public ISheet Sheet
		{
			get { return _sheet; }
			set
			{
				// The handler is moved from the previous sheet to the new one.
				if (_sheet != null)
					_sheet.SheetTabPropertiesChanged -= OnSheetTabPropertiesChanged;
				_sheet = value;
				_sheet.SheetTabPropertiesChanged += OnSheetTabPropertiesChanged;
			}
		}

		/// <summary>
		/// Setting BackgroundSouth raises ColorsChanged, and then TabChanged is raised with "?" as
		/// the property name.
		/// </summary>
		private void OnSheetTabPropertiesChanged(object sender, EventArgs e)
		{
			_colors.BackgroundSouth = _sheet.SheetTabColor;
			RaiseTabChanged("?");
		}

		public void Activate()
		{
			// Only acts when the content is hosted and its parent lacks focus. It tries the
			// content first; if focus did not land, it focuses the parent's only child when there
			// is one, and otherwise the parent.
			if (_contentControl.Parent != null && !_contentControl.Parent.ContainsFocus)
			{
				_contentControl.Focus();
				if (!_contentControl.ContainsFocus)
				{
					if (_contentControl.Parent.Controls.Count == 1)
					{
						_contentControl.Parent.Controls[0].Focus();
					}
					else
					{
						_contentControl.Parent.Focus();
					}
				}
			}
		}

		public void Deactivate()
		{
		}

		#region Private method members

		#region Private fields

		private Guid _id;
		private Image _tabImage;
		private string _title;
		private Control _contentControl;
		private bool _visible;
		private Rectangle _bounds;
		private int _category;
		private Transition _runningTransition;
		private bool _canClose;
		private bool _canMove;
		private bool _canSplit;
		private bool _drawCornerClip;
		private TabManager _manager;
		private DockingTab _linkedTab;
		private bool _rightSideLink;
		private DockingTabColors _colors;
		private DockingTabColors _tmpColors;
		#endregion

		/// <summary>
		/// Overriding this lets a subclass supply its own panel for the given manager.
		/// </summary>
		public virtual ContentPanel CreateContentPanel(TabManager manager)
		{
			return new ContentPanel(manager);
		}
		#endregion
	}
}
