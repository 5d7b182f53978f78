/*
 * Holds the drawing and temp-folder helpers that the other test classes use, plus tests of the
 * reduction filter and the main window's View menu. Draw gives a white 24-bit bitmap with one
 * black rectangle, and NewDir gives a new empty folder under the system temp path. The reduction
 * tests check the array size, the values for set and empty cells, the column projection, and that
 * reduction works on averaged grey. The menu test clicks View items and compares picture box
 * sizes.
 */
using System;
using System.Drawing;
using System.IO;
using Xunit;
using Peldador.TransApplet70.ReductionFilter70;

// libgdiplus is not safe for parallel use: the test classes run one after another
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ImageFinder70.Tests
{
    public class StartTests
    {
        internal static Bitmap Draw(int w, int h, Rectangle dark)
        {
            Bitmap b = new Bitmap(w, h, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(b))
            {
                g.Clear(Color.White);
                g.FillRectangle(Brushes.Black, dark);
            }
            return b;
        }

        internal static string NewDir(string prefix)
        {
            // A GUID in "N" form makes each folder unique, so tests that run one after another
            // never share files; the caller deletes the folder.
            string d = Path.Combine(Path.GetTempPath(), prefix + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(d);
            return d;
        }

        [Fact]
        public void ReductionFilterReducesADrawnImage()
        {
            ReductionFilter70 rd = new ReductionFilter70();
            // A 200x200 image reduces to a 100x100 array, with the black left half at x 0 to 99.
            rd.setImage(Draw(200, 200, new Rectangle(0, 0, 100, 200)));
            int[] a = rd.getArray();
            int w = rd.getArrayWidth(), h = rd.getArrayHeight();
            Assert.Equal(100, w);
            Assert.Equal(100, h);
            Assert.Equal(w * h, a.Length);
            // the dark left half is set (255 - grey), the white right half is empty (48)
            Assert.Equal(255, a[10 * w + 10]);
            Assert.Equal(48, a[10 * w + 90]);
            int[] x = rd.getArrayX();
            // The column projection counts set cells, so a column in the dark half scores higher
            // than one in the white half.
            Assert.True(x[10] > x[90]);
        }

        [Fact]
        public void ReductionFilterAveragesGreyNotPackedPixels()
        {
            // a 1-pixel checkerboard averages to mid grey, not to "empty"
            Bitmap b = new Bitmap(200, 200, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            for (int y = 0; y < 200; y++)
                for (int x = 0; x < 200; x++)
                    b.SetPixel(x, y, (x + y) % 2 == 0 ? Color.Black : Color.White);
            ReductionFilter70 rd = new ReductionFilter70();
            rd.setImage(b);
            int[] a = rd.getArray();
            // Half black and half white averages to about 127, so the cell must fall in a narrow
            // band around mid grey.
            Assert.InRange(a[50 * rd.getArrayWidth() + 50], 120, 135);
        }

        [Fact]
        public void ViewMenuSwitchesSmallAndLarge()
        {
            using (Form1 f = new Form1())
            {
                Size small = f.pictureBox3.Size;
                // The first top-level menu is View; its item 1 is Large and item 0 is Small, and
                // Small must restore the size measured first.
                f.mainMenu1.MenuItems[0].MenuItems[1].PerformClick(); // View > Large
                Assert.True(f.pictureBox3.Width > small.Width);
                f.mainMenu1.MenuItems[0].MenuItems[0].PerformClick(); // View > Small
                Assert.Equal(small, f.pictureBox3.Size);
            }
        }
    }
}
