/*
 * Reads a table of numeric feature records from a text file and finds which records match each
 * other within per-field tolerances. The first line gives the record count N, and the second the
 * column count, of which all but seven are numeric fields. Each later line holds those integers, a
 * directory and a file name, and is parsed into one working record that is stored into an N-by-M
 * array. compareRecord decides a match from the bound, bound_percent and bound_type arrays, and
 * the Compare variants loop over record pairs. Text output is buffered in sb, while Compare1
 * writes through abmf to the file opened by start1.
 */
using System;
using Peldador.TransApplet70.Helper70;
using System.Windows.Forms;
using System.Text;
using Peldador.TransApplet70.ImageLibrary70;
using System.IO;

namespace Peldador.TransApplet70.MatchingEngineTrainingBF70
{
    class abmBioLayerBioTemplateTest
    {
        char c;

        MessageWindow msg;
        internal abmBioLayerBioFile abmbilFile;
        StreamReader input;
        bool canPrint;
        abmFile abmf;
        string sFileName;
        StringBuilder sb;

        int N;
        int M;
        /// <summary>
        /// Per-field tolerances indexed by field number: bound holds the absolute limit and
        /// bound_percent the relative limit used by the compareInt overloads.
        /// </summary>
        int[] bound;
        int[] bound_percent;

        int[] bound_type;  //   0 : Difference <= an absolute boundary
//                               or Difference size <= a percent boundary
                     //   1:  value is positioin, use x
                     //   2:  value is position, use y

        abmBioLayerBioTemplate x;
        abmBioLayerBioTemplateArray y;


        public abmBioLayerBioTemplateTest(MessageWindow msg1)
        {
            // c is appended after names in the older Compare1 variants.
            c = '\r';
            msg = msg1;
            sFileName = "aout.txt";
            abmf = new abmFile(msg1);
            abmbilFile = new abmBioLayerBioFile(msg1);
        }

