/*
 * Checks the colour class that ColorClassification.getColor gives drawn bitmaps and image files,
 * together with its short and long names. The classes seen are 1 BW, 2 BWB, 3 2C, 4 2-Color Bleed
 * and 5 4C, and -1 Error for a file that is not there. Each case draws black shapes with
 * StartTests.Draw and paints coloured rectangles over them with Fill. A last test checks the hue
 * that HSI gives pure red and pure green.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Xunit;
using Peldador.TransApplet70.ColorClassification70;

namespace ImageFinder70.Tests
{
    public class ColorTests
    {
        /// <summary>
        /// Paints rectangle r of b in colour c, disposing the Graphics and the brush afterwards.
        /// </summary>
        static void Fill(Bitmap b, Color c, Rectangle r)
        {
            using (Graphics g = Graphics.FromImage(b))
            using (SolidBrush br = new SolidBrush(c))
                g.FillRectangle(br, r);
        }

        static ColorClassification Classifier()
        {
            return new ColorClassification(new RichTextBox());
        }

        [Fact]
        public void BlackAndWhiteDrawingReadsBW()
        {
            ColorClassification cc = Classifier();
            Assert.Equal(1, cc.getColor(StartTests.Draw(200, 200, new Rectangle(20, 20, 80, 120))));
            Assert.Equal("BW", cc.getCurrentColorString());
            Assert.Equal("Black & White", cc.getCurrentLongColorString());
        }

        [Fact]
        public void TwoInksReadTwoColor()
        {
            Bitmap b = StartTests.Draw(200, 200, new Rectangle(20, 20, 80, 80));
            Fill(b, Color.Red, new Rectangle(120, 20, 60, 160));
            ColorClassification cc = Classifier();
            // One black shape plus one red area gives class 3.
            Assert.Equal(3, cc.getColor(b));
            Assert.Equal("2C", cc.getCurrentColorString());
            Assert.Equal("2-Color", cc.getCurrentLongColorString());
        }

        [Fact]
        public void ManyColoursReadFourColor()
        {
            // Four saturated colours side by side above a black bar give class 5.
            Bitmap b = StartTests.Draw(200, 200, new Rectangle(0, 150, 200, 30));
            Fill(b, Color.Red, new Rectangle(0, 0, 50, 100));
            Fill(b, Color.Lime, new Rectangle(50, 0, 50, 100));
            Fill(b, Color.Blue, new Rectangle(100, 0, 50, 100));
            Fill(b, Color.Yellow, new Rectangle(150, 0, 50, 100));
            ColorClassification cc = Classifier();
            Assert.Equal(5, cc.getColor(b));
            Assert.Equal("4C", cc.getCurrentColorString());
        }

        [Fact]
        public void GreyShadesReadBWBleedButTintedInkIsNotBW()
        {
            // grey ink between black and white is the BW bleed
            Bitmap b = StartTests.Draw(200, 200, new Rectangle(20, 20, 80, 80));
            Fill(b, Color.FromArgb(100, 100, 100), new Rectangle(120, 20, 60, 160));
            ColorClassification cc = Classifier();
            // The grey (100,100,100) ink beside black gives class 2 rather than 1.
            Assert.Equal(2, cc.getColor(b));
            Assert.Equal("BWB", cc.getCurrentColorString());

            // a dark brown ink is near grey (small deviation) but not grey: not BW, a 2-colour bleed
            Bitmap t = StartTests.Draw(200, 200, new Rectangle(20, 20, 80, 80));
            Fill(t, Color.FromArgb(60, 40, 40), new Rectangle(100, 0, 100, 200));
            // The same classifier object is reused, and the brown ink moves the result to class 4.
            Assert.Equal(4, cc.getColor(t));
            Assert.Equal("2-Color Bleed", cc.getCurrentLongColorString());
        }

        [Fact]
        public void ColourInTheCentreSquareRaisesTheClass()
        {
            // too little red for the whole image to leave BW; the centre square (25%..75%) holds it
            Bitmap b = StartTests.Draw(300, 200, new Rectangle(10, 10, 40, 180));
            // In a 300x200 image the centre square spans x 75 to 225 and y 50 to 150, so this red
            // square at x 130..160, y 80..110 lies wholly inside it.
            Fill(b, Color.Red, new Rectangle(130, 80, 30, 30));
            ColorClassification cc = Classifier();
            Assert.Equal(3, cc.getColor(b));
            // the same red at the border lies outside the square: BW
            Bitmap e = StartTests.Draw(300, 200, new Rectangle(10, 10, 40, 180));
            // This red square spans x 265..295 and y 5..35, past the 225 edge in x and above the
            // 50 edge in y.
            Fill(e, Color.Red, new Rectangle(265, 5, 30, 30));
            Assert.Equal(1, cc.getColor(e));
        }

        [Fact]
        public void FileAndSegmentAreClassified()
        {
            string dir = StartTests.NewDir("ColorTests");
            try
            {
                string f = Path.Combine(dir, "ad.png");
                using (Bitmap b = StartTests.Draw(200, 200, new Rectangle(10, 10, 60, 180)))
                {
                    Fill(b, Color.Red, new Rectangle(120, 20, 60, 160));
                    b.Save(f, ImageFormat.Png);
                }
                ColorClassification cc = Classifier();
                Assert.Equal(3, cc.getColor(f));
                // The segment from x 0 to 100 holds only the black shape at 10..70, giving class
                // 1; the right half holds the red fill, giving class 3.
                Assert.Equal(1, cc.getColor(f, 0, 0, 100, 200));
                Assert.Equal(3, cc.getColor(f, 100, 0, 100, 200));

                // A missing file gives -1 and sets the current name to Error.
                Assert.Equal(-1, cc.getColor(Path.Combine(dir, "none.png")));
                Assert.Equal("Error", cc.getCurrentColorString());
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void HueOfRedIsNotGreen()
        {
            HSI h = new HSI();
            h.setRGB(255, 0, 0);
            // Red is only held to a range, while green must give exactly 80.
            Assert.InRange(h.getHue(), 230, 240);
            h.setRGB(0, 255, 0);
            Assert.Equal(80, h.getHue());
        }
    }
}
