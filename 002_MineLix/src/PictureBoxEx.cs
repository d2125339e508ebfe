using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace MineLix
{
    /// <summary>
    /// A scrolling picture box that shows a base picture at 100% and lays its annotations over it,
    /// each picture's TransColor drawn transparent and its name under it. The left button drags an
    /// annotation to a new place.
    /// </summary>
    public class PictureBoxEx : Panel
    {
        private Image _image;
        private AnnotationCollection _annotations;
        private Color _transColor = Color.White;
        private bool _transNameEnabled = true;
        private bool _diagnosticMode;
        private Annotation _dragAnnotation;
        private Size _dragOffset;

        public PictureBoxEx()
        {
            this._annotations = new AnnotationCollection(this);
            this.ResizeRedraw = true;
        }

        /// <summary>
        /// The base picture. Setting it sizes the scroll area to it, scrolls back to the origin and
        /// removes every annotation.
        /// </summary>
        public Image Image
        {
            get { return _image; }
            set
            {
                this._image = value;
                this.AutoScrollMinSize = value.Size;
                this.AutoScrollPosition = Point.Empty;
                this._annotations.Clear();
                this.Invalidate();
            }
        }

        /// <summary>
        /// Panel's BorderStyle. Under Mono a change recreates the window and leaves the scroll bars
        /// shown at that moment behind on screen, so they are hidden for the change.
        /// </summary>
        public new BorderStyle BorderStyle
        {
            get { return base.BorderStyle; }
            set
            {
                bool autoScroll = this.AutoScroll;
                this.AutoScroll = false;
                base.BorderStyle = value;
                this.AutoScroll = autoScroll;
            }
        }

        public AnnotationCollection Annotations
        {
            get { return _annotations; }
        }

        /// <summary>
        /// The colour drawn transparent in every annotation's picture.
        /// </summary>
        public Color TransColor
        {
            get { return _transColor; }
            set
            {
                this._transColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Whether each annotation's Text is drawn under its picture.
        /// </summary>
        public bool TransNameEnabled
        {
            get { return _transNameEnabled; }
            set
            {
                this._transNameEnabled = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Outlines each annotation's Bounds and labels it with its Text and Location.
        /// </summary>
        public bool DiagnosticMode
        {
            get { return _diagnosticMode; }
            set
            {
                this._diagnosticMode = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Held for the caller; the picture is always drawn at 100%.
        /// </summary>
        public bool ZoomEnabled { get; set; }

        public float MaximumZoom { get; set; }

        /// <summary>
        /// Turns a point of the visible area into picture coordinates.
        /// </summary>
        internal Point ToPicture(Point p)
        {
            return new Point(p.X - this.AutoScrollPosition.X, p.Y - this.AutoScrollPosition.Y);
        }

        internal void OnAnnotationChanged(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        /// <summary>
        /// Draws the annotations in the order added, in picture coordinates: each picture with
        /// TransColor transparent, and its Text under it when TransNameEnabled.
        /// </summary>
        public void DrawAnnotations(Graphics g)
        {
            using (ImageAttributes attributes = new ImageAttributes())
            {
                attributes.SetColorKey(this._transColor, this._transColor);
                foreach (Annotation a in this._annotations)
                {
                    Bitmap b = a.InsImage;
                    // libgdiplus (Mono) keys out the colour in 32bpp ARGB pictures only, so any
                    // other picture is drawn from such a copy.
                    using (Bitmap argb = b.PixelFormat == PixelFormat.Format32bppArgb ? null : new Bitmap(b))
                    {
                        g.DrawImage(argb ?? b, new Rectangle(a.Location, b.Size), 0, 0, b.Width, b.Height, GraphicsUnit.Pixel, attributes);
                    }
                    if (this._transNameEnabled)
                    {
                        using (Font font = a.Font)
                        using (Brush brush = new SolidBrush(a.Color))
                        {
                            g.DrawString(a.Text, font, brush, a.X, a.Y + b.Height);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The background is painted with the rest, in OnPaint.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        /// <summary>
        /// Paints through a buffer of its own, so that dragging does not flicker: under Mono the
        /// DoubleBuffered style draws nothing once the scroll bars show.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Bitmap buffer = new Bitmap(Math.Max(this.ClientSize.Width, 1), Math.Max(this.ClientSize.Height, 1)))
            {
                using (Graphics g = Graphics.FromImage(buffer))
                {
                    g.Clear(this.BackColor);
                    g.TranslateTransform(this.AutoScrollPosition.X, this.AutoScrollPosition.Y);
                    if (this._image != null)
                    {
                        g.DrawImage(this._image, 0, 0, this._image.Width, this._image.Height);
                    }
                    this.DrawAnnotations(g);
                    if (this._diagnosticMode)
                    {
                        foreach (Annotation a in this._annotations)
                        {
                            Rectangle r = a.Bounds;
                            g.DrawRectangle(Pens.Red, r);
                            g.DrawString(a.Text + " (" + a.X + ", " + a.Y + ")", this.Font, Brushes.Red, r.X, r.Bottom);
                        }
                    }
                }
                e.Graphics.DrawImage(buffer, 0, 0, buffer.Width, buffer.Height);
            }
        }

        /// <summary>
        /// A left press on an annotation (the topmost whose Bounds holds the pointer) grabs it.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            Point p = this.ToPicture(e.Location);
            for (int i = this._annotations.Count - 1; i >= 0; i--)
            {
                Annotation a = this._annotations[i];
                if (a.Bounds.Contains(p))
                {
                    this._dragAnnotation = a;
                    this._dragOffset = new Size(p.X - a.X, p.Y - a.Y);
                    return;
                }
            }
        }

        /// <summary>
        /// Moves the grabbed annotation with the pointer, keeping where it was grabbed.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (this._dragAnnotation != null)
            {
                this._dragAnnotation.Location = this.ToPicture(e.Location) - this._dragOffset;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            this._dragAnnotation = null;
        }
    }
}
