/*
 * Exercises PictureBoxEx's placement and mouse handling. One test adds an overlay while scrolled,
 * one drags overlays with simulated mouse events, and one replaces the base picture.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using MineLix;
using Xunit;

namespace ImageSynthesis.Tests
{
    public class PictureBoxExTests
    {
        private static Annotation Overlay(string name, int x, int y)
        {
            Annotation a = new Annotation(new Bitmap(40, 40), Color.White, name, new Font("Arial", 10), Color.Red);
            a.Location = new Point(x, y);
            return a;
        }

        /// <summary>
        /// Invokes Control's protected mouse handlers by reflection with a left-button,
        /// single-click event. No real pointer or visible window is needed.
        /// </summary>
        private static void Mouse(PictureBoxEx box, string onEvent, int x, int y)
        {
            typeof(Control).GetMethod(onEvent, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(box, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        [Fact]
        public void NewOverlay_IsPlacedInTheVisibleAreaUnderTheScrollOffset()
        {
            using (Form form = new Form())
            {
                PictureBoxEx box = new PictureBoxEx();
                box.AutoScroll = true;
                box.Dock = DockStyle.Fill;
                // The client area is smaller than the 1000 x 800 picture, so scrolling to (300,
                // 200) can take effect.
                form.ClientSize = new Size(200, 150);
                form.Controls.Add(box);
                form.Show();
                box.Image = new Bitmap(1000, 800);
                // AutoScrollPosition reads back as (-300, -200). ToPicture subtracts that, so (10,
                // 24) in the visible area becomes (310, 224).
                box.AutoScrollPosition = new Point(300, 200);

                Annotation a = Overlay("a", 10, 24);
                box.Annotations.Add(a, true);

                Assert.Equal(new Point(310, 224), a.Location);
            }
        }

        [Fact]
        public void Drag_MovesTheTopmostOverlayUnderThePointer_AndAPressOnEmptyPictureMovesNone()
        {
            PictureBoxEx box = new PictureBoxEx();
            box.Image = new Bitmap(400, 300);
            Annotation under = Overlay("under", 0, 0);
            Annotation top = Overlay("top", 20, 20);
            box.Annotations.Add(under, false);
            box.Annotations.Add(top, false);

            // The point (30, 35) lies on both 40 x 40 pictures. The search runs from the last one
            // added, so "top" is grabbed with an offset of (10, 15).
            Mouse(box, "OnMouseDown", 30, 35);
            // (130, 85) minus the offset (10, 15) puts "top" at (120, 70).
            Mouse(box, "OnMouseMove", 130, 85);
            Mouse(box, "OnMouseUp", 130, 85);
            // Mouse up has cleared the grab, so this move changes nothing.
            Mouse(box, "OnMouseMove", 200, 200);

            Assert.Equal(new Point(120, 70), top.Location);
            Assert.Equal(new Point(0, 0), under.Location);

            // (350, 250) lies on neither overlay, so nothing is grabbed and the following move is
            // ignored.
            Mouse(box, "OnMouseDown", 350, 250);
            Mouse(box, "OnMouseMove", 10, 10);
            Mouse(box, "OnMouseUp", 10, 10);

            Assert.Equal(new Point(120, 70), top.Location);
            Assert.Equal(new Point(0, 0), under.Location);
        }

        [Fact]
        public void NewImage_RemovesTheOverlaysOfThePreviousPicture()
        {
            PictureBoxEx box = new PictureBoxEx();
            box.Image = new Bitmap(100, 100);
            box.Annotations.Add(Overlay("a", 0, 0), false);

            // Setting Image clears the collection.
            box.Image = new Bitmap(50, 50);

            Assert.Empty(box.Annotations);
        }
    }
}
