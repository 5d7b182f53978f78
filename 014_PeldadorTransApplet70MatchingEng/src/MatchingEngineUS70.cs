/*
 * Configures and runs image-signature matching against libraries of image templates, logging
 * progress and errors as text through the owning MatchingEngineUS. Settings live in
 * MatchingEngineUSData, and MatchingEngineUSLayer range-checks them through its setters. Before
 * every 1:1, 1:N or N:M match, the layer pushes the current cut range and output type into its
 * MatchingEngineUSObject, then delegates the match and turns any exception into a logged failure
 * value. abmBioLayerBioScore scores two templates element by element against tolerance bands.
 * MatchingEngineUSDiagonosis builds signatures from two bitmaps and runs a 1:1 diagnosis through a
 * layer.
 */
using System;
using Peldador.TransApplet70.ImageLibrary70;
using Peldador.TransApplet70.Helper70;
using Peldador.TransApplet70.Results_1N;
using System.Windows.Forms;
using Peldador.TransApplet70.SignatureGenerator70;

using Peldador.TransApplet70.ImageSignature70;
using System.Drawing;

namespace Peldador.TransApplet70.MatchingEngineUS70
{
    /// <summary>
    /// Holds the matching settings and the library and signature references, which the derived
    /// layer reads when it runs a match.
    /// </summary>
    public class MatchingEngineUSData
    {
        protected bool hasLibrary = false;
        protected bool hasSignature = false;
        internal ImageLibrary70.ImageLibrary imgLib;
        internal ImageSignature70.ImageSignature imgSig;
        /// <summary>
        /// Default cut range passed to MatchingEngineUSObject.setTrainingInput before each match,
        /// unless setLowCut or setHighCut change it.
        /// </summary>
        internal int lowCut = 0;
        internal int highCut = 10000;
        internal int iOutputType = 0;
        internal int iCutOff = 0;
        internal int iBioFilterPercent = 0;
        internal int blurring = 0;
        internal int sensitivity = 0;
        internal int useRelativeScore = 0;
        /// <summary>
        /// When true, the findMatch overloads log a "Step n" line before each stage.
        /// </summary>
        internal bool canPrint = false;
        #region Constructor
        public MatchingEngineUSData(MatchingEngineUS abmbln1)
        {
            abmbln = abmbln1;
        }
        #endregion
        /// <summary>
        /// Clamps the value to 0..100, so -5 is stored as 0 and 150 as 100.
        /// </summary>
        public void setBioFilterScale(int x)
        {
            if (x < 0)
            {
                iBioFilterPercent = 0;
            }
            else if (x > 100)
            {
                iBioFilterPercent = 100;
            }
            else
            {
                iBioFilterPercent = x;
            }
        }
        /// <summary>
        /// Owning engine; the layer uses it for text output, its msg and its display.
        /// </summary>
        protected MatchingEngineUS abmbln;
        public bool HasSignature
        {
            get { return hasSignature; }
            set { hasSignature = value; }
        }
        public bool HasLibrary
        {
            get { return hasLibrary; }
            set { hasLibrary = value; }
        }
    }

    public class MatchingEngineUSLow : MatchingEngineUSData
    {
        #region Constructor
        public MatchingEngineUSLow(MatchingEngineUS abmbln1)
            : base(abmbln1)
        {
        }
        #endregion
    }

