/*
 * Learns per-column tolerance bounds from integer feature records and a list of which records
 * should match each other. train passes the two file names to an abmBioLayerBioGetSliddingWindow.
 * That object loads the records and the match list and compares each record with every record its
 * match rows name. For each column it keeps the largest absolute difference and the largest
 * percentage difference it sees. It writes those bounds, with each column's comparison type, into
 * abmbilsw. setScale then derives abmbilsw_Scaled from them, and check reports whether the scaled
 * arrays exist; all progress text is routed through the owning engine.
 */
using System;
using System.Text;
using System.Windows.Forms;

using Peldador.TransApplet70.ImageLibrary70;

namespace Peldador.TransApplet70.MatchingEngineTrainingBF70 {
    public class MatchingEngineBFTraingLayer : MatchingEngineBFTraingLayerData
    {
        /// <summary>
        /// Owning engine: receives all progress text, and its msg is shared with both loaders the
        /// trainer creates.
        /// </summary>
        internal MatchingEngineTrainingBF70 a;
        internal abmBioLayerBioGetSliddingWindow abmbilbgsw;
        public MatchingEngineBFTraingLayer(MatchingEngineTrainingBF70 a1) {
            a = a1;
            // The trainer keeps a back reference to this layer so it can write its learned bounds
            // into abmbilsw.
            abmbilbgsw = new abmBioLayerBioGetSliddingWindow(this);
        }
        /// <summary>
        /// Returns -3, -4 or -5 for the first scaled array (radius, relativeRadius, type) that is
        /// null, and 0 only when all three exist, which setScale ensures after a successful run.
        /// </summary>
        internal int check() {
            if (abmbilsw_Scaled.radius == null) {
                return -3;
            }
            if (abmbilsw_Scaled.relativeRadius == null) {
                return -4;
            }
            if (abmbilsw_Scaled.type == null) {
                return -5;
            }
            return 0;
        }
        /// <summary>
        /// Rebuilds abmbilsw_Scaled from abmbilsw, enlarging both bound arrays by getBioFilterScale
        /// percent and copying the types. It refuses to run before a successful train or while any
        /// source array is null.
        /// </summary>
        internal bool setScale() {
            if (!trained) {
                appendText("Not Trained!\n");
                return false;
            }
            if (abmbilsw.radius == null) {
                return false;
            }
            if (abmbilsw.relativeRadius == null) {
                return false;
            }
            if (abmbilsw.type == null) {
                return false;
            }
            // The count comes from radius alone, so a shorter relativeRadius or type array throws
            // inside the loops and ends in the catch below, leaving the scaled arrays allocated
            // but only partly filled.
            try {
                int count = abmbilsw.radius.Length;
                abmbilsw_Scaled.radius = new int[count];
                abmbilsw_Scaled.relativeRadius = new int[count];
                abmbilsw_Scaled.type = new int[count];
                abmbilsw_Scaled.M = count;
                for (int i = 0; i < count; i++) {
                    if (canPrint) {
                        appendText(" " + abmbilsw.radius[i]);
                    }
                    // A scale from 0 to 100 widens the bound with integer truncation: radius 40 at
                    // scale 25 gives 40*125/100 = 50, radius 7 at scale 10 gives 770/100 = 7. Any
                    // other scale copies the value unchanged.
                    if (getBioFilterScale() >= 0 && getBioFilterScale() <= 100) {
                        abmbilsw_Scaled.radius[i] = (abmbilsw.radius[i] * (100 + getBioFilterScale())) / 100;
                    }
                    else {
                        abmbilsw_Scaled.radius[i] = abmbilsw.radius[i];
                    }
                }
                if (canPrint) {
                    appendText("\n");
                }
                if (canPrint) {
                    for (int i = 0; i < count; i++) {
                        appendText(" " + abmbilsw_Scaled.radius[i]);
                    }
                }
                if (canPrint) {
                    appendText("\n");
                }
                for (int i = 0; i < count; i++) {
                    if (canPrint) {
                        appendText(" " + abmbilsw.relativeRadius[i]);
                    }
                    if (getBioFilterScale() >= 0 && getBioFilterScale() <= 100) {
                        abmbilsw_Scaled.relativeRadius[i] = (abmbilsw.relativeRadius[i] * (100 + getBioFilterScale())) / 100;
                    }
                    else {
                        abmbilsw_Scaled.relativeRadius[i] = abmbilsw.relativeRadius[i];
                    }
                    // Comparison types are copied as they are; only the two bound arrays are
                    // scaled.
                    abmbilsw_Scaled.type[i] = abmbilsw.type[i];
                }
                if (canPrint) {
                    appendText("\n");
                }
                if (canPrint) {
                    for (int i = 0; i < count; i++) {
                        appendText(" " + abmbilsw_Scaled.relativeRadius[i]);
                    }
                }
                if (canPrint) {
                    appendText("\n");
                }
                if (canPrint) {
                    for (int i = 0; i < count; i++) {
                        appendText(" " + abmbilsw.type[i]);
                    }
                }
                if (canPrint) {
                    appendText("\n");
                }
                if (canPrint) {
                    for (int i = 0; i < count; i++) {
                        appendText(" " + abmbilsw_Scaled.type[i]);
                    }
                }
                if (canPrint) {
                    appendText("\n");
                }
                
            }
            catch {
                appendText("BioFilter: Array Index Out Of Bound!\n");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Stores the trainer's result in trained, so a failed run also clears the flag and blocks
        /// setScale.
        /// </summary>
        public bool train(string inputTemplates, string matchFile) {
            trained = abmbilbgsw.run(inputTemplates, matchFile);
            return trained;
        }
        internal void appendText(string s) {
			a.appendText(s);
        }
        internal void setText(string s) {
			a.setText(s);
        }
    }
    /// <summary>
    /// Fixed-size table of n match rows, each created up front with width m, so no slot is ever
    /// null.
    /// </summary>
    class abmBioLayerBioMatchRecordArray {
        public abmBioLayerBioMatchRecord[] ta;
        private int N;
        public abmBioLayerBioMatchRecordArray(int n, int m) {
			N = n;
            ta = new abmBioLayerBioMatchRecord[N];
            for (int i = 0; i < N; i++) {
                ta[i] = new abmBioLayerBioMatchRecord(m);
            }
        }
        /// <summary>
        /// Returns null for an index outside 0..N-1 instead of throwing.
        /// </summary>
        internal abmBioLayerBioMatchRecord get(int i) {
            if (i >= 0 && i < N) {
                return ta[i];
            }
            return null;
        }
        internal int getN() {
			return N;
        }
        /// <summary>
        /// Copies x's values into the existing row rather than replacing it; out-of-range indexes
        /// are ignored.
        /// </summary>
        internal void set(abmBioLayerBioMatchRecord x, int i) {
            if (i >= 0 && i < N) {
				ta[i].set(x);
            }
        }
    }
    /// <summary>
    /// Learns the bounds. run loads the record array and the match rows, sizes the bound arrays,
    /// then widens them pair by pair and finally hands them to the owning layer.
    /// </summary>
    class abmBioLayerBioGetSliddingWindow {
        private MatchingEngineBFTraingLayer p;
        private bool canPrint;
        private abmBioLayerBioMatchList abmml;
        private abmBioLayerBioTemplateTest abmtt;
        private abmBioLayerBioTemplate x;
        private abmBioLayerBioTemplateArray y;
        private abmBioLayerBioMatchRecord x1;
        private abmBioLayerBioMatchRecordArray y1;
        public int N;
        public int M;
        public int N1;
        private StringBuilder sb = new StringBuilder();
        private int printM = 5;
        string[] tempList;
        /// <summary>
        /// Per-column comparison mode read with the records: 0 plain, 1 and 2 with an extra folded
        /// distance, 3 paired with the next column; any other value is treated as 0.
        /// </summary>
        int[] bound_type;
        /// <summary>
        /// Largest absolute difference seen so far in each column.
        /// </summary>
        int[] bound;
        /// <summary>
        /// Largest difference in each column as a percentage of the pair's mean, 200*|a-b|/(a+b).
        /// </summary>
        int[] bound_percent;
        int[] maxBoundPosition;
        int[] maxBound_percentPosition;
        int currentPosition;
        string sSample;
        string sSampleTruth;
        /// <summary>
        /// Both loaders share the engine's msg.
        /// </summary>
        public abmBioLayerBioGetSliddingWindow(MatchingEngineBFTraingLayer p1) {
            p = p1;
            abmml = new abmBioLayerBioMatchList(p1.a.msg);
            abmtt = new abmBioLayerBioTemplateTest(p1.a.msg);
        }
        /// <summary>
        /// Loads the record file first and the match file second, returning false at the first load
        /// that fails.
        /// </summary>
        public bool getData() {
            if (canPrint) {
                appendText("abmGetSliddingWindow \n");
            }
            appendText(sSample + "... \n");
            bool r = abmtt.getSWStart(sSample);
            if (!r) {
                return r;
            }
            y = abmtt.getArray();
            bound_type = abmtt.getBoundType();
            if (canPrint) {
                printTemplateArray();
            }
            appendText(sSampleTruth + "... \n");
            r = abmml.getSWStart(sSampleTruth);
            if (!r) {
                return r;
            }
            y1 = abmml.getArray();
            if (canPrint) {
                printMatchArray();
			}
			return true;
        }
        private void printTemplateRecord(int M) {
            for (int i = 0; i < M; i++) {
                appendText(" " + x.get(i));
            }
            appendText(" " + x.getDir());
            appendText(" " + x.getFileName());
            appendText("\n");
        }
        private void printTemplateArray() {
            int N = y.getN();
            int M;
            for (int i = 0; i < N; i++) {
                x = y.get(i);
                M = x.getM();
                appendText("" + i + ">");
                printTemplateRecord(M);
            }
        }
        private void printMatchRecord(int M) {
            for (int i = 0; i < M; i++) {
                appendText("\t" + x1.get(i));
            }
            appendText("\n");
        }
        private void printMatchArray() {
            int N = y1.getN();
            int M;
            for (int i = 0; i < N; i++) {
                x1 = y1.get(i);
                M = x1.getM();
                appendText("" + i + ">");
                printMatchRecord(M);
            }
        }
        /// <summary>
        /// Sizes all working arrays for the loaded data and zeroes the bounds; it must run after
        /// getData.
        /// </summary>
        private void init() {
            N = y.getN();
            // The width comes from the first record, so at least one record is required and every
            // record is read at this width.
            M = y.get(0).getM();
            N1 = y1.getN();
            // Sized for the worst case in which every match row names the current record.
            tempList = new string[N1];
            // New arrays on each run: earlier bounds were handed to abmbilsw by reference, so
            // reusing them would change the published values.
            bound = new int[M];
            bound_percent = new int[M];
            maxBoundPosition = new int[M];
            maxBound_percentPosition = new int[M];
            printM = M;
            for (int i = 0; i < M; i++) {
                bound[i] = bound_percent[i] = 0;
            }
        }
        /// <summary>
        /// Compares two file names case-insensitively with the text after the last dot removed. For
        /// example, "a01.BMP" matches "A01.jpg". A name with no dot makes Substring throw, so both
        /// names must contain one.
        /// </summary>
        private bool match(string currentName, string nextName) {
            string s;
            string s1;
            int L = currentName.LastIndexOf('.');
            s = currentName.Substring(0, L);
            s = s.ToUpper();
            L = nextName.LastIndexOf('.');
            s1 = nextName.Substring(0, L);
            s1 = s1.ToUpper();
            return (s.CompareTo(s1) == 0);
        }
        /// <summary>
        /// Collects column 2 of every match row whose column 1 names currentName, and returns the
        /// hits in a new array of exactly that length.
        /// </summary>
        private string[] getCandidateList(string currentName) {
            int i = 0;
            int j = 0;
            string y2;
            for (i = 0; i < N1; i++) {
                x1 = y1.get(i);
                y2 = x1.get(1);
                if (match(currentName, y2)) {
                    tempList[j++] = x1.get(2);
                }
            }
            string[] tempList2 = new string[j];
            for (i = 0; i < j; i++) {
                tempList2[i] = tempList[i];
                if (canPrint) {
                    appendText("\t" + tempList2[i] + "\n");
                }
            }
            return tempList2;
        }
        /// <summary>
        /// Raises the bounds at column i to the given values when they are larger; returns false
        /// when i is outside 0..N-1.
        /// </summary>
        private bool update(int i, int radius, int relativeRadius) {
            if (i >= N || i < 0) {
                return false;
            }
            if (bound[i] < radius) {
                bound[i] = radius;
            }
            if (bound_percent[i] < relativeRadius) {
                bound_percent[i] = relativeRadius;
            }
            return true;
        }
        /// <summary>
        /// Dispatches on the column's type. Types other than 1 and 2 fall back to the plain
        /// comparison.
        /// </summary>
        private bool compareInt(int i1, int i2, int k) {
            int t;
            t = bound_type[k];
            if (t == 0) {
                return compareInt0(i1, i2, k);
            }
            if (t == 1) {
                return compareInt_x(i1, i2, k);
            }
            if (t == 2) {
                return compareInt_y(i1, i2, k);
            }
            return compareInt0(i1, i2, k);
        }
        /// <summary>
        /// Widens the bounds with the plain difference. For 10 and 30, the difference is 20 and the
        /// percentage is 20*200/40 = 100. When the sum is zero or negative, the percentage is
        /// skipped.
        /// </summary>
        private bool compareInt0(int i1, int i2, int k) {
            int dif;
            int dif1;
            int sum;
            dif = System.Math.Abs(i1 - i2);
            if (dif > bound[k]) {
                bound[k] = dif;
            }
            sum = i1 + i2;
            if (sum > 0) {
                dif1 = (dif * 200) / sum;
                if (dif1 > bound_percent[k]) {
                    bound_percent[k] = dif1;
                }
            }
            return true;
        }
        /// <summary>
        /// Uses the smaller of |i1-i2| and |i1+i2-72|. For 70 and 3, that is min(67, 1) = 1. The
        /// percentage is then taken from that smaller distance.
        /// </summary>
        private bool compareInt_x(int i1, int i2, int k) {
            int dif, dif1, dif2, dif3;
            int sum;
            dif = System.Math.Abs(i1 - i2);
            dif2 = System.Math.Abs(i1 - 72 + i2);
            dif1 = System.Math.Min(dif, dif2);
            if (dif1 > bound[k]) {
                bound[k] = dif1;
            }
            sum = i1 + i2;
            if (sum > 0) {
                dif3 = (dif1 * 200) / sum;
                if (dif3 > bound_percent[k]) {
                    bound_percent[k] = dif3;
                }
            }
            return true;
        }
        /// <summary>
        /// Same as compareInt_x, with 93 in place of 72.
        /// </summary>
        private bool compareInt_y(int i1, int i2, int k) {
            int dif, dif1, dif2, dif3;
            int sum;
            dif = System.Math.Abs(i1 - i2);
            dif2 = System.Math.Abs(i1 - 93 + i2);
            dif1 = System.Math.Min(dif, dif2);
            if (dif1 > bound[k]) {
                bound[k] = dif1;
            }
            sum = i1 + i2;
            if (sum > 0) {
                dif3 = (dif1 * 200) / sum;
                if (dif3 > bound_percent[k]) {
                    bound_percent[k] = dif3;
                }
            }
            return true;
        }
        /// <summary>
        /// Compares columns k and k+1 as a pair whose two values may appear in either order. Each
        /// column takes the smaller of its straight and crossed distances, while the percentages
        /// use the straight differences only. For example, (1,10) against (2,11) at k=2 gives
        /// bound[2]=min(9,10)=9, bound[3]=min(9,8)=8, bound_percent[2]=1800/11=163 and
        /// bound_percent[3]=1800/13=138.
        /// </summary>
        private bool compareInt(int i1, int i2, int j1, int j2, int k) {
            int dif, dif1, dif2, dif3;
            int sum;
            dif = System.Math.Abs(i1 - i2);
            dif2 = System.Math.Abs(i1 - j2);
            dif1 = System.Math.Min(dif, dif2);
            if (dif1 > bound[k]) {
                bound[k] = dif1;
            }
            dif = System.Math.Abs(j1 - j2);
            dif2 = System.Math.Abs(j1 - i2);
            dif1 = System.Math.Min(dif, dif2);
            if (dif1 > bound[k + 1]) {
                bound[k + 1] = dif1;
            }
            // Diagnostic output only for the pair starting at column 50 when its second-column
            // distance exceeds 5500.
            if (k == 50 && dif1 > 5500) {
                appendText(" k = " + (k + 1) + " i1= " + i1 + "i2= " + i2 + "dif= " + dif1 + "\n");
            }
            sum = i1 + i2;
            dif1 = System.Math.Abs(i1 - i2);
            if (sum > 0) {
                dif2 = (dif1 * 200) / sum;
                if (dif2 > bound_percent[k]) {
                    bound_percent[k] = dif2;
                }
            }
            sum = j1 + j2;
            dif1 = System.Math.Abs(j1 - j2);
            if (sum > 0) {
                dif2 = (dif1 * 200) / sum;
                if (dif2 > bound_percent[k + 1]) {
                    bound_percent[k + 1] = dif2;
                }
            }
            return true;
        }
        /// <summary>
        /// Runs two fixed pair comparisons at column 2 and prints the first five bounds; it needs
        /// init to have sized the arrays first.
        /// </summary>
        private void test() {
            appendText("Test --------\n");
            compareInt(1, 10, 2, 11, 2);
            printBound(5);
            compareInt(1, 75, 4, 9, 2);
            printBound(5);
        }
        /// <summary>
        /// Hands the working arrays to the layer by reference, not as copies.
        /// </summary>
        private void updateBound() {
            p.abmbilsw.M = M;
            p.abmbilsw.radius = bound;
            p.abmbilsw.relativeRadius = bound_percent;
            p.abmbilsw.type = bound_type;
        }
        /// <summary>
        /// Also publishes the arrays exactly as updateBound does, then prints the radius and
        /// relative bounds for the first min(M, B) columns.
        /// </summary>
        private void printBound(int B) {
            StringBuilder sb2 = new StringBuilder();
            p.abmbilsw.M = M;
            p.abmbilsw.radius = bound;
            p.abmbilsw.relativeRadius = bound_percent;
            p.abmbilsw.type = bound_type;
            int M2 = System.Math.Min(M, B);
            int i = 0;
            for (i = 0; i < M2; i++) {
                sb2 = sb2.Append("\t" + p.abmbilsw.radius[i]);
			}
			sb2 = sb2.Append("\n");
			for (i = 0; i < M2; i++) {
                sb2 = sb2.Append("\t" + p.abmbilsw.relativeRadius[i]);
			}
			sb2 = sb2.Append("\n");
			if (canPrint) {
                appendText(sb2.ToString());
            }
			sb2 = null;
        }
        /// <summary>
        /// The first pass compares every column that is not type 3 on its own. The second pass
        /// compares each type 3 column together with the column after it. Every comparer returns
        /// true, so the early exit never fires and the result is true.
        /// </summary>
        private bool compareRecord(abmBioLayerBioTemplate c1, abmBioLayerBioTemplate c2) {
            int t, i1, i2;
			bool r = true;
			int k, j1, j2;
            for (k = 0; k < M && r != false; k++) {
				t = bound_type[k];
				if (t != 3) {
                    i1 = c1.get(k);
					i2 = c2.get(k);
					r = r && compareInt(i1, i2, k);
				}
			}
			if (!r) {
				return false;
			}
			// The loop stops at M-1 so that k+1 is always a valid column.
			for (k = 0; k < M - 1 && r != false; k++) {
				t = bound_type[k];
				if (t == 3) {
                    i1 = c1.get(k);
					i2 = c2.get(k);
					j1 = c1.get(k + 1);
					j2 = c2.get(k + 1);
					r = r && compareInt(i1, i2, j1, j2, k);
					// Skips the partner column that was just consumed as part of the pair.
					k++;
				}
			}
			return r;
        }
        /// <summary>
        /// For each record, looks up the names its match rows list, finds every record with that
        /// name, and widens the bounds with each such pair. The cost is N times the number of
        /// candidates times N. It counts the matched pairs and the records that have none, then
        /// publishes the bounds.
        /// </summary>
        public bool getSWCompare() {
            if (canPrint) {
                appendText("getSWCompare!\n");
			}
			int i, j, SWCkeys;
			int M1 = 0;
			// These locals shadow the fields of the same names; here y1 is a record, not the match
			// table.
			abmBioLayerBioTemplate y1;
			bool r = false;
			string[] tempList;
			string name, name2, name3;
			int SWCTruthkeys = 0;
			int noMatchNo = 0;
			for (i = 0; i < N; i++) {
				x = y.get(i);
				SWCkeys = 0;
				// Clears the output every ten records so the text does not keep growing.
				if (i % 10 == 0) {
					setText("");
				}
				appendText("" + i + ": " + x.getFileName() + "\n");
				name = x.getFileName();
				tempList = getCandidateList(name);
                SWCTruthkeys = tempList.Length;
				if (canPrint) {
					appendText(" K = " + SWCTruthkeys + "\n");
				}
				for (int k = 0; k < SWCTruthkeys; k++) {
					name2 = tempList[k];
					for (j = 0; j < N; j++) {
						y1 = y.get(j);
						name3 = y1.getFileName();
						if (match(name2, name3)) {
							appendText("\t" + name2);
							SWCkeys++;
							appendText(" " + SWCkeys + "\n");
							// If a candidate names record i itself, the record is compared with
							// itself, which adds a distance of zero.
							compareRecord(x, y1);
							if (canPrint) {
								printBound(printM);
							}
						}
					}
				}
				M1 += SWCkeys;
				if (SWCkeys == 0) {
					if (canPrint) {
						appendText("No Match\n");
					}
					noMatchNo++;
					r = true;
				}
			}
			appendText("Total Number of Matches = " + M1 + "\n");
			if (r) {
				appendText("Number of Images that has No Match = " + noMatchNo + "\n");
			}
			// Published even when some records had no match.
			updateBound();
			return true;
        }
        /// <summary>
        /// Runs getData, init, getSWCompare and the final printing in that order, and returns false
        /// as soon as loading fails.
        /// </summary>
        public bool run(string s1, string s2) {
            sSample = s1;
            sSampleTruth = s2;
            sb = new StringBuilder();
            bool r = getData();
            if (!r) {
                return false;
            }
            init();
            r = getSWCompare();
            if (!r) {
                return false;
            }
            printBound(printM);
            print();
            return true;
        }
        private void appendText(string s) {
            p.appendText(s);
        }
        private void setText(string s) {
            p.setText(s);
        }
        private void print() {
            appendText(sb.ToString());
        }
    }
    /// <summary>
    /// One match row of M string columns.
    /// </summary>
    class abmBioLayerBioMatchRecord {
        public string[] t;
        private int M;
        public abmBioLayerBioMatchRecord(int m) {
			M = m;
            t = new string[M];
        }
        /// <summary>
        /// Returns "-1" instead of throwing when i is outside 0..M-1.
        /// </summary>
        public string get(int i) {
            if (i >= 0 && i < M) {
                return t[i];
            }
            return "-1";
        }
        internal int getM() {
			return M;
		}
		/// <summary>
		/// Returns the internal array itself, so changes made by callers affect this row.
		/// </summary>
		internal string[] getData() {
			return t;
		}
		internal void set(string x, int i) {
            if (i >= 0 && i < M) {
                t[i] = x;
            }
        }
        /// <summary>
        /// Copies the first M entries through x.get, so if x is narrower, the missing columns
        /// become "-1".
        /// </summary>
        internal void set(abmBioLayerBioMatchRecord x) {
			for (int i = 0; i < M; i++) {
            t[i] = x.get(i);
			}
		}
    }
}
