/*
 * Learns per-field tolerances for template matching from a labelled sample. run reads a template
 * file and a ground-truth list through the two reader objects, then init sizes the working arrays.
 * getSWCompare then takes every template, looks up its expected partners in the truth list by
 * name, and passes every template whose file name matches a partner to compareRecord. The
 * comparison helpers here only widen bound (largest absolute difference) and bound_percent
 * (largest difference as a percent of the pair's mean) per field, so after the pass each entry
 * holds the worst case seen. updateBound then hands these arrays to the object returned by
 * p.bf63.getAbmbilsw(). The order getData, init, getSWCompare is required, because each step uses
 * arrays the one before it filled.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Peldador.TransApplet70.ImageLibrary70;
using Peldador.TransApplet70.Helper70;
namespace Peldador.TransApplet70.MatchingEngineTraining70
{
    class abmBioLayerBioGetSliddingWindow
    {
        /// <summary>
        /// Owner object; its a member receives all text output, and its bf63 receives the learned
        /// tolerances.
        /// </summary>
        private MatchingEngineTraingLayer p;
        /// <summary>
        /// Gates the verbose dumps only; progress lines and counts are written whatever its value.
        /// </summary>
        private bool canPrint = false;
        private StringBuilder sb = new StringBuilder();
        /// <summary>
        /// Truth-list reader; created once in the constructor and refilled by each getSWStart call.
        /// </summary>
        private abmBioLayerBioMatchList abmml;
        private abmBioLayerBioTemplateTest abmtt;
        internal abmBioLayerBioTemplate x;
        internal abmBioLayerBioTemplateArray y;
        /// <summary>
        /// Reused cursor over truth rows; getCandidateList and the print helpers overwrite it.
        /// </summary>
        internal abmBioLayerBioMatchRecord x1;
        internal abmBioLayerBioMatchRecordArray y1;
        internal int N;
        internal int M;
        internal int N1;
        /// <summary>
        /// Scratch buffer sized to the truth-row count in init; one truth row adds at most one
        /// entry, so it cannot overflow.
        /// </summary>
        internal string[] tempList;
        /// <summary>
        /// Per-field compare mode taken from the template reader: 0 direct difference, 1 and 2 also
        /// try a fixed-constant alternative, 3 pairs the field with the next one, and any other
        /// value falls back to direct.
        /// </summary>
        internal int[] bound_type;
        /// <summary>
        /// Running maximum of the absolute difference per field, only ever raised.
        /// </summary>
        internal int[] bound;
        /// <summary>
        /// Running maximum of the difference as a percent of the pair's mean, per field.
        /// </summary>
        internal int[] bound_percent;
        private int[] maxBoundPosition;
        private int[] maxBound_percentPosition;
        private int currentPosition;
        /// <summary>
        /// Number of leading fields shown by printBound; init resets it to M - 2.
        /// </summary>
        int printM = 5;

        internal string sSample;
        internal string sSampleTruth;
        public abmBioLayerBioGetSliddingWindow(MatchingEngineTraingLayer p1)
        {
            p = p1;
            abmml = new abmBioLayerBioMatchList(p.a.msg);
            abmtt = new abmBioLayerBioTemplateTest(p.a.msg);
        }
        /// <summary>
        /// Returns false as soon as either reader fails, and in that case y1 is left unset.
        /// </summary>
        public bool getData()
        {
            if (canPrint)
                appendText("abmGetSliddingWindow \n");
            appendText(sSample + "... \n");
            bool ok = abmtt.getSWStart(sSample);
            if (!ok) return ok;
            y = abmtt.getArray();
            bound_type = abmtt.getBoundType();
            if (canPrint)
                printTemplateArray();

            appendText(sSampleTruth + "... \n");
            ok = abmml.getSWStart(sSampleTruth);
            if (!ok) return ok;
            y1 = abmml.getArray();
            if (canPrint)
                printMatchArray();

            return true;
        }
        /// <summary>
        /// Prints the first M - 2 integer fields, then directory and file name; the parameter hides
        /// the field M.
        /// </summary>
        private void printTemplateRecord(int M)
        {
            for (int i = 0; i < M - 2; i++)
            {
                appendText(" " + x.get(i));
            }
            appendText(" " + x.getDir());
            appendText(" " + x.getFileName());
            appendText("\n");
        }

        private void printTemplateArray()
        {
            int n = y.getN();
            int m;
            for (int i = 0; i < n; i++)
            {
                x = y.get(i);
                m = x.getM();
                appendText("" + i + ">");
                printTemplateRecord(m);
            }
        }
        private void printMatchRecord(int M)
        {
            for (int i = 0; i < M; i++)
            {
                appendText("\t" + x1.get(i));
            }
            appendText("\n");
        }
        private void printMatchArray()
        {
            int n = y1.getN();
            int m;
            for (int i = 0; i < n; i++)
            {
                x1 = y1.get(i);
                m = x1.getM();
                appendText("" + i + ">");
                printMatchRecord(m);
            }
        }
        /// <summary>
        /// Requires y to hold at least one record, since the field count is taken from record 0.
        /// Calling it again resets all accumulated bounds to zero.
        /// </summary>
        internal void init()
        {
            N = y.getN();
            M = y.get(0).getM();
            N1 = y1.getN();
            tempList = new string[N1];
            bound = new int[M];
            bound_percent = new int[M];
            maxBoundPosition = new int[M];
            maxBound_percentPosition = new int[M];
            printM = M - 2;
            for (int i = 0; i < M; i++)
                bound[i] = bound_percent[i] = 0;
        }
        /// <summary>
        /// Compares the two names without their last extension, ignoring case: "A12.jpg" and
        /// "a12.bmp" both reduce to "A12" and match. Both names need a '.', since otherwise
        /// LastIndexOf gives -1 and Substring throws.
        /// </summary>
        internal bool match(string currentName, string nextName)
        {
            string s1;
            string s2;
            int n1 = currentName.LastIndexOf('.');
            s1 = currentName.Substring(0, n1);
            s1 = s1.ToUpper();
            n1 = nextName.LastIndexOf('.');
            s2 = nextName.Substring(0, n1);
            s2 = s2.ToUpper();
            return (s1.CompareTo(s2) == 0);
        }
        /// <summary>
        /// Scans every truth row, compares field 1 against currentName with match, and collects
        /// field 2 of each hit. Duplicates are kept, and the result is copied into an array of
        /// exact length.
        /// </summary>
        internal string[] getCandidateList(string currentName)
        {
            int i = 0;
            int count = 0;
            string s;
            for (; i < N1; i++)
            {
                x1 = y1.get(i);
                s = x1.get(1);
                if (match(currentName, s))
                {
                    tempList[count++] = x1.get(2);
                }
            }
            string[] list = new string[count];
            for (i = 0; i < count; i++)
            {
                list[i] = tempList[i];
                if (canPrint)
                {
                    appendText("\t" + list[i] + "\n");
                }
            }
            return list;
        }
        private bool update(int i, int radius, int relativeRadius)
        {
            if (i >= N || i < 0)
                return false;
            if (bound[i] < radius) bound[i] = radius;
            if (bound_percent[i] < relativeRadius) bound_percent[i] = relativeRadius;
            return true;
        }
        /// <summary>
        /// Chooses the difference rule from the field's mode; unknown modes use the direct rule.
        /// </summary>
        private bool compareInt(int i1, int i2, int k)
        {
            int bound_i = bound_type[k];
            if (bound_i == 0) // real value compare
            {
                return compareInt0(i1, i2, k);
            }
            else if (bound_i == 1) // x value compare
            {
                return compareInt_x(i1, i2, k);
            }
            else if (bound_i == 2) // y value compare
            {
                return compareInt_y(i1, i2, k);
            }
            return compareInt0(i1, i2, k);
        }
        /// <summary>
        /// Example: 10 and 13 give n = 3 and m = 23, so the percent is 3 * 200 / 23 = 26 after
        /// integer truncation. When the sum is zero or negative, only the absolute bound is
        /// updated.
        /// </summary>
        private bool compareInt0(int i1, int i2, int k)
        {
            int n = Math.Abs(i1 - i2);
            if (n > bound[k]) bound[k] = n;
            int n1;
            int m = i1 + i2;
            if (m > 0)
            {
                n1 = n * 200 / m;
                if (n1 > bound_percent[k])
                    bound_percent[k] = n1;
            }
            return true;
        }
        /// <summary>
        /// Takes the smaller of the direct difference and |i1 + i2 - 72|; for example 70 and 1 give
        /// min(69, 1) = 1. The percent is computed from that smaller value.
        /// </summary>
        private bool compareInt_x(int i1, int i2, int k)
        {
            int n = Math.Abs(i1 - i2);
            int n2 = Math.Abs(i1 - 72 + i2);
            int n3 = Math.Min(n, n2);
            if (n3 > bound[k]) bound[k] = n3;
            int n1;
            int m = i1 + i2;
            if (m > 0)
            {
                n1 = n3 * 200 / m;
                if (n1 > bound_percent[k])
                    bound_percent[k] = n1;
            }
            return true;
        }
        /// <summary>
        /// Same rule as the one above, with 93 in place of 72.
        /// </summary>
        private bool compareInt_y(int i1, int i2, int k)
        {
            int n = Math.Abs(i1 - i2);
            int n2 = Math.Abs(i1 - 93 + i2);
            int n3 = Math.Min(n, n2);
            if (n3 > bound[k]) bound[k] = n3;
            int n1;
            int m = i1 + i2;
            if (m > 0)
            {
                n1 = n3 * 200 / m;
                if (n1 > bound_percent[k])
                    bound_percent[k] = n1;
            }
            return true;
        }
        /// <summary>
        /// Handles the paired fields k and k+1, letting each value match either partner: 10,50
        /// against 50,10 gives absolute differences of 0 for both fields. The percent bounds use
        /// only the direct differences, so in that example both become 40 * 200 / 60 = 133.
        /// </summary>
        private bool compareInt(int i1, int i2, int j1, int j2, int k)
        {
            int n = Math.Abs(i1 - i2);
            int n2 = Math.Abs(i1 - j2);
            int n3 = Math.Min(n, n2);
            if (n3 > bound[k]) bound[k] = n3;
            n = Math.Abs(j1 - j2);
            n2 = Math.Abs(j1 - i2);
            n3 = Math.Min(n, n2);
            if (n3 > bound[k + 1]) bound[k + 1] = n3;
            int n1, m;
            // This diagnostic line is written regardless of canPrint; the field it labels is k +
            // 1.
            if (k == 50 && n3 > 5500)
            {
                appendText(" k = " + (k + 1) +
                    " i1= " + i1 + "i2= " + i2 + "dif= " + n3 + "\n");

            }
            m = i1 + i2;
            n = Math.Abs(i1 - i2);
            if (m > 0)
            {
                n1 = n * 200 / m;
                if (n1 > bound_percent[k])
                    bound_percent[k] = n1;
            }
            m = j1 + j2;
            n = Math.Abs(j1 - j2);
            if (m > 0)
            {
                n1 = n * 200 / m;
                if (n1 > bound_percent[k + 1])
                    bound_percent[k + 1] = n1;
            }
            return true;
        }
        void test()
        {
            appendText("Test --------\n");
            compareInt(1, 10, 2, 11, 2);
            printBound(5);
            compareInt(1, 75, 4, 9, 2);
            printBound(5);
        }
        /// <summary>
        /// Assigning the arrays shares them by reference, so the receiver sees their current
        /// contents.
        /// </summary>
        private void updateBound()
        {
            p.bf63.getAbmbilsw().M = M;
            p.bf63.getAbmbilsw().radius = bound;
            p.bf63.getAbmbilsw().relativeRadius = bound_percent;
            p.bf63.getAbmbilsw().type = bound_type;
            return;
        }
        /// <summary>
        /// Publishes the bounds exactly as updateBound does, and then prints at most min(M - 2, B)
        /// columns of both rows, but only when canPrint is set.
        /// </summary>
        private void printBound(int B)
        {
            StringBuilder strB = new StringBuilder();
            p.bf63.getAbmbilsw().M = M;
            p.bf63.getAbmbilsw().radius = bound;
            p.bf63.getAbmbilsw().relativeRadius = bound_percent;
            p.bf63.getAbmbilsw().type = bound_type;
            int maxi = Math.Min(M - 2, B);
            for (int i = 0; i < maxi; i++)
                strB = strB.Append("\t" + p.bf63.getAbmbilsw().radius[i]);
            strB = strB.Append("\n");
            for (int i = 0; i < maxi; i++)
                strB = strB.Append("\t" + p.bf63.getAbmbilsw().relativeRadius[i]);
            strB = strB.Append("\n");
            if (canPrint)
                appendText(strB.ToString());
            strB = null;
        }
        /// <summary>
        /// All helpers in this class return true, so this always returns true; its effect is to
        /// widen the bounds. The first pass covers ordinary fields, and the second covers mode-3
        /// pairs.
        /// </summary>
        private bool compareRecord(abmBioLayerBioTemplate c1, abmBioLayerBioTemplate c2)
        {
            int i1, i2, type;
            bool ok = true;
            for (int i = 0; i < M && ok != false; i++)
            {
                type = bound_type[i];
                if (type != 3)
                {
                    i1 = c1.get(i);
                    i2 = c2.get(i);
                    ok = ok && compareInt(i1, i2, i);
                }
            }
            if (!ok)
                return false;
            int j1, j2;
            // Stopping at M - 1 keeps i + 1 in range; the i++ inside the loop skips the partner
            // field already consumed.
            for (int i = 0; i < M - 1 && ok != false; i++)
            {
                type = bound_type[i];
                if (type == 3) // 3 is special type for rotation map
                {
                    i1 = c1.get(i); //i position
                    i2 = c2.get(i);
                    j1 = c1.get(i + 1); // i+1 position;
                    j2 = c2.get(i + 1);
                    ok = ok && compareInt(i1, i2, j1, j2, i);
                    i++;
                }
            }
            return ok;
        }
        /// <summary>
        /// Scans all N templates for each candidate name, so the cost grows with N squared times
        /// the candidate count. A template that the truth list names for itself is compared with
        /// itself.
        /// </summary>
        public bool getSWCompare()
        {
            if (canPrint)
                appendText("getSWCompare!\n");
            int i, j, cnt;
            int sum = 0;
            abmBioLayerBioTemplate c2;
            bool error = false;
            string[] list;
            string currentName, candidateName;
            int numCount = 0, noCount = 0;
            for (i = 0; i < N; i++)
            {
                x = y.get(i);
                cnt = 0;
                // Clears the window every 10 templates.
                if (i % 10 == 0)
                    setText("");
                appendText("" + i + ": " + x.getFileName() + "\n");
                currentName = x.getFileName();
                list = getCandidateList(currentName);
                numCount = list.Length;
                if (canPrint)
                    appendText(" K = " + numCount + "\n");
                for (int k = 0; k < numCount; k++)
                {
                    candidateName = list[k];
                    for (j = 0; j < N; j++)
                    {
                        c2 = y.get(j);
                        currentName = c2.getFileName();
                        if (match(candidateName, currentName))
                        {
                            appendText("\t" + candidateName);
                            cnt++;
                            appendText(" " + cnt + "\n");
                            compareRecord(x, c2);
                            if (canPrint)
                                printBound(printM);
                        }
                    }
                }
                sum += cnt;
                // Counts templates that have no partner present in the template file.
                if (cnt == 0)
                {
                    if (canPrint)
                        appendText("No Match\n");
                    noCount++;
                    error = true;
                }
            }
            appendText("Total Number of Matches = " + sum + "\n");
            if (error)
                appendText("Number of Images that has No Match = " + noCount + "\n");
            updateBound();
            return true;
        }
        /// <summary>
        /// Returns false if either file fails to load; the bounds are published both by
        /// getSWCompare and by the final printBound.
        /// </summary>
        public bool run(string s1, string s2)
        {
            sSample = s1;
            sSampleTruth = s2;
            sb = new StringBuilder();
            bool ok = getData();
            if (!ok) return false;
            init();
            ok = getSWCompare();
            if (!ok) return false;
            printBound(printM);
            print();
            return true;
        }
        /// <summary>
        /// Writes directly to the owner's output, not into sb.
        /// </summary>
        private void appendText(string s)
        {
            p.a.appendText(s);
        }
        private void setText(string s)
        {
            p.a.setText(s);
        }
        private void print()
        {
            appendText(sb.ToString());
        }
    } ;
}
