/*
 * Tests the imaging components one job at a time on bitmaps drawn by StartTests.Draw.
 * ImagePreProcessing70 crops, shrinks and converts images, and ImageProcessing70 thresholds and
 * filters a bitmap in place. Counting70 finds blobs with their areas, centres and perimeters on a
 * cell grid, and TrackingAuto70 writes the largest blob of each file in a list to
 * OutputTracking70. Expected sizes and areas are worked out by hand in the comments beside the
 * asserts.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Xunit;
using Peldador.TransApplet70.Helper70;
using Peldador.TransApplet70.ImagePreProcessing70;
using Peldador.TransApplet70.ImageProcessing70;
using Peldador.TransApplet70.ReductionFilter70;
using Peldador.TransApplet70.Counting70;
using Peldador.TransApplet70.OutputTracking70;
using Peldador.TransApplet70.TrackingAuto70;

namespace ImageFinder70.Tests
{
    public class ImagingTests
    {
        // job: pre-processing pipeline (skip empty space)
        [Fact]
        public void PreProcessingSkipsEmptySpaceAroundAFramedObject()
        {
            ImagePreProcessing70 pp = new ImagePreProcessing70(null);
            // Skip type 1 crops to the framed object: the 200x160 rectangle at 100,120 comes back
            // with at most 12 extra pixels in each direction.
            pp.setSkipEmptySpaceType(1);
            Bitmap b = pp.getPreProcessingImageBW(StartTests.Draw(400, 400, new Rectangle(100, 120, 200, 160)));
            Assert.InRange(b.Width, 200, 212);
            Assert.InRange(b.Height, 160, 172);
        }

        [Fact]
        public void PreProcessingCutsTheBorderThenShiftsDownByTheCappedFactor()
        {
            ImagePreProcessing70 pp = new ImagePreProcessing70(null);
            pp.setBorderCut(10);
            pp.setStickShift(5);
            // 400x400 -> border cut 40 px a side -> 320x320; below 600 px the factor is capped at 1: halves
            Bitmap b = pp.getPreProcessingImageColor(StartTests.Draw(400, 400, new Rectangle(0, 0, 1, 1)));
            Assert.Equal(new Size(160, 160), b.Size);
            // below 300 px there is no shift
            pp.setBorderCut(0);
            Assert.Equal(new Size(299, 299), pp.getStickShiftImageColor(StartTests.Draw(299, 299, new Rectangle(0, 0, 1, 1))).Size);
        }

        [Fact]
        public void PreProcessingCropsKeepTheLastRowAndColumnAndColour()
        {
            ImagePreProcessing70 pp = new ImagePreProcessing70(null);
            // The last two arguments act as width and height: starting at 10,10, a 90 by 90 crop
            // of a 100 by 100 image comes back as 90x90.
            Bitmap roi = pp.getROIImagePixel(StartTests.Draw(100, 100, new Rectangle(0, 0, 1, 1)), 10, 10, 90, 90);
            Assert.Equal(new Size(90, 90), roi.Size);
            // The percentages 0,0,100,100 select the whole image, 200x200.
            Bitmap pct = pp.getROIImagePercent(StartTests.Draw(200, 200, new Rectangle(0, 0, 1, 1)), 0, 0, 100, 100);
            Assert.Equal(new Size(200, 200), pct.Size);
            // the last column is in the crop: a black bar at x = 199 stays
            Bitmap bar = pp.getROIImagePixel(StartTests.Draw(200, 100, new Rectangle(199, 0, 1, 100)), 100, 0, 100, 100);
            // Pixel 99 of the crop is x 199 of the source, which is the bar.
            Assert.Equal(0, bar.GetPixel(99, 50).R);

            // the colour pipeline keeps the colour of a 32 bpp image
            Bitmap red = new Bitmap(50, 50, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(red)) g.Clear(Color.Red);
            Bitmap c = new ImagePreProcessing70(null).getPreProcessingImageColor(red);
            // The 32 bpp input comes back as 24 bpp with its red unchanged.
            Assert.Equal(PixelFormat.Format24bppRgb, c.PixelFormat);
            Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), c.GetPixel(25, 25).ToArgb());
        }

        // job: processing a bitmap (in place, objects black, background white)
        [Fact]
        public void ImageProcessingThresholdsTheGivenBitmapInPlace()
        {
            Bitmap b = StartTests.Draw(60, 60, new Rectangle(0, 0, 1, 1));
            using (Graphics g = Graphics.FromImage(b))
            {
                // Grey 150 lies 105 below white and grey 240 only 15 below, on opposite sides of
                // the cut noted below.
                g.FillRectangle(new SolidBrush(Color.FromArgb(150, 150, 150)), 10, 10, 20, 20);
                g.FillRectangle(new SolidBrush(Color.FromArgb(240, 240, 240)), 40, 40, 10, 10);
            }
            ImageProcessing70 ip = new ImageProcessing70();
            ip.setImage(b);
            Assert.True(ip.imageProcess());
            Assert.Equal(0, b.GetPixel(20, 20).R);      // darkness 105 >= 8 * 5
            Assert.Equal(255, b.GetPixel(45, 45).R);    // darkness 15 < 40
            // A background pixel that was never drawn on stays white.
            Assert.Equal(255, b.GetPixel(5, 55).R);
        }

        [Fact]
        public void ImageProcessingFiltersAndErrors()
        {
            ImageProcessing70 ip = new ImageProcessing70();
            // edge filter: the border of a filled square is black, its inside white
            ip.setThresholdFilter(5);
            ip.setEdgeFilter(1);
            Bitmap sq = StartTests.Draw(40, 40, new Rectangle(10, 10, 20, 20));
            ip.setImage(sq);
            Assert.True(ip.imageProcess());
            Assert.Equal(0, sq.GetPixel(10, 20).R);
            Assert.Equal(255, sq.GetPixel(20, 20).R);
            Assert.Equal(255, sq.GetPixel(2, 2).R);

            // clean-up filter: a lone pixel goes, the square stays
            ip.setEdgeFilter(0);
            // Clean-up 2 with the edge filter off removes the single pixel at 30,30 yet keeps even
            // the corner 10,10 of the 10x10 square.
            ip.setCleanUpFilter(2);
            Bitmap speck = StartTests.Draw(40, 40, new Rectangle(10, 10, 10, 10));
            speck.SetPixel(30, 30, Color.Black);
            ip.setImage(speck);
            Assert.True(ip.imageProcess());
            Assert.Equal(255, speck.GetPixel(30, 30).R);
            Assert.Equal(0, speck.GetPixel(15, 15).R);
            Assert.Equal(0, speck.GetPixel(10, 10).R);

            // a non-24 bpp image is refused, checkBitmap converts it
            Bitmap b32 = new Bitmap(20, 20, PixelFormat.Format32bppArgb);
            ip.setImage(b32);
            // imageProcess refuses the 32 bpp bitmap and names 24 in its message; checkBitmap
            // returns a 24 bpp copy, and a null image is refused as well.
            Assert.False(ip.imageProcess());
            Assert.Contains("24", ip.getMessage());
            Assert.Equal(PixelFormat.Format24bppRgb, ip.checkBitmap(b32).PixelFormat);
            ip.setImage(null);
            Assert.False(ip.imageProcess());
        }

        // job: counting the blobs of an image
        [Fact]
        public void CountingCountsThreeShapesWithAreasAndCentres()
        {
            Bitmap b = StartTests.Draw(400, 400, new Rectangle(20, 20, 120, 80));
            using (Graphics g = Graphics.FromImage(b))
            {
                g.FillRectangle(Brushes.Black, 200, 200, 80, 80);
                g.FillEllipse(Brushes.Black, 40, 260, 60, 60);
                g.FillRectangle(Brushes.Black, 380, 20, 4, 4);   // one cell on the 100x100 grid: below the area cut
            }
            // Counts are in cells: a 400x400 image on the 100x100 grid makes each cell 4x4 pixels,
            // so the 120x80 rectangle at 20,20 covers cells 5..34 by 5..24.
            Counting70 ct = new Counting70(new MessageWindow(), new ImageProcessing70(), new ReductionFilter70());
            Assert.True(ct.setInput(b));
            Assert.Equal(3, ct.getCount());
            int[] area = ct.getArea();
            Assert.Equal(600, area[0]);    // 30 x 20 cells
            Assert.Equal(400, area[1]);    // 20 x 20 cells
            Assert.InRange(area[2], 170, 200);  // a circle 15 cells across
            // Each centre is the integer mean of the first and last cell: (5+34)/2 = 19 and
            // (5+24)/2 = 14, and the 80 pixel square at 200 spans cells 50..69, giving a centre of
            // 59.
            Assert.Equal(19, ct.getX()[0]);   // cells 5..34
            Assert.Equal(14, ct.getY()[0]);   // cells 5..24
            Assert.Equal(59, ct.getX()[1]);   // cells 50..69
            Assert.True(ct.getPerimeter()[0] > 0);
            // The circle is the smallest object kept, so getMinArea equals its area.
            Assert.Equal(area[2], ct.getMinArea());
            // a page with nothing on it: no objects, no smallest area
            Assert.True(ct.setInput(StartTests.Draw(400, 400, Rectangle.Empty)));
            Assert.Equal(0, ct.getCount());
            Assert.Equal(0, ct.getMinArea());
        }

        // job: tracking the largest blob through a file list
        [Fact]
        public void TrackingRecordsTheLargestObjectOfEachFile()
        {
            string d = StartTests.NewDir("h4img_");
            string f1 = Path.Combine(d, "a.png"), f2 = Path.Combine(d, "b.png");
            // The first file holds an 80x80 square and a 20x20 one, and only the larger is
            // recorded.
            Bitmap b1 = StartTests.Draw(400, 200, new Rectangle(40, 40, 80, 80));
            using (Graphics g = Graphics.FromImage(b1)) g.FillRectangle(Brushes.Black, 300, 20, 20, 20);
            b1.Save(f1, ImageFormat.Png);
            StartTests.Draw(400, 400, new Rectangle(200, 200, 100, 60)).Save(f2, ImageFormat.Png);

            OutputTracking70 ot = new OutputTracking70(new RichTextBox());
            TrackingAuto70 t = new TrackingAuto70(new ImageProcessing70(), new ReductionFilter70(), ot, null);
            // Files are run in list order, so a.png comes first and b.png next.
            t.setList(new string[] { f1, f2 });
            Assert.True(t.run());
            Assert.Equal(2, t.getData().getN());
            Assert.Equal("a.png", ot.getFirstName());
            Assert.Equal("b.png", ot.getNextName());
            // The path is given with a trailing separator, and the sizes and areas are given as
            // strings.
            Assert.Equal(d + Path.DirectorySeparatorChar, ot.getFirstPath());
            Assert.Equal("400", ot.getFirstWidth());
            Assert.Equal("200", ot.getFirstHeight());
            Assert.Equal("400", ot.getNextHeight());
            Assert.Equal("400", ot.getFirstArea());       // 20 x 20 cells of the 80x80 square
            Assert.Equal("19", ot.getFirstCenter_x());    // cells 10..29
            Assert.Equal("375", ot.getNextArea());        // 25 x 15 cells
            Directory.Delete(d, true);
        }
    }
}
