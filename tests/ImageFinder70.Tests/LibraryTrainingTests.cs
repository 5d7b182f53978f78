/*
 * Tests the image signature library and the two matching-engine trainers over small hand-made
 * library files. Library writes a header and one record per signature, and Match writes a numbered
 * list of ID pairs that count as genuine. The library tests load, change, merge and print
 * signatures and compare the text a backup writes. The trainer tests check the per-feature bounds
 * computed from the pair a, b, and how a fault scale widens them.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;
using Peldador.TransApplet70.ImageLibrary70;
using Peldador.TransApplet70.ImageSignature70;
using Peldador.TransApplet70.MatchingEngineTraining70;
using Peldador.TransApplet70.MatchingEngineTrainingBF70;

namespace ImageFinder70.Tests
{
    public class LibraryTrainingTests : IDisposable
    {
        readonly string dir;
        /// <summary>
        /// One text box shared by every component of a test; print writes into it.
        /// </summary>
        readonly RichTextBox rtb = new RichTextBox();

        // three signatures of 5 features; a and b are a genuine pair
        static readonly string[] Rec =
        {
            "10\t20\t30\t40\t50\t/img/\ta.jpg\ta\t1\t2\t3\t4",
            "14\t22\t31\t45\t59\t/img/\tb.jpg\tb\t0\t0\t0\t0",
            "100\t5\t300\t6\t700\t/img/\tc.jpg\tc\t5\t6\t70\t80",
        };

        public LibraryTrainingTests()
        {
            dir = StartTests.NewDir("lib5.");
        }

        public void Dispose()
        {
            try { Directory.Delete(dir, true); } catch { }
        }

        // a library file: N, M+7, one tab separated line per signature
        string Library(string name, params string[] records)
        {
            string f = Path.Combine(dir, name);
            // The field count is read from the first record: 5 features plus 7 more fields gives
            // 12 for Rec. With no records it is written as 0.
            string m = records.Length == 0 ? "0" : "" + (records[0].Split('\t').Length);
            // Records are joined with LF and the file ends with a newline.
            File.WriteAllText(f, records.Length + "\n" + m + "\n" + string.Join("\n", records) + "\n");
            return f;
        }

        /// <summary>
        /// Writes the pair count, then each pair numbered from 1. For example, Match("a\tb") writes
        /// "1", then "1\ta\tb".
        /// </summary>
        string Match(params string[] pairs)
        {
            string f = Path.Combine(dir, "match.txt");
            string s = pairs.Length + "\n";
            for (int i = 0; i < pairs.Length; i++)
                s += (i + 1) + "\t" + pairs[i] + "\n";
            File.WriteAllText(f, s);
            return f;
        }

        static string[] Lines(string f)
        {
            // Dropping CR and trailing newlines lets files with either line end compare line by
            // line, with no empty last element.
            return File.ReadAllText(f).Replace("\r", "").TrimEnd('\n').Split('\n');
        }

        [Fact]
        public void SaveAndLoadKeepEveryValue()
        {
            ImageLibrary lib = new ImageLibrary(rtb);
            Assert.True(lib.load(Library("a1.txt", Rec)));
            string bk = Path.Combine(dir, "bk.txt");
            Assert.True(lib.backup(bk));
            // A backup keeps the input layout, so the expected lines are the header 3 and 12
            // followed by the unchanged records.
            Assert.Equal(new[] { "3", "12", Rec[0], Rec[1], Rec[2] }, Lines(bk));

            ImageLibrary lib2 = new ImageLibrary(rtb);
            Assert.True(lib2.load(bk));
            SignatureList l = lib2.getList();
            Assert.Equal(3, l.getN());
            // getM is 5, the feature count, not the 12 fields of the header.
            Assert.Equal(5, l.getM());
            l.Reset();
            // Advance runs after each check, so after three steps the cursor is past the last
            // record.
            for (int i = 0; i < 3; i++, l.Advance())
                Assert.Equal(Rec[i], l.CurrentItem().toString());
            Assert.True(l.EndOfList());
        }

        [Fact]
        public void AddDeleteReplaceASignature()
        {
            ImageLibrary lib = new ImageLibrary(rtb);
            Assert.True(lib.load(Library("a1.txt", Rec[0], Rec[1])));

            ImageSignature sig = new ImageSignature();
            // Status 1 lets the signature be added. The same object is reused below with status -2
            // to show that a signature in error is refused.
            sig.setStatus(1);
            sig.setSignature(new[] { 7, 8, 9, 10, 11 });
            sig.setImagePath("/new/");
            sig.setImageName("d.jpg");
            sig.setID("d");
            Assert.True(lib.addSignature(sig));
            // Replace finds its target by ID. b's features become 1 to 5, and its path and name
            // take the values set on sig, /new/ and d.jpg.
            sig.setSignature(new[] { 1, 2, 3, 4, 5 });
            sig.setID("b");
            Assert.True(lib.replaceSignature(sig));
            Assert.True(lib.deleteSignature("a"));
            // Deleting an ID that is already gone returns false.
            Assert.False(lib.deleteSignature("a"));
            // The backup below holds 2 records, so these limits of 4 and 2 are not the current
            // record count.
            Assert.Equal(4, lib.getPrimaryLibraryLimit());
            Assert.Equal(2, lib.getSecondaryLibraryLimit());

            string bk = Path.Combine(dir, "bk.txt");
            Assert.True(lib.backup(bk));
            // The backup holds d, then the replaced b, and a's line is gone. The segment values
            // are 0 because sig never sets any.
            Assert.Equal(new[] { "2", "12",
                "7\t8\t9\t10\t11\t/new/\td.jpg\td\t0\t0\t0\t0",
                "1\t2\t3\t4\t5\t/new/\td.jpg\tb\t0\t0\t0\t0" }, Lines(bk));

            // a signature in error is not added
            sig.setStatus(-2);
            Assert.False(lib.addSignature(sig));
        }

        [Fact]
        public void MergeTwoLibraries()
        {
            ImageLibrary lib = new ImageLibrary(rtb);
            string outLib = Path.Combine(dir, "merged.txt");
            // l1 holds a and l2 holds b and c; the merge writes all three, in that order, to
            // outLib.
            Assert.True(lib.mergeLibrary(Library("l1.txt", Rec[0]), Library("l2.txt", Rec[1], Rec[2]), outLib));
            Assert.Equal(new[] { "3", "12", Rec[0], Rec[1], Rec[2] }, Lines(outLib));
            // a library with no signatures yet takes in the other one
            string empty = Path.Combine(dir, "empty.txt");
            // A header-only file with 0 records and a field count of 12.
            File.WriteAllText(empty, "0\n12\n");
            Assert.True(new ImageLibrary(rtb).mergeLibrary(empty, Library("l2.txt", Rec[1], Rec[2]), outLib));
            Assert.Equal(new[] { "2", "12", Rec[1], Rec[2] }, Lines(outLib));
            // a library of another signature size is refused
            Assert.False(lib.addLibrary(Library("l3.txt", "1\t2\t/img/\te.jpg\te\t0\t0\t0\t0")));
        }

        [Fact]
        public void PrintALibrary()
        {
            ImageLibrary lib = new ImageLibrary(rtb);
            // Printing before any load fails.
            Assert.False(lib.print());
            Assert.True(lib.load(Library("a1.txt", Rec)));
            // Cleared so the checks below see only the output of this print.
            rtb.Clear();
            Assert.True(lib.print());
            // Records are numbered from 0 with their fields space separated, so the third record
            // prints after "2>".
            Assert.Contains("2> 100 5 300 6 700 /img/ c.jpg c 5 6 70 80", rtb.Text);
            Assert.Contains("Number of Records: 3", rtb.Text);
        }

        [Fact]
        public void LoadingAnEmptyLibraryReplacesTheOldOne()
        {
            ImageLibrary lib = new ImageLibrary(rtb);
            Assert.True(lib.load(Library("a1.txt", Rec)));
            Assert.Equal(3, lib.getPrimaryLibraryLimit());
            // This file's header is 0 and 0 with no records. Loading it still succeeds and leaves
            // a loaded, empty library instead of the three old records.
            Assert.True(lib.load(Library("empty.txt")));
            Assert.True(lib.isLoaded());
            Assert.Equal(0, lib.getPrimaryLibraryLimit());
        }

        [Fact]
        public void BioFilterTrainingBoundsEveryFeature()
        {
            MatchingEngineTrainingBF70 bf = new MatchingEngineTrainingBF70(rtb);
            // a and b are named as the only genuine pair.
            Assert.True(bf.train(Library("a1.txt", Rec), Match("a\tb")));
            abmBioLayerBioDataSW sw = bf.getAbmbilsw();
            Assert.Equal(5, sw.M);
            // Each radius is |a - b| per feature: 10 to 14, 20 to 22, 30 to 31, 40 to 45 and 50 to
            // 59 give 4, 2, 1, 5 and 9.
            Assert.Equal(new[] { 4, 2, 1, 5, 9 }, sw.radius);
            // 200 |d| / sum
            Assert.Equal(new[] { 33, 9, 3, 11, 16 }, sw.relativeRadius);
            Assert.Equal(new int[5], sw.type);
        }

        [Fact]
        public void BioFilterTrainsOnAOneImageLibrary()
        {
            MatchingEngineTrainingBF70 bf = new MatchingEngineTrainingBF70(rtb);
            // A one-record library paired with itself makes every difference 0, so training
            // succeeds with all radii 0.
            Assert.True(bf.train(Library("a1.txt", Rec[0]), Match("a\ta")));
            Assert.Equal(new int[5], bf.getAbmbilsw().radius);
        }

        [Fact]
        public void ScaledBioFilterBoundsKeepTheirTypes()
        {
            MatchingEngineTrainingBF70 bf = new MatchingEngineTrainingBF70(rtb);
            bf.setParameterM(3);
            bf.setParameterRadius(new[] { 10, 0, 5 });
            bf.setParameterRelativeRadius(new[] { 50, 20, 1 });
            bf.setParameterType(new[] { 0, 1, 2 });
            // The parameters are set by hand and marked trained, so setScale works without a train
            // call.
            bf.setIsTrained(true);
            // A fault scale of 20 widens each bound by 20 percent and truncates: 10 becomes 12, 5
            // becomes 6, 50 becomes 60 and 20 becomes 24. 0 stays 0, and 1 stays 1 since 1.2 is
            // truncated.
            bf.setBioFilterFaultScale(20);
            Assert.True(bf.setScale());
            Assert.Equal(0, bf.check());
            abmBioLayerBioDataSW s = bf.getAbmbilsw_Scaled();
            Assert.Equal(new[] { 12, 0, 6 }, s.radius);
            Assert.Equal(new[] { 60, 24, 1 }, s.relativeRadius);
            // Scaling leaves the types unchanged.
            Assert.Equal(new[] { 0, 1, 2 }, s.type);
        }

        [Fact]
        public void NeuralFilterTrainingBuildsEveryEnvelope()
        {
            MatchingEngineTraining70 nf = new MatchingEngineTraining70(rtb);
            // check gives -1 before training and 0 after.
            Assert.Equal(-1, nf.check());
            Assert.True(nf.train(Library("a1.txt", Rec), Match("a\tb")));
            Assert.True(nf.isTrained());
            Assert.Equal(0, nf.check());
            // the pair a,b sits at x = (10+14)/2 = 12; |d| and 200|d|/sum of features 1..4
            int[] d = { 0, 2, 1, 5, 9 };
            int[] p = { 0, 9, 3, 11, 16 };
            // abmbln holds the unscaled envelopes: abmtga for the differences and abmtga1 for the
            // relative values.
            MatchingEngineTraingLayer l = nf.abmbln;
            // Feature 0 supplies the x at which the envelopes are read, so the loop starts at 1.
            for (int k = 1; k < 5; k++)
            {
                // One pair gives one point, so the maximum and minimum are the same value.
                Assert.Equal(d[k], l.abmtga.getYMax(k, 12));
                Assert.Equal(d[k], l.abmtga.getYMin(k, 12));
                Assert.Equal(p[k], l.abmtga1.getYMax(k, 12));
                Assert.Equal(p[k], l.abmtga1.getYMin(k, 12));
                // the trained envelopes are widened by the fault scale (20 %)
                Assert.Equal(d[k] * 120 / 100, nf.getAbmtga().getYMax(k, 12));
                // For example, feature 4 gives 11 * 120 / 100 = 13 after truncation.
                Assert.Equal(p[k] * 120 / 100, nf.getAbmtga1().getYMax(k, 12));
            }
        }
    }
}
