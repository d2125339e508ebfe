/*
 * Covers saving the merged picture. It checks the pixels written when TransColor is keyed out and
 * names are on or off, the format picked by index or extension, and the main window's save
 * handlers. Those handlers run by reflection while a timer answers the windows they open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MineLix;
using Xunit;

namespace ImageSynthesis.Tests
{
    public class SaveTests
    {
        private static string OutPath(string name)
        {
            // Outputs go to the temp folder with a fixed prefix, and each test deletes what it
            // wrote.
            return Path.Combine(Path.GetTempPath(), "ImageSynthesisTests_" + name);
        }

        /// <summary>
        /// A blue base with one overlay at (10, 10): a lime 20 x 20 picture (24 bits, as loaded
        /// from a file) with a red 10 x 10 square in its middle, named "WW" under it.
        /// </summary>
        private static PictureBoxEx Composed()
        {
            // A new Bitmap defaults to 32 bpp ARGB, while the overlay below is 24 bpp. That sends
            // DrawAnnotations down its copy-to-ARGB path.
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
            // Lime is keyed out, so only the red square of the overlay remains over the blue base.
            box.TransColor = Color.Lime;
            Annotation a = new Annotation(overlay, Color.White, "WW", new Font("Arial", 16, FontStyle.Bold), Color.Red);
            a.Location = new Point(10, 10);
            box.Annotations.Add(a, false);
            return box;
        }

        /// <summary>
        /// Rows 31 to 99 lie below the overlay picture, which spans rows 10 to 29. Only the red
        /// "WW" name, drawn from row 30, can add pixels there.
        /// </summary>
        private static int RedPixelsUnderThePicture(Bitmap saved)
        {
            int n = 0;
            for (int x = 0; x < 100; x++)
            {
                for (int y = 31; y < 100; y++)
                {
                    Color c = saved.GetPixel(x, y);
                    // A pixel counts as red when R > 128 and B < 128. Pure blue base pixels never
                    // pass.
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
                // (12, 12) is overlay pixel (2, 2), which is lime. It is keyed out, so the base
                // shows through.
                Assert.Equal(Color.Blue.ToArgb(), saved.GetPixel(12, 12).ToArgb());
                // (20, 20) is overlay pixel (10, 10), inside the red square at 5 to 14.
                Assert.Equal(Color.Red.ToArgb(), saved.GetPixel(20, 20).ToArgb());
                // (5, 5) lies left of and above the overlay, so it is plain base.
                Assert.Equal(Color.Blue.ToArgb(), saved.GetPixel(5, 5).ToArgb());
                // Requiring more than 10 pixels, rather than an exact count, allows for how the
                // font renders.
                Assert.True(RedPixelsUnderThePicture(saved) > 10);
            }

            box.TransNameEnabled = false;
            // With names off, the same save must leave no red below the picture.
            clsTransControls.MergeImagesTrans(box, path, 1);
            using (Bitmap saved = new Bitmap(path))
            {
                Assert.Equal(0, RedPixelsUnderThePicture(saved));
            }
            File.Delete(path);
        }

        /// <summary>
        /// Runs a save handler of the main window while a timer answers the windows it opens: the
        /// save dialog (Mono's) gets fileName, and each message box is closed, its caption noted.
        /// </summary>
        private static List<string> Saving(frm_Main main, string handler, string fileName)
        {
            List<string> captions = new List<string>();
            // The dialog is fetched only for its Title, which tells its window apart from message
            // boxes.
            SaveFileDialog dialog = (SaveFileDialog)typeof(frm_Main).GetField("saveFileDialog1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += (s, e) =>
            {
                // The list is copied first because closing a form changes Application.OpenForms.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != main).ToList())
                {
                    // The file name is typed into the dialog's private controls and its save
                    // button is pressed, as a user would.
                    if (f.Text == dialog.Title)
                    {
                        ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).Text = fileName;
                        ((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).PerformClick();
                    }
                    else
                    {
                        // Any other window is taken for a message box. Its caption is kept and the
                        // window is closed.
                        captions.Add(f.Text);
                        f.Close();
                    }
                }
            };
            timer.Start();
            // The handler blocks inside its modal loops, and the timer answers them from there.
            typeof(frm_Main).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { main, EventArgs.Empty });
            timer.Dispose();
            return captions;
        }

        [Fact]
        public void Save_ThatCannotWrite_SaysSo_AndKeepsTheLastOutputPath()
        {
            using (frm_Main main = new frm_Main())
            {
                main.Show();
                ((PictureBoxEx)typeof(frm_Main).GetField("pictureBoxEx1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main)).Image = new Bitmap(10, 10);
                // The last output path names a folder, so no file can be written there; and the
                // save dialog opens beside it, where there are no pictures (Mono's dialog can hang
                // when it is closed while it still draws thumbnails).
                string last = Path.Combine(OutPath("folder"), "taken");
                // A folder now stands at the last output path, so no file can be created under
                // that name.
                Directory.CreateDirectory(last);
                clsCommon.DEF_DATA_IMAGEFILE = last;

                // Overwrite-saving to the last path must fail with one message box carrying this
                // caption.
                Assert.Equal(new[] { "画像保存確認" }, Saving(main, "SaveImageToolStripMenuItem_Click", null));

                // No file can be made in /proc.
                Assert.Equal(new[] { "画像保存確認" }, Saving(main, "SaveImageAsToolStripMenuItem_Click", "/proc/out.bmp"));
                // After both failures the remembered output path is unchanged.
                Assert.Equal(last, clsCommon.DEF_DATA_IMAGEFILE);
            }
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

            // For example, index 1 with "a.jpg" still writes Bmp, and index 0 with "d.JPEG" writes
            // Jpeg.
            clsTransControls.MergeImagesTrans(Composed(), path, formatIndex);
            using (Image saved = Image.FromFile(path))
            {
                // The converter turns the file's RawFormat into a name such as "Jpeg" for
                // comparison.
                Assert.Equal(format, new ImageFormatConverter().ConvertToString(saved.RawFormat));
            }
            File.Delete(path);
        }
    }
}
