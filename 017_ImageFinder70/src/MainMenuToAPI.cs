/*
 * Connects the window's menus and buttons to the TransApplet70 engine. Each job reads the key
 * (textBox1, trimmed), the source list kept by GUIRelated, or the fixed files a1, a2, a3, b1, c1
 * and match in the data folder. It then calls one engine object reached through script and returns
 * bool for success. 1:N results are copied into GUIRelated's result lists and shown from the first
 * one, 1:1 results print one score, and the other jobs write their own output. Messages go to
 * richTextBox1, which the engine, the live video and the colour classifier also receive.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using Peldador.TransApplet70.ImageSignature70;
using Peldador.TransApplet70.Results_1N;
using Peldador.TransApplet70.ColorClassification70;
using Peldador.TransApplet70.Utility70;

namespace ImageFinder70
{
    /// <summary>
    /// The window's menus: each job of the TransApplet70 engine (script) on the key (textBox1),
    /// the source list GUIRelated holds and the data folder's a1 / a2 / b1 / c1 / match files.
    /// </summary>
    internal class MainMenuToAPI
    {
        Form1 f;
        /// <summary>
        /// The single engine entry point: every job goes through its filters, library, analysis,
        /// tracking and batch objects.
        /// </summary>
        internal Peldador.TransApplet70.EntryPoint70.EntryPoint70 script;
        internal SavedPath bSave = new SavedPath();
        internal Peldador.LiveVideo63.LiveVideo lv63;

        internal ColorClassification colorClassification;
        internal CheckMatch checkMatch;

        internal MainMenuToAPI(Form1 f1)
        {
            f = f1;
            script = new Peldador.TransApplet70.EntryPoint70.EntryPoint70(f.richTextBox1);
            // Batch job files are read and written in the data folder.
            script.batch70.setFilePath(f.softwareDir);
            lv63 = new Peldador.LiveVideo63.LiveVideo(f.richTextBox1);
            colorClassification = new ColorClassification(f.richTextBox1);
        }

        /// <summary>
        /// Each path is rebuilt from softwareDir whenever it is read.
        /// </summary>
        internal string a1File { get { return f.softwareDir + "a1.txt"; } }
        internal string a2File { get { return f.softwareDir + "a2.txt"; } }
        internal string a3File { get { return f.softwareDir + "a3.txt"; } }
        internal string b1File { get { return f.softwareDir + "b1.txt"; } }
        internal string c1File { get { return f.softwareDir + "c1.txt"; } }
        internal string matchFile { get { return f.softwareDir + "match.txt"; } }

        /// <summary>
        /// Read fresh on every use, so a job takes whatever the text box holds at that moment,
        /// minus surrounding blanks.
        /// </summary>
        private string key { get { return f.textBox1.Text.Trim(); } }

        private void appendText(string s)
        {
            f.richTextBox1.AppendText(s);
        }

        private bool hasSource()
        {
            // A null list means no source has been chosen; an empty list still passes this check.
            if (f.gui.imageAbsoultePath == null)
            {
                appendText("Please specify the search source!\n");
                return false;
            }
            return true;
        }

        /// A 1:N result goes to the result browser.
        internal bool showResults(Results_1N r)
        {
            // A null result and a false status both print "No match!" and leave the result browser
            // unchanged.
            if (r == null || !r.getStatus())
            {
                appendText("No match!\n");
                return false;
            }
            // The result's arrays must be in GUIRelated before setListsOutput and
            // Button_First_Results use them, so this order matters.
            f.gui.outputImageID = r.getImageID();
            f.gui.outputImageName = r.getImageName();
            f.gui.outputImagePath = r.getImagePath();
            f.gui.outputImageScore = r.getScore();
            f.gui.outputImageX = r.getX();
            f.gui.outputImageY = r.getY();
            f.gui.outputImageW = r.getW();
            f.gui.outputImageH = r.getH();
            f.gui.setListsOutput();
            f.gui.Button_First_Results(true);
            appendText("Matches: " + r.getNumberOfMatches() + "\n");
            for (int i = 0; i < r.getNumberOfMatches(); i++)
                appendText(r.getImageName(i) + "\t" + r.getScore(i) + "\n");
            return true;
        }

        /// A 1:1 result: one record with its score, or none.
        private bool showResult11(Results_1N r)
        {
            if (r == null || !r.getStatus())
            {
                appendText("No match!\n");
                return false;
            }
            // Only record 0 is printed, with its rectangle as x, y, w, h.
            appendText("Score: " + r.getScore(0) + " (" + r.getX(0) + ", " + r.getY(0) + ", " + r.getW(0) + ", " + r.getH(0) + ")\n");
            return true;
        }

        ///////////////////////////////// Signature

        internal bool keySignature()
        {
            ImageSignature sig = script.signatureFilter.getSignature(key);
            appendText("Signature of " + key + ": status " + sig.getStatus() + "\n");
            // A status of 0 or less is a failure; the status is printed either way.
            if (sig.getStatus() <= 0) return false;
            appendText(sig.toString() + "\n");
            return true;
        }

        /// The source images become the library file a1.
        internal bool sourceToLibrary()
        {
            if (!hasSource()) return false;
            // an empty library of the current signature size (N, then M + 7), filled, then saved
            File.WriteAllText(a1File, "0\n" + (script.signatureFilter.getSignatureFilterSize() + 7) + "\n");
            // Loading that header gives an empty library in memory that expects the current
            // signature size.
            if (!script.imageLibrary.load(a1File)) return false;
            foreach (string s in f.gui.imageAbsoultePath)
            {
                ImageSignature sig = script.signatureFilter.getSignature(s);
                // An image whose signature fails is skipped without a message, so the library can
                // hold fewer entries than the source list.
                if (sig.getStatus() > 0) script.imageLibrary.addSignature(sig);
            }
            // The filled library replaces the header-only a1 on disk.
            return script.imageLibrary.backup(a1File);
        }

        ///////////////////////////////// Library

        internal bool libraryLoad() { return script.imageLibrary.load(a1File); }
        internal bool librarySave() { return script.imageLibrary.backup(a1File); }
        internal bool libraryPrint() { return script.imageLibrary.print(); }
        /// <summary>
        /// Add, Delete and Replace each compute the key's signature on every call and pass it to
        /// the library whatever its status.
        /// </summary>
        internal bool libraryAdd() { return script.imageLibrary.addSignature(script.signatureFilter.getSignature(key)); }
        internal bool libraryDelete() { return script.imageLibrary.deleteSignature(script.signatureFilter.getSignature(key)); }
        internal bool libraryReplace() { return script.imageLibrary.replaceSignature(script.signatureFilter.getSignature(key)); }
        /// <summary>
        /// Merges a1 and a2 into a3, as the menu label shows.
        /// </summary>
        internal bool libraryMerge() { return script.imageLibrary.mergeLibrary(a1File, a2File, a3File); }

        ///////////////////////////////// Unsupervised

        internal bool unsupervised11() { return showResult11(script.unsupervisedFilter.findMatch11(key, f.gui.theAbsoluete)); }
        internal bool unsupervised1N() { return showResults(script.unsupervisedFilter.findMatch1N(key, a1File, b1File)); }
        internal bool unsupervisedNN() { return script.unsupervisedFilter.findMatchNN(a1File, b1File); }
        internal bool unsupervisedNM() { return script.unsupervisedFilter.findMatchNM(a1File, a2File, b1File); }

        ///////////////////////////////// BioFilter

        internal bool bioFilterTrain() { return script.bioFilter.training(a1File, matchFile); }
        internal bool bioFilter11() { return showResult11(script.bioFilter.findMatch11(key, f.gui.theAbsoluete)); }
        internal bool bioFilter1N() { return showResults(script.bioFilter.findMatch1N(key, a1File, b1File)); }
        internal bool bioFilterNN() { return script.bioFilter.findMatchNN(a1File, b1File); }
        internal bool bioFilterNM() { return script.bioFilter.findMatchNM(a1File, a2File, b1File); }

        ///////////////////////////////// Neural Filter

        internal bool neuralFilterTrain() { return script.neuralFilter.training(a1File, matchFile); }
        internal bool neuralFilter11() { return showResult11(script.neuralFilter.findMatch11(key, f.gui.theAbsoluete)); }
        internal bool neuralFilter1N() { return showResults(script.neuralFilter.findMatch1N(key, a1File, b1File)); }
        internal bool neuralFilterNN() { return script.neuralFilter.findMatchNN(a1File, b1File); }
        internal bool neuralFilterNM() { return script.neuralFilter.findMatchNM(a1File, a2File, b1File); }

        ///////////////////////////////// Neural Net

        /// The key segment x, y, w, h is in textBox3-6; w or h 0 means the whole key.
        private int[] keySegment()
        {
            // A box that does not parse gives 0; for example "abc" in textBox5 makes w 0.
            int[] seg = new int[4];
            TextBox[] t = { f.textBox3, f.textBox4, f.textBox5, f.textBox6 };
            for (int i = 0; i < 4; i++)
                if (!Int32.TryParse(t[i].Text.Trim(), out seg[i])) seg[i] = 0;
            return seg;
        }

        internal bool neuralNetTrain(bool retrain)
        {
            int[] s = keySegment();
            // With w or h at 0 or below, the whole key is used; x 10, y 20, w 50, h 40 trains on
            // that rectangle instead.
            if (s[2] <= 0 || s[3] <= 0)
                return retrain ? script.neuralNetFilter.retrain(key) : script.neuralNetFilter.train(key);
            return retrain ? script.neuralNetFilter.retrain(key, s[0], s[1], s[2], s[3])
                : script.neuralNetFilter.train(key, s[0], s[1], s[2], s[3]);
        }

        /// <summary>
        /// The neural net jobs take no key argument, and 1:1 works on gui.theAbsoluete alone.
        /// </summary>
        internal bool neuralNet11() { return showResult11(script.neuralNetFilter.findMatch11(f.gui.theAbsoluete)); }

        internal bool neuralNet1N()
        {
            if (!hasSource()) return false;
            return showResults(script.neuralNetFilter.findMatch1N(f.gui.imageAbsoultePath));
        }

        internal bool neuralNetNN()
        {
            if (!hasSource()) return false;
            // The N:N output is written to c1.
            return script.neuralNetFilter.findMatchNN(f.gui.imageAbsoultePath, c1File);
        }

        /// N:M: the source images against the images of the key's folder.
        internal bool neuralNetNM()
        {
            if (!hasSource()) return false;
            // The library is the image list of the key's folder; GetFullPath resolves a relative
            // key against the current directory.
            string[] library = script.input.getDirList(Path.GetDirectoryName(Path.GetFullPath(key)));
            return script.neuralNetFilter.findMatchNM(f.gui.imageAbsoultePath, library, c1File);
        }

        ///////////////////////////////// Counting, Tracking, Color

        internal bool countKey()
        {
            bool b;
            // An exception is treated the same as a false return from setInput.
            try { b = script.counting.setInput(key); }
            catch { b = false; } // no key, or no image
            if (!b)
            {
                appendText("Counting fails: " + key + "\n");
                return false;
            }
            appendText(script.counting.toString() + "\n");
            return true;
        }

        internal bool trackSource()
        {
            if (!hasSource()) return false;
            // Clearing first keeps results from an earlier run out of showTrack.
            script.ott70.clear();
            script.autoTracking.setList(f.gui.imageAbsoultePath);
            return script.autoTracking.run();
        }

        /// The tracking results, one file at a time (step 0 first, 1 next, -1 previous).
        internal bool showTrack(int step)
        {
            Peldador.TransApplet70.OutputTracking70.OutputTracking70 t = script.ott70;
            // An empty result set stops the method before any getter is called.
            if (t.getN() == 0)
            {
                appendText("No tracking results!\n");
                return false;
            }
            // The sign of step chooses each field's getter: 0 gives first, above 0 gives next,
            // below 0 gives previous, so 5 behaves like 1.
            string path = step == 0 ? t.getFirstPath() : step > 0 ? t.getNextPath() : t.getPreviousPath();
            string name = step == 0 ? t.getFirstName() : step > 0 ? t.getNextName() : t.getPreviousName();
            string x = step == 0 ? t.getFirstCenter_x() : step > 0 ? t.getNextCenter_x() : t.getPreviousCenter_x();
            string y = step == 0 ? t.getFirstCenter_y() : step > 0 ? t.getNextCenter_y() : t.getPreviousCenter_y();
            string area = step == 0 ? t.getFirstArea() : step > 0 ? t.getNextArea() : t.getPreviousArea();
            // Assigning Text replaces the whole message box content instead of appending to it.
            f.richTextBox1.Text = name + ": centre (" + x + ", " + y + "), area " + area + "\n";
            try
            {
                // A file that cannot be loaded as an image returns false, and the text line above
                // stays in place.
                f.pictureBox2.Image = new Bitmap(Path.Combine(path, name));
            }
            catch
            {
                appendText("Invalid image: " + Path.Combine(path, name) + "\n");
                return false;
            }
            return true;
        }

        internal int colorOfKey()
        {
            // Returns the classifier's int unchanged; the menu treats a value above 0 as success.
            int c = colorClassification.getColor(key);
            appendText("Color: " + colorClassification.getCurrentLongColorString() + "\n");
            return c;
        }

        ///////////////////////////////// Analysis, Utility

        internal bool analysisCheck() { return script.analysis.check(b1File, matchFile); }
        internal bool analysisReport() { return script.analysis.report(b1File, matchFile); }
        internal bool analysisThreshold() { return script.analysis.getThreshold(b1File, matchFile); }

        internal bool analysisIdentification()
        {
            string output = f.softwareDir + "identification.txt";
            // Appending an empty string creates identification.txt if it is missing and leaves an
            // existing file unchanged.
            File.AppendAllText(output, "");
            return script.analysis.identification(b1File, output);
        }

        /// The ground-truth pairs of match.txt, shown from the source folder.
        internal bool checkMatchShow(int delay)
        {
            if (!hasSource()) return false;
            // Images are taken from the folder of the first source image, and the pairs come from
            // match.txt.
            checkMatch = new CheckMatch(f.richTextBox1, f.pictureBox1, f.pictureBox2,
                Path.GetDirectoryName(f.gui.imageAbsoultePath[0]), matchFile);
            checkMatch.DelayTime = delay;
            // check runs only when CheckMatch reports a good status after construction.
            if (!checkMatch.getStatus()) return false;
            checkMatch.check();
            return true;
        }

        internal bool checkMatchThreshold()
        {
            // The data folder is the image folder here, so no source needs to be chosen.
            CheckMatch c = new CheckMatch(f.richTextBox1, f.pictureBox1, f.pictureBox2, f.softwareDir, matchFile);
            return c.getThreshold(b1File, matchFile);
        }

        ///////////////////////////////// Batch, Parameters

        internal bool batchOpen(int i) { return script.open(i); }
        internal bool batchSave(int i) { return script.save(i); }
        internal bool batchLoad() { return script.load(); }
        internal bool batchRun() { return script.run(); }

        internal bool presetScannedMagazine()
        {
            // Both presets apply fixed settings to the same four filters: preprocessing,
            // processing, reduction and signature.
            return script.tranAppletPara.setScannedMagazine(script.imagePreProcessingFilter, script.imageProcessingFilter,
                script.reductionFilter, script.signatureFilter);
        }

        internal bool presetDocumentDuplication()
        {
            return script.tranAppletPara.setDocumentDuplication(script.imagePreProcessingFilter, script.imageProcessingFilter,
                script.reductionFilter, script.signatureFilter);
        }

        /// The parameter bag goes into every filter.
        internal bool parametersToFilters()
        {
            return script.batch70.setCurrentParameters();
        }

        /// Every filter's settings come back into the parameter bag.
        internal bool parametersFromFilters()
        {
            return script.batch70.getCurrentParameters();
        }
    }
}
