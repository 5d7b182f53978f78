/*
 * Reads a tab-separated match list from a text file and exposes training-layer settings through a
 * facade. abmBioLayerBioMatchList opens the file named in getSWStart and reads a count N from the
 * first line. It then parses N lines of three fields into one reusable record, which it stores
 * into an N-by-3 record array; each step reports problems through the shared MessageWindow and
 * returns false. MatchingEngineTrainingBF70 owns that MessageWindow and forwards filter, mode,
 * scale and training calls to abmbln, writing search parameters straight into abmbln.abmbilsw.
 * MatchingEngineBFTraingLayerData holds filter tables, images, mask values and two parameter sets,
 * and clamps the filter index, mode and scale as they are set.
 */
using System;
using Peldador.TransApplet70.Helper70;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using Peldador.TransApplet70.ImageLibrary70;

namespace Peldador.TransApplet70.MatchingEngineTrainingBF70
{
    class abmBioLayerBioMatchList
    {
        /// <summary>
        /// Fixed field count per record; readHeader sizes both the working record and the array
        /// with it, and readRecord splits exactly this many fields.
        /// </summary>
        const int M = 3;
        char c;

        MessageWindow msg;
        System.IO.StreamReader input;
        bool canPrint;
        abmFile abmf;
        string sFileName;

        int N;
        /// <summary>
        /// Single working record that readRecord refills for every line; readArray then hands it to
        /// y at index i.
        /// </summary>
        abmBioLayerBioMatchRecord x;
        abmBioLayerBioMatchRecordArray y;


        public abmBioLayerBioMatchList(MessageWindow msg1)
        {
            c = '\r';
            msg = msg1;
            sFileName = "aout.txt";
            abmf = new abmFile(msg1);
        }

        /// <summary>
        /// Opens sFileName as a text reader; on any exception, such as a missing file, it reports
        /// the name and returns false, so getSWRead stops before reading.
        /// </summary>
        public bool setup()
        {
            System.IO.FileInfo fileinfo = new System.IO.FileInfo(sFileName);
            try
            {
                input = fileinfo.OpenText(); ;
            }
            catch
            {
                appendText("Cannot open file: " + sFileName + "\n");
                return false;
            }
            return true;
        }

        public bool cleanup()
        {
            try
            {
                input.Close();
            }
            catch (System.IO.IOException)
            {
                appendText("File not closed properly\n");
                return false;
            }
            return true;
        }

