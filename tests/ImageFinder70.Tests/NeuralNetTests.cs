/*
 * Drives the whole neural search on drawn bitmaps: training on a full image or a segment,
 * retraining, 1:1 and 1:N search, the N:N and N:M runs that write result files, and the
 * sensitivity, blurring, threshold and auto-segment settings. The constructor wires one shared
 * packet, reduction filter and signature filter into the BioFilter, the Neural Filter and the net.
 * It then puts both filters in bypass so only the net decides. Tests compare the score of the
 * trained shape with shapes of other size or place.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;
using Peldador.TransApplet70.BioFilter70;
using Peldador.TransApplet70.ImageSignatureFilter70;
using Peldador.TransApplet70.NeuralFilter70;
using Peldador.TransApplet70.NeuralNet70;
using Peldador.TransApplet70.Results_1N;

namespace ImageFinder70.Tests
{
    public class NeuralNetTests : IDisposable
    {
        readonly string dir;
        readonly RichTextBox rtb = new RichTextBox();
        /// <summary>
        /// Kept as fields so tests can switch the filter modes after the net is built.
        /// </summary>
        readonly BioFilter bf;
        readonly NeuralFilter nf;
        readonly NeuralNet70 nn;

        // the key pattern: a 60 x 30 block in a 200 x 200 image (30 x 15 on the 100 x 100 net)
        static readonly Rectangle Key = new Rectangle(40, 50, 60, 30);

        // as Dos70 builds it; the BioFilter and the Neural Filter are set to bypass, as a user who trains neither
        public NeuralNetTests()
        {
            dir = StartTests.NewDir("nn9.");
            Peldador.TransApplet70.ImagePacket70.ImagePacket70 ip = new Peldador.TransApplet70.ImagePacket70.ImagePacket70();
            Peldador.TransApplet70.ReductionFilter70.ReductionFilter70 rd = new Peldador.TransApplet70.ReductionFilter70.ReductionFilter70();
            // The signature filter is built first because both filters and the net take it; the
            // net also gets the same packet and reduction filter.
            ImageSignatureFilter sf = new ImageSignatureFilter(rtb, ip,
                new Peldador.TransApplet70.ImagePreProcessing70.ImagePreProcessing70(rtb),
                new Peldador.TransApplet70.ImageProcessing70.ImageProcessing70(), rd);
            bf = new BioFilter(sf, rtb);
            nf = new NeuralFilter(sf, bf, rtb);
            nn = new NeuralNet70(rtb, ip, rd, sf, bf, nf);
            // The modes are set after the net exists because the BYPASS value is read from the
            // net.
            bf.setBioFilterMode(nn.BYPASS);
            nf.setNeuralFilterMode(nn.BYPASS);
        }

        public void Dispose()
        {
            try { Directory.Delete(dir, true); } catch { }
        }

        /// <summary>
        /// Draws a with the helper, then fills b black on top, giving two separate shapes in one
        /// image.
        /// </summary>
        static Bitmap Two(int w, int h, Rectangle a, Rectangle b)
        {
            Bitmap m = StartTests.Draw(w, h, a);
            using (Graphics g = Graphics.FromImage(m)) g.FillRectangle(Brushes.Black, b);
            return m;
        }

        string Save(string name, Bitmap b)
        {
            string f = Path.Combine(dir, name);
            b.Save(f, System.Drawing.Imaging.ImageFormat.Bmp);
            return f;
        }

        // score of the 1:1 match, 0 when nothing is reported (the result object is reused by the next search)
        long Score11(Bitmap b)
        {
            Results_1N r = nn.findMatch11(b);
            // Scores arrive as strings; with no result, 0 is returned instead of reading past the
            // end.
            return r.getN() > 0 ? Int64.Parse(r.getScore(0)) : 0;
        }

        static void Located(Results_1N r, int i, int x, int y, int w, int h)
        {
            // All four values are compared at once, as strings like the getters give them, so a
            // failure shows the whole rectangle.
            Assert.Equal(new string[] { "" + x, "" + y, "" + w, "" + h }, new string[] { r.getX(i), r.getY(i), r.getW(i), r.getH(i) });
        }

        [Fact]
        public void TrainsOnASegmentAndRetrainsOnAnother()
        {
            Rectangle a = new Rectangle(20, 20, 50, 30), b = new Rectangle(120, 110, 30, 60);
            // The segment 10..80 by 10..60 covers a (20..70 by 20..50) but not b, which starts at
            // (120, 110), so only a's shape is learned.
            Assert.True(nn.train(Two(200, 200, a, b), 10, 10, 70, 50));
            // A block of a's 50 x 30 size placed elsewhere scores, while b alone scores 0.
            Assert.True(Score11(StartTests.Draw(200, 200, new Rectangle(100, 40, 50, 30))) > 0);
            Assert.Equal(0, Score11(StartTests.Draw(200, 200, b)));

            // The segment 110..160 by 100..180 covers b. Afterwards the 30 x 60 shape matches and
            // a's shape still does, so the earlier training is kept.
            Assert.True(nn.retrain(StartTests.Draw(200, 200, b), 110, 100, 50, 80));
            Assert.True(Score11(StartTests.Draw(200, 200, new Rectangle(20, 30, 30, 60))) > 0);
            Assert.True(Score11(StartTests.Draw(200, 200, new Rectangle(100, 40, 50, 30))) > 0);
        }

        [Fact]
        public void TrainedPatternScoresAboveAnUnrelatedImageAndIsLocated()
        {
            Assert.True(nn.train(StartTests.Draw(200, 200, Key)));
            // The baseline is a tall thin bar, unlike the key.
            long other = Score11(StartTests.Draw(200, 200, new Rectangle(20, 20, 15, 150)));
            // a larger image: the location is given in its own pixels
            Results_1N hit = nn.findMatch11(StartTests.Draw(400, 400, new Rectangle(200, 80, 120, 60)));
            Assert.True(Int64.Parse(hit.getScore(0)) > other);
            Located(hit, 0, 200, 80, 120, 60);
        }

        [Fact]
        public void OneToNRanksTheTrainedImageFirst()
        {
            string a = Save("a.bmp", StartTests.Draw(200, 200, Key));
            string b = Save("b.bmp", StartTests.Draw(200, 200, new Rectangle(40, 50, 64, 34)));
            string c = Save("c.bmp", StartTests.Draw(200, 200, new Rectangle(20, 20, 15, 150)));
            Assert.True(nn.train(a));
            // After sort, b, a slightly larger block in the same spot, comes second, and c, the
            // bar, is not reported.
            Results_1N r = nn.findMatch1N(new string[] { b, c, a }).sort();
            Assert.Equal(new string[] { "a.bmp", "b.bmp" }, r.getImageName());
            // The first hit, a, is located at the key rectangle itself.
            Located(r, 0, 40, 50, 60, 30);
        }

        [Fact]
        public void NNAndNMWriteC1WithHtmAndHtml()
        {
            string a = Save("a.bmp", StartTests.Draw(200, 200, Key));
            string b = Save("b.bmp", StartTests.Draw(200, 200, new Rectangle(40, 50, 64, 34)));
            string c1 = Path.Combine(dir, "nn.txt");
            // nn.htm and nn.html are written next to c1 with the same base name.
            Assert.True(nn.findMatchNN(new string[] { a, b }, c1));
            string[] lines = File.ReadAllLines(c1);
            // key, then each match with its score, then a blank line
            Assert.Equal(new string[] { a, a, "128000000", b, "4250000", "", b, b, "128000000", "" }, lines);
            Assert.Contains("<A HREF= \"" + b + "\">", File.ReadAllText(Path.Combine(dir, "nn.htm")));
            Assert.Contains("<img  src=\"" + b + "\"", File.ReadAllText(Path.Combine(dir, "nn.html")));

            string c2 = Path.Combine(dir, "nm.txt");
            // The segment 30..110 by 40..90 encloses the key at 40..100 by 50..80, so a scores b
            // at the same 4250000 as in the N:N run.
            Assert.True(nn.findMatchNM(new string[] { a }, new string[] { b }, 30, 40, 80, 50, c2));
            Assert.Equal(new string[] { a, b, "4250000", "" }, File.ReadAllLines(c2));
            Assert.True(File.Exists(Path.Combine(dir, "nm.htm")) && File.Exists(Path.Combine(dir, "nm.html")));
        }

        [Fact]
        public void SensitivityBlurringAndThresholdsDecideWhatMatches()
        {
            string a = Save("a.bmp", StartTests.Draw(200, 200, Key));
            string b = Save("b.bmp", StartTests.Draw(200, 200, new Rectangle(40, 50, 64, 34)));
            Assert.True(nn.train(a));

            // b is the key grown by 4 in width and height. Sensitivity 0 rejects it, while 50
            // accepts it.
            nn.setSensitivity(0);
            // Each new Bitmap(b) loads the saved file again.
            Assert.Equal(0, Score11(new Bitmap(b)));
            nn.setSensitivity(50);
            Assert.True(Score11(new Bitmap(b)) > 0);

            // the key with a 10 x 10 hole, plus a block elsewhere: missing pixels are allowed only with blurring
            Bitmap holed = Two(200, 200, new Rectangle(100, 100, 60, 30), new Rectangle(10, 10, 20, 20));
            // The white square at 120..130 by 110..120 lies inside the 100..160 by 100..130 block
            // and makes the hole.
            using (Graphics g = Graphics.FromImage(holed)) g.FillRectangle(Brushes.White, 120, 110, 10, 10);
            nn.setBlurring(0);
            Assert.Equal(0, Score11(holed));
            nn.setBlurring(20);
            Assert.True(Score11(holed) > 0);
            // Blurring goes back to 5 so the hole test does not carry into the threshold check.
            nn.setBlurring(5);

            // With an external threshold of 10000000, the 1:1N search keeps a and drops b.
            nn.setExternalThreshold(10000000);
            Assert.Equal(new string[] { "a.bmp" }, nn.findMatch1N(new string[] { b, a }).getImageName());
        }

        [Fact]
        public void AutoSegmentTrainsOnTheFoundSegment()
        {
            // With auto segment set to 1, train finds the shape itself. The match is then expected
            // near (40, 40), where the first shape moved by 20 in each direction.
            nn.setAutoSegment(1);
            Assert.True(nn.train(Two(200, 200, new Rectangle(20, 20, 50, 30), new Rectangle(120, 110, 30, 60))));
            Results_1N r = nn.findMatch11(Two(200, 200, new Rectangle(40, 40, 50, 30), new Rectangle(140, 130, 30, 60)));
            Assert.True(Int64.Parse(r.getScore(0)) > 0);
            Assert.InRange(Int32.Parse(r.getX(0)), 30, 50);
            Assert.InRange(Int32.Parse(r.getY(0)), 30, 50);
        }

        [Fact]
        public void FailedTrainingIsReportedAndAFailedRetrainKeepsTheNet()
        {
            // A null bitmap fails training and leaves the net untrained.
            Assert.False(nn.train((Bitmap)null));
            Assert.False(nn.nnLayer.isTrained());

            Assert.True(nn.train(StartTests.Draw(200, 200, Key)));
            // A failed retrain keeps the earlier training, so the key moved to (100, 100) still
            // scores.
            Assert.False(nn.retrain((Bitmap)null));
            Assert.True(Score11(StartTests.Draw(200, 200, new Rectangle(100, 100, 60, 30))) > 0);

            // a filter set to "trained" that is not trained stops training and search
            bf.setBioFilterMode(nn.TRAINED);
            Assert.False(nn.train(StartTests.Draw(200, 200, Key)));
            // The filters are checked one at a time: the BioFilter is back in bypass before the
            // Neural Filter is set to trained.
            bf.setBioFilterMode(nn.BYPASS);
            nf.setNeuralFilterMode(nn.TRAINED);
            Assert.False(nn.train(StartTests.Draw(200, 200, Key)));
        }
    }
}
