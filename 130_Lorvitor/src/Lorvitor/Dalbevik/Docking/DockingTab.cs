/*
 * Models a docking tab: its title, bounds, colors, content control, and an optional link to a
 * partner tab for a split view. The Title, ContentControl, Category, Id, Visible, Left, Height,
 * Width, DrawCornerClip and Colors setters raise TabChanged with a property name only when the
 * value actually changes; Bounds and Manager raise it on every set. SetLink raises TabLinkRemoved
 * and TabLinkAdded, which DockingContainer turns into removing or adding the tab in a
 * ContentPanel. Closing goes through TryToClose, which lets UserClosingTab handlers cancel. Close
 * then unlinks both tabs, raises TabClosed, and drops the sheet, manager and content references.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStyles;
using Transitions;
using EmptyContentControl = Docking.EmptyContentControl;

namespace Lorvitor.Dalbevik.Docking
{
    /// <summary>
    /// Receives the tab and the name of the property that changed, such as "Title" or "Bounds".
    /// </summary>
    public delegate void TabChangedHandler(DockingTab tab, string actionPerformed);

    public class DockingTab
    {
        private Guid _id;
        private Image _tabImage;
        private string _title;
        private Control _contentControl;
        private bool _visible;
        private Rectangle _bounds;
        private int _category;
        private Transition _runningTransition;
        private bool _canClose;
        private bool _drawCornerClip;
        private TabManager _manager;
        private DockingTab _linkedTab;
        private bool _verticalSplit;
        private DockingTabColors _colors;
        private ISheet _sheet;

        public event TabChangedHandler TabChanged;

        public event EventHandler TabClosed;

        public event DockClosingHandler UserClosingTab;

        public event EventHandler TabLinkAdded;

        public event EventHandler TabLinkRemoved;

        /// <summary>
        /// Defaults are closable, movable and splittable, with an EmptyContentControl so that
        /// ContentControl is not null from the start. _colors is assigned to the field directly, so
        /// its ColorsChanged event is not wired to this tab until Colors is set through the
        /// property.
        /// </summary>
        public DockingTab()
        {
            _colors = new DockingTabColors();
            _canClose = true;
            CanMove = true;
            CanSplit = true;
            _tabImage = Images.PlainDocument;
            _contentControl = new EmptyContentControl(this);
        }

        /// <summary>
        /// The clone shares the same content control and transition objects but gets its own
        /// DockingTabColors copy. That copy is assigned through Colors, so the clone hears its
        /// color changes. Anything not listed, such as the link, manager, sheet and
        /// close/move/split flags, keeps the constructor defaults.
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

        /// <summary>
        /// Unlinks the partner first and then this tab, so each raises TabLinkRemoved while its
        /// handlers and manager are still in place. TabClosed fires before the sheet, manager and
        /// content references are cleared, so handlers can still read them.
        /// </summary>
        public void Close()
        {
            if (LinkedTab != null)
            {
                // Close link
                LinkedTab.SetLink(null, false, false);
                SetLink(null, false, false);
            }

            if (TabClosed != null)
            {
                TabClosed.Invoke(this, EventArgs.Empty);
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
        /// Returns false without asking anyone when CanClose is off. Otherwise all UserClosingTab
        /// handlers share one event args object, and the tab closes only if Cancel is still false
        /// after they have run.
        /// </summary>
        public bool TryToClose()
        {
            if (!_canClose)
            {
                return false;
            }

            DockClosingEventArgs e = new DockClosingEventArgs();
            if (UserClosingTab != null)
            {
                UserClosingTab(this, e);
            }

            if (!e.Cancel)
            {
                Close();
                return true;
            }
            return false;
        }

        /// <summary>
        /// The image comes only from the attached sheet; the _tabImage set in the constructor is
        /// not returned, so a tab without a sheet reports null.
        /// </summary>
        public Image TabImage
        {
            get
            {
                if (_sheet != null)
                {
                    return _sheet.TabImage;
                }
                return null;
            }
        }

        public string Title
        {
            get
            {
                return _title;
            }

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
            get
            {
                return _contentControl;
            }

            // When the old control has a parent, the new control takes over that parent and the
            // old control is detached, so a tab already shown in a pane swaps its content in
            // place.
            set
            {
                if (_contentControl != value)
                {
                    if (_contentControl != null &&
                        _contentControl.Parent != null)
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
            get
            {
                return _category;
            }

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
            get
            {
                return _id;
            }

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
            get
            {
                return _visible;
            }

            // Propagates to the linked tab. The recursion stops because the partner's setter calls
            // back here with the value already stored, and the equality check ends it.
            set
            {
                if (_visible != value)
                {
                    _visible = value;

                    if (_linkedTab != null)
                    {
                        _linkedTab.Visible = _visible;
                    }
                    RaiseTabChanged("Visible");
                }
            }
        }

        private void RaiseTabChanged(string property)
        {
            if (TabChanged != null)
            {
                TabChanged(this, property);
            }
        }

        public Rectangle Bounds
        {
            get
            {
                return _bounds;
            }

            // Raises TabChanged on every assignment, even with an equal rectangle, unlike Left,
            // Height and Width, which compare first and then edit the stored rectangle in place.
            set
            {
                _bounds = value;
                RaiseTabChanged("Bounds");
            }
        }

        public int Left
        {
            get
            {
                return _bounds.Left;
            }

            set
            {
                if (_bounds.X != value)
                {
                    _bounds.X = value;
                    RaiseTabChanged("Bounds");
                }
            }
        }

        public int Height
        {
            get
            {
                return _bounds.Height;
            }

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
            get
            {
                return _bounds.Width;
            }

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
            get
            {
                return _runningTransition;
            }

            set
            {
                // Stores the running transition without raising TabChanged.
                _runningTransition = value;
            }
        }

        public bool CanClose
        {
            get
            {
                return _canClose;
            }

            set
            {
                _canClose = value;
            }
        }

        public bool CanMove { get; set; }

        public bool CanSplit { get; set; }

        /// <summary>
        /// Reads true whenever a link exists, whatever the stored flag says, so
        /// ContentPanel.RemoveTab clearing the flag has no visible effect until the link is gone.
        /// </summary>
        public bool DrawCornerClip
        {
            get
            {
                return _drawCornerClip || _linkedTab != null;
            }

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
        /// Both tabs must allow splitting and have the same Category. For example, tabs in
        /// categories 2 and 3 cannot split.
        /// </summary>
        public bool CanSplitWith(DockingTab otherTab)
        {
            return CanSplit && otherTab.CanSplit && _category == otherTab.Category;
        }

        public TabManager Manager
        {
            get
            {
                return _manager;
            }

            set
            {
                _manager = value;
                RaiseTabChanged("Manager");
            }
        }

        public DockingTabColors Colors
        {
            get
            {
                return _colors;
            }
            set
            {
                // Moves the ColorsChanged subscription from the old colors object to the new one,
                // so changes made inside the colors object are re-raised as TabChanged("Color").
                // Null is accepted and leaves nothing subscribed.
                if (_colors != value)
                {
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

        /// <summary>
        /// Optional override that ContentPanel's background painting reads in place of Colors.
        /// Setting it raises no event.
        /// </summary>
        public DockingTabColors TempColors { get; set; }

        public DockingTab LinkedTab
        {
            get
            {
                return _linkedTab;
            }
        }

        public bool VerticalSplit
        {
            get
            {
                return _verticalSplit;
            }
        }

        /// <summary>
        /// Set by SetLink. ActiveTabChanged uses it to decide which tab of a pair owns the panel
        /// and which one is added as the second tab.
        /// </summary>
        public bool IsPrimary { get; private set; }

        /// <summary>
        /// IsPrimary and the split direction are stored before the same-tab check, so linking again
        /// to the same partner still updates them without raising events. Changing partners raises
        /// TabLinkRemoved after the field is cleared, then TabLinkAdded after the new partner is
        /// stored. Only this side is updated, so callers set the partner's side separately, as
        /// Close does.
        /// </summary>
        public void SetLink(DockingTab tab, bool verticalSplit, bool isPrimary)
        {
            IsPrimary = isPrimary;

            _verticalSplit = verticalSplit;

            if (_linkedTab == tab)
            {
                return;
            }

            if (_linkedTab != null)
            {
                _linkedTab = null;
                if (TabLinkRemoved != null)
                {
                    TabLinkRemoved(this, EventArgs.Empty);
                }
            }

            _linkedTab = tab;

            if (_linkedTab != null)
            {
                if (TabLinkAdded != null)
                {
                    TabLinkAdded(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Clears both sides of the link on the fields directly and raises no TabLinkRemoved, so
        /// DockingContainer does not remove the tab from its panel.
        /// </summary>
        internal void SilentlyResetLink()
        {
            if (_linkedTab != null)
            {
                _linkedTab._linkedTab = null;
                _linkedTab = null;
            }
        }

        /// <summary>
        /// ContentPanel.OnVisibleChanged sets this to match the visibility of the panel holding the
        /// tab.
        /// </summary>
        public bool IsViewable { get; set; }

        public ISheet Sheet
        {
            get
            {
                return _sheet;
            }
            set
            {
                // Assigning the same sheet returns early so its event is not subscribed twice;
                // otherwise the subscription moves from the old sheet to the new one.
                if (_sheet == value)
                {
                    return;
                }

                if (_sheet != null)
                {
                    _sheet.SheetTabPropertiesChanged -= OnSheetTabPropertiesChanged;
                }

                _sheet = value;
                if (_sheet != null)
                {
                    _sheet.SheetTabPropertiesChanged += OnSheetTabPropertiesChanged;
                }
            }
        }

        private void OnSheetTabPropertiesChanged(object sender, EventArgs e)
        {
            // Setting BackgroundSouth raises ColorsChanged, which becomes TabChanged("Color") when
            // the colors object was wired through Colors. A second TabChanged then follows with
            // "?" as the property name.
            _colors.BackgroundSouth =_sheet.SheetTabColor;
            RaiseTabChanged("?");
        }

        public void Activate()
        {
            // Does nothing when the content has no parent. Focus is moved only when it is not
            // already inside the grandparent, or inside the parent when there is no grandparent.
            // The content control is focused first; if it did not take focus, the parent is
            // focused unless the parent has exactly one child, in which case that child is
            // focused.
            if (_contentControl.Parent != null)
            {
                if (_contentControl.Parent.Parent != null && !_contentControl.Parent.Parent.ContainsFocus ||
                    _contentControl.Parent.Parent == null && !_contentControl.Parent.ContainsFocus
                )
                {
                    _contentControl.Focus();
                    if (!_contentControl.ContainsFocus)
                    {
                        if (_contentControl.Parent.Controls.Count != 1)
                        {
                            _contentControl.Parent.Focus();
                            return;
                        }
                        _contentControl.Parent.Controls[0].Focus();
                    }
                }
            }
        }

        public void Deactivate()
        {
            // Nothing yet
        }

        /// <summary>
        /// Virtual factory called by DockingContainer.CreateContentPanel; a subclass can override
        /// it to return its own ContentPanel type.
        /// </summary>
        public virtual ContentPanel CreateContentPanel(TabManager manager)
        {
            return new ContentPanel(manager);
        }

        public override string ToString()
        {
            // Returns the title, which is null until Title is set.
            return Title;
        }
    }
}