    public class MatchingEngineUSLayer : MatchingEngineUSLow
    {
        #region Constructor
        /// <summary>
        /// The base constructor assigns abmbln before this body runs, which is why abmbln.msg can
        /// be read here.
        /// </summary>
        public MatchingEngineUSLayer(MatchingEngineUS abmbln1)
            : base(abmbln1)
        {
            meo = new MatchingEngineUSObject(abmbln1);
            abmbilFile = new Helper70.abmBioLayerBioFile(abmbln.msg);
            abmbilnsc = new abmBioLayerBioScore(this);
        }
        #endregion
        internal MatchingEngineUSObject meo;
        internal abmBioLayerBioScore abmbilnsc;
        internal int getLowCut()
        {
            return lowCut;
        }
        internal void setLowCut(int x)
        {
            lowCut = x;
        }
        internal int getLHighCut()
        {
            return highCut;
        }
        internal void setHighCut(int x)
        {
            highCut = x;
        }
        /// <summary>
        /// Any value other than 0, 1 or 2 falls back to 0. 0 logs the text-output message, while 1
        /// and 2 both log the HTML message.
        /// </summary>
        public void setNeuralOutputType(int x)
        {
            if (x == 0 || x == 1 || x == 2)
            {
                iOutputType = x;
            }
            else
            {
                iOutputType = 0;
            }
            if (iOutputType == 0)
                appendText("NeuralFilter: Text Output\n");
            else
                appendText("NeuralFilter: Html Output!\n");

        }
        public int getNeuralOutputType()
        {
            return iOutputType;
        }
        /// <summary>
        /// Only negatives are clamped, to 0; there is no upper limit.
        /// </summary>
        public void setThreshold(int x)
        {
            if (x < 0)
            {
                iCutOff = 0;
            }
            else
            {
                iCutOff = x;
            }
        }
        public int getThreshold()
        {
            return iCutOff;
        }
        public void setSensitivity(int x)
        {
            if (x < 0)
            {
                sensitivity = 0;
            }
            else if (x > 100)
            {
                sensitivity = 100;
            }
            else
            {
                sensitivity = x;
            }
        }
        public int getSensitivity()
        {
            return sensitivity;
        }
        /// <summary>
        /// Clamps to 0..50, so 80 is stored as 50.
        /// </summary>
        public void setBlurring(int x)
        {
            if (x < 0)
            {
                blurring = 0;
            }
            else if (x > 50)
            {
                blurring = 50;
            }
            else
            {
                blurring = x;
            }
        }
        public int getBlurring()
        {
            return blurring;
        }