        public bool setup()
        {
            FileInfo fileinfo = new FileInfo(sFileName);
            try
            {
                input = fileinfo.OpenText();
            }
            catch
            {
                appendText("Cannot Open File: " + sFileName + "\n");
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
            catch
            {
                appendText("File not closed properly\n");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads N from the first line and the column count from the second, subtracting 7 to get
        /// the number of numeric fields M: a second line of "12" gives M = 5. The three tolerance
        /// arrays are created here holding M zeros each, and the working record and the N-by-M
        /// array are allocated too, so every later read or compare needs this to have run. A
        /// missing or non-numeric line throws and is reported with the file name.
        /// </summary>
        public bool readHeader()
        {
            try
            {
                string s = input.ReadLine();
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
                string s1 = s.Trim();
                N = int.Parse(s1);
                s = input.ReadLine();
                s1 = s.Trim();
                M = int.Parse(s1) - 7;

                bound = new int[M];
                bound_percent = new int[M];
                bound_type = new int[M];
                x = new abmBioLayerBioTemplate(M);
                y = new abmBioLayerBioTemplateArray(N, M);
            }
            catch
            {
                appendText("Error during read first two lines from file, " + sFileName + "!\n");
                return false;
            }
            return true;
        }

        void printHeader()
        {
            int i;
            appendText("h>");
            for (i = 0; i < M; i++)
                appendText(" " + bound[i]);
            appendText("\nh>");
            for (i = 0; i < M; i++)
                appendText(" " + bound_percent[i]);
            appendText("\nh>");
            for (i = 0; i < M; i++)
                appendText(" " + bound_type[i]);
            appendText("\n");
        }

        /// <summary>
        /// Parses M tab-terminated integers, then a tab-terminated directory and a tab-terminated
        /// file name, into the working record x; any text after the file name's tab is dropped.
        /// Example with M = 2: "3\t8\tdir\tf.jpg\t" gives values 3 and 8, directory "dir" and file
        /// "f.jpg". A missing tab makes IndexOf return -1 and Substring throw, and a non-integer
        /// makes int.Parse throw; these cases and a null line at end of file are reported and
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

            if ((M > 0) && (N > 0))
            {
                try
                {
                    string s1;
                    int iPos1 = 0, iPos2 = 0, i, l;
                    for (i = 0; i < M; i++)
                    {
                        iPos2 = (s.IndexOf("\t"));

                        s1 = s.Substring(iPos1, iPos2 - iPos1);
                        s = s.Substring(iPos2 + 1);
                        l = int.Parse(s1);
                        x.set(l, i);
                    }
                    iPos2 = s.IndexOf("\t");
                    x.setDir(s.Substring(iPos1, iPos2 - iPos1));
                    s = s.Substring(iPos2 + 1);
                    iPos2 = s.IndexOf("\t");
                    x.setFileName(s.Substring(iPos1, iPos2 - iPos1));
                    s = s.Substring(iPos2 + 1);
                }
                catch
                {
                    appendText("abmTemplateTest: array index out of bound!\n");
                    return false;
                }
            }
            return true;
        }

        void printRecord()
        {
            int i;
            for (i = 0; i < M; i++)
                appendText(" " + x.get(i));
            appendText(" " + x.getDir());
            appendText(" " + x.getFileName());
            appendText("\n");
        }

        void printFileRecord()
        {
            appendText(" " + x.getDir());
            appendText(" " + x.getFileName());
            appendText("\n");
        }

        /// <summary>
        /// Fills y with up to N records and stops after the first line that fails to parse.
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

        void printFileArray()
        {
            int i;
            for (i = 0; i < N; i++)
            {
                x = y.get(i);
                appendText(i + ">");
                printFileRecord();
            }
        }

        /// <summary>
        /// Runs setup, readHeader, readArray and cleanup in that order, printing N, M and the three
        /// tolerance rows; read1 does the same without printing.
        /// </summary>
        public void read()
        {
            setup();
            readHeader();
            appendText("N= " + N + "\nM= " + M + "\n");
            printHeader();
            readArray();
            cleanup();
        }

        public void read1()
        {
            setup();
            readHeader();
            readArray();
            cleanup();
        }

        //
        // 0 : compare two integers, does any of them differ less than the bound
        bool compareInt(int i1, int i2, int k)
        {
            // Dispatches on the field's bound_type: 1 goes to compareInt_x, 2 to compareInt_y, and
            // 0 or any other value to compareInt0.
            if (bound_type[k] == 0)
                return compareInt0(i1, i2, k);
            if (bound_type[k] == 1)
                return compareInt_x(i1, i2, k);
            if (bound_type[k] == 2)
                return compareInt_y(i1, i2, k);
            return compareInt0(i1, i2, k);
        }

        /// <summary>
        /// Both tests must pass. The absolute difference must be at most bound[k], and the
        /// difference as a percentage of the pair's mean (diff * 200 / sum, integer division) must
        /// be at most bound_percent[k]. Example: 50 and 40 give diff 10 and 2000 / 90 = 22 percent,
        /// so with bound 15 and bound_percent 20 the absolute test passes but the relative one
        /// fails. A sum of zero counts as a relative pass.
        /// </summary>
        bool compareInt0(int i1, int i2, int k)
        {
            int iDiff;
            int iPercent;
            bool bAbsolute;
            bool bRelative;
            iDiff = Math.Abs(i1 - i2);
            if (iDiff <= bound[k])
                bAbsolute = true;
            else
                bAbsolute = false;
            int sum = i1 + i2;
            if (sum == 0)
                bRelative = true;
            else
            {
                iPercent = iDiff * 200 / sum;
                if (iPercent <= bound_percent[k])
                    bRelative = true;
                else
                    bRelative = false;
            }
            if (bAbsolute)
                return bRelative;
            return false;
        }

        /// <summary>
        /// Works like compareInt0, but the difference is the smaller of |i1 - i2| and |i1 + i2 -
        /// 72|, and both tests use that smaller value. Example: 70 and 3 give 67 and |73 - 72| = 1,
        /// so the difference used is 1.
        /// </summary>
        bool compareInt_x(int i1, int i2, int k)
        {
            int iDiff;
            int iDiffTemp;
            int iDiff360;
            int iPercent;
            bool bAbsolute;
            bool bRelative;
            iDiff = Math.Abs(i1 - i2);
            iDiffTemp = Math.Abs(i1 - 72 + i2);
            iDiff360 = Math.Min(iDiff, iDiffTemp);
            if (iDiff360 <= bound[k])
                bAbsolute = true;
            else
                bAbsolute = false;
            int sum = i1 + i2;
            if (sum == 0)
                bRelative = true;
            else
            {
                iPercent = iDiff360 * 200 / sum;
                if (iPercent <= bound_percent[k])
                    bRelative = true;
                else
                    bRelative = false;
            }
            if (bAbsolute)
                return bRelative;
            return false;
        }

        /// <summary>
        /// Same as compareInt_x with 93 in place of 72: 90 and 5 give min(85, 2) = 2.
        /// </summary>
        bool compareInt_y(int i1, int i2, int k)
        {
            int iDiff;
            int iDiffTemp;
            int iDiff360;
            int iPercent;
            bool bAbsolute;
            bool bRelative;
            iDiff = Math.Abs(i1 - i2);
            iDiffTemp = Math.Abs(i1 - 93 + i2);
            iDiff360 = Math.Min(iDiff, iDiffTemp);
            if (iDiff360 <= bound[k])
                bAbsolute = true;
            else
                bAbsolute = false;
            int sum = i1 + i2;
            if (sum == 0)
                bRelative = true;
            else
            {
                iPercent = iDiff360 * 200 / sum;
                if (iPercent <= bound_percent[k])
                    bRelative = true;
                else
                    bRelative = false;
            }
            if (bAbsolute)
                return bRelative;
            return false;
        }

        //
        // 3 : compare two integers, does any of the four combinations differ less than the bound
        bool compareInt(int i1, int i2, int j1, int j2, int k)
        {
            // Compares the pair (i1, j1) from one record with (i2, j2) from the other, using
            // tolerances k and k + 1. The absolute tests accept either the direct or the crossed
            // pairing for each value (i1 against i2 or j2, j1 against j2 or i2), while the
            // percentage tests use only the direct differences. Any failed test returns false at
            // once.
            int iDiff;
            int iDiffTemp;
            int iDiff_Swap;
            bool bAbsolute = true;
            bool bRelative = true;
            iDiff = Math.Abs(i1 - i2);
            iDiffTemp = Math.Abs(i1 - j2);

            iDiff_Swap = Math.Min(iDiff, iDiffTemp);
            if (iDiff_Swap <= bound[k])
                bAbsolute = true;
            else
                return false;

            iDiff = Math.Abs(j1 - j2);
            iDiffTemp = Math.Abs(j1 - i2);
            iDiff_Swap = Math.Min(iDiff, iDiffTemp);
            if (iDiff_Swap <= bound[k + 1])
                bAbsolute = true;
            else
                return false;

            // Example: (10, 50) against (50, 10) passes both absolute tests with a crossed
            // difference of 0, but the direct difference of 40 gives 40 * 200 / 60 = 133 percent,
            // which fails unless bound_percent[k] is at least 133.
            int iPercent, sum;
            sum = i1 + i2;
            iDiff = Math.Abs(i1 - i2);
            if (sum == 0)
                bRelative = true;
            else
            {
                iPercent = iDiff * 200 / sum;
                if (iPercent <= bound_percent[k])
                    bRelative = true;
                else
                    return false;
            }

            sum = j1 + j2;
            iDiff = Math.Abs(j1 - j2);
            if (sum == 0)
                bRelative = true;
            else
            {
                iPercent = iDiff * 200 / sum;
                if (iPercent <= bound_percent[k + 1])
                    bRelative = true;
                else
                    return false;
            }

            if (bAbsolute)
                return bRelative;
            return false;
        }

        /// <summary>
        /// A record matches only if every checked field passes. The first pass checks each field
        /// whose type is not 3 on its own. The second pass treats each type-3 field i as the first
        /// of a pair with field i + 1. That loop stops before the last index, so a type-3 last
        /// field is never compared, and field i + 1 of a pair is also checked alone in the first
        /// pass unless its own type is 3.
        /// </summary>
        bool compareRecord(
            abmBioLayerBioTemplate c1,
            abmBioLayerBioTemplate c2)
        {
            int i, type;
            bool b = true;

            for (i = 0; i < M && (b != false); i++)
            {
                type = bound_type[i];
                if (type == 3) continue;
                int i1 = c1.get(i);
                int i2 = c2.get(i);

                b = b && compareInt(i1, i2, i);
            }
            if (b == false)
                return false;

            for (i = 0; i < (M - 1) && (b != false); i++)
            {
                type = bound_type[i];
                if (type == 3)
                {
                    int i1 = c1.get(i);
                    int i2 = c2.get(i);
                    int j1 = c1.get(i + 1);
                    int j2 = c2.get(i + 1);
                    b = b && compareInt(i1, i2, j1, j2, i);
                    // Skips the partner field so that it does not start a pair of its own.
                    i++;
                }
            }

            return b;
        }

        void printCompareRecord(abmBioLayerBioTemplate c1, abmBioLayerBioTemplate c2)
        {
            bool p;
            p = compareRecord(c1, c2);
            appendText("Compare records:" + p + "\n");
        }

        /// <summary>
        /// Tests each record against all N records, itself included at j == i, and prints each
        /// match's file name.
        /// </summary>
        public void Compare_old()
        {
            int i, j, counter, sum = 0;
            abmBioLayerBioTemplate x1;
            bool error = false;
            read();
            for (i = 0; i < N; i++)
            {
                x = y.get(i);
                counter = 0;
                appendText("" + i + ": " + x.getFileName() + "\n\t");
                for (j = 0; j < N; j++)
                {
                    x1 = y.get(j);
                    if (compareRecord(x, x1))
                    {
                        counter++;
                        appendText(x1.getFileName() + " ");
                    }
                }
                sum += counter;
                appendText("==>" + counter + "\n");
                if (counter == 1)
                {
                    appendText("Error:\n");
                    x = y.get(i);
                    error = true;
                }
            }
            appendText("sum= " + sum + "\n");
            if (error)
                appendText("Error!\n");
        }

        /// <summary>
        /// Tests each record only against the records after it, so each unordered pair is tried
        /// once and sum is the number of matching pairs; with N = 3 the pairs are (0,1), (0,2) and
        /// (1,2). A record with exactly one later match is flagged with "Error:" and triggers the
        /// final error line; zero or several matches are not flagged.
        /// </summary>
        public void Compare()
        {
            int i, j, counter, sum = 0;
            abmBioLayerBioTemplate x1;
            bool error = false;
            read();

            for (i = 0; i < N; i++)
            {
                x = y.get(i);
                counter = 0;
                appendText("" + i + ": " + x.getFileName() + "\n\t");
                for (j = i + 1; j < N; j++)
                {
                    x1 = y.get(j);
                    if (compareRecord(x, x1))
                    {
                        counter++;
                        appendText(x1.getFileName() + " ");
                    }
                }
                sum += counter;
                appendText("==>" + counter + "\n");
                if (counter == 1)
                {
                    appendText("Error:\n");
                    x = y.get(i);
                    error = true;
                }
            }
            appendText("sum= " + sum + "\n");
            if (error)
                appendText("Error!\n");
        }

        /// <summary>
        /// Mirrors Compare but looks only at earlier records, j &lt; i.
        /// </summary>
        public void Compare_old1()
        {
            int i, j, counter, sum = 0;
            abmBioLayerBioTemplate x1;
            bool error = false;
            read();
            for (i = 0; i < N; i++)
            {
                x = y.get(i);
                counter = 0;
                this.appendText("" + i + ": " + x.getFileName() + "\n\t");
                for (j = 0; j < i; j++)
                {
                    x1 = y.get(j);
                    if (compareRecord(x, x1))
                    {
                        counter++;
                        appendText(x1.getFileName() + " ");
                    }
                }
                sum += counter;
                this.appendText("==>" + counter + "\n");
                if (counter == 1)
                {
                    this.appendText("Error:\n");
                    x = y.get(i);
                    error = true;
                }
            }
            this.appendText("sum= " + sum + "\n");
            if (error)
                this.appendText("Error!\n");
        }

        /// <summary>
        /// Reads the file and lists only each record's directory and file name.
        /// </summary>
        public void Compare_test()
        {
            read();
            printFileArray();
        }

        /// <summary>
        /// Order matters here: sb must exist before Compare writes to it through appendText, and
        /// its text is copied to msg before cleanRAM drops the arrays and the buffer.
        /// </summary>
        public void start(string fn)
        {
            sb = new StringBuilder();
            sFileName = fn;
            Compare();
            msg.setText(sb.ToString());
            cleanRAM();
        }

        /// <summary>
        /// Text-buffer form of the pair search over all N partners, itself included, with c after
        /// each name.
        /// </summary>
        public void Compare1_old()
        {
            int i, j, counter, sum = 0;
            abmBioLayerBioTemplate x1;
            read1();
            for (i = 0; i < N; i++)
            {
                x = y.get(i);
                counter = 0;
                appendText(x.getDir() + x.getFileName() + c + "\n");
                for (j = 0; j < N; j++)
                {
                    x1 = y.get(j);
                    if (compareRecord(x, x1))
                    {
                        counter++;
                        appendText(x1.getDir() + x1.getFileName() + c + "\n");
                    }
                }
                sum += counter;
                appendText("" + c + "\n");
            }

            appendText("Total Number of Matches = " + sum + c + "\n");
        }

        /// <summary>
        /// Writes the once-per-pair search to the output file through appendText1. For each record
        /// it writes the directory plus file name, then the names of its later matches, then an
        /// empty line; the total match count comes last. abmf must already be open, which start1
        /// ensures.
        /// </summary>
        public  void Compare1()
        {
            int i, j, counter, sum = 0;
            abmBioLayerBioTemplate x1;
            read1();
            for (i = 0; i < N; i++)
            {
                x = y.get(i);
                counter = 0;
                appendText1(x.getDir() + x.getFileName());
                for (j = i + 1; j < N; j++)
                {
                    x1 = y.get(j);
                    if (compareRecord(x, x1))
                    {
                        counter++;
                        appendText1(x1.getDir() + x1.getFileName());
                    }
                }
                sum += counter;
                appendText1("");
            }
            appendText1("Total Number of Matches = " + sum);
        }

        public void Compare1_old1()
        {
            int i, j, counter, sum = 0;
            abmBioLayerBioTemplate x1;
            read1();
            for (i = 0; i < N; i++)
            {
                x = y.get(i);
                counter = 0;
                appendText(x.getDir() + x.getFileName() + c + "\n");
                for (j = 0; j < i; j++)
                {
                    x1 = y.get(j);
                    if (compareRecord(x, x1))
                    {
                        counter++;
                        appendText(x1.getDir() + x1.getFileName() + c + "\n");
                    }
                }
                sum += counter;
                appendText("" + c + "\n");
            }

            appendText("Total Number of Matches = " + sum + c + "\n");
        }

        public void Compare1_test()
        {
            int i, j, counter, sum = 0;
            abmBioLayerBioTemplate x1;
            read1();
            for (i = 0; i < N; i++)
            {
                x = y.get(i);
                counter = 0;
                appendText(x.getDir() + x.getFileName() + "\n");
                for (j = 0; j < N; j++)
                {
                    x1 = y.get(j);
                    if (compareRecord(x, x1))
                    {
                        counter++;
                        appendText(x1.getDir() + x1.getFileName() + "\n");
                    }
                }
                sum += counter;
                appendText("\n");
            }


        }

        /// <summary>
        /// Opens the output file before Compare1 writes to it and closes it afterwards; the
        /// "generated" note goes to the sb buffer, not to the file or to msg.
        /// </summary>
        public void start1(string fna, string fnb)
        {
            sb = new StringBuilder();
            sFileName = fna;
            abmf.open(fnb);
            Compare1();
            appendText(fnb + " generated!\n");
            abmf.outputClose();
            cleanRAM();
        }

        /// <summary>
        /// Releases the reader, tolerance arrays, records and buffer after a run, calling
        /// y.clearRAM before dropping y, so a header must have been read first. It also clears
        /// abmf, which only the constructor creates, so start1 relies on this not having run
        /// earlier on the same instance.
        /// </summary>
        void cleanRAM()
        {
            bound = null;
            bound_percent = null;
            bound_type = null;
            x = null;
            input = null;
            abmf = null; ;
            sFileName = null;
            y.clearRAM();
            y = null;
            sb = null;
            sb = new StringBuilder();
            sb = null;
        }

        public void getSWPrintRecord()
        {
            int i;
            for (i = 0; i < M; i++)
                appendText(" " + x.get(i));
            appendText(" " + x.getDir());
            appendText(" " + x.getFileName());
            appendText("\n");
        }

        public void getSWPrintArray()
        {
            int i;
            for (i = 0; i < N; i++)
            {
                x = y.get(i);
                appendText(i + ">");
                getSWPrintRecord();
            }
        }

        /// <summary>
        /// Runs the same open, header, records, close chain as read, but stops at the first failed
        /// step. N and M are reported once the header is read, and the detailed tables only when
        /// canPrint is set.
        /// </summary>
        public bool getSWRead()
        {
            bool b;
            b = setup();
            if (!b)
                return b;
            b = readHeader();
            if (!b)
                return b;
            appendText("N= " + N + "\nM= " + M + "\n");
            if (canPrint)
                printHeader();
            b = readArray();
            if (!b)
                return b;
            if (canPrint)
                getSWPrintArray();
            b = cleanup();
            if (!b)
                return b;
            return true;
        }

        public bool getSWCompare()
        {
            return getSWRead();
        }

        /// <summary>
        /// Clears the window, buffers all output of the read in sb, and shows it only on success;
        /// on failure false is returned and the buffered messages stay unshown.
        /// </summary>
        public bool getSWStart(string fn)
        {
            msg.setText("");
            sb = new StringBuilder();
            sFileName = fn;
            bool b = getSWCompare();
            if (!b)
                return false;
            msg.appendText(sb.ToString());

            return true;
        }

        /// <summary>
        /// Returns the array read most recently; it is null after cleanRAM or before any header is
        /// read.
        /// </summary>
        public abmBioLayerBioTemplateArray getArray()
        {
            return y;
        }

        /// <summary>
        /// Gives callers the per-field types that steer the compareInt overloads, including the
        /// pairing type 3.
        /// </summary>
        internal int[] getBoundType()
        {
            return bound_type;
        }

        /// <summary>
        /// All text output of this class, including error reports, goes to sb, so sb must be
        /// created first, as start, start1 and getSWStart do.
        /// </summary>
        void appendText(string s)
        {
            sb.Append(s);
        }

        /// <summary>
        /// Writes one line through abmf to the file opened in start1.
        /// </summary>
        void appendText1(string s)
        {
            abmf.print(s);
        }
    }
}
