/*
 * Holds an annotation made of a bitmap, text, font, colour and position, along with serializable
 * font and colour structs that convert implicitly to and from System.Drawing's Font and Color.
 * Each content setter raises Changed only when the value actually differs. The annotation's own
 * handler on that event clears a cached bounds rectangle. Bounds is then measured lazily on the
 * next read from the text size and the image size, so any edit that moves or resizes the
 * annotation must go through a setter that raises Changed.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace MineLix
{
    /// <summary>
    /// Regular, Bold, Italic, Underline and Strikeout share their values with System.Drawing.FontStyle,
    /// so the casts in AnnotationFont carry the style across unchanged.
    /// </summary>
    [Flags]
    public enum AnnotationFontStyle
    {
        None = 0,
        Bold = 1,
        Italic = 2,
        Underline = 4,
        Strikeout = 8,
        /// <summary>
        /// Shares the value 0 with None, so Regular carries no flag bits and HasFlag(Regular) is
        /// true for every style.
        /// </summary>
        Regular = 0
    }

    [Serializable]
    [XmlInclude(typeof(AnnotationFontStyle))]
    public struct AnnotationFont
    {
        private string _name;
        private float _size;
        public AnnotationFont(string name, float size, AnnotationFontStyle style)
        {
            this._name = name;
            this._size = size;
            this.Style = style;
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public float Size
        {
            get { return _size; }
            set { _size = value; }
        }
        /// <summary>
        /// A public field rather than a property; XmlSerializer writes public fields too, so the
        /// style is kept alongside Name and Size.
        /// </summary>
        public AnnotationFontStyle Style;
        /// <summary>
        /// Builds a new Font on every conversion, so the caller owns it and must dispose it, as
        /// Bounds does.
        /// </summary>
        public static implicit operator Font(AnnotationFont af)
        {
            return new Font(af.Name, af.Size, (FontStyle)af.Style);
        }

        public static implicit operator AnnotationFont(Font f)
        {
            if (f == null)
            {
                // A null Font yields the default struct: Name null, Size 0 and Style None.
                return new AnnotationFont();
            }
            else
            {
                return new AnnotationFont(f.Name, f.Size, (AnnotationFontStyle)f.Style);
            }
        }

    }

    [Serializable]
    [XmlInclude(typeof(KnownColor))]
    public struct AnnotationColor
    {
        private byte _a;
        public byte A
        {
            get { return _a; }
            set { _a = value; }
        }
        private byte _b;
        public byte B
        {
            get { return _b; }
            set { _b = value; }
        }

        private byte _g;
        public byte G
        {
            get { return _g; }
            set { _g = value; }
        }

        private byte _r;
        public byte R
        {
            get { return _r; }
            set { _r = value; }
        }

        private KnownColor _knownColor;

        /// <summary>
        /// Public so that XML keeps a named colour's name as well as its bytes.
        /// </summary>
        public KnownColor KnownColor
        {
            get { return _knownColor; }
            set { _knownColor = value; }
        }

        /// <summary>
        /// A colour kept as ARGB bytes only has KnownColor 0, which is no KnownColor value, so XML
        /// leaves it out.
        /// </summary>
        [XmlIgnore]
        public bool KnownColorSpecified
        {
            get { return _knownColor != 0; }
            set { }
        }

        /// <summary>
        /// ToKnownColor gives 0 for a colour without a name, so such a colour ends up with
        /// KnownColorSpecified false.
        /// </summary>
        public AnnotationColor(Color c)
        {
            this._a = c.A;
            this._g = c.G;
            this._b = c.B;
            this._r = c.R;
            this._knownColor = c.ToKnownColor();
        }


        public AnnotationColor(byte a, byte r, byte g, byte b)
        {
            this._a = a;
            this._g = g;
            this._b = b;
            this._r = r;
            this._knownColor = 0;
        }

        /// <summary>
        /// A named colour is rebuilt from its KnownColor and the stored bytes are ignored;
        /// otherwise the four bytes are used. Color.Red comes back as the named Red, while
        /// Color.FromArgb(255, 255, 0, 0) comes back unnamed with the same bytes.
        /// </summary>
        public static implicit operator Color(AnnotationColor ac)
        {
            if (ac._knownColor != 0)
            {
                return Color.FromKnownColor(ac._knownColor);
            }
            else
            {
                return Color.FromArgb(ac._a, ac._r, ac._g, ac._b);
            }
        }

        /// <summary>
        /// A colour built with FromArgb is never IsKnownColor, even when its bytes match a named
        /// colour, so only its bytes are kept.
        /// </summary>
        public static implicit operator AnnotationColor(Color c)
        {
            if (c.IsKnownColor)
            {
                return new AnnotationColor(c);
            }
            else
            {
                return new AnnotationColor(c.A, c.R, c.G, c.B);
            }
        }
    }

    [Serializable]
    [XmlInclude(typeof(Annotation))]
    public class Annotation
    {
        private AnnotationFont _font;
        private string _text;
        /// <summary>
        /// Starts as a 200x200 blank bitmap, so Bounds has an image width and height to use even
        /// when no image was given.
        /// </summary>
        private Bitmap _Image = new Bitmap(200, 200);
        private Color _TransColor = System.Drawing.Color.White;
        private AnnotationColor _color;
        private int x;
        private int y;
        /// <summary>
        /// Rectangle.Empty marks the cached bounds as stale; OnAnnotationChanged resets it to Empty
        /// and Bounds fills it again.
        /// </summary>
        private Rectangle _bounds = Rectangle.Empty;
        private Guid _guid = Guid.Empty;
        private RotateFlipType _orientation;

        /// <summary>
        /// XmlSerializer needs a parameterless constructor to create the object before assigning
        /// properties; the Guid made here is overwritten if a Guid value is then assigned.
        /// </summary>
        public Annotation()
        {
            // Same subscription as the full constructor, which keeps Changed non-null for the
            // setters.
            this.Changed += new EventHandler(this.OnAnnotationChanged);
            this._guid = Guid.NewGuid();
        }



        public Annotation(Bitmap aImage, Color aTransColor, string text, Font font, Color color) : this(aImage, aTransColor, text, font, color, new Point(0, 0))
        {
        }

        public Annotation(Bitmap aImage, Color aTransColor, string text, Font font, Color color, Point location)
        {
            // Must come before the property assignments below: every setter invokes Changed
            // without a null check, so an annotation without this handler would throw on its first
            // change.
            this.Changed += new EventHandler(this.OnAnnotationChanged);
            // The blank picture that the field starts with is replaced, so it is released here.
            this._Image.Dispose();
            this.InsImage = aImage;
            this.TransColor = aTransColor;
            this.Text = text;
            this.Font = font;
            this.Color = color;
            this.Location = location;
            this.Guid = Guid.NewGuid();
        }

        public AnnotationFont Font
        {
            get { return _font; }
            set
            {
                // The struct's default Equals compares Name, Size and Style, so assigning an
                // identical font raises nothing.
                if (!this._font.Equals(value))
                {
                    this._font = value;
                    this.Changed(this, new EventArgs());
                }
            }
        }

        public string Text
        {
            get { return _text; }
            set
            {
                if (this._text != value)
                {
                    this._text = value;
                    this.Changed(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Excluded from XML: a Bitmap has no parameterless constructor to read it back with.
        /// </summary>
        [XmlIgnore]
        public Bitmap InsImage
        {
            get { return _Image; }
            set
            {
                // Compares references, so assigning a different Bitmap with the same pixels still
                // raises Changed.
                if (this._Image != value)
                {
                    this._Image = value;
                    this.Changed(this, new EventArgs());
                }
            }
        }
        /// <summary>
        /// Unlike the content properties, TransColor, Orientation and Guid never raise Changed, so
        /// setting them leaves the cached Bounds in place.
        /// </summary>
        public Color TransColor
        {
            get { return _TransColor; }
            set { this._TransColor = value; }
        }

        public AnnotationColor Color
        {
            get { return _color; }
            set
            {
                // Struct equality includes KnownColor, so the named Red and an ARGB red with the
                // same bytes count as different and raise Changed.
                if (!this._color.Equals(value))
                {
                    this._color = value;
                    this.Changed(this, new EventArgs());
                }
            }
        }

        public Point Location
        {
            get { return new Point(this.x, this.y); }
            set
            {
                if (this.x != value.X || this.y != value.Y)
                {
                    this.x = value.X;
                    this.y = value.Y;
                    this.Changed(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Hidden from XML because Location already carries both coordinates.
        /// </summary>
        [XmlIgnore]
        public int X
        {
            get { return x; }
            set
            {
                if (!this.x.Equals(value))
                {
                    this.x = value;
                    this.Changed(this, new EventArgs());
                }
            }
        }

        [XmlIgnore]
        public int Y
        {
            get { return y; }
            set
            {
                if (!this.y.Equals(value))
                {
                    this.y = value;
                    this.Changed(this, new EventArgs());
                }
            }
        }

        [XmlIgnore]
        public Rectangle Bounds
        {

            get
            {
                // A result that works out to exactly Rectangle.Empty cannot be told apart from a
                // stale cache and is measured again on every read.
                if (_bounds == Rectangle.Empty)
                {
                    // A throwaway Control supplies a Graphics for MeasureString; the Font
                    // converted from _font and the Graphics are disposed as soon as the size is
                    // taken.
                    using (Control control = new Control())
                    {
                        Graphics g = control.CreateGraphics();
                        Font font = this._font;
                        SizeF size = g.MeasureString(this._text, font);
                        font.Dispose();
                        g.Dispose();
                        Size bmSize = new Size((int)size.Width, (int)size.Height);
                        // Width becomes the larger of the image width and the truncated text
                        // width, and height the image height plus the text height. A 200x200 image
                        // and text measuring 150.7 by 18.3 give 200 by 218 at Location.
                        if (this._Image.Width <= (int)size.Width)
                        {
                            bmSize = new Size((int)size.Width, this._Image.Height + (int)size.Height);
                        }
                        else if (this._Image.Width >= (int)size.Width)
                        {
                            bmSize = new Size(this._Image.Width, this._Image.Height + (int)size.Height);
                        }


                        this._bounds = new Rectangle(Location, bmSize);
                    }//using
                }//end if 
                return this._bounds;

            }
        }
        public Guid Guid
        {
            get
            {
                // An Empty Guid is replaced by a new one on read, so the getter never returns
                // Guid.Empty.
                if (this._guid == Guid.Empty)
                    this._guid = Guid.NewGuid();
                return this._guid;
            }
            set
            {
                this._guid = value;
            }
        }

        public RotateFlipType Orientation
        {
            get { return _orientation; }
            set { this._orientation = value; }
        }


        public event EventHandler Changed;



        public override string ToString()
        {
            // Returns Text as stored, so an annotation whose text was never set gives null.
            return this.Text;

        }

        /// <summary>
        /// Only clears the bounds cache; the next Bounds read measures again using the new values.
        /// </summary>
        private void OnAnnotationChanged(object sender, EventArgs e)
        {
            this._bounds = Rectangle.Empty;
        }

    }//Annotation class
}
