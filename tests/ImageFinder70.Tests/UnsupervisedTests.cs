/*
 * Tests the unsupervised filter on JPEGs of one black bar drawn in different places and widths.
 * Each test gets a new folder, a signature filter and an UnsupervisedFilter that writes to a
 * RichTextBox. Image draws and saves a named bar, and Library signs saved images into a library
 * file. The tests check 1:1 scores and settings, 1:N ranking, an N:N result that Analysis reads
 * back, and the rule diagnosis in the matching engine.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Xunit;
using Peldador.TransApplet70.Analysis70;
using Peldador.TransApplet70.ImageSignature70;
using Peldador.TransApplet70.ImageSignatureFilter70;
using Peldador.TransApplet70.MatchingEngineUS70;
using Peldador.TransApplet70.SignatureGenerator70;
using Peldador.TransApplet70.UnsupervisedFilter70;

namespace ImageFinder70.Tests
{
    public class UnsupervisedTests : IDisposable
    {
        readonly string dir;
        readonly RichTextBox rtb = new RichTextBox();
        readonly ImageSignatureFilter sf;
        readonly UnsupervisedFilter uf;

        public UnsupervisedTests()
        {
            // a dot in the folder name: the .htm/.html of N:N must still go beside b1
            dir = StartTests.NewDir("us7.");
            sf = SignatureTests.NewFilter();
            uf = new UnsupervisedFilter(sf, rtb);
        }

        public void Dispose()
        {
            // Errors are swallowed so that a locked file cannot fail a test that has passed.
            try { Directory.Delete(dir, true); } catch { }
        }

        // a: a tall bar, b: a copy of a, c: a flat bar elsewhere, d: a slightly wider a
        string Image(string name)
        {
            // Any name other than c and d gets the tall bar, so a and b are identical images.
            Rectangle r = name == "c" ? new Rectangle(50, 60, 45, 30) :
                name == "d" ? new Rectangle(10, 10, 42, 80) : new Rectangle(10, 10, 40, 80);
            string p = Path.Combine(dir, name + ".jpg");
            using (Bitmap bm = StartTests.Draw(100, 100, r)) bm.Save(p, ImageFormat.Jpeg);
            return p;
        }

        // a library file: N, M+7, then one signature line per image
        string Library(string file, int cut, params string[] paths)
        {
            // Two extra slots for the count and size header written after the loop.
            string[] lines = new string[paths.Length + 2];
            int m = 0;
            for (int i = 0; i < paths.Length; i++)
            {
                ImageSignature s;
                // The saved JPEG is read back and signed, so the library holds what the filter
                // sees on disk.
                using (Bitmap bm = new Bitmap(paths[i])) s = sf.getSignature(bm);
                int[] v = s.getSignatureAttributes();
                // cut drops that many trailing attributes, so cut 1 gives a library one element
                // shorter than a key's signature. The header uses the last m.
                m = v.Length - cut;
                Array.Resize(ref v, m);
                s.setSignature(v);
                s.setImagePath(dir + Path.DirectorySeparatorChar);
                s.setImageName(Path.GetFileName(paths[i]));
                s.setID(Path.GetFileNameWithoutExtension(paths[i]));
                lines[i + 2] = s.toString();
            }
            lines[0] = "" + paths.Length;
            lines[1] = "" + (m + 7);
            string f = Path.Combine(dir, file);
            File.WriteAllLines(f, lines);
            return f;
        }

        [Fact]
        public void OneToOneScoresTheSameImageHigherThanADifferentOne()
        {
            string a = Image("a"), b = Image("b"), c = Image("c");
            // Blurring 50 and sensitivity 100 loosen the rule so that a different image can also
            // pass and give a score to compare.
            uf.setBlurring(50);
            uf.setSensitivity(100);

            var same = uf.findMatch11(a, b);
            Assert.Equal(1, same.getNumberOfMatches());
            // the record names image 2, not "NA"
            Assert.Equal("b", same.getImageID(0));
            Assert.Equal("b.jpg", same.getImageName(0));
            long sameScore = long.Parse(same.getScore(0));

            var diff = uf.findMatch11(a, c);
            // A rejected pair has no record and counts as a score of 0.
            long diffScore = diff.getStatus() ? long.Parse(diff.getScore(0)) : 0;
            Assert.True(sameScore > diffScore, sameScore + " <= " + diffScore);
        }

        [Fact]
        public void SettingsDecideWhetherAPairPassesAndHowItScores()
        {
            string a = Image("a"), b = Image("b"), c = Image("c"), d = Image("d");

            // the fault scale (20 %) lets a slightly wider bar pass, 1 % does not
            Assert.True(uf.findMatch11(a, d).getStatus());
            // A fault scale of 1 rejects a's two-pixel-wider copy d, and 20 is set back for the
            // rest of the test.
            uf.setUnsupervisedFilterFaultScale(1);
            Assert.False(uf.findMatch11(a, d).getStatus());
            uf.setUnsupervisedFilterFaultScale(20);

            // no blurring, no sensitivity: a different image is rejected, no record
            Assert.False(uf.findMatch11(a, c).getStatus());
            uf.setBlurring(50);
            uf.setSensitivity(100);
            // With blurring and sensitivity raised, c now passes.
            Assert.True(uf.findMatch11(a, c).getStatus());

            // relative score: the same image scores 100
            uf.setUseRelativeScore(1);
            // With relative scores, identical images score 100.
            Assert.Equal("100", uf.findMatch11(a, b).getScore(0));
        }

        [Fact]
        public void OneToNRanksTheKeysOwnEntryFirst()
        {
            string a = Image("a"), c = Image("c");
            // a is the second entry, so ranking rather than file order puts it first.
            string a1 = Library("a1.txt", 0, c, a);
            uf.setBlurring(50);
            uf.setSensitivity(100);

            var r = uf.findMatch1N(a, a1, Path.Combine(dir, "b1.txt"));
            Assert.Equal(2, r.getNumberOfMatches());
            Assert.Equal("a", r.getImageID(0));
            Assert.True(long.Parse(r.getScore(0)) > long.Parse(r.getScore(1)));

            // a key that does not fit the library finds nothing, not the last query's hits
            string shortLib = Library("a1short.txt", 1, c, a);
            // The key has one more element than the library entries, so nothing is returned.
            Assert.Equal(0, uf.findMatch1N(a, shortLib, Path.Combine(dir, "b1.txt")).getNumberOfMatches());
        }

        [Fact]
        public void NToNWritesAB1FileThatAnalysisReadsBack()
        {
            string a = Image("a"), b = Image("b"), c = Image("c");
            string a1 = Library("a1.txt", 0, a, b, c);
            // b1 has no extension, so the htm and html names are b1 plus the suffix.
            string b1 = Path.Combine(dir, "b1");

            Assert.True(uf.findMatchNN(a1, b1));
            Assert.True(File.Exists(b1));
            Assert.True(File.Exists(b1 + ".htm"));
            Assert.True(File.Exists(b1 + ".html"));
            // The html page shows the images through img tags with their full path.
            Assert.Contains("<img  src=\"" + a + "\"", File.ReadAllText(b1 + ".html"));

            // ground truth: a and b are one image
            string match = Path.Combine(dir, "match.txt");
            // Two entries that pair a and b in both directions.
            File.WriteAllText(match, "2\n1\ta\tb\n2\tb\ta\n");
            RichTextBox shown = new RichTextBox();
            Assert.True(new Analysis(shown).check(b1, match));
            Assert.Contains("Total matches = 2", shown.Text);
        }

        [Fact]
        public void DiagnosisGivesTheFirstFailingElementOfThePairTheRuleRejects()
        {
            string a = Image("a"), c = Image("c"), d = Image("d");
            SignatureGenerator sg = new SignatureGenerator(rtb, new Peldador.TransApplet70.ImagePacket70.ImagePacket70(),
                new Peldador.TransApplet70.ImagePreProcessing70.ImagePreProcessing70(rtb),
                new Peldador.TransApplet70.ImageProcessing70.ImageProcessing70(),
                new Peldador.TransApplet70.ReductionFilter70.ReductionFilter70());
            MatchingEngineUS me = new MatchingEngineUS(rtb);
            // The diagnosis works on the engine's layer and uses its own signature generator.
            MatchingEngineUSDiagonosis diagnosis = new MatchingEngineUSDiagonosis(sg, me.meLayer);

            // d passes the 1:1 rule, so no element fails; c is rejected at some element k
            Assert.True(uf.findMatch11(a, d).getStatus());
            Assert.Equal(0, diagnosis.runDiagonosis(a, d));
            // A rejected pair gives a value of -1000 or below.
            Assert.True(diagnosis.runDiagonosis(a, c) <= -1000);
        }
    }
}
