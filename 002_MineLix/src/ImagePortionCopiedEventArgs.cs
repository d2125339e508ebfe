/*
 * Carries a bitmap and a rectangle to ImagePortionCopiedEventHandler handlers; the constructor
 * stores both as given, and either can be replaced later.
 */
using System;
using System.Drawing;

namespace MineLix
{

	public class ImagePortionCopiedEventArgs : EventArgs
	{
		private Bitmap _image;
		private Rectangle _rectangle;

		public ImagePortionCopiedEventArgs(Bitmap image, Rectangle rectangle)
		{
			this._image = image;
			this._rectangle = rectangle;
		}

		public Bitmap Image
		{
			get{return _image;}
			set{_image = value;}
		}

		public Rectangle Rectangle 
		{
			get{return this._rectangle;}
			set{_rectangle = value;}
		}
	}
}
