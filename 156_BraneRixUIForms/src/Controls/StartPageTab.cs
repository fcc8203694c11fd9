/*
 * Clickable start-page tab that switches between three images (Image, HoverImage and
 * SelectedImage) and recolors its title label. Hover changes apply only while the tab is not
 * selected. A click sets Selected, which updates the visuals and raises TabSelected. Selected
 * stays true until it is set to false through the property. The Title setter centers the label
 * horizontally within the tab's current width.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.UI.Core;

namespace BraneRix.UI.Forms.Controls
{
    public partial class StartPageTab : UserControl
    {
        readonly Color SelectedColor = LorvitorColors.LorvitorBlue;
        readonly Color NotSelectedBackColor = LorvitorColors.White;
        readonly Color NotSelectedForeColor = LorvitorColors.LorvitorGray;
        readonly Color HoverColor = LorvitorColors.LorvitorBlue;

		public event EventHandler TabSelected;

		public StartPageTab()
		{
            InitializeComponent();

            MouseEnter += StartPageTab_MouseEnter;
            MouseLeave += StartPageTab_MouseLeave;
            Cursor = Cursors.Hand;
            MouseClick += StartPageTab_MouseClick;
            BackgroundImage = Image;
        }

        void StartPageTab_MouseClick(object sender, MouseEventArgs e)
        {
            Selected = true;
        }

        void StartPageTab_MouseLeave(object sender, EventArgs e)
        {
            // A selected tab keeps its look when the mouse leaves.
            if (_selected)
                return;
            BackgroundImage = Image;
            _tabTitleLbl.ForeColor = NotSelectedForeColor ;
        }

        void StartPageTab_MouseEnter(object sender, EventArgs e)
        {
            // A selected tab shows no hover effect.
            if (_selected)
                return;
            BackgroundImage = HoverImage;
            _tabTitleLbl.ForeColor = HoverColor;
        }

        [Bindable(true), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
         EditorBrowsable(EditorBrowsableState.Always)]
        public Image SelectedImage { get; set; }

        [Bindable(true), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
         EditorBrowsable(EditorBrowsableState.Always)]
        public Image HoverImage { get; set; }

        [Bindable(true), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
         EditorBrowsable(EditorBrowsableState.Always)]
        public Image Image { get; set; }

        [Bindable(true), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
         EditorBrowsable(EditorBrowsableState.Always), Localizable(true)]
        public string Title
        {
            get { return _tabTitleLbl.Text; }

            set
            {
                _tabTitleLbl.Text = value;
                // With Width 200 and text 80 pixels wide, the label moves to X = 100 - 40 = 60. A
                // width of zero, as with empty text, leaves the location unchanged.
                var x = TextRenderer.MeasureText(_tabTitleLbl.Text, _tabTitleLbl.Font).Width;
                if (x <= 0)
                    return;
                int x1 = (Width / 2) - (x / 2);
                _tabTitleLbl.Location = new Point(x1, _tabTitleLbl.Location.Y);
                Refresh();
            }
        }

        [Bindable(false), Browsable(false), EditorBrowsable(EditorBrowsableState.Never),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Key { get; set; }

        bool _selected;

        public bool Selected
        {
            get { return _selected; }

            set
            {
                // The field is updated inside ToggleImage, after the colors and image have
                // changed.
                ToggleImage(value);
            }
        }

        void ToggleImage(bool selected)
        {           
            // This returns early only when the state is unchanged and a background is already
            // shown. While BackgroundImage is null, setting the same value reapplies the visuals,
            // and setting true again raises TabSelected again.
            if (selected == _selected && BackgroundImage != null)
                return;

            SetColorAndImage(selected);
            _selected = selected;

            // The event fires only on selection and never on deselection.
            if (_selected)
                TabSelected?.Invoke(this, new EventArgs());
        }

        void SetColorAndImage(bool selected)
        {
            BackgroundImage = selected ? SelectedImage : Image;
            // When selected, the title is white text on blue; when not selected, it is gray text
            // on white.
            _tabTitleLbl.ForeColor = selected ? NotSelectedBackColor : NotSelectedForeColor;
            _tabTitleLbl.BackColor = selected ? SelectedColor : NotSelectedBackColor;
        }

    }
}
