/*
 * Checks the signature pipeline and the attribute calculator behind it. A filter is built from a
 * display box, a packet and four processing stages, and it signs files and bitmaps for every
 * filter index. Attributors are built straight on hand-made normalized packets, and chosen
 * attribute codes are checked against values worked out from the drawn shapes. NewFilter is reused
 * by the other test classes to build their signature filter. NormalizedPacket fills the image, the
 * X and Y projections and the sum together, so the three always agree.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Xunit;
using Peldador.TransApplet70.Attributor70;
using Peldador.TransApplet70.ImageSignatureFilter70;
using Peldador.TransApplet70.ImageSignature70;
using Packet = Peldador.TransApplet70.ImagePacket70.ImagePacket70;

namespace ImageFinder70.Tests
{
    public class SignatureTests
    {
        /// <summary>
        /// One RichTextBox serves as the display of both the filter and its preprocessing stage, so
        /// their messages land in the same box.
        /// </summary>
        internal static ImageSignatureFilter NewFilter()
        {
            RichTextBox display = new RichTextBox();
            return new ImageSignatureFilter(display, new Packet(),
                new Peldador.TransApplet70.ImagePreProcessing70.ImagePreProcessing70(display),
                new Peldador.TransApplet70.ImageProcessing70.ImageProcessing70(),
                new Peldador.TransApplet70.ReductionFilter70.ReductionFilter70());
        }

        // a packet as the signature generator leaves it: a w x h normalized image (set = 255,
        // empty = 48) with the given rectangles set, its projections and its sum
        static Packet NormalizedPacket(int w, int h, params Rectangle[] set)
        {
            Packet p = new Packet();
            p.normalization = new int[w * h];
            p.normalizationX = new int[w];
            p.normalizationY = new int[h];
            p.normalizationW = w;
            p.normalizationH = h;
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    bool on = false;
                    // The flag is OR-ed over all rectangles, so a pixel covered by two overlapping
                    // rectangles is still counted once.
                    foreach (Rectangle r in set) on |= r.Contains(x, y);
                    p.normalization[y * w + x] = on ? 255 : 48;
                    // Only set pixels feed the projections: X counts set pixels per column, Y per
                    // row, and S counts them all. For example, Rectangle(1, 0, 1, 4) adds 4 to
                    // column 1 and 1 to each of rows 0 to 3.
                    if (!on) continue;
                    p.normalizationX[x]++;
                    p.normalizationY[y]++;
                    p.normalizationS++;
                }
            return p;
        }

        static Attributor Attributes(Packet p)
        {
            Attributor a = new Attributor(new RichTextBox(), p);
            // The helper calls initialization before returning, so every test reads codes from an
            // attributor that has already run over its packet.
            a.initialization();
            return a;
        }

        /// <summary>
        /// Reads n consecutive codes. For example, Codes(a, 408, 8) returns codes 408 to 415 in
        /// order.
        /// </summary>
        static int[] Codes(Attributor a, int from, int n)
        {
            int[] r = new int[n];
            for (int i = 0; i < n; i++) r[i] = a.getAttributes(from + i);
            return r;
        }

        [Fact]
        public void SignatureOfAFileAndABitmapForEveryFilter()
        {
            ImageSignatureFilter f = NewFilter();
            Bitmap a = StartTests.Draw(120, 90, new Rectangle(10, 20, 40, 50));
            Bitmap b = StartTests.Draw(120, 90, new Rectangle(60, 10, 50, 30));
            string dir = StartTests.NewDir("sig");
            string path = Path.Combine(dir, "key1.bmp");
            a.Save(path, ImageFormat.Bmp);
            try
            {
                // Indices 0 to 19 are the range that setSignatureFilter keeps unchanged; outside
                // it the value is clamped, as the next test shows.
                for (int i = 0; i < 20; i++)
                {
                    f.setSignatureFilter(i);
                    ImageSignature sf = f.getSignature(path);
                    ImageSignature sa = f.getSignature(a);
                    // Signing the same bitmap twice must give the same attributes, so a call
                    // leaves nothing behind that changes the next result.
                    ImageSignature sa2 = f.getSignature(a);
                    ImageSignature sb = f.getSignature(b);
                    Assert.Equal(1, sf.getStatus());
                    Assert.Equal(1, sb.getStatus());
                    Assert.Equal(f.getSignatureFilterSize(), sf.getSignatureAttributes().Length);
                    // BMP is lossless, so the saved file and the in-memory bitmap carry the same
                    // pixels and must give identical attributes.
                    Assert.Equal(sf.getSignatureAttributes(), sa.getSignatureAttributes());
                    Assert.Equal(sa.getSignatureAttributes(), sa2.getSignatureAttributes());
                    Assert.NotEqual(sa.getSignatureAttributes(), sb.getSignatureAttributes());
                    Assert.Equal("key1.bmp", sf.getImageName());
                    Assert.Equal("key1", sf.getID());
                    // The path is the folder with a trailing separator, the name keeps its
                    // extension, and the ID drops it.
                    Assert.Equal(dir + Path.DirectorySeparatorChar, sf.getImagePath());
                }
            }
            finally
            {
                // Sits in finally, so the temporary folder goes even when an assertion fails
                // inside the loop.
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void FilterIndexIsClampedAndBadInputGivesStatusMinus2()
        {
            ImageSignatureFilter f = NewFilter();
            // A negative index is clamped to 0, and filter 0 reports 10 attributes.
            f.setSignatureFilter(-3);
            Assert.Equal(0, f.getSignatureFilter());
            Assert.Equal(10, f.getSignatureFilterSize());
            // 25 is clamped to the top index, 19, and the next line checks that the reported size
            // matches the length actually produced there.
            f.setSignatureFilter(25);
            Assert.Equal(19, f.getSignatureFilter());
            Assert.Equal(f.getSignatureFilterSize(), f.getSignature(StartTests.Draw(60, 60, new Rectangle(5, 5, 20, 30))).getSignatureAttributes().Length);

            // A null bitmap and a missing file both give a signature with status -2 instead of
            // throwing.
            Assert.Equal(-2, f.getSignature((Bitmap)null).getStatus());
            ImageSignature s = f.getSignature(Path.Combine(Path.GetTempPath(), "no_such_image_H6.bmp"));
            Assert.Equal(-2, s.getStatus());
        }

        [Fact]
        public void SignatureLeavesTheImageAndSeesItsColours()
        {
            ImageSignatureFilter f = NewFilter();
            f.setSignatureFilter(19);
            Bitmap b = StartTests.Draw(100, 100, new Rectangle(10, 10, 30, 30));
            // Adds a red 40x40 square beside the black 30x30 one on the white background.
            using (Graphics g = Graphics.FromImage(b)) g.FillRectangle(Brushes.Red, 50, 50, 40, 40);
            int[] s = f.getSignature(b).getSignatureAttributes();
            // The red pixel inside the square is unchanged, so getSignature leaves the caller's
            // bitmap as it was.
            Assert.Equal(Color.Red.ToArgb(), b.GetPixel(70, 70).ToArgb());
            // 40 * 40 = 1600 red pixels of 100 * 100 = 10000 is 16 percent.
            Assert.Equal(16, s[170]); // code 170: red population, percent
        }

        [Fact]
        public void ProjectionAttributes()
        {
            // X projection 0,4,0,0,0,0,8,8,0,0
            Attributor a = Attributes(NormalizedPacket(10, 10, new Rectangle(1, 0, 1, 4), new Rectangle(6, 2, 2, 8)));
            // The bars do not overlap: column 1 holds 4 pixels and columns 6 and 7 hold 8 each, so
            // the sum is 4 + 8 + 8 = 20.
            Assert.Equal(20, a.getAttributes(0));   // sum
            // The average is taken over the three non-empty columns, 20 / 3, which integer
            // division brings to 6.
            Assert.Equal(6, a.getAttributes(2));    // avg of 4,8,8
            Assert.Equal(1, a.getAttributes(6));    // stddev of 4,8,8
            // An island is a run of non-empty columns: column 1 alone, then columns 6 to 7.
            Assert.Equal(2, a.getAttributes(8));    // islands
            Assert.Equal(54, a.getAttributes(12));  // centre of gravity (1*4+6*8+7*8)*100/(20*10)
            // The run of columns 6 to 7 is 2 of 10 columns, 20 percent.
            Assert.Equal(20, a.getAttributes(24));  // longest segment: columns 6-7
            Assert.Equal(30, a.getAttributes(26));  // occupation 3 of 10
            Assert.Equal(80, a.getAttributes(30));  // best 5-window 16 of 20
            Assert.Equal(100, a.getAttributes(31)); // no pixel has a full 5x5 neighbourhood
            // An unknown code returns 0 rather than throwing.
            Assert.Equal(0, a.getAttributes(250));  // no such code
        }

        [Fact]
        public void TransformAttributes()
        {
            // This is the same two-bar packet as ProjectionAttributes, so the input is the X
            // projection 0,4,0,0,0,0,8,8,0,0, read in two runs of 8 codes. The first Hadamard
            // magnitude, 20, is the plain sum 4 + 8 + 8.
            Attributor a = Attributes(NormalizedPacket(10, 10, new Rectangle(1, 0, 1, 4), new Rectangle(6, 2, 2, 8)));
            // X bins 4,0,0,0,8,8,0,0 through the 8x8 Hadamard matrix, magnitudes
            Assert.Equal(new[] { 20, 4, 20, 4, 12, 4, 12, 4 }, Codes(a, 408, 8));
            // X columns 1..7 on 8 bins, in percent of the largest column
            Assert.Equal(new[] { 50, 50, 0, 0, 0, 0, 100, 100 }, Codes(a, 424, 8));
        }

        [Fact]
        public void CountingAndFillAttributes()
        {
            // The rectangles are 6x6 = 36 and 3x4 = 12 pixels and do not touch, so there are two
            // objects with a total of 48.
            Attributor a = Attributes(NormalizedPacket(20, 20, new Rectangle(2, 2, 6, 6), new Rectangle(12, 12, 3, 4)));
            Assert.Equal(2, a.getAttributes(300));     // objects
            Assert.Equal(48, a.getAttributes(304));    // total area
            Assert.Equal(36, a.getAttributes(305));    // largest
            // The second largest object is the 12-pixel one, and 307 is 0 because there is no
            // third object.
            Assert.Equal(12, a.getAttributes(306));
            Assert.Equal(0, a.getAttributes(307));
            Assert.Equal(91, a.getAttributes(31));     // 4 of 48 pixels have a full 5x5 neighbourhood
            Assert.Equal(100, a.getAttributes(32));    // none a full 7x7
        }

        [Fact]
        public void ColorAttributes()
        {
            // A 10x10 image with its left half red and its right half white, so each colour covers
            // 50 pixels.
            Bitmap b = new Bitmap(10, 10, PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(b))
            {
                g.Clear(Color.White);
                g.FillRectangle(Brushes.Red, 0, 0, 5, 10);
            }
            // The packet has no set pixels, and the same bitmap serves as both the processed
            // colour image and the original, which are read for colour attributes.
            Packet p = NormalizedPacket(10, 10);
            p.imageProcessedColor1 = b;
            p.imageOriginal = b;
            Attributor a = Attributes(p);
            Assert.Equal(500, a.getAttributes(100 + 48)); // red block, per mille
            Assert.Equal(500, a.getAttributes(100 + 63)); // white block
            // Red is 255 in both red and white pixels, so its average is 255.
            Assert.Equal(255, a.getAttributes(164));      // red average
            // Green is 0 in the red half and 255 in the white half: (50 * 0 + 50 * 255) / 100 =
            // 127 after integer division.
            Assert.Equal(127, a.getAttributes(165));      // green average
            Assert.Equal(50, a.getAttributes(170));       // red population
            Assert.Equal(50, a.getAttributes(173));       // grey population
            Assert.Equal(85, a.getAttributes(198));       // darkest grey level (255/3)
            Assert.Equal(85, a.getAttributes(500 + 110)); // top left cell of the 5x5 grid
            Assert.Equal(255, a.getAttributes(500 + 114)); // top right cell
        }
    }
}
