/*
 * Adds fill, stroke, text style and opacity to View. Each style object is parented to this visual,
 * so a change in any of them reaches IStyleParent.Changed and redraws the view.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace BraneRix.SignalSheets.Drawing {
    public abstract class Visual : View, IVisual {
        protected Visual() {
            Stroke = new Stroke();
            Fill = new SolidFill();
            TextStyle = new TextApperance();
        }

        protected Visual(Visual other)
            : base(other) {
            // The styles are cloned, so the copy and the original can be restyled independently.
            _fill = (BrushBase)other._fill.Clone();
            _stroke = (Stroke)other._stroke.Clone();
            _textStyle = (TextApperance)other._textStyle.Clone();
            _fill.SetParent(this);
            _stroke.SetParent(this);
            _textStyle.SetParent(this);
            _opacity = other._opacity;
        }

        protected Visual(Rectangle bounds)
            : this() {
            Bounds = bounds;
        }

        private BrushBase _fill;
        private Stroke _stroke;
        private TextApperance _textStyle;
        private float _opacity = 1.0f;

        public virtual float Opacity {
            get { return _opacity; }
            set {
                // Clamped to the range 0 to 1: 1.5 becomes 1 and -0.2 becomes 0, followed by a
                // redraw in every case.
                _opacity = System.Math.Max(0.0f, System.Math.Min(1.0f, value));
                Redraw();
            }
        }

        public virtual BrushBase Fill {
            get { return _fill; }
            set {
                _fill = value;
                _fill.SetParent(this);
            }
        }

        public virtual Stroke Stroke {
            get { return _stroke; }
            set {
                _stroke = value;
                _stroke.SetParent(this);
            }
        }

        public virtual TextApperance TextStyle {
            get { return _textStyle; }
            set {
                _textStyle = value;
                _textStyle.SetParent(this);
            }
        }

        public override Rectangle PixelBounds {
            get {
                RectangleF bounds = Bounds;

                // With edges rendered, the bounds grow by the stroke width on every side: a 10 by
                // 10 rectangle at (5, 5) with a 2 px stroke becomes 14 by 14 at (3, 3).
                if(RenderEdge) {
                    Stroke stroke = this.Stroke;
                    if(stroke != null)
                        bounds.Inflate(Stroke.Width, stroke.Width);
                }
                return CoordMath.RectangleToClipBounds(bounds);
            }
        }
    }
}