        /// <summary>
        /// Only 0 and 1 are kept, and anything else becomes 0; for example, 2 turns relative
        /// scoring off rather than on. abmBioLayerBioScore.getScore reads this value to decide
        /// whether to scale a score to a percentage.
        /// </summary>
        public void setUseRelativeScore(int x)
        {
            if (x < 0)
            {
                useRelativeScore = 0;
            }
            else if (x > 1)
            {
                useRelativeScore = 0;
            }
            else
            {
                useRelativeScore = x;
            }
        }
        public int getUseRelativeScore()
        {
            return useRelativeScore;
        }
        internal Helper70.abmBioLayerBioFile abmbilFile;
        public bool openFile(string s)
        {
            return abmbilFile.openFile(s);
        }
        public bool isTrained()
        {
            return true;
        }
        /// <summary>
        /// A null argument clears HasSignature but leaves the previously stored imgSig in place.
        /// </summary>
        public bool setSignature(ImageSignature70.ImageSignature imgSig1)
        {
            if (imgSig1 == null)
            {
                HasSignature = false;
                return false;
            }

            this.imgSig = imgSig1;
            HasSignature = true;
            return HasSignature;
        }
        /// <summary>
        /// A null argument leaves HasLibrary and imgLib unchanged and reports the failure through
        /// setText rather than appendText.
        /// </summary>
        public bool setLibrary(ImageLibrary70.ImageLibrary imgLib1)
        {
            if (imgLib1 == null)
            {
                setText("Set Library fails!\n");
                return false;
            }

            this.imgLib = imgLib1;
            HasLibrary = true;
            return HasLibrary;
        }
        /// <summary>
        /// Runs before every 1:N match. A library counts as empty when the sum of its primary and
        /// secondary limits is zero.
        /// </summary>
        private bool check_Train_Lib()
        {
            if (!isTrained())
            {
                appendText("Neural Filter is not Trained!\n");
                return false;
            }
            if (HasLibrary == false)
            {
                appendText("No Master Image Library!\n");
                return false;
            }

            int x = imgLib.getPrimaryLibraryLimit() + imgLib.getSecondaryLibraryLimit();
            if (x == 0)
            {
                appendText("Master Image Library is empty!\n");
                return false;
            }

            return true;
        }
        /// <summary>
        /// Matches the signature stored by setSignature against the stored library.
        /// </summary>
        public bool findMatch()
        {
            bool b = check_Train_Lib();
            if (!b)
            {
                return false;
            }

            return match_1ToN(this.imgSig);
        }
        /// <summary>
        /// Returns null for a null signature, whereas match_1To1 returns an empty Results_1N on
        /// failure, so callers of this method must handle both outcomes.
        /// </summary>
        public Results_1N.Results_1N findMatch11(ImageSignature70.ImageSignature sig, ImageSignature70.ImageSignature sig1)
        {
            if (canPrint)
            {
                appendText("Step 1. Check signature.\n");
            }
            if (sig == null)
            {
                appendText("Invalid Image Signature!\n");
                return null;
            }
            if (sig1 == null)
            {
                appendText("Invalid Image Signature!\n");
                return null;
            }


            if (canPrint)
            {
                appendText("Step 2. Check trained.\n");
            }

            if (!isTrained())
            {
                appendText("Neural Filter is not Trained!\n");
                return null;
            }

            return match_1To1(sig, sig1);
        }
        /// <summary>
        /// Calls the diagnosis directly without the null or trained checks made by findMatch11.
        /// </summary>
        public long findMatch11_Diagnosis(ImageSignature70.ImageSignature sig, ImageSignature70.ImageSignature sig1, int iLevel)
        {
            return (match_1To1_Diagnosis(sig, sig1, iLevel));
        }
        public bool findMatch(ImageSignature70.ImageSignature sig)
        {
            if (canPrint)
            {
                appendText("Step 1. Check signature.\n");
            }
            // Stores the signature first, so a later parameterless findMatch reuses it.
            bool b = setSignature(sig);
            if (!b)
            {
                appendText("Invalid Image Signature!\n");
                return false;
            }
            if (canPrint)
            {
                appendText("Step 2. Check library.\n");
            }
            b = check_Train_Lib();
            if (!b)
            {
                return false;
            }

            if (canPrint)
            {
                appendText("Step 3. matching.\n");
            }
            return match_1ToN(sig);
        }

