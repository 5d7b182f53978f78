/*
 * Compares two integer templates element by element against a percentage tolerance and decides
 * whether they match, using mismatch limits read from the owning MatchingEngineUS. A diagnostic
 * variant stops at the first mismatch and encodes its position in the return value, writing
 * details to the owner's text output. Each instance keeps its owner, a results object and three
 * abmFile writers that receive the same entries as plain text, as HTML links and as HTML links
 * with images. Cut values set by setTrainingInput drive the first-element range check in
 * doCompare.
 */
using System;
using Peldador.TransApplet70.ImageLibrary70;
using Peldador.TransApplet70.ImageSignature70;

using Peldador.TransApplet70.Helper70;
using Peldador.TransApplet70.Results_1N;
using System.Text;
namespace Peldador.TransApplet70.MatchingEngineUS70
{
    public class MatchingEngineUSObjectData
    {
        public MatchingEngineUS abmbiln;
        public MatchingEngineUSLayer me { get { return abmbiln.meLayer; } }
        public Results_1N.Results_1N out63;
        protected char c = '\r';
        private int iOutputType = 0;
        protected bool a = false;
        internal bool isVersion2007 = true;
        
        /// <summary>
        /// Percentage tolerance shared by compareInt and getSensitivityContribution; defaults to
        /// 20.
        /// </summary>
        private int unserpervisedScale = 20;
       protected StringBuilder sb;
        internal int UnserpervisedScale
        {
            get { return unserpervisedScale; }
            set { unserpervisedScale = value; }
        }

        internal abmFile abmf;
        internal abmFile abmf1;
        internal abmFile abmf2;
        private int lowCut = 0;
        private int highCut = 10000;
        private int currentSum = 0;
        #region Constructor
        public MatchingEngineUSObjectData(MatchingEngineUS abmbiln1)
        {
            abmbiln = abmbiln1;
            out63 = new Results_1N.Results_1N(abmbiln1.display);
            abmf = new abmFile(abmbiln1.msg);
            abmf1 = new abmFile(abmbiln1.msg);
            abmf2 = new abmFile(abmbiln1.msg);
        }
        #endregion
        /// <summary>
        /// Stores the bounds that doCompare checks element 0 against, and always returns true.
        /// </summary>
        public bool setTrainingInput(int lCut, int hCut, int iOut)
        {
            lowCut = lCut;
            highCut = hCut;
            return true;
        }