        /// <summary>
        /// The first line must hold the record count N, with surrounding whitespace allowed; a null
        /// (end of file) or empty first line is reported as an empty file. Both containers are
        /// allocated only here, so readRecord and readArray depend on this running first. A
        /// non-numeric line makes int.Parse throw and ends in the generic read error.
        /// </summary>
        public bool readHeader()
        {
            string s = "";
            string s1 = "";
            try
            {
                s = input.ReadLine();
                if (s == null)
                {
                    appendText("Empty file!\n");
                    return false;
                }
                if (s == "")
                {
                    appendText("Empty file!\n");
                    return false;
                }
                s1 = s.Trim();
                N = int.Parse(s1);
                x = new abmBioLayerBioMatchRecord(M);
                y = new abmBioLayerBioMatchRecordArray(N, M);
            }
            catch
            {
                appendText("Error during read from file\n");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Splits one line into M fields at tab characters, cutting each consumed field plus its
        /// tab off the front of s. Field 0 is stored unchanged, the middle fields get ".jpg"
        /// appended, and the text after the last tab is trimmed and also given ".jpg". Example:
        /// "12\tabc\tdef " stores "12", "abc.jpg", "def.jpg". Too few tabs make IndexOf return -1
        /// and Substring throw, as does a null line at end of file; both are caught, reported and
        /// return false.
        /// </summary>
        public bool readRecord()
        {
            string s = "";
            try
            {
                s = input.ReadLine();
            }
            catch
            {
                appendText("Error during read from file\n");
                return false;
            }

            // With a zero or negative count no parsing happens and the line still counts as read
            // successfully.
            if ((M > 0) && (N > 0))
            {
                try
                {
                    string s1;
                    int iPos1 = 0, iPos2 = 0, i;
                    string s2;
                    for (i = 0; i < M - 1; i++)
                    {
                        iPos2 = (s.IndexOf("\t"));

                        s1 = s.Substring(iPos1, iPos2 - iPos1);
                        s = s.Substring(iPos2 + 1);
                        if (i > 0)
                            s2 = s1 + ".jpg";
                        else
                            s2 = s1;
                        x.set(s2, i);
                    }
                    // After the loop i equals M - 1, so the trimmed tail goes into the last slot.
                    s1 = s;
                    if (canPrint)
                        appendText("s1 = " + s1 + "\n");
                    s1 = this.checkString(s1);
                    s2 = s1 + ".jpg";
                    x.set(s2, i);
                }
                catch
                {
                    appendText("abmTemplateTest:  array index out of bound!\n");
                    return false;
                }
            }
            return true;
        }

        string checkString(string sTmp)
        {
            return sTmp.Trim();
        }

        /// <summary>
        /// Reads up to N lines and stops at the first readRecord failure; the result is false if
        /// any record failed.
        /// </summary>
        bool readArray()
        {
            bool b = true;
            int i;
            for (i = 0; i < N && b != false; i++)
            {
                b = readRecord();
                y.set(x, i);
            }
            return b;
        }

        void printRecord()
        {
            int i;
            for (i = 0; i < M; i++)
                appendText("\t" + x.get(i));
            appendText("\n");
        }

        void printArray()
        {
            int i;
            for (i = 0; i < N; i++)
            {
                x = y.get(i);
                appendText(i + ">");
                printRecord();
            }
        }

        /// <summary>
        /// Runs the full read in the required order: open, header, records, close. Each step
        /// returns false on failure and the chain stops there; the diagnostic prints only happen
        /// when canPrint is set.
        /// </summary>
        public bool getSWRead()
        {
            bool b;
            b = setup();
            if (canPrint)
                appendText("File opend.\n");
            if (!b)
                return b;
            b = readHeader();
            if (canPrint)
                appendText("\nN= " + N + "\n");
            if (!b)
                return b;
            b = readArray();
            if (!b)
                return b;
            if (canPrint)
                printArray();
            b = cleanup();
            if (!b)
                return b;
            if (canPrint)
                appendText("File closed.\n");
            return true;
        }

        public bool getSWCompare()
        {
            return getSWRead();
        }

        /// <summary>
        /// Stores the file name before reading, since setup opens whatever sFileName holds; the
        /// trailing newline is written whether or not the read succeeded.
        /// </summary>
        public bool getSWStart(string fn)
        {

            bool b = false;
            if (canPrint)
                appendText("abmMatchList \n");

            sFileName = fn;

            b = getSWCompare();

            appendText("\n");
            return b;
        }

        /// <summary>
        /// Returns the array filled by the last read, or null if no header has been read on this
        /// instance.
        /// </summary>
        public abmBioLayerBioMatchRecordArray getArray()
        {
            return y;
        }

        internal void appendText(string s)
        {
            msg.appendText(s);
        }

        internal void setText(string s)
        {
            msg.setText(s);
        }
    }

    /// <summary>
    /// Wraps one training layer and one MessageWindow built on the given RichTextBox; nearly every
    /// method forwards to abmbln.
    /// </summary>
    public class MatchingEngineTrainingBF70 : I_MatchingEngineTrainingBF70
    {
        internal RichTextBox display;
        internal MessageWindow msg;
        /// <summary>
        /// State codes: UNTRAINED is 0 by default, TRAINED 1 and BYPASS 2; these are plain public
        /// fields, not constants.
        /// </summary>
        public int UNTRAINED;
        public int TRAINED = 1;
        public int BYPASS = 2;
        public MatchingEngineBFTraingLayer abmbln;
        internal bool canPrint;
        public MatchingEngineTrainingBF70(RichTextBox display1)
        {
            display = display1;
            msg = new MessageWindow(display);
            abmbln = new MatchingEngineBFTraingLayer(this);
        }

        public int getBioFilter()
        {
            return abmbln.getBioFilterID();
        }

        public void setBioFilter(int x)
        {
            abmbln.setBioFilter(x);
        }

        public void setBioFilterMode(int x)
        {
            abmbln.setBioFilterMode(x);
        }

        public int getBioFilterMode()
        {
            return abmbln.getBioFilterMode();
        }

        public void setBioFilterFaultScale(int x)
        {
            abmbln.setBioFilterScale(x);
        }

        public int getBioFilterFaultScale()
        {
            return abmbln.getBioFilterScale();
        }

        public bool isTrained()
        {
            return abmbln.trained;
        }

        /// <summary>
        /// Stores the result of train in abmbln.trained, so isTrained reflects the last attempt,
        /// whether it succeeded or failed.
        /// </summary>
        public bool train(string templateFile, string matchFile)
        {
            abmbln.trained = abmbln.train(templateFile, matchFile);
            return abmbln.trained;
        }

        public int check()
        {
            return abmbln.check();
        }

        public bool setScale()
        {
            return abmbln.setScale();
        }

        /// <summary>
        /// The parameter setters write directly into abmbln.abmbilsw. The array setters refuse null
        /// and store the caller's array reference itself, so later changes the caller makes to that
        /// array are seen by the layer.
        /// </summary>
        public bool setParameterM(int M)
        {
            abmbln.abmbilsw.M = M;
            return true;
        }

        public bool setParameterRadius(int[] bound)
        {
            if (bound == null)
                return false;

            abmbln.abmbilsw.radius = bound;
            return true;
        }

        public bool setParameterRelativeRadius(int[] bound_percent)
        {
            if (bound_percent == null)
                return false;

            abmbln.abmbilsw.relativeRadius = bound_percent;
            return true;
        }

        public bool setParameterType(int[] bound_type)
        {
            if (bound_type == null)
                return false;
            abmbln.abmbilsw.type = bound_type;
            return true;
        }

        /// <summary>
        /// Overrides the trained flag without training and returns the value just stored.
        /// </summary>
        public bool setIsTrained(bool trainFlag)
        {

            abmbln.trained = trainFlag;
            return abmbln.trained;
        }

        public bool IsWindowsVersion
        {
            get
            {
                return msg.IsWindowsVersion;
            }
            set
            {
                msg.IsWindowsVersion = value;
            }
        }
        public abmBioLayerBioDataSW getAbmbilsw()
        {
            return abmbln.getAbmbilsw();
        }

        public abmBioLayerBioDataSW getAbmbilsw_Scaled()
        {
            return abmbln.getAbmbilsw_Scaled();
        }



        internal void appendText(string s)
        {
            msg.appendText(s);
        }

        internal void setText(string s)
        {
            msg.setText(s);
        }


    }



    /// <summary>
    /// Plain holder for a parameter set: per-field radius, relative radius and type arrays plus the
    /// count M.
    /// </summary>
    public class abmBioLayerBioDataSW
    {
        public int[] radius;
        public int[] relativeRadius;
        public int[] type;
        public int M;

        public abmBioLayerBioDataSW()
        {
        }
    }

    /// <summary>
    /// Shared state for the training layer: filter tables, input coordinate arrays, two images,
    /// mask values and both parameter sets.
    /// </summary>
    public class MatchingEngineBFTraingLayerData
    {
        internal const int NumberOfBioFilter = 20;

        internal bool canPrint;

        internal int[] inputArray;
        internal int[] inputArrayX;
        internal int[] inputArrayY;

        internal int new_w;
        internal int new_h;
        internal int sum;
        Bitmap b;
        internal Bitmap b1;
        internal Bitmap b2;

        /// <summary>
        /// Each row of this jagged array starts out null, so theBioFilter is null after
        /// setBioFilter unless that row has been filled; getBioFilterSize and getTeamplateSize read
        /// its Length and need a filled row.
        /// </summary>
        internal int[][] bioFilter = new int[NumberOfBioFilter][];
        internal int[] theBioFilter;
        internal bool useID;
        internal bool useMask;
        public int[] templateArray;
        internal int[] colorTemplateArray;
        internal int[] countingTemplateArray;
        internal int ColorArraySize = 100;
        internal bool abmBioFilterStatus = true;
        internal StringBuilder sb;

        internal int iBioFilterPercent = 20;
        internal int iBioFilter;
        internal int iMode;
        internal int iFinal;
        public int iOutputType;
        internal int iCutOff;

        internal int maskX;
        internal int maskY;
        internal int maskW;
        internal int maskH;

        internal int blurring;
        internal int sensitivity;
        internal int useRelativeScore;

        /// <summary>
        /// Two separate parameter sets; setSW replaces only abmbilsw and leaves abmbilsw_Scaled
        /// untouched.
        /// </summary>
        public abmBioLayerBioDataSW abmbilsw = new abmBioLayerBioDataSW();
        public abmBioLayerBioDataSW abmbilsw_Scaled = new abmBioLayerBioDataSW();

        internal bool trained = true;

        internal abmBioLayerBioDataSW getSW()
        {
            return abmbilsw;
        }

        internal void setSW(abmBioLayerBioDataSW abmbilsw1)
        {
            this.abmbilsw = abmbilsw1;
        }

        /// <summary>
        /// Clamps the index into 0 to NumberOfBioFilter - 1 rather than rejecting it: -3 selects
        /// row 0 and 25 selects row 19.
        /// </summary>
        public void setBioFilter(int iCode)
        {
            if (iCode < 0)
                iBioFilter = 0;
            else if (iCode >= NumberOfBioFilter)
                iBioFilter = NumberOfBioFilter - 1;
            else
                iBioFilter = iCode;
            theBioFilter = this.bioFilter[iBioFilter];
        }
        public int getBioFilterID()
        {
            return iBioFilter;
        }

        public void setBioFilterStatus(bool b)
        {
            abmBioFilterStatus = b;
        }

        public bool getBioFilterStatus()
        {
            return this.abmBioFilterStatus;
        }


        public int[] getBioFilter()
        {
            return theBioFilter;
        }


        public int getBioFilterSize()
        {
            return theBioFilter.Length;
        }

        public void setInputArray(int[] ia)
        {
            this.inputArray = ia;
        }

        public void setInputArrayX(int[] ia)
        {
            this.inputArrayX = ia;
        }

        public void setInputArrayY(int[] ia)
        {
            this.inputArrayY = ia;
        }



        public int getTeamplateSize()
        {
            return theBioFilter.Length;
        }

        public void setSum(int i)
        {
            sum = i;
        }

        public int getSum()
        {
            return sum;
        }

        public void setImage1(Bitmap b1a)
        {
            this.b1 = b1a;
        }

        public Bitmap getImage1()
        {
            return b1;
        }

        public void setImage2(Bitmap b2a)
        {
            this.b2 = b2a;
        }

        public Bitmap getImage2()
        {
            return b2;
        }

        public void setReducedW(int i)
        {
            new_w = i;
        }
        public void setReducedH(int i)
        {
            new_h = i;
        }


        public abmBioLayerBioDataSW getAbmbilsw()
        {
            return this.abmbilsw;
        }

        public abmBioLayerBioDataSW getAbmbilsw_Scaled()
        {
            return this.abmbilsw_Scaled;
        }





        /// <summary>
        /// Only modes 0 and 1 are accepted; any other value, such as 2, resets the mode to 0.
        /// </summary>
        public void setBioFilterMode(int x)
        {
            if (x >= 0 && x <= 1)
                this.iMode = x;
            else
                this.iMode = 0;
        }

        public int getBioFilterMode()
        {
            return this.iMode;
        }

        /// <summary>
        /// Clamps the percentage into 0 to 100, so 150 becomes 100 and -5 becomes 0; the default is
        /// 20.
        /// </summary>
        public void setBioFilterScale(int x)
        {
            if (x < 0)
                this.iBioFilterPercent = 0;
            else if (x > 100)
                this.iBioFilterPercent = 100;
            else
                this.iBioFilterPercent = x;
        }

        public int getBioFilterScale()
        {
            return this.iBioFilterPercent;
        }

        internal bool useLinkLabel = false;
        internal string linkLabel = "";
        internal string linkPath = "";

    }
}