        public Results_1N.Results_1N getOutput()
        {
            return meo.getOutput();
        }
        private int check()
        {
            return 0;
        }
        /// <summary>
        /// setTrainingInput must run first so that meo matches with the current lowCut, highCut and
        /// output type. Any exception from the match is logged and reported as false.
        /// </summary>
        public bool match_1ToN(ImageSignature70.ImageSignature sig)
        {
            int i = check();
            bool b = meo.setTrainingInput(lowCut, highCut, getNeuralOutputType());
            if (!b)
            {
                appendText("Training data not properly installed: " + i + "\n");
                return false;
            }

            try
            {
                b = meo.match_1ToN(sig);
            }
            catch (Exception e)
            {
                appendText(e.ToString() + "\n");
                return false;
            }

            return b;
        }
        /// <summary>
        /// On a setup failure or an exception, this returns a new empty Results_1N rather than
        /// null.
        /// </summary>
        public Results_1N.Results_1N match_1To1(ImageSignature70.ImageSignature sig, ImageSignature70.ImageSignature sig1)
        {
            int i = check();
            Results_1N.Results_1N out_x = null;

            bool b = meo.setTrainingInput(lowCut, highCut, getNeuralOutputType());
            if (!b)
            {
                appendText("Training data not properly installed: " + i + "\n");
                return (new Results_1N.Results_1N());
            }

            try
            {
                out_x = meo.match_1To1(sig, sig1);
            }
            catch (Exception e)
            {
                appendText(e.ToString() + "\n");
                return (new Results_1N.Results_1N());
            }

            return out_x;
        }
        /// <summary>
        /// Returns -1 on a setup failure or an exception; otherwise it returns meo's value
        /// unchanged.
        /// </summary>
        public long match_1To1_Diagnosis(ImageSignature70.ImageSignature sig, ImageSignature70.ImageSignature sig1, int iLevel)
        {
            int i = check();
            long out_x = 0;

            bool b = meo.setTrainingInput(lowCut, highCut, getNeuralOutputType());
            if (!b)
            {
                appendText("Training data not properly installed: " + i + "\n");
                return (-1);
            }

            try
            {
                out_x = meo.match_1To1_Diagnosis(sig, sig1, iLevel);
            }
            catch (Exception e)
            {
                appendText(e.ToString() + "\n");
                return (-1);
            }

            return out_x;
        }
        public bool match_NToM(ImageLibrary70.ImageLibrary a1_lib, ImageLibrary70.ImageLibrary a2_lib, string outputFile)
        {
            int i = check();
            bool b = meo.setTrainingInput(lowCut, highCut, getNeuralOutputType());
            if (!b)
            {
                appendText("Training data not properly installed: " + i + "\n");
                return false;
            }

            try
            {
                b = meo.match_NToM(a1_lib, a2_lib, outputFile);
            }
            catch (Exception e)
            {
                appendText(e.ToString() + "\n");
                return false;
            }

            if (b == false)
            {
                return b;
            }
            // On success, the written output file is opened through abmbilFile, and openFile's own
            // result is not checked.
            this.openFile(outputFile);
            return true;
        }

        /// <summary>
        /// Loads both text files into fresh libraries tied to the owner's display. It stops at the
        /// first file that fails to load or has zero primary plus secondary entries, before any
        /// matching starts.
        /// </summary>
        public bool findMatchNM(string a1_txt, string a2_txt, string outputFile)
        {
            ImageLibrary70.ImageLibrary imgLib1 = new ImageLibrary70.ImageLibrary(abmbln.display);
            ImageLibrary70.ImageLibrary imgLib2 = new ImageLibrary70.ImageLibrary(abmbln.display);
            bool b = imgLib1.load(a1_txt);

            if (b == false)
            {
                appendText("Input file, " + a1_txt + " fails!\n");
                return false;
            }

            b = imgLib2.load(a2_txt);
            if (b == false)
            {
                appendText("Input file, " + a2_txt + " fails!\n");
                return false;
            }
            int x1 = imgLib1.getPrimaryLibraryLimit() + imgLib1.getSecondaryLibraryLimit();
            if (x1 == 0)
            {
                appendText("Input file, " + a1_txt + " has no data!\n");
                return false;
            }

            x1 = imgLib2.getPrimaryLibraryLimit() + imgLib2.getSecondaryLibraryLimit();
            if (x1 == 0)
            {
                appendText("Input file, " + a2_txt + " has no data!\n");
                return false;
            }

            b = match_NToM(imgLib1, imgLib2, outputFile);

            // Drops both library references and forces a collection so the loaded libraries can be
            // reclaimed before the method returns.
            imgLib1 = null;
            imgLib2 = null;
            System.GC.Collect();

            return b;
        }
        #region Append
        internal void appendText(string s)
        {
            abmbln.appendText(s);
        }
        internal void setText(string s)
        {
            abmbln.setText(s);
        }
        #endregion

    }

