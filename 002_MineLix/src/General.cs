/*
 * Declares the copied-portion event delegate, drag options, and scroll directions numbered as the
 * matching arrow Keys values.
 */
using System.Windows.Forms;

namespace MineLix
{
	public delegate void ImagePortionCopiedEventHandler(object sender, ImagePortionCopiedEventArgs e);

	public enum DragOptions 
	{
		Prompt = 0,
		Zoom = 1,
		Copy = 2,
	}

	public enum ScrollDirection 
	{
		Left=Keys.Left,
		Up=Keys.Up,
		Right=Keys.Right,
		Down=Keys.Down,
	}
}
