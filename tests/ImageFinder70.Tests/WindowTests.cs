/*
 * Drives the main window on four drawn JPEGs in a temp folder that also holds a copy of the built
 * data folder. The constructor points the form's software folder and batch path at that copy, sets
 * a.jpg as the key, lists the folder as the source and writes a ground truth pairing a with b.
 * Tests then call GUI handlers and the menu-to-API methods, and check pictures, labels, output
 * files and the text box. Dispose closes the form and then removes the folder.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Xunit;

namespace ImageFinder70.Tests
{
    /// The jobs of JOBS.md from the window: Form1, GUIRelated and MainMenuToAPI on drawn images.
    public class WindowTests : IDisposable
    {
        readonly string dir;
        readonly Form1 f;
        readonly MainMenuToAPI m;
        readonly string[] source;

        public WindowTests()
        {
            dir = Path.Combine(Path.GetTempPath(), "win13." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "data"));
            // the data folder as the build ships it
            foreach (string s in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data")))
                File.Copy(s, Path.Combine(dir, "data", Path.GetFileName(s)));
            // a and b are one shape moved a little; c and d are other shapes
            Save("a", new Rectangle(40, 40, 80, 120));
            Save("b", new Rectangle(44, 42, 80, 120));
            Save("c", new Rectangle(10, 130, 180, 40));
            Save("d", new Rectangle(150, 10, 30, 30));
            f = new Form1();
            m = f.mainMenuToAPI;
            // The software folder needs its trailing separator, and the batch object gets the same
            // folder.
            f.softwareDir = Path.Combine(dir, "data") + Path.DirectorySeparatorChar;
            m.script.batch70.setFilePath(f.softwareDir);
            f.textBox1.Text = Path.Combine(dir, "a.jpg");
            // The folder's list becomes both the path array and the browser list, so source[0] and
            // source[1] are the first two listed images.
            source = m.script.input.getDirList(dir);
            f.gui.imageAbsoultePath = source;
            f.gui.imageAbsoultePathList.setList(source);
            File.WriteAllText(m.matchFile, "1\n1\ta\tb\n");
        }

        void Save(string name, Rectangle r)
        {
            using (Bitmap b = StartTests.Draw(200, 200, r))
                b.Save(Path.Combine(dir, name + ".jpg"), ImageFormat.Jpeg);
        }

        public void Dispose()
        {
            // The form is disposed first, so the folder is deleted only after the form has closed.
            f.Dispose();
            try { Directory.Delete(dir, true); } catch { }
        }

        string Text { get { return f.richTextBox1.Text; } }

        [Fact]
        public void KeyIsShownAndRunsThroughTheFilters()
        {
            Assert.True(f.gui.TextBox_Key());
            Assert.NotNull(f.pictureBox1.Image);
            Assert.True(f.gui.Button_OriginalImage());
            f.gui.Button_ImagePreprocessing1();
            Assert.True(f.gui.Button_ImageProcessing());
            Bitmap p = (Bitmap)f.pictureBox5.Image;
            // the processed key: the shape dark, the background light
            Assert.True(p.GetPixel(p.Width * 80 / 200, p.Height / 2).R < 128);
            Assert.True(p.GetPixel(p.Width * 180 / 200, p.Height / 2).R > 128);
        }

        [Fact]
        public void SourceModesCycleAndTheSourceIsBrowsedAndPlayed()
        {
            f.gui.Button_Mode();
            Assert.Equal("File", f.button3.Text);
            // Eight presses in all bring the label back to Dir.
            for (int i = 0; i < 7; i++) f.gui.Button_Mode();
            Assert.Equal("Dir", f.button3.Text);

            Assert.True(f.gui.Button_First_source(true));
            Assert.True(f.gui.Button_Next_source());
            Assert.Equal(source[1], f.gui.theAbsoluete);
            Assert.True(f.gui.Button_Previous_source());
            Assert.Equal(source[0], f.gui.theAbsoluete);
            // the first press plays, the second stops
            Assert.True(f.gui.Button_Play());
            Assert.True(f.timer1.Enabled);
            // A second press stops the timer that the first one started.
            Assert.True(f.gui.Button_Play());
            Assert.False(f.timer1.Enabled);
        }

        [Fact]
        public void SignatureAndLibraryFromTheSource()
        {
            Assert.True(m.keySignature());
            Assert.Contains("status 1", Text);
            Assert.True(m.sourceToLibrary(), Text);
            // The library holds the four source images. Deleting one and saving gives 3, and
            // adding and saving again gives 4.
            Assert.Equal("4", File.ReadAllLines(m.a1File)[0].Trim());
            Assert.True(m.libraryLoad());
            Assert.True(m.libraryDelete());
            Assert.True(m.librarySave());
            Assert.Equal("3", File.ReadAllLines(m.a1File)[0].Trim());
            Assert.True(m.libraryAdd());
            Assert.True(m.librarySave());
            Assert.Equal("4", File.ReadAllLines(m.a1File)[0].Trim());
        }

        [Fact]
        public void UnsupervisedOneToNFillsTheResultBrowser()
        {
            Assert.True(m.sourceToLibrary(), Text);
            Assert.True(m.unsupervised1N());
            // The key a is ranked first, and the browser then shows its file.
            Assert.Equal("a.jpg", f.gui.outputImageName[0]);
            Assert.NotNull(f.pictureBox2.Image);
            Assert.Equal(Path.Combine(dir, "a.jpg"), f.gui.theAbsoluete);
            Assert.True(m.unsupervisedNN());
            Assert.True(m.analysisCheck());
            Assert.Contains("Total matches", Text);
        }

        [Fact]
        public void UnsupervisedNToMSearchesA1InA2()
        {
            Assert.True(m.sourceToLibrary(), Text);
            File.Copy(m.a1File, m.a2File, true);
            // a2 is a copy of the four-image library, while a1 is rebuilt from the first source
            // image only.
            f.gui.imageAbsoultePath = new string[] { source[0] };
            Assert.True(m.sourceToLibrary(), Text);
            Assert.True(m.unsupervisedNM());
            // one block: the query a (a1 holds only a), with a and b of a2 as its matches
            string[] b1 = File.ReadAllLines(m.b1File);
            // The b1 file opens with the query path, holds the second source image on its fourth
            // line and closes the block with a blank sixth line.
            Assert.Equal(source[0], b1[0]);
            Assert.Equal(source[1], b1[3]);
            Assert.Equal("", b1[5]);
        }

        [Fact]
        public void BioFilterAndNeuralFilterTrainThenMatch()
        {
            Assert.True(m.sourceToLibrary(), Text);
            Assert.True(m.bioFilterTrain());
            Assert.True(m.bioFilter1N());
            Assert.Equal("a.jpg", f.gui.outputImageName[0]);
            Assert.True(m.neuralFilterTrain());
            Assert.True(m.neuralFilter1N());
            Assert.Equal("a.jpg", f.gui.outputImageName[0]);
        }

        [Fact]
        public void NeuralNetTrainsOnTheKeyAndRanksItFirst()
        {
            Assert.True(m.neuralNetTrain(false));
            Assert.True(m.neuralNet1N());
            Assert.Equal("a.jpg", f.gui.outputImageName[0]);
        }

        [Fact]
        public void CountingTrackingAndColourOfTheKey()
        {
            Assert.True(m.countKey());
            Assert.True(m.colorOfKey() == 1);
            Assert.True(m.trackSource());
            // Shows the first tracked frame in the result picture box.
            Assert.True(m.showTrack(0));
            Assert.NotNull(f.pictureBox2.Image);
            // an empty key is reported, not thrown
            f.textBox1.Text = "";
            // An empty key path makes counting return false and write its failure to the text box.
            Assert.False(m.countKey());
            Assert.Contains("Counting fails", Text);
        }

        [Fact]
        public void GroundTruthPairsAreShown()
        {
            Assert.True(m.checkMatchShow(0), Text);
            Assert.NotNull(f.pictureBox1.Image);
            Assert.NotNull(f.pictureBox2.Image);
        }

        [Fact]
        public void BatchJobSavedOpenedAndRun()
        {
            Assert.True(m.sourceToLibrary(), Text);
            // The batch is saved and opened in slot 2 and then run; the b1 file left behind shows
            // that it ran.
            m.script.tranAppletPara.executionCode = 1002;
            Assert.True(m.batchSave(2), Text);
            Assert.True(m.batchOpen(2), Text);
            Assert.True(m.batchRun(), Text);
            Assert.True(File.Exists(m.b1File));
        }

        [Fact]
        public void SettingsArePushedIntoTheFiltersAndReadBack()
        {
            // 7 goes from the parameters into the filter and 9 goes back, so both directions are
            // checked.
            m.script.tranAppletPara.UnsupervisedFilter_Blurring = 7;
            Assert.True(m.parametersToFilters());
            Assert.Equal(7, m.script.unsupervisedFilter.getBlurring());
            m.script.unsupervisedFilter.setBlurring(9);
            Assert.True(m.parametersFromFilters());
            Assert.Equal(9, m.script.tranAppletPara.UnsupervisedFilter_Blurring);
        }
    }
}