    /// <summary>
    /// Scores two templates over their common length, giving each element from 0 to 11 points for
    /// how closely the two values agree.
    /// </summary>
    internal class abmBioLayerBioScore
    {
        /// <summary>
        /// Common template length, overwritten by each scoring call.
        /// </summary>
        int M;
        MatchingEngineUSLayer abmbilb;
        public abmBioLayerBioScore(MatchingEngineUSLayer abmbilb1)
        {
            abmbilb = abmbilb1;
        }
        /// <summary>
        /// Compares elements 0..M-1 only, so any extra elements in the longer template are ignored.
        /// In relative mode the raw count is scaled by c1's score against itself: with M=3 and
        /// non-negative bounds, maxCount is 33, so a raw count of 22 gives 22*100/33 = 66.
        /// </summary>
        internal int getScore(ImageLibrary70.abmBioLayerBioTemplate c1, ImageLibrary70.abmBioLayerBioTemplate c2, int[] bound)
        {
            int N1 = c1.getData().Length;
            int N2 = c2.getData().Length;
            M = Math.Min(N1, N2);
            int d1, d2;
            int count = 0;
            for (int i = 0; i < M; i++)
            {
                d1 = c1.get(i);
                d2 = c2.get(i);

                count += this.compareInt(d1, d2, i, bound);
            }
            bool x = (abmbilb.getUseRelativeScore() == 1);
            if (!x)
            {
                return count;
            }
            int maxCount = this.getMaxScore(M, c1, bound);

            // The multiplication uses long so that a large count cannot overflow before the
            // division; the result is capped at 100.
            count = (int)(count * 100L / maxCount);
            if (count > 100)
            {
                count = 100;
            }

            return count;
        }
        /// <summary>
        /// Derives each element's bound from the two values' average, scaled by scale/100, plus 1;
        /// for example, d1=40, d2=60 and scale=10 give 1 + 100*10/200 = 6. The scores then go
        /// through the bound-array getScore, so relative scoring applies.
        /// </summary>
        internal int getScoreUS(ImageLibrary70.abmBioLayerBioTemplate c1, ImageLibrary70.abmBioLayerBioTemplate c2, int scale)
        {
            int N1 = c1.getData().Length;
            int N2 = c2.getData().Length;
            M = Math.Min(N1, N2);
            int[] bound = new int[M];
            int d1, d2;
            for (int i = 0; i < M; i++)
            {
                d1 = c1.get(i);
                d2 = c2.get(i);

                bound[i] = 1 + (d1 + d2) * scale / 200;
            }

            return getScore(c1, c2, bound);
        }
        /// <summary>
        /// Compares each element of c1 with itself (d=0), which gives the highest count the bounds
        /// allow; getScore uses it as the denominator for the percentage.
        /// </summary>
        private int getMaxScore(int M, ImageLibrary70.abmBioLayerBioTemplate c1, int[] bound)
        {
            int d1, d2;
            int count = 0;
            for (int i = 0; i < M; i++)
            {
                d1 = c1.get(i);
                d2 = d1;
                count += this.compareInt(d1, d2, i, bound);
            }
            return count;
        }
        /// <summary>
        /// Bound is percent of the truncated average, for example d1=41, d2=60 and percent=10 give
        /// 101/2=50, then 50*10/100=5. Unlike the bound-array overload, this one never applies
        /// relative scaling.
        /// </summary>
        internal int getScore(ImageLibrary70.abmBioLayerBioTemplate c1, ImageLibrary70.abmBioLayerBioTemplate c2, int percent)
        {
            M = Math.Min(c1.getData().Length, c2.getData().Length);
            int[] bound = new int[M];
            int d1, d2;
            for (int i = 0; i < M; i++)
            {
                d1 = c1.get(i);
                d2 = c2.get(i);

                // When the product rounds down to 0, only an exact match scores, and it scores the
                // full 11.
                bound[i] = (d1 + d2) / 2 * percent / 100;
            }
            int count = 0;
            for (int i = 0; i < M; i++)
            {
                d1 = c1.get(i);
                d2 = c2.get(i);
                count += this.compareInt(d1, d2, i, bound);
            }
            return count;
        }
        /// <summary>
        /// Counts the thresholds bound*j/10 for j = 10 down to 0 that the difference does not
        /// exceed. With bound 20 and d=7, the thresholds 8, 10, …, 20 (j=4..10) pass, giving 7. A
        /// difference above bound scores 0, and d=0 with a bound of 0 or more scores 11.
        /// </summary>
        private int compareInt(int i1, int i2, int k, int[] bound)
        {
            int d = Math.Abs(i1 - i2);
            int weight = 0;
            for (int j = 10; j >= 0; j--)
            {
                if (d <= bound[k] * j / 10)
                {
                    weight++;
                }
            }
            return weight;
        }
        #region Append
        private void appendText(string s)
        {
            abmbilb.appendText(s);
        }
        private void setText(string s)
        {
            abmbilb.setText(s);
        }
        #endregion
    }

