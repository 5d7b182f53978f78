/*
 * Tests the trained filters on signatures written by hand and on JPEG files. Each test gets a new
 * folder, signature filter, BioFilter and a NeuralFilter built on that BioFilter, and Dispose
 * removes the folder. Library writes a library file from the Sig table, Match writes ground truth
 * pairing a with b and e with f, and S builds the same entries in memory. Each filter is checked
 * untrained, then trained with training(library, match) and run 1:1, 1:N, N:N and N:M. Blocks
 * reads the resulting b1 file back as query:matches strings.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Xunit;
using Peldador.TransApplet70.BioFilter70;
using Peldador.TransApplet70.ImageLibrary70;
using Peldador.TransApplet70.ImageSignature70;
using Peldador.TransApplet70.ImageSignatureFilter70;
using Peldador.TransApplet70.NeuralFilter70;

namespace ImageFinder70.Tests
{
    public class TrainedFilterTests : IDisposable
    {
        /// <summary>
        /// A fresh temp folder per test instance, holding the library, match and result files.
        /// </summary>
        readonly string dir;
        readonly RichTextBox rtb = new RichTextBox();
        readonly ImageSignatureFilter sf;
        readonly BioFilter bf;
        readonly NeuralFilter nf;

        // a,b and e,f are the trained pairs, at feature 0 = 100 with gaps of 1 and at 1000 with gaps of 50;
        // g is inside the BioFilter bounds (gaps 10) but outside the Neural Filter envelope near 100; c is far from all;
        // h is a but for feature 0, just outside its bound
        static readonly string[][] Sig =
        {
            new[] { "a", "100\t30\t30\t30\t30" },
            new[] { "b", "102\t31\t31\t31\t31" },
            new[] { "e", "1000\t30\t30\t30\t30" },
            new[] { "f", "1000\t80\t80\t80\t80" },
            new[] { "g", "100\t40\t40\t40\t40" },
            new[] { "c", "5000\t900\t1\t900\t1" },
            new[] { "h", "103\t30\t30\t30\t30" },
        };

        public TrainedFilterTests()
        {
            dir = StartTests.NewDir("tf8.");
            sf = SignatureTests.NewFilter();
            // as Dos70 joins them: the Neural Filter shares the BioFilter's training
            bf = new BioFilter(sf, rtb);
            // The NeuralFilter is handed the same BioFilter, so training one of them is seen by
            // the other.
            nf = new NeuralFilter(sf, bf, rtb);
        }

        public void Dispose()
        {
            // Errors are swallowed so that a folder still in use cannot fail the test after its
            // asserts have passed.
            try { Directory.Delete(dir, true); } catch { }
        }

        /// <summary>
        /// Builds one library record: the five features, the folder with a trailing separator,
        /// id.jpg, the id, then four zeros. It returns null for an id not in Sig.
        /// </summary>
        string Line(string id)
        {
            foreach (string[] s in Sig)
                if (s[0] == id)
                    return s[1] + "\t" + dir + Path.DirectorySeparatorChar + "\t" + id + ".jpg\t" + id + "\t0\t0\t0\t0";
            return null;
        }

        // a library file: N, M+7, one line per signature
        string Library(string file, params string[] ids)
        {
            // The header is the entry count, then 12, which is the 5 features plus 7.
            string s = ids.Length + "\n12\n";
            foreach (string id in ids)
                s += Line(id) + "\n";
            string f = Path.Combine(dir, file);
            File.WriteAllText(f, s);
            return f;
        }

        string Match()
        {
            string f = Path.Combine(dir, "match.txt");
            // The count 2, then numbered pairs: pair 1 is a with b, pair 2 is e with f.
            File.WriteAllText(f, "2\n1\ta\tb\n2\te\tf\n");
            return f;
        }

        ImageSignature S(string id)
        {
            // Splits the record from Line: fields 0 to 4 are the features, 5 the folder and 6 the
            // file name.
            string[] v = Line(id).Split('\t');
            ImageSignature s = new ImageSignature();
            s.setStatus(1);
            s.setSignature(Array.ConvertAll(new[] { v[0], v[1], v[2], v[3], v[4] }, int.Parse));
            s.setImagePath(v[5]);
            s.setImageName(v[6]);
            s.setID(id);
            return s;
        }

        // the matched entries of each query in a b1 file, e.g. "a:a,b,g"
        static string[] Blocks(string b1)
        {
            // Removing CR lets files with Windows line endings split into the same lines.
            string[] lines = File.ReadAllText(b1).Replace("\r", "").Split('\n');
            var blocks = new System.Collections.Generic.List<string>();
            string cur = null;
            foreach (string l in lines)
            {
                // The summary line starting with "Total" ends the blocks.
                if (l.StartsWith("Total")) break;
                // A blank line closes the current block.
                if (l == "") { if (cur != null) blocks.Add(cur); cur = null; continue; }
                if (!l.EndsWith(".jpg")) continue; // a score
                string id = Path.GetFileNameWithoutExtension(l);
                // The first file of a block is the query and gives "id:". The matches that follow
                // are joined with commas, with none straight after the colon: "a:" becomes "a:a",
                // then "a:a,b".
                cur = cur == null ? id + ":" : cur + (cur.EndsWith(":") ? "" : ",") + id;
            }
            return blocks.ToArray();
        }

        [Fact]
        public void BioFilterTrainsThenPassesOnlyPairsInsideItsBounds()
        {
            string a1 = Library("a1.txt", "a", "b", "e", "f", "g", "c");
            // untrained, it refuses to match
            Assert.False(bf.isTrained());
            // Before training, 1:1 returns a record with no matches.
            Assert.Equal(0, bf.findMatch11(S("a"), S("b")).getN());

            Assert.True(bf.training(a1, Match()));
            Assert.True(bf.isTrained());
            var r = bf.findMatch11(S("a"), S("b"));
            Assert.Equal(1, r.getN());
            Assert.Equal("b", r.getImageID(0));
            // g differs by 10 in each feature from 30, which the bounds learned from a and b still
            // admit.
            Assert.True(bf.findMatch11(S("a"), S("g")).getStatus());
            Assert.False(bf.findMatch11(S("a"), S("c")).getStatus());
            // e's feature 0 is 1000 against a's 100, far outside the bounds.
            Assert.False(bf.findMatch11(S("a"), S("e")).getStatus());
            // h differs from a only in feature 0, 103 against 100, one step beyond the pair's gap
            // of 2.
            Assert.False(bf.findMatch11(S("a"), S("h")).getStatus());

            // one feature just outside passes with blurring and sensitivity to spare; far outside it does not
            bf.setBlurring(1);
            // Blurring 1 and sensitivity 100 widen the bounds enough for h's one-step miss but not
            // for e's gap of 900.
            bf.setSensitivity(100);
            Assert.True(bf.findMatch11(S("a"), S("h")).getStatus());
            Assert.False(bf.findMatch11(S("a"), S("e")).getStatus());
            // a threshold above the score drops the pair
            bf.setThreshold(1000);
            Assert.False(bf.findMatch11(S("a"), S("b")).getStatus());
        }

        [Fact]
        public void BioFilterOneToNFindsTheKeysNeighboursOnly()
        {
            string a1 = Library("a1.txt", "a", "b", "e", "f", "g", "c");
            string b1 = Path.Combine(dir, "b1.txt");
            // Untrained, 1:N finds nothing.
            Assert.Equal(0, bf.findMatch1N(S("a"), a1, b1).getN());

            Assert.True(bf.training(a1, Match()));
            var r = bf.findMatch1N(S("a"), a1, b1);
            Assert.Equal(3, r.getN());
            // The key's own entry comes first; the other two are sorted before comparing because
            // their order is not asserted.
            Assert.Equal("a", r.getImageID(0));
            string[] ids = { r.getImageID(0), r.getImageID(1), r.getImageID(2) };
            Array.Sort(ids, StringComparer.Ordinal);
            Assert.Equal(new[] { "a", "b", "g" }, ids);
        }

        [Fact]
        public void BioFilterNToNAndNToMWriteOnlyTheTrainedMatches()
        {
            string a1 = Library("a1.txt", "a", "b", "e", "f", "g", "c");
            string a2 = Library("a2.txt", "g", "c");
            string b1 = Path.Combine(dir, "b1.txt");
            // Before training, N:M returns false and writes no b1 file.
            Assert.False(bf.findMatchNM(a1, a2, b1));
            Assert.False(File.Exists(b1));

            Assert.True(bf.training(a1, Match()));
            Assert.True(bf.findMatchNN(a1, b1));
            // Each library entry is a query; a, b and g fall inside one set of bounds, e and f
            // inside the other, and c matches only itself.
            Assert.Equal(new[] { "a:a,b,g", "b:a,b,g", "e:e,f", "f:e,f", "g:a,b,g", "c:c" }, Blocks(b1));
            // For b1.txt the extension is replaced, giving b1.htm and b1.html beside it.
            Assert.True(File.Exists(Path.Combine(dir, "b1.htm")));
            Assert.True(File.Exists(Path.Combine(dir, "b1.html")));

            Assert.True(bf.findMatchNM(a1, a2, b1));
            // a2 holds only g and c, so the a group finds g, the e group finds nothing, and c
            // finds itself.
            Assert.Equal(new[] { "a:g", "b:g", "e:", "f:", "g:g", "c:c" }, Blocks(b1));
        }

        [Fact]
        public void NeuralFilterTrainsOnImageFilesAndNamesTheMatchedFile()
        {
            string[] p = new string[4];
            string[] ids = { "a", "b", "c", "d" };
            Rectangle[] r = { new Rectangle(10, 10, 40, 80), new Rectangle(10, 10, 40, 80),
                new Rectangle(50, 60, 45, 30), new Rectangle(10, 10, 42, 80) };
            string lib = "4\n";
            for (int i = 0; i < 4; i++)
            {
                p[i] = Path.Combine(dir, ids[i] + ".jpg");
                // The JPEGs are written and then signed from disk, so the library and the 1:1
                // calls read the same files.
                using (Bitmap bm = StartTests.Draw(100, 100, r[i])) bm.Save(p[i], ImageFormat.Jpeg);
                ImageSignature s = sf.getSignature(p[i]);
                // The second header line is the length of the first signature plus 7.
                if (i == 0) lib += (s.getSignatureAttributes().Length + 7) + "\n";
                lib += s.toString() + "\n";
            }
            string a1 = Path.Combine(dir, "a1.txt");
            File.WriteAllText(a1, lib);
            string match = Path.Combine(dir, "match.txt");
            // One ground-truth pair, a with d, the slightly wider bar.
            File.WriteAllText(match, "1\n1\ta\td\n");

            Assert.False(nf.isTrained());
            Assert.Equal(0, nf.findMatch11(p[0], p[3]).getN());
            // a failed training leaves it untrained
            Assert.False(nf.training(a1, Path.Combine(dir, "none.txt")));
            Assert.False(nf.isTrained());

            Assert.True(nf.training(a1, match));
            Assert.True(nf.isTrained());
            var m = nf.findMatch11(p[0], p[3]);
            Assert.Equal(1, m.getN());
            Assert.Equal("d", m.getImageID(0));
            Assert.Equal("d.jpg", m.getImageName(0));
            // c, a flat bar elsewhere, is not matched to a.
            Assert.Equal(0, nf.findMatch11(p[0], p[2]).getN());
        }

        [Fact]
        public void NeuralFilterEnvelopeRejectsWhatTheBioFilterBoundsLetPass()
        {
            string a1 = Library("a1.txt", "a", "b", "e", "f", "g", "c");
            Assert.True(nf.training(a1, Match()));
            // Inside its envelope the NeuralFilter passes a with b and rejects g and c.
            Assert.True(nf.findMatch11(S("a"), S("b")).getStatus());
            Assert.False(nf.findMatch11(S("a"), S("g")).getStatus());
            Assert.False(nf.findMatch11(S("a"), S("c")).getStatus());
            // the BioFilter it trained alongside lets g pass
            Assert.True(bf.findMatch11(S("a"), S("g")).getStatus());

            // a Neural Filter that is not trained refuses, even with a trained BioFilter
            Assert.Equal(0, new NeuralFilter(sf, bf, rtb).findMatch11(S("a"), S("b")).getN());
        }

        [Fact]
        public void NeuralFilterOneToNSearchesTheLoadedLibrary()
        {
            string a1 = Library("a1.txt", "a", "b", "e", "f", "g", "c");
            string b1 = Path.Combine(dir, "b1.txt");
            Assert.Equal(0, nf.findMatch1N(S("a"), a1, b1).getN());

            Assert.True(nf.training(a1, Match()));
            var r = nf.findMatch1N(S("a"), a1, b1);
            // The NeuralFilter returns a and b, and not g, which the BioFilter would admit.
            Assert.Equal(2, r.getN());
            Assert.Equal("a", r.getImageID(0));
            Assert.Equal("b", r.getImageID(1));
            // the current library, without loading
            Assert.Equal(2, nf.findMatch1N(S("b")).getN());
        }

        [Fact]
        public void NeuralFilterNToNAndNToMWriteOnlyTheTrainedMatches()
        {
            string a1 = Library("a1.txt", "a", "b", "e", "f", "g", "c");
            string a2 = Library("a2.txt", "b", "g");
            string b1 = Path.Combine(dir, "b1.txt");
            // Untrained, N:M writes no b1 file; its return value is not checked.
            nf.findMatchNM(a1, a2, b1);
            Assert.False(File.Exists(b1));

            Assert.True(nf.training(a1, Match()));
            Assert.True(nf.findMatchNM(a1, a2, b1));
            // a2 holds b and g, so a and b match b, g matches itself, and the rest find nothing.
            Assert.Equal(new[] { "a:b", "b:b", "e:", "f:", "g:g", "c:" }, Blocks(b1));

            // N:N: a1 against the library the filter holds
            ImageLibrary lib = new ImageLibrary(rtb);
            // The held library is replaced with a2, so N:N gives the same blocks as the N:M call
            // above.
            Assert.True(lib.load(a2));
            Assert.True(nf.setLibrary(lib));
            Assert.True(nf.findMatchNN(a1, b1));
            Assert.Equal(new[] { "a:b", "b:b", "e:", "f:", "g:g", "c:" }, Blocks(b1));
        }
    }
}
