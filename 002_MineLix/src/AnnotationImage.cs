using System.Drawing;
using System.Drawing.Design;

namespace MineLix
{
	/// <summary>
	/// Wraps a bitmap so that a Bitmap and an AnnotationImage convert to each other implicitly.
	/// </summary>
	public class AnnotationImage
	{
		/// <summary>
		/// A parameterless instance starts with a blank 200 by 200 bitmap rather than null.
		/// </summary>
		private Bitmap _Image = new Bitmap(200,200);
		public AnnotationImage()
		{
		}
		
		public AnnotationImage(Bitmap aImage)
		{
			_Image=aImage;
		}

		public Bitmap InsImage
		{
			get
			{
				return _Image;
			}
			set
			{
				_Image = value;
			}
		}
		public static implicit operator  Bitmap(AnnotationImage aImage)  
		{
			return aImage.InsImage;
		}

		public static implicit operator AnnotationImage(Bitmap aImage)
		{
			return new AnnotationImage(aImage);
		}
	}
}