    /// <summary>
    /// Turns two images into signatures and runs a level-1 one-to-one diagnosis on them through the
    /// given layer, returning negative codes for failures before matching.
    /// </summary>
    public class MatchingEngineUSDiagonosis
    {
        private ImageSignature70.ImageSignature imgSig1, imgSig2;
        private SignatureGenerator70.SignatureGenerator sigGen;
        private MatchingEngineUSLayer mr = null;
        public MatchingEngineUSDiagonosis(SignatureGenerator70.SignatureGenerator sigGen1, MatchingEngineUSLayer mr1)
        {
            mr = mr1;
            sigGen = sigGen1;
        }
        /// <summary>
        /// Logs each generated signature. Returns -1 or -2 when generating the first or second
        /// signature throws, and -3 or -4 when that signature's status is 0 or less.
        /// </summary>
        public int runDiagonosis(Bitmap b1, Bitmap b2)
        {
            try
            {
                imgSig1 = sigGen.getSignature(b1);
                appendLine(imgSig1.toString());
            }
            catch (Exception e)
            {
                this.appendLine(e.ToString());
                return -1;
            }
            try
            {
                imgSig2 = sigGen.getSignature(b2);
                appendLine(imgSig2.toString());
            }
            catch (Exception e)
            {
                this.appendLine(e.ToString());
                return -2;
            }

            if (imgSig1.getStatus() <= 0)
            {
                return -3;
            }
            if (imgSig2.getStatus() <= 0)
            {
                return -4;
            }
            // Overload resolution picks the private ImageSignature overload here, since the
            // arguments are signatures.
            return runDiagonosis(imgSig1, imgSig2);
        }
        /// <summary>
        /// Returns -1 or -2 when the first or second path cannot be loaded as a Bitmap. The first
        /// bitmap is disposed if the second fails, and both are disposed after the run, whatever
        /// its outcome.
        /// </summary>
        public int runDiagonosis(string s1, string s2)
        {
            Bitmap b1, b2;
            try
            {
                b1 = new Bitmap(s1);
            }
            catch (Exception e)
            {
                this.appendLine(e.ToString());
                return -1;
            }
            try
            {
                b2 = new Bitmap(s2);
            }
            catch (Exception e)
            {
                b1.Dispose();
                this.appendLine(e.ToString());
                return -2;
            }

            try
            {
                return runDiagonosis(b1, b2);
            }
            finally
            {
                b1.Dispose();
                b2.Dispose();
            }
        }
        /// <summary>
        /// Maps the diagnosis value -999 to 0 and passes every other value through, truncated to
        /// int, including -1 from a failed match_1To1_Diagnosis.
        /// </summary>
        private int runDiagonosis(ImageSignature70.ImageSignature i1, ImageSignature70.ImageSignature i2)
        {
            long w = 0;

            w = mr.findMatch11_Diagnosis(i1, i2, 1);
            if (w != -999)
            {
                return ((int)w);
            }

            return 0;
        }

        #region appendText
        private void appendText(string s)
        {
            mr.appendText(s);
        }
        private void appendLine(string s)
        {
            mr.appendText(s + "\n");
        }
        #endregion
    }
}
