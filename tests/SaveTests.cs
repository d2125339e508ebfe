using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using MineLix;
using Xunit;

namespace ImageSynthesis.Tests
{
    public class SaveTests
    {
        private static string OutPath(string name)
        {
            return Path.Combine(Path.GetTempPath(), "ImageSynthesisTests_" + name);
        }

        /// <summary>
        /// A blue base with one overlay at (10, 10): a lime 20 x 20 picture (24 bits, as loaded
        /// from a file) with a red 10 x 10 square in its middle, named "WW" under it.
        /// </summary>
        private static PictureBoxEx Composed()
        {
            Bitmap baseImage = new Bitmap(100, 100);
            Bitmap overlay = new Bitmap(20, 20, PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(baseImage))
            {
                g.Clear(Color.Blue);
            }
            using (Graphics g = Graphics.FromImage(overlay))
            {
                g.Clear(Color.Lime);
                g.FillRectangle(Brushes.Red, 5, 5, 10, 10);
            }
            PictureBoxEx box = new PictureBoxEx();
            box.Image = baseImage;
            box.TransColor = Color.Lime;
            Annotation a = new Annotation(overlay, Color.White, "WW", new Font("Arial", 16, FontStyle.Bold), Color.Red);
            a.Location = new Point(10, 10);
            box.Annotations.Add(a, false);
            return box;
        }

        private static int RedPixelsUnderThePicture(Bitmap saved)
        {
            int n = 0;
            for (int x = 0; x < 100; x++)
            {
                for (int y = 31; y < 100; y++)
                {
                    Color c = saved.GetPixel(x, y);
                    n += (c.R > 128 && c.B < 128) ? 1 : 0;
                }
            }
            return n;
        }

        [Fact]
        public void Save_DrawsTheOverlayWithTransColorShowingTheBase_AndNamesOnlyWhenEnabled()
        {
            PictureBoxEx box = Composed();
            string path = OutPath("merged.bmp");

            clsTransControls.MergeImagesTrans(box, path, 1);
            using (Bitmap saved = new Bitmap(path))
            {
                Assert.Equal(new Size(100, 100), saved.Size);
                Assert.Equal(Color.Blue.ToArgb(), saved.GetPixel(12, 12).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), saved.GetPixel(20, 20).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), saved.GetPixel(5, 5).ToArgb());
                Assert.True(RedPixelsUnderThePicture(saved) > 10);
            }

            box.TransNameEnabled = false;
            clsTransControls.MergeImagesTrans(box, path, 1);
            using (Bitmap saved = new Bitmap(path))
            {
                Assert.Equal(0, RedPixelsUnderThePicture(saved));
            }
            File.Delete(path);
        }

        [Theory]
        [InlineData(1, "a.jpg", "Bmp")]
        [InlineData(2, "b.bmp", "Jpeg")]
        [InlineData(3, "c.bmp", "Gif")]
        [InlineData(0, "d.JPEG", "Jpeg")]
        [InlineData(0, "e.gif", "Gif")]
        [InlineData(0, "f.bmp", "Bmp")]
        public void Save_WritesTheFormatOfTheIndex_OrOfTheExtensionForZero(int formatIndex, string name, string format)
        {
            string path = OutPath(name);

            clsTransControls.MergeImagesTrans(Composed(), path, formatIndex);
            using (Image saved = Image.FromFile(path))
            {
                Assert.Equal(format, new ImageFormatConverter().ConvertToString(saved.RawFormat));
            }
            File.Delete(path);
        }
    }
}