        private bool compareInt(int i1, int i2, int bound)
        {
            return (compareIntUntrained(i1, i2, bound));
        }
        /// <summary>
        /// Equal values always match; otherwise the difference must be strictly below bound percent
        /// of the integer average. Example: 100 and 115 with bound 20 give average 107, threshold
        /// 107*20/100 = 21, difference 15, so they match.
        /// </summary>
        private bool compareIntUntrained(int i1, int i2, int bound)
        {
            int average = (i1 + i2) / 2;
            if (i2 == i1)
            {
                return true;
            }

            bool t = false;

            int d = Math.Abs(i1 - i2);

            if (d < average * bound / 100)
            {
                t = true;
            }
            else
            {
                t = false;
            }

            return t;
        }
        private bool belowLowCuts(int sum)
        {
            if (a)
            {
                appendText(" sum < lowCut : " + sum + " " + lowCut);
            }

            if (sum < lowCut)
            {
                return true;
            }
            return false;
        }
        private bool aboveHighCuts(int sum)
        {
            if (sum > highCut)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Accepts the template only when element 0 lies within lowCut..highCut inclusive, which is
        /// 0..10000 by default.
        /// </summary>
        private bool doCompare(ImageLibrary70.abmBioLayerBioTemplate c1)
        {
            bool t = true;
            int d1 = c1.get(0);
            t = belowLowCuts(d1);
            if (a)
            {
                appendText(" " + t);
            }

            if (t)
            {
                return false;
            }
            t = aboveHighCuts(d1);
            if (a)
            {
                appendText(" " + t);
            }

            if (t)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns 0 for values within tolerance and grows by one per tenth of the bound beyond it.
        /// Example with scale 20: 100 and 150 give bound 1+20*125/100 = 26 and difference 50, so
        /// the result is 1+(24*10)/26 = 10.
        /// </summary>
        private int getSensitivityContribution(int i1, int i2, int k)
        {
            int bound = 0;
            if (i1 == i2)
            {
                return 0;
            }
            if (i1 == 0 && i2 == 0)
            {
                return 0;
            }

            bound = 1 + UnserpervisedScale * ((i1 + i2) / 2) / 100;

            int d = Math.Abs(i1 - i2);
            if (d <= bound)
            {
                return 0;
            }

            return 1 + (d - bound) * 10 / bound;
        }
        /// <summary>
        /// Walks only the shorter template's length; each mismatch raises the blur count by one and
        /// the sensitivity count by its weighted size, and the loop ends once either count exceeds
        /// the owner's blurring or sensitivity limit.
        /// </summary>
        internal bool compareRecord(ImageLibrary70.abmBioLayerBioTemplate c1, ImageLibrary70.abmBioLayerBioTemplate c2)
        {

            int d1, d2;
            bool result = true;
            int N1 = c1.getData().Length;
            int N2 = c2.getData().Length;
            int M = Math.Min(N1, N2);
            int blur = this.abmbiln.getBlurring();
            int sen = this.abmbiln.getSensitivity();
            int countBlurring = 0;
            int countSensitivity = 0;
            for (int i = 0; i < M && result != false; i++)
            {
                d1 = c1.get(i);
                d2 = c2.get(i);
                if (i == 0)
                {
                    // Keeps the average of the first elements so that later code in this class can
                    // read the sum of the last pair compared.
                    this.currentSum = (d1 + d2) / 2;
                }
                if (!compareInt(d1, d2, UnserpervisedScale))
                {
                    countBlurring++;
                    countSensitivity += getSensitivityContribution(d1, d2, i);

                    bool b1 = (countBlurring <= blur);
                    bool b2 = (countSensitivity <= sen);
                    result = (b1 && b2);
                }
            }

            if (result == false)
            {
                return false;
            }
            return result;

        }
        /// <summary>
        /// Levels outside 1..2 return -2 for zero or below and -1 above two.
        /// </summary>
        internal long compareRecord_Diagnosis(ImageLibrary70.abmBioLayerBioTemplate c1, ImageLibrary70.abmBioLayerBioTemplate c2, int iLevel)
        {
            if (iLevel <= 0)
            {
                return (-2);
            }
            else if (iLevel > 2)
            {
                return (-1);
            }

            int d1 = 0, d2 = 0;
            bool result = true;
            int N1 = c1.getData().Length;
            int N2 = c2.getData().Length;
            int M = Math.Min(N1, N2);
            int k = 0;
            appendText("Dimension: " + N1 + " " + N2 + " " + M + "\n");
            // The loop condition is checked after k is incremented, so on a mismatch k ends one
            // past the failing index.
            for (k = 0; k < M && result != false; k++)
            {
                d1 = c1.get(k);
                d2 = c2.get(k);
                if (k == 0)
                {
                    this.currentSum = (d1 + d2) / 2;
                }
                result = result && compareInt(d1, d2, UnserpervisedScale);
            }

            if (result == false)
            {
                appendText("BioFilter + neural Filter: \n");
                appendText("index = " + (k - 1) + "\nimage 1 = " + d1 + "\nimage 2 = " + d2 + "\n");
                // Example: a mismatch at index 3 leaves k at 4 and returns -1003; -999 means every
                // shared element matched.
                return -1 * (1000 + (k - 1));
            }
            return -999;

        }
        /// <summary>
        /// An empty entry becomes a horizontal rule; any other entry becomes a paragraph linking to
        /// itself.
        /// </summary>
        private string getHtmlString1(string s)
        {
            if (s.Equals(""))
            {
                return "<hr>";
            }
            string t;
            t = "<P><A HREF= \"" + s + "\">" + s + "</A></P>";
            return t;
        }

        private string getHtmlString2(string s)
        {
            if (s.Equals(""))
            {
                return "<hr>";
            }
            string t;
            // Also embeds the same path as an image below the link.
            t = "<P><A HREF= \"" + s + "\">" + s + "</A></P>" + "<img  src=\"" + s + "\"  ><P></P>";
            return t;
        }
        /// <summary>
        /// Writes one entry in all three forms, so the plain, link and image logs stay aligned
        /// entry for entry.
        /// </summary>
        internal void appendText1(string s)
        {
            this.abmf.print(s);
            this.abmf1.print(getHtmlString1(s));
            this.abmf2.print(getHtmlString2(s));
        }
        /// <summary>
        /// Writes the text unchanged to all three logs, for lines that carry no link.
        /// </summary>
        internal void appendText2(string s)
        {
            this.abmf.print(s);
            this.abmf1.print(s);
            this.abmf2.print(s);
        }
        /// <summary>
        /// Sends the text to the owner's display rather than to the abmFile logs.
        /// </summary>
        internal void appendText(string s)
        {
            abmbiln.appendText(s);
        }
        internal void setText(string s)
        {
            abmbiln.setText(s);
        }
    }
}
