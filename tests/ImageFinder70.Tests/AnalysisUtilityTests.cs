using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Xunit;
using Peldador.TransApplet70.Analysis70;
using Peldador.TransApplet70.Helper70;
using Peldador.TransApplet70.Utility70;

namespace ImageFinder70.Tests
{
    public class AnalysisUtilityTests
    {
        // b1.txt of an N:N run over images in dir: a finds its partner b; C.JPG (upper case) finds d
        // and nothing else; d finds only non-partners. Ground truth: a-b, c-d, e-a (e never searched).
        static string B1(string dir, string nl)
        {
            // Each block holds the query path, then each path found with its score on the next
            // line. The query finds itself at 900. An empty line ends each block, except the last.
            string[] l = {
                P(dir, "a.jpg"), P(dir, "a.jpg"), "900", P(dir, "b.jpg"), "700", P(dir, "c.jpg"), "400", P(dir, "d.jpg"), "300", "",
                P(dir, "C.JPG"), P(dir, "C.JPG"), "900", P(dir, "d.jpg"), "600", "",
                P(dir, "d.jpg"), P(dir, "d.jpg"), "900", P(dir, "c.jpg"), "800", P(dir, "a.jpg"), "100" };
            return string.Join(nl, l) + nl;
        }
        /// <summary>
        /// match.txt holds the pair count, then one line per pair: number, tab, first name, tab,
        /// second name, without extensions.
        /// </summary>
        const string Match = "3\n1\ta\tb\n2\tc\td\n3\te\ta\n";

        static string P(string dir, string name) { return Path.Combine(dir, name); }

        // writes b1.txt (after lead) and match.txt, runs the job on a new Analysis, returns its window text
        static string RunAnalysis(string nl, Func<Analysis, string, string, bool> job, string lead = "")
        {
            string d = StartTests.NewDir("if70_");
            try
            {
                string b1 = P(d, "b1.txt"), match = P(d, "match.txt");
                File.WriteAllText(b1, lead + B1(d, nl));
                // The same ground truth is written with the line ending under test.
                File.WriteAllText(match, Match.Replace("\n", nl));
                RichTextBox r = new RichTextBox();
                Assert.True(job(new Analysis(r), b1, match));
                return r.Text;
            }
            finally { Directory.Delete(d, true); }
        }

        static string After(string text, string mark)
        {
            int i = text.IndexOf(mark);
            Assert.True(i >= 0, "no \"" + mark + "\" in:\n" + text);
            return text.Substring(i + mark.Length);
        }

        [Theory]
        [InlineData("\n", "")]
        [InlineData("\r\n", "")]
        [InlineData("\n", "\n")]
        public void CheckCountsGroundTruthHitsInLfAndCrlfFilesAndAfterABlankFirstLine(string nl, string lead)
        {
            // The lead "\n" puts an empty line before the first block.
            string t = RunAnalysis(nl, (a, b1, m) => a.check(b1, m), lead);
            // There are three query blocks. Only a-b and C.JPG-d count as hits, since d's finding
            // of c reverses the pair c-d.
            Assert.Contains("Blocks = 3", t);
            Assert.Contains("Total matches = 2", t);
        }

        [Fact]
        public void ReportListsMatchedAndMissingPairsIgnoringCase()
        {
            string t = RunAnalysis("\n", (a, b1, m) => a.report(b1, m));
            Assert.Contains("Total matches = 2", t);
            string matched = After(t, "***** Matching List *****");
            // Rows are numbered from 0, although match.txt numbers its pairs from 1.
            Assert.Contains("0\ta.jpg\tb.jpg\n1\tC.JPG\td.jpg\n", matched);
            string missing = After(t, "***** Missing List *****");
            // C.JPG-d.jpg was found, so only e-a is missing
            Assert.Equal("0\te.jpg\ta.jpg", missing.Trim());
            Assert.Contains("Total matches = 2", RunAnalysis("\n", (a, b1, m) => a.report(b1, m), "\n"));
        }

        [Fact]
        public void ThresholdPrintsPerQueryMaxMinAndBothThresholds()
        {
            string t = RunAnalysis("\n", (a, b1, m) => a.getThreshold(b1, m));
            string matched = After(t, "***** Matching List *****");
            // a: non-matches 400, 300. C.JPG: no non-match, so Max 0 and Min stays unset (not its self-score 900)
            Assert.Contains("0\ta.jpg\tb.jpg\t700\t400\t300\n", matched);
            // 10000000 is the starting minimum, left unchanged because the block has no non-match.
            Assert.Contains("1\tC.JPG\td.jpg\t600\t0\t10000000\n", matched);
            // Possible 600 is the lower of the true scores 700 and 600. Absolute 400 is the
            // highest non-match among the counted blocks; d's 800 plays no part.
            Assert.Contains("***** Missing List ***** \n0\te.jpg\ta.jpg\nPossible Threshold = 600\nAbsolute Threshold = 400\n", t);
        }

