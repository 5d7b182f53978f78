/*
 * xUnit tests that drive Dos70 against a temporary data folder. Each test gets a new folder,
 * seeded with empty job files and a1, which is deleted afterwards. The RichTextBox is shared with
 * Dos70: it is the input text for load and run, it collects messages, and it is the failure
 * message in the assertions. The tests cover saving and reopening a job, applying a preset,
 * parsing settings, run failures, loading training text, and opening an example job.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Xunit;
using Peldador.TransApplet70.Dos70;

namespace ImageFinder70.Tests
{
    /// <summary>
    /// xUnit creates a new instance for every test, so the constructor and Dispose bracket each
    /// test.
    /// </summary>
    public class BatchTests : IDisposable
    {
        readonly string dir;
        readonly RichTextBox rtb = new RichTextBox();
        readonly Dos70 d;

        public BatchTests()
        {
            dir = StartTests.NewDir("batch70");
            // the data folder as shipped: job 1's files and a1 exist, empty
            foreach (string f in new string[] { "abm70", "bf70", "nf70", "tp70", "a1" })
                File.WriteAllText(Path.Combine(dir, f + ".txt"), "");
            d = new Dos70(rtb);
            // Points d at the test folder, so a1, b1 and the job files below are read and written
            // there.
            d.setFilePath(dir);
        }

        public void Dispose()
        {
            // Any error from deleting is ignored, so cleanup cannot fail a test that passed.
            try { Directory.Delete(dir, true); } catch { }
        }

        string Image(string name, Rectangle r)
        {
            string p = Path.Combine(dir, name + ".jpg");
            using (Bitmap bm = StartTests.Draw(100, 100, r)) bm.Save(p, ImageFormat.Jpeg);
            return p;
        }

        [Fact]
        public void SavedJobOpensAndRunsIntoB1()
        {
            string a1 = Path.Combine(dir, "a1.txt");
            // the library a1: N, M+7, one signature line per image
            string[] img = { Image("a", new Rectangle(10, 10, 40, 80)), Image("b", new Rectangle(10, 10, 40, 80)),
                Image("c", new Rectangle(50, 60, 45, 30)) };
            // Two header lines plus one signature per image, so three images give five lines.
            string[] lines = new string[img.Length + 2];
            for (int i = 0; i < img.Length; i++)
            {
                var sig = d.signatureFilter.getSignature(img[i]);
                // Rewritten on every pass, so it keeps the last image's attribute count plus 7.
                lines[1] = "" + (sig.getSignatureAttributes().Length + 7);
                lines[i + 2] = sig.toString();
            }
            lines[0] = "" + img.Length;
            File.WriteAllLines(a1, lines);
            d.batch70.setExecutionCode(1002);
            d.unsupervisedFilter.setBlurring(30);
            // rtb.Text is the assertion message, so a failure shows what Dos70 logged.
            Assert.True(d.save(1), rtb.Text);
            Assert.Contains("executionCode 1002", File.ReadAllText(Path.Combine(dir, "abm70.txt")));
            // the file helper opens the saved job into the caller's reader
            StreamReader job = null;
            var file = new Peldador.TransApplet70.Batch70.abmBioLayerBioFile(rtb);
            // The reader is passed by ref so setup can assign it. The same reader is then handed
            // to cleanup.
            Assert.True(file.setup(ref job, Path.Combine(dir, "abm70.txt")));
            Assert.Contains("executionCode 1002", job.ReadToEnd());
            Assert.True(file.cleanup(job));

            // another job in between: the library, the code and a setting change
            File.WriteAllText(a1, "");
            d.batch70.setExecutionCode(1001);
            d.unsupervisedFilter.setBlurring(3);

            Assert.True(d.ImageFinderForDos(1), rtb.Text);
            Assert.Equal(1002, d.batch70.getExecutionCode());
            Assert.Equal(30, d.unsupervisedFilter.getBlurring());
            Assert.Equal(1, d.tranAppletPara.batchStatus);
            string b1 = File.ReadAllText(Path.Combine(dir, "b1.txt"));
            // a and b were drawn with the same rectangle and c with a different one. Only a and b
            // are checked in b1.
            Assert.Contains("a.jpg", b1);
            Assert.Contains("b.jpg", b1);
        }

        [Fact]
        public void PresetGoesIntoTheFilters()
        {
            // Starting from 0 makes sure the 3 asserted below was set by setDocumentDuplication.
            d.reductionFilter.setReductionFilter(0);
            d.tranAppletPara.reduction_Filter = 0;
            Assert.True(d.tranAppletPara.setDocumentDuplication(d.imagePreProcessingFilter, d.imageProcessingFilter,
                d.reductionFilter, d.signatureFilter));
            Assert.Equal(3, d.reductionFilter.getReductionFilter());
            Assert.Equal(3, d.imagePreProcessingFilter.getBorderCut());
            Assert.Equal(2, d.imageProcessingFilter.getEdgeFilter());
        }

        [Fact]
        public void LoadPassesOverMessagesAndRejectsABadNumber()
        {
            string key = Path.Combine(dir, "key image.jpg");
            // The status lines between the settings must be skipped. The key path contains a
            // space, so its value must be the rest of the line.
            rtb.Text = "BioFilter opened!\nexecutionCode 1002\nUnsupervisedFilter_Blurring 7\n" +
                "keyImage_absolutePath " + key + "\nNeural Filter opened!\n";
            Assert.True(d.load());
            Assert.Equal(1002, d.tranAppletPara.executionCode);
            Assert.Equal(key, d.tranAppletPara.keyImage_absolutePath);
            Assert.Equal(7, d.unsupervisedFilter.getBlurring());

            // A non-numeric blurring value makes load return false.
            rtb.Text = "UnsupervisedFilter_Blurring 7x\n";
            Assert.False(d.load());
        }

        [Fact]
        public void RunFailsWithoutItsKeyOrWithAnUnknownCode()
        {
            // The key image does not exist, so run fails and batchStatus stays 0.
            rtb.Text = "executionCode 1001\nkeyImage_absolutePath " + Path.Combine(dir, "none.jpg") + "\n";
            Assert.False(d.run());
            Assert.Equal(0, d.tranAppletPara.batchStatus);

            rtb.Text = "executionCode 9999\n";
            Assert.False(d.run());
            Assert.Contains("Unknown execution code: 9999", rtb.Text);
        }

        [Fact]
        public void TrainingFilesLoadBackIntoTheFilters()
        {
            var layer = d.batch70.abmblayer;
            // getSWText must return this text exactly, trailing tabs included.
            string sw = "True\n2\n5\t7\t\n10\t20\t\n0\t1\t\n";
            Assert.True(layer.abmbl.setSliddingWindow(sw));
            Assert.True(d.bioFilter.isTrained());
            Assert.Equal(sw, layer.abmbsw.getSWText());

            string asw = "True\n4\n2\n1\t2\t\n30\t40\t\n3\t4\t\n50\t60\t\n";
            Assert.True(layer.abmbl.setAdvSliddingWindow(asw));
            Assert.True(d.neuralFilter.isTrained());
            Assert.Equal(asw, layer.abmbsw.getASWText());

            // A lone False line leaves the neural filter untrained.
            Assert.True(layer.abmbl.setAdvSliddingWindow("False\n"));
            Assert.False(d.neuralFilter.isTrained());
        }

        [Fact]
        public void ExampleJobOpensFromTheExampleFolder()
        {
            string ex = Path.Combine(dir, "example");
            Directory.CreateDirectory(ex);
            File.WriteAllText(Path.Combine(ex, "abm70_101.txt"), "executionCode 2002\n");
            File.WriteAllText(Path.Combine(ex, "bf70_101.txt"), "False\n");
            File.WriteAllText(Path.Combine(ex, "nf70_101.txt"), "False\n");
            // open(101) reads the example files with the _101 suffix. The assertion shows that
            // tp70_101 ends up as the content of a1.txt.
            File.WriteAllText(Path.Combine(ex, "tp70_101.txt"), "2\n9\n");
            Assert.True(d.open(101));
            Assert.Equal("2\n9\n", File.ReadAllText(Path.Combine(dir, "a1.txt")));
            // After open, load picks up the example's executionCode.
            Assert.True(d.load());
            Assert.Equal(2002, d.batch70.getExecutionCode());
        }
    }
}