        [Fact]
        public void IdentificationNamesTheBestOtherImageOfEveryBlockAndSkipsTheTotals()
        {
            string d = StartTests.NewDir("if70_");
            try
            {
                string b1 = P(d, "b1.txt"), output = P(d, "out.txt");
                // the matching engines end every b1 with a totals block
                File.WriteAllText(b1, B1(d, "\r\n") + "\r\nTotal Number of Matches = 4\r\n");
                File.WriteAllText(output, "");
                RichTextBox r = new RichTextBox();
                Assert.True(new Analysis(r).identification(b1, output));
                // Each row shows the best-scoring image other than the query itself: d gives c at
                // 800, ahead of a at 100.
                Assert.Contains("0\ta.jpg\tb.jpg\t700\n1\tC.JPG\td.jpg\t600\n2\td.jpg\tc.jpg\t800\n", r.Text);
                Assert.DoesNotContain("Total Number", r.Text);
            }
            finally { Directory.Delete(d, true); }
        }

        [Fact]
        public void AnalysisRefusesMissingFilesAndBadScores()
        {
            RichTextBox r = new RichTextBox();
            Analysis a = new Analysis(r);
            string d = StartTests.NewDir("if70_");
            try
            {
                string b1 = P(d, "b1.txt"), match = P(d, "match.txt");
                File.WriteAllText(match, Match);
                Assert.False(a.check(P(d, "none.txt"), match));
                Assert.Contains("Invalid file: " + P(d, "none.txt"), r.Text);
                // The third line, "high", stands where a score must be.
                File.WriteAllText(b1, P(d, "a.jpg") + "\n" + P(d, "b.jpg") + "\nhigh\n");
                a.getThreshold(b1, match);
                Assert.Contains("expecting a score, not high!", r.Text);
                // A bad score stops the run before any threshold is printed.
                Assert.DoesNotContain("Possible Threshold", r.Text);
            }
            finally { Directory.Delete(d, true); }
        }

        [Fact]
        public void CheckMatchShowsEachGroundTruthPairAndReportsMissingImages()
        {
            string d = StartTests.NewDir("if70_");
            RichTextBox r = new RichTextBox();
            PictureBox p1 = new PictureBox(), p2 = new PictureBox();
            try
            {
                // pair 0 (a, b) exists; pair 1 lacks d.jpg
                StartTests.Draw(40, 30, new Rectangle(0, 0, 10, 10)).Save(P(d, "a.jpg"), ImageFormat.Jpeg);
                StartTests.Draw(50, 20, new Rectangle(0, 0, 10, 10)).Save(P(d, "b.jpg"), ImageFormat.Jpeg);
                StartTests.Draw(60, 60, new Rectangle(0, 0, 10, 10)).Save(P(d, "c.jpg"), ImageFormat.Jpeg);
                string match = P(d, "match.txt");
                File.WriteAllText(match, "2\r\n1\ta\tb\r\n2\tc\td\r\n");
                CheckMatch c = new CheckMatch(r, p1, p2, d, match);
                c.DelayTime = 1;
                Assert.True(c.getStatus());
                c.check();
                // The sizes tell the drawings apart, so p1 shows a and p2 shows b.
                Assert.Equal(new Size(40, 30), p1.Image.Size);
                Assert.Equal(new Size(50, 20), p2.Image.Size);
                Assert.StartsWith("0\ta.jpg\tb.jpg\n", r.Text);
                // The message gives the row index and the full missing path; the first image of
                // pair 1 exists.
                Assert.Contains("1\t2nd Image Not Exist:\t" + P(d, "d.jpg"), r.Text);
                Assert.DoesNotContain("1st Image Not Exist", r.Text);
            }
            finally
            {
                if (p1.Image != null) p1.Image.Dispose();
                if (p2.Image != null) p2.Image.Dispose();
                Directory.Delete(d, true);
            }
        }

        [Fact]
        public void CheckMatchThresholdMatchesAnalysis()
        {
            string d = StartTests.NewDir("if70_");
            try
            {
                string b1 = P(d, "b1.txt"), match = P(d, "match.txt");
                File.WriteAllText(b1, B1(d, "\n"));
                File.WriteAllText(match, Match);
                RichTextBox r = new RichTextBox();
                Assert.True(new CheckMatch(r, new PictureBox(), new PictureBox(), d, match).getThreshold(b1, match));
                string matched = After(r.Text, "***** Matching List *****");
                Assert.Contains("0\ta.jpg\tb.jpg\t700\t400\t300\n", matched);
                Assert.Contains("1\tC.JPG\td.jpg\t600\t0\t10000000\n", matched);
                Assert.Contains("***** Missing List ***** \n0\te.jpg\ta.jpg\nPossible Threshold = 600\nAbsolute Threshold = 400\n", r.Text);
            }
            finally { Directory.Delete(d, true); }
        }
    }
}
